/*
 * Modal dialog that edits one device's description. The constructor puts in the device name and
 * the current text, and the text box caps the entry at 255 characters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class frmEmergDeviceDescription : Form
    {
        private Label lblDevice;
        private TextBox txtDescription;
        private Button btnOK;
        private Button btnCancel;

        public frmEmergDeviceDescription(string deviceName, string description)
        {
            InitializeComponent();
            lblDevice.Text = "Description of " + deviceName + ":";
            txtDescription.Text = description;
        }

        /// <summary>
        /// Returns the live text box contents whichever button closed the dialog, so callers must
        /// check the dialog result before using it.
        /// </summary>
        public string Description
        {
            get { return txtDescription.Text; }
        }

        private void InitializeComponent()
        {
            this.lblDevice = new Label();
            this.txtDescription = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblDevice.Location = new Point(12, 12);
            this.lblDevice.Size = new Size(330, 20);
            this.txtDescription.Location = new Point(12, 35);
            this.txtDescription.MaxLength = 255;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(330, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(186, 65);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(267, 65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(354, 100);
            this.Controls.AddRange(new Control[] { this.lblDevice, this.txtDescription, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEmergDeviceDescription";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Emergency device description";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
