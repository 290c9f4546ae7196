/*
 * Shows the remaining network credit count, read once in the constructor. The single OK button is
 * both accept and cancel, so Enter and Escape both close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmCredits : Form
    {
        private Label lblCredits;
        private Button btnOK;

        public frmCredits(INetworkEngine net)
        {
            InitializeComponent();
            lblCredits.Text = "Network credits remaining: " + net.GetCredits();
        }

        private void InitializeComponent()
        {
            this.lblCredits = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblCredits.Location = new Point(12, 15);
            this.lblCredits.Size = new Size(250, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(187, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(274, 80);
            this.Controls.AddRange(new Control[] { this.lblCredits, this.btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCredits";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Credits";
            this.ResumeLayout(false);
        }
    }
}
