/*
 * Confirms reconnection to an already linked portal project. Project and database are shown
 * read-only, and only the commissioning-module flag can change; the caller reads it through
 * IsCommissioningModule after an OK result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client.clientPortal
{
    public class frmReconnectPortalProject : Form
    {
        private Label lblInfo;
        private Label lblProject;
        private TextBox txtProject;
        private Label lblDatabase;
        private TextBox txtDatabase;
        private CheckBox chkCommissioningModule;
        private Button btnOk;
        private Button btnCancel;

        public frmReconnectPortalProject(ClientPortalProjectViewModel project)
        {
            InitializeComponent();
            txtProject.Text = project.ClientPortalProject.Name;
            txtDatabase.Text = project.ClientPortalProjectDatabase.DatabaseName;
            // Starts from the database's stored flag, so an untouched checkbox keeps the current
            // setting.
            chkCommissioningModule.Checked = project.ClientPortalProjectDatabase.IsCommissioningModule;
        }

        public bool IsCommissioningModule
        {
            get { return chkCommissioningModule.Checked; }
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lblProject = new Label();
            this.txtProject = new TextBox();
            this.lblDatabase = new Label();
            this.txtDatabase = new TextBox();
            this.chkCommissioningModule = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Text = "This project is linked to the following portal project. Reconnect?";
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new Point(12, 37);
            this.lblProject.Name = "lblProject";
            this.lblProject.Text = "Project";
            // 
            // txtProject
            // 
            this.txtProject.Location = new Point(90, 34);
            this.txtProject.Name = "txtProject";
            this.txtProject.ReadOnly = true;
            this.txtProject.Size = new Size(282, 20);
            this.txtProject.TabIndex = 0;
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new Point(12, 63);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Text = "Database";
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new Point(90, 60);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.ReadOnly = true;
            this.txtDatabase.Size = new Size(282, 20);
            this.txtDatabase.TabIndex = 1;
            // 
            // chkCommissioningModule
            // 
            this.chkCommissioningModule.AutoSize = true;
            this.chkCommissioningModule.Location = new Point(90, 88);
            this.chkCommissioningModule.Name = "chkCommissioningModule";
            this.chkCommissioningModule.TabIndex = 2;
            this.chkCommissioningModule.Text = "Commissioning module";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(216, 116);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Reconnect";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // frmReconnectPortalProject
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 151);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.txtProject);
            this.Controls.Add(this.lblDatabase);
            this.Controls.Add(this.txtDatabase);
            this.Controls.Add(this.chkCommissioningModule);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReconnectPortalProject";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reconnect Portal Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
