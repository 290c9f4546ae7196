/*
 * Modal dialog with two checkboxes that the caller reads through AllowProcessed and
 * AllowCommissioned after it closes. Enter and Escape map to OK and Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class frmApplyMergeOptions : Form
    {
        private CheckBox chkAllowProcessed;
        private CheckBox chkAllowCommissioned;
        private Button btnOk;
        private Button btnCancel;

        public frmApplyMergeOptions()
        {
            InitializeComponent();
        }

        public bool AllowProcessed => chkAllowProcessed.Checked;

        public bool AllowCommissioned => chkAllowCommissioned.Checked;

        private void InitializeComponent()
        {
            this.chkAllowProcessed = new CheckBox();
            this.chkAllowCommissioned = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // chkAllowProcessed
            // 
            this.chkAllowProcessed.Location = new Point(12, 12);
            this.chkAllowProcessed.Size = new Size(300, 20);
            this.chkAllowProcessed.Text = "Apply merge files that were already processed";
            // 
            // chkAllowCommissioned
            // 
            this.chkAllowCommissioned.Location = new Point(12, 38);
            this.chkAllowCommissioned.Size = new Size(300, 20);
            this.chkAllowCommissioned.Text = "Bind to points that are already commissioned";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(156, 72);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 72);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmApplyMergeOptions
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 107);
            this.Controls.AddRange(new Control[] { this.chkAllowProcessed, this.chkAllowCommissioned, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmApplyMergeOptions";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Apply Merge Options";
            this.ResumeLayout(false);
        }
    }
}
