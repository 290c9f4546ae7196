/*
 * Lets the user pick one portal project from a list and set the commissioning-module flag. OK is
 * enabled only while an item is selected. Double-clicking a selected item also closes the dialog
 * with OK. After an OK result, the caller reads SelectedProject and IsCommissioningModule.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client.clientPortal
{
    public class frmSelectPortalProject : Form
    {
        private Label lblProjects;
        private ListBox lstProjects;
        private CheckBox chkCommissioningModule;
        private Button btnOk;
        private Button btnCancel;

        public frmSelectPortalProject(List<ClientPortalProject> projects)
        {
            InitializeComponent();
            foreach (var project in projects)
                lstProjects.Items.Add(project);
            // Nothing is selected yet, so OK stays disabled until SelectedIndexChanged reports a
            // selection.
            btnOk.Enabled = false;
        }

        public ClientPortalProject SelectedProject
        {
            // Yields null when no item is selected.
            get { return lstProjects.SelectedItem as ClientPortalProject; }
        }

        public bool IsCommissioningModule
        {
            get { return chkCommissioningModule.Checked; }
        }

        private void lstProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = lstProjects.SelectedItem != null;
        }

        private void lstProjects_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on empty space leaves no selection and does not close the dialog.
            if (lstProjects.SelectedItem != null)
                DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblProjects = new Label();
            this.lstProjects = new ListBox();
            this.chkCommissioningModule = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblProjects
            // 
            this.lblProjects.AutoSize = true;
            this.lblProjects.Location = new Point(12, 9);
            this.lblProjects.Name = "lblProjects";
            this.lblProjects.Text = "Select the portal project to connect to:";
            // 
            // lstProjects
            // 
            this.lstProjects.Location = new Point(12, 28);
            this.lstProjects.Name = "lstProjects";
            this.lstProjects.Size = new Size(360, 186);
            this.lstProjects.TabIndex = 0;
            this.lstProjects.SelectedIndexChanged += new EventHandler(this.lstProjects_SelectedIndexChanged);
            this.lstProjects.DoubleClick += new EventHandler(this.lstProjects_DoubleClick);
            // 
            // chkCommissioningModule
            // 
            this.chkCommissioningModule.AutoSize = true;
            this.chkCommissioningModule.Location = new Point(12, 224);
            this.chkCommissioningModule.Name = "chkCommissioningModule";
            this.chkCommissioningModule.TabIndex = 1;
            this.chkCommissioningModule.Text = "Commissioning module";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(216, 250);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 250);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // frmSelectPortalProject
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 285);
            this.Controls.Add(this.lblProjects);
            this.Controls.Add(this.lstProjects);
            this.Controls.Add(this.chkCommissioningModule);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectPortalProject";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Portal Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
