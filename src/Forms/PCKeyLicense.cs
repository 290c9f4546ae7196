/*
 * Dialog that shows this PC's ID from a Licensing instance and takes a typed key. OK closes the
 * dialog only when the key checks out against a key generated for this PC, and only then is the
 * trimmed key exposed to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class PCKeyLicense : Form
    {
        private readonly Licensing licensing = new Licensing();
        private Label lblPCId;
        private TextBox txtPCId;
        private Label lblKey;
        private TextBox txtKey;
        private Button btnOK;
        private Button btnCancel;

        public PCKeyLicense()
        {
            InitializeComponent();
            txtPCId.Text = licensing.PCId;
        }

        /// <summary>
        /// Stays empty unless OK has passed the key check.
        /// </summary>
        public string PCKeyValidation { get; private set; } = "";

        private void InitializeComponent()
        {
            this.lblPCId = new Label();
            this.txtPCId = new TextBox();
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblPCId.Location = new Point(12, 15);
            this.lblPCId.Size = new Size(70, 20);
            this.lblPCId.Text = "PC ID:";
            this.txtPCId.Location = new Point(85, 12);
            this.txtPCId.Name = "txtPCId";
            this.txtPCId.ReadOnly = true;
            this.txtPCId.Size = new Size(260, 20);
            this.lblKey.Location = new Point(12, 45);
            this.lblKey.Size = new Size(70, 20);
            this.lblKey.Text = "PC Key:";
            this.txtKey.Location = new Point(85, 42);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(260, 20);
            this.btnOK.Location = new Point(189, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(270, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 110);
            this.Controls.AddRange(new Control[] { this.lblPCId, this.txtPCId, this.lblKey, this.txtKey, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PCKeyLicense";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PC Key Licence";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The key is checked as typed, spaces included, while the value stored below is
            // trimmed.
            if (!licensing.CheckPCKey(licensing.GeneratePCKey(), txtKey.Text))
            {
                MessageBox.Show(this, "The PC Key is not valid for this PC", "PC Key", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            PCKeyValidation = txtKey.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
