/*
 * Handles the options form's client-portal, heatmap backup and restore, emergency-report email and
 * IP settings actions, handing most work to projectServer and _dataServer. Connecting to the
 * portal first asks projectServer for a locally held project. If one is present with its database,
 * the reconnect path runs; otherwise the user picks from the projects the server offers, and that
 * project is synchronised with the floors table. Backup and restore go through folder, list, file
 * and name dialogs before the server call, and any message the server returns is shown. The backup
 * folder is kept in heatMapFolderPath after the first choice, so later backups reuse it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.clientPortal;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public partial class frmOptions : Form
    {
        #region Private Variables
        /// <summary>
        /// Maps integer graphic style codes to the names shown for them; for example, code 3 is
        /// shown as Operation(Round Sensor).
        /// </summary>
        private static Dictionary<int, string> s_GraphicStyles = new Dictionary<int, string> { { 0, "Automatic" }, { 1, "Operation" }, { 2, "Estimation" }, { 3, "Operation(Round Sensor)" } };
        #endregion

        #region Private Functions
        /// <summary>
        /// Returns true when the server-side email settings have a sender, a host and a non-zero
        /// port. Failing that, it returns true when the sender, SMTP host and SMTP port textboxes
        /// on this form are all non-empty. The port textbox is only checked for text, not parsed as
        /// a number.
        /// </summary>
        private bool checkEmailSettings()
        {
            // Checks if the SMTP details are filled in the custom configuration section.
            bool emailSettingsAreValid = false;
            EMailSettings eMailSettings = projectServer.GetEMailSettings();
            if (!string.IsNullOrEmpty(eMailSettings.From) && !string.IsNullOrEmpty(eMailSettings.Host) && eMailSettings.Port != 0)
            {
                emailSettingsAreValid = true;
            }
            else
            {
                emailSettingsAreValid = false;
            }
            // If they are empty then check the email settings  have been set manually. 
            if (!emailSettingsAreValid)
            {
                if (!string.IsNullOrEmpty(txtEMailSender.Text) && !string.IsNullOrEmpty(txtSmtpHost.Text) && !string.IsNullOrEmpty(txtSmtpPort.Text))
                {
                    emailSettingsAreValid = true;
                }
                else
                {
                    emailSettingsAreValid = false;
                }
            }
            return emailSettingsAreValid;
        }

        private void clientPortalButton_Click(object sender, EventArgs e)
        {
            // A locally held project counts only when the model, its project and its database are
            // all present; if any part is missing, the user goes through the full connect path
            // instead.
            ClientPortalProjectViewModel model = projectServer.GetClientPortalProject();
            if (model != null && model.ClientPortalProject != null && model.ClientPortalProjectDatabase != null)
            {
                ReconnectToProject(model);
            }
            else { ConnectToProject(); }
        }

        /// <summary>
        /// Checks the server copy of the project, lets the user confirm in
        /// frmReconnectPortalProject, then reconnects using the commissioning-module choice made in
        /// that dialog. projectServer.ReconnectToProject receives the model passed in here, not the
        /// server copy.
        /// </summary>
        private void ReconnectToProject(ClientPortalProjectViewModel project)
        {
            ClientPortalProjectViewModel dbProject = projectServer.GetClientPortalProjectFromServer();
            if (dbProject == null || dbProject.ClientPortalProject == null || dbProject.ClientPortalProjectDatabase == null)
            {
                MessageBox.Show("There was an error connecting to the portal");
                return;
            }
            frmReconnectPortalProject frmReconnectPortalProject = new frmReconnectPortalProject(dbProject);
            if (frmReconnectPortalProject.ShowDialog() != DialogResult.OK)
                return;
            // The wait cursor is cleared straight after the call, so every early return below
            // leaves the form with a normal cursor.
            UseWaitCursor = true;
            PortalConnectionResult portalConnectionResult = projectServer.ReconnectToProject(project, frmReconnectPortalProject.IsCommissioningModule);
            UseWaitCursor = false;
            // PortalDisabled returns with no message and no status refresh; ServerInvalidOrDown
            // reports an error; any other result refreshes the status text.
            if (portalConnectionResult == PortalConnectionResult.PortalDisabled)
                return;
            if (portalConnectionResult == PortalConnectionResult.ServerInvalidOrDown)
            {
                MessageBox.Show("There was an error reconnecting to the project.");
                return;
            }
            setClientPortalProjectTextbox();
        }

        private void ConnectToProject()
        {
            // Every exit path below resets UseWaitCursor, because the form would otherwise keep
            // showing the wait cursor. A null project list returns silently, while an empty one
            // tells the user they have no assigned projects.
            this.UseWaitCursor = true;
            List<ClientPortalProject> clientPortalProjects = projectServer.GetAvailableProjects();
            if (clientPortalProjects == null)
            {
                this.UseWaitCursor = false;
                return;
            }

            if (!clientPortalProjects.Any())
            {
                MessageBox.Show("You haven't been assigned to any projects");
                this.UseWaitCursor = false;
                return;
            }

            frmSelectPortalProject frmSelectPortalProject = new frmSelectPortalProject(clientPortalProjects);
            frmSelectPortalProject.ShowDialog();
            if (frmSelectPortalProject.DialogResult != DialogResult.OK)
            {
                this.UseWaitCursor = false;
                return;
            }

            ClientPortalProject selectedProject = frmSelectPortalProject.SelectedProject;
            // A project that already holds a database is refused here, and the user is told to
            // download the latest database version instead.
            if (projectServer.ClientPortalProjectContainsDatabase(selectedProject))
            {
                MessageBox.Show("This project database has already been synced." +
                                    "You need to download the latest version of the database",
                                    "Database already synced",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);

                this.UseWaitCursor = false;
                return;
            }
            // The current floors table is passed along with projectManagementDs for synchronising
            // with the chosen project; a false result is reported as a connection error.
            DataTable floors = _dataServer.GetFloors();
            if (!projectServer.SynchroniseWithProject(selectedProject, projectManagementDs, floors, frmSelectPortalProject.IsCommissioningModule))
            {
                MessageBox.Show("Error connecting");
                this.UseWaitCursor = false;
                return;
            }
            setClientPortalProjectTextbox();
            this.UseWaitCursor = false;
        }

        private void clearPortalButton_Click(object sender, EventArgs e)
        {
            // Clears the stored portal settings, then refreshes the textbox so it shows the new
            // connection status.
            projectServer.ClearClientPortalSettings();
            setClientPortalProjectTextbox();
        }

        private void btnApiKeyTest_Click(object sender, EventArgs e)
        {
            frmTestHeatmapApiKey.Execute(txtHeatmapApiKey.Text, _dataServer);
        }

        private void BackupDbButton_Click(object sender, EventArgs e)
        {
            List<string> dbList;
            List<(string, bool)> databases;

            // The folder is asked for only while heatMapFolderPath is null. Cancelling leaves it
            // null and stops the backup, so the next click asks again.
            if (heatMapFolderPath == null)
            {
                using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
                {
                    folderDialog.Description = "Please select folder for saving heatmap database backups";

                    if (folderDialog.ShowDialog() == DialogResult.OK)
                    {
                        heatMapFolderPath = folderDialog.SelectedPath;
                    }
                    else
                        heatMapFolderPath = null;
                }

                if (heatMapFolderPath == null)
                    return;
            }

            dbList = projectServer.GetHeatMapDBList();

            if (dbList == null || dbList.Count == 0)
            {
                MessageBox.Show("Unable to find heatmap databases", "Informational");
                return;
            }

            // Every database starts unselected, as a (name, false) pair, in the selection dialog.
            databases = getDBList(dbList);

            using (frmDBList frmdbList = new frmDBList(databases))
            {
                // Cancelling sets the list to null, which ends the backup below.
                if (frmdbList.ShowDialog() == DialogResult.OK)
                    databases = frmdbList.ItemsSelected;
                else
                    databases = null;
            }

            if (databases == null)
                return;

            // Only the names of the rows the user picked are kept for the backup.
            dbList = databases.Select(x => x.Item1).ToList();

            foreach (var db in dbList)
            {
                // Each name is trimmed and given today's date as year-month-day, with month and
                // day padded to two digits, so database Sales on day 5 of March becomes
                // Sales_<year>-03-05.BAK.
                string filename = Path.Combine(heatMapFolderPath, string.Format("{0}_{1}-{2}-{3}.BAK",
                    db.Trim(), DateTime.Now.Year.ToString(), DateTime.Now.Month.ToString().PadLeft(2, '0'),
                    DateTime.Now.Day.ToString().PadLeft(2, '0')));

                // If any target file already exists, the whole backup stops before any server
                // call, rather than skipping just that database.
                if (System.IO.File.Exists(filename))
                {
                    MessageBox.Show("Backup file:" + filename + " already exists. Please select another folder", "Informational");
                    return;
                }
            }

            // A non-null result from the server is shown as a message; null shows nothing.
            string result = projectServer.PerformHeatMapBackup(heatMapFolderPath, dbList);

            if (result != null)
                MessageBox.Show(result, "Informational");
        }

        private List<(string, bool)> getDBList(List<string> databases)
        {
            List<(string, bool)> dbList = new List<(string, bool)>();
            foreach (var dbName in databases)
                dbList.Add((dbName, false));

            return dbList;
        }

        private void RestoreDbButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "Please select heatmap backup file that needs to be restored";
                ofd.Filter = "Bak Files (*.bak)|*.bak";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Item2 of the result is taken as the database name stored in the backup file.
                    var res = projectServer.GetSqlBackupFileNames(ofd.FileName);

                    string databaseName = res.Item2;
                    string newDatabaseName = databaseName;
                    bool proceed = true;
                    // Lets the user confirm or change the target name and checks it against the
                    // heatmap database server. proceed comes back false if the user cancels or
                    // declines to rename an existing name.
                    CheckForExistenceAndStore(databaseName, ref newDatabaseName, _dataServer.GetHeatMapDbConnectionString(), ref proceed);
                    if (!proceed)
                        return;
                    // databaseName stays the name held in the backup, and newDatabaseName is the name
                    // the user chose to restore under.
                    string result = projectServer.PerformHeatMapRestore(ofd.FileName, databaseName, newDatabaseName);

                    if (result != null)
                        MessageBox.Show(result, "Informational");
                }
            }
        }

        /// <summary>
        /// Loops on the same InputBox until the user gives a name that does not exist yet, cancels,
        /// or declines to rename an existing name. A blank or whitespace entry keeps the previous
        /// name, which on the first round is the name from the backup.
        /// </summary>
        private void CheckForExistenceAndStore(string databaseName, ref string newDatabaseName, String connString, ref bool proceed)
        {
            InputBox frm = new InputBox("Below database will be restored. Please change database name if required", "Restore", databaseName);

            while (true)
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(frm.Result))
                        newDatabaseName = frm.Result;

                    if (_dataServer.CheckDatabaseExists(connString, newDatabaseName))
                    {
                        // Answering Yes shows the input box again; answering No stops the restore.
                        if (MessageBox.Show("Database: " + newDatabaseName + " already exists. Do you want to rename the database", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            continue;

                        proceed = false;
                    }

                    break;
                }

                // Reached only when the input box is not closed with OK, which cancels the
                // restore.
                proceed = false;
                break;
            }
        }
        private void EnableEmergencyReportsEmailCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // All four email controls follow the checkbox, so unchecking it disables the address,
            // subject, covering letter path and browse button together.
            EmergencyReportsEmailAddressTextBox.Enabled = EmailSubjectTextBox.Enabled = CoveringLetterPathTextBox.Enabled = BrowseButton.Enabled = EnableEmergencyReportsEmailCheckBox.Checked;
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog
            {
                Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*",
                DefaultExt = "txt",
                Title = "Specify covering letter",
                Multiselect = false
            })
            {
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    CoveringLetterPathTextBox.Text = openFileDialog.FileName;
            }
        }

        private void tabOptions_Selected(object sender, TabControlEventArgs e)
        {
            // Runs on each tab selection. Every IP settings row after the first is shown only when
            // the IP flow rate metering licence is valid; controls in row 0 are left unchanged.
            bool isEnabled = projectServer.IsLicenseValid(LicenseTypes.IPFlowRateMetering) ? true : false;
            foreach (Control c in tlpIPSettings.Controls)
            {
                if (tlpIPSettings.GetRow(c) > 0)
                    c.Visible = isEnabled;
            }
        }

        private void setClientPortalProjectTextbox()
        {
            // The text comes from projectServer, so this is called after each connect, reconnect
            // or clear to keep it current.
            clientPortalProjectTextbox.Text = this.projectServer.GetClientPortalConnectionStatus();
        }

        #endregion
    }
}
