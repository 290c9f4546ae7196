// Stands in for the maker's Zalvanix.ZMC.Global.ApplicationException (unhandled-error dialog: Abort quits, Ignore continues).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Global
{
    /// <summary>
    /// Shows an exception's text; Continue, Enter and Esc give Ignore, Quit gives Abort.
    /// </summary>
    public class ApplicationException : Form
    {
        private Label lblMessage;
        private TextBox txtDetail;
        private Button btnQuit;
        private Button btnContinue;

        public ApplicationException(Exception exception)
        {
            InitializeComponent();
            lblMessage.Text = "An unexpected error occurred:" + Environment.NewLine + (exception?.Message ?? "")
                + Environment.NewLine + Environment.NewLine + "Continue to carry on working, or Quit to close the application.";
            txtDetail.Text = (exception?.ToString() ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.txtDetail = new TextBox();
            this.btnQuit = new Button();
            this.btnContinue = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Size = new Size(516, 70);
            this.lblMessage.Name = "lblMessage";
            this.txtDetail.Location = new Point(12, 84);
            this.txtDetail.Size = new Size(516, 220);
            this.txtDetail.Multiline = true;
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = ScrollBars.Both;
            this.txtDetail.WordWrap = false;
            this.txtDetail.Name = "txtDetail";
            this.btnContinue.Location = new Point(372, 314);
            this.btnContinue.Size = new Size(75, 23);
            this.btnContinue.Text = "Continue";
            this.btnContinue.DialogResult = DialogResult.Ignore;
            this.btnContinue.Name = "btnContinue";
            this.btnQuit.Location = new Point(453, 314);
            this.btnQuit.Size = new Size(75, 23);
            this.btnQuit.Text = "Quit";
            this.btnQuit.DialogResult = DialogResult.Abort;
            this.btnQuit.Name = "btnQuit";
            this.AcceptButton = this.btnContinue;
            this.CancelButton = this.btnContinue;
            this.ClientSize = new Size(540, 348);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtDetail);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnQuit);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Application Error";
            this.Name = "ApplicationException";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
