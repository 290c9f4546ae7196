/*
 * A dialog for editing a project's licence list. The caller sets EnteredLicenses and
 * EditLicensesAllowed before it is shown, because Load reads both. Add and Remove change
 * EnteredLicenses in place, and RemovedLicenses collects the names of licences that existed before
 * the dialog opened and were removed in it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Global;

namespace Zalvanix.ZMC.Client
{
    public class ConfigureLicenses : Form
    {
        /// <summary>
        /// Licences added in this session. Removing one of them only undoes the add and is not
        /// reported in RemovedLicenses.
        /// </summary>
        private readonly List<License> added = new List<License>();
        private Label lblProjectKey;
        private ListBox lstLicenses;
        private Button btnRemove;
        private Label lblName;
        private TextBox txtName;
        private Label lblKey;
        private TextBox txtKey;
        private Button btnAdd;
        private Button btnOK;
        private Button btnCancel;

        public ConfigureLicenses(string projectKey)
        {
            InitializeComponent();
            lblProjectKey.Text = "Project key: " + projectKey;
        }

        public bool EditLicensesAllowed { get; set; }

        public List<License> EnteredLicenses { get; set; } = new List<License>();

        public List<string> RemovedLicenses { get; } = new List<string>();

        private void InitializeComponent()
        {
            this.lblProjectKey = new Label();
            this.lstLicenses = new ListBox();
            this.btnRemove = new Button();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.btnAdd = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblProjectKey.Location = new Point(12, 9);
            this.lblProjectKey.Size = new Size(360, 20);
            this.lstLicenses.DisplayMember = "LicenseName";
            this.lstLicenses.Location = new Point(12, 32);
            this.lstLicenses.Name = "lstLicenses";
            this.lstLicenses.Size = new Size(360, 150);
            this.btnRemove.Location = new Point(297, 188);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.lblName.Location = new Point(12, 225);
            this.lblName.Size = new Size(50, 20);
            this.lblName.Text = "Name:";
            this.txtName.Location = new Point(65, 222);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(307, 20);
            this.lblKey.Location = new Point(12, 252);
            this.lblKey.Size = new Size(50, 20);
            this.lblKey.Text = "Key:";
            this.txtKey.Location = new Point(65, 249);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(307, 20);
            this.btnAdd.Location = new Point(297, 275);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 315);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 315);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 350);
            this.Controls.AddRange(new Control[] { this.lblProjectKey, this.lstLicenses, this.btnRemove, this.lblName, this.txtName, this.lblKey, this.txtKey, this.btnAdd, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureLicenses";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Licensing";
            this.Load += new EventHandler(this.ConfigureLicenses_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void ConfigureLicenses_Load(object sender, EventArgs e)
        {
            // When editing is not allowed, the list is shown but every editing control is
            // disabled.
            btnRemove.Enabled = btnAdd.Enabled = txtName.Enabled = txtKey.Enabled = EditLicensesAllowed;
            lstLicenses.Items.AddRange(EnteredLicenses.ToArray());
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            License license = lstLicenses.SelectedItem as License;
            if (license == null) return;
            // Remove returns false for a licence that was loaded, not added here, so only those
            // names are reported.
            if (!added.Remove(license))
                RemovedLicenses.Add(license.LicenseName);
            EnteredLicenses.Remove(license);
            lstLicenses.Items.Remove(license);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Whitespace-only input is rejected, and both values are stored trimmed.
            if (txtName.Text.Trim() == "" || txtKey.Text.Trim() == "")
            {
                MessageBox.Show(this, "Enter the licence name and key", "Licensing");
                return;
            }
            License license = new License(txtName.Text.Trim(), txtKey.Text.Trim());
            added.Add(license);
            EnteredLicenses.Add(license);
            lstLicenses.Items.Add(license);
            txtName.Clear();
            txtKey.Clear();
        }
    }
}
