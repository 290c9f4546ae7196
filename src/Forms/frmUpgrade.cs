/*
 * Asks whether to upgrade project settings; only Upgrade writes COMPLETE under the upgrade key and
 * returns OK, while Cancel writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmUpgrade : Form
    {
        private readonly IProjectServer projectServer;
        private Label lblMessage;
        private Button btnUpgrade;
        private Button btnCancel;

        public frmUpgrade(IProjectServer projectServer)
        {
            this.projectServer = projectServer;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnUpgrade = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(330, 45);
            this.lblMessage.Text = "The project settings have not been upgraded to this version. Upgrade them now? The options will be shown afterwards for review.";
            this.btnUpgrade.Location = new Point(186, 65);
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Text = "Upgrade";
            this.btnUpgrade.Click += new EventHandler(this.btnUpgrade_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(267, 65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnUpgrade;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(354, 100);
            this.Controls.AddRange(new Control[] { this.lblMessage, this.btnUpgrade, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpgrade";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upgrade project";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Upgrade is also the Accept button, so pressing Enter takes this path.
        /// </summary>
        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            projectServer.SetKeyValue(ProjectSettings.CONST_ASUPGRADETOXML, "COMPLETE");
            DialogResult = DialogResult.OK;
        }
    }
}
