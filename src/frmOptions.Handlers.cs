/*
 * Event handlers for the options dialog read its controls and write each value through
 * projectServer.SetKeyValue as a string, or as a property when isSettings is false. btnSave_Click
 * is the main path: it stores the settings, may remove runtime extension data when the runtime
 * version drops to 1, saves SMTP settings and the emergency test failure description, and then
 * saves the estimation folder and the project management details. The other handlers keep controls
 * consistent before saving. Two flags are shared with the save path: emailSettingsLoaded and
 * emailSettingsChanged, set by the e-mail tab handlers. Each failure checkbox toggles a delay box
 * between -1 and a real value.
 */
using Zalvanix.ZMC.Client.Properties;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;
using Microsoft.VisualBasic.PowerPacks;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public partial class frmOptions : Form
    {
        /// <summary>
        /// Runs on every change of the auto commissioning box but only acts when it becomes ticked.
        /// Answering No unticks it, which raises this handler again; the box is then unchecked, so
        /// nothing more happens.
        /// </summary>
        private void EnableAutoCommissioningCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (EnableAutoCommissioningCheckBox.Checked)
            {
                if (MessageBox.Show("Enabling auto commissioning will close the client. Do you want to continue?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No)
                {
                    EnableAutoCommissioningCheckBox.Checked = false;
                }
            }
        }
        /// <summary>
        /// When isSettings is false, only the three network settings are copied to projectServer
        /// properties. Otherwise the settings are validated and stored key by key. In both cases
        /// control then falls through to the estimation folder and project management blocks at the
        /// end. Two validation failures return early with DialogResult None, and by then most keys
        /// have already been passed to SetKeyValue.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            if (!isSettings)
            {
                // Convert.ToInt32 on the decimal Value rounds to the nearest integer, with halves
                // going to the even number.
                projectServer.NSSPingFrequency = Convert.ToInt32(this.numPingFrequency.Value);
                projectServer.NSSWebsiteAddress = this.txtWebAddress.Text;
                projectServer.ProjectGUID = this.txtProjectGUID.Text;
            }
            else
            {
                if (this.CheckUserValues())
                {
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASZebraPrinter, this.txtZebraPrinter.Text.Trim());

                    if (this.cmbDemoMode.SelectedItem == null) cmbDemoMode.SelectedItem = "false"; //this was causing null reference exception in other organization where cmbdemomode has no dropdown selection
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASDemoMode, this.cmbDemoMode.SelectedItem.ToString());

                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASDefaultDriveClient, this.txtDefaultDrive.Text.Trim());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASHasSoundCardClient, this.cmbhasSoundCard.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASCloseDown, this.numCloseDown.Value.ToString());
                    // Like the demo mode box, an empty selection becomes "false" before ToString
                    // is called, so the stored value is never taken from a null item.
                    if (this.cmbDisablePhotoCell.SelectedItem == null)
                    {
                        cmbDisablePhotoCell.SelectedItem = "false";
                    }
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff, this.cmbDisablePhotoCell.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASWebPath, this.txtWebPath.Text.Trim());
                    if (this.cmbExportTool.SelectedItem == null)
                    {
                       cmbExportTool.SelectedItem = "false";
                    }
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASExportTool, this.cmbExportTool.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASTelephoneVersion, this.txttelephoneVersion.Text);
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASShowCorridoorFixButton, this.cmbShowCorridorFix.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASShowMerge, this.cmbShowMerge.SelectedItem.ToString());
                    // Checked.ToString() stores "True" or "False", whereas some keys below are
                    // written as upper-case "TRUE"/"FALSE". Any reader of a key sees the casing
                    // used here.
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_RenameModulesEnabled, this.RenameModulesCheckBox.Checked.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_RuntimeDashboardStyle, this.cmbRuntimeDashboardStyle.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_AllowOnlyAuthenticatedUsers, this.AllowOnlyAuthenticatedUsersCheckBox.Checked.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASEnableRepeatDelay, this.cmbEnableRepeatDelay.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASRepeatDelay, this.numRepeatDelay.Value.ToString());

                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASStatusTimer, this.numStatusTimer.Value.ToString());

                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASCustomReplaceCommand, this.txtCustomReplace.Text);
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASGraphicRed, this.numRed.Value.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASGraphicGreen, this.numGreen.Value.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASGraphicBlue, this.numBlue.Value.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASGraphicColor, this.numGraphiccolor.Value.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure, this.chkShowEmerFail.Checked.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASDefaultDriveServer, this.txtServerDefaultDrive.Text);
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASHasSoundCardServer, this.cmbHasSoundCardServer.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASTimingNvDelay, this.numNvTimingDelay.Value.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASEmergencyTestNvDelay, this.numEmergencyTestNvDelay.Value.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASLampFailureVersion, this.numLampFailureVersion.Value.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASBallastFailureVersion, this.numBallastVersion.Value.ToString());
                    // These keys are written in upper case by an explicit conditional rather than
                    // by bool.ToString.
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_PollBackgroundMSWhenBound, this.chkPollWhenBound.Checked ? "TRUE" : "FALSE");
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASGRAPHICSFIXEDFORECOLOUR, this.cmbFixedForeColor.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASGRAPHICSBACKCOLOUR, this.cmbgraphicBackColor.SelectedItem.ToString());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ASCommonBackgroundColour, getContentBackgroundColour());
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_OAndMManual, this.ManualTextBox.Text);
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_ShowLampTypeInFailures, this.ShowLampTypeCheckBox.Checked ? "TRUE" : "FALSE");
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_EnableAutoCommissioning, this.EnableAutoCommissioningCheckBox.Checked ? "TRUE" : "FALSE");
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_BackupCommandTimeOut, this.numBackupCommandTimeOut.Value.ToString());
                    // Without the AdvancedPDRanges licence this key is not written, so whatever
                    // value is already stored stays in place.
                    if (projectServer.IsLicenseValid(LicenseTypes.AdvancedPDRanges))
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_UsePDRangeShape, this.UsePDRangeShapeCheckBox.Checked.ToString());
                    // When no failure checkbox is ticked, or the e-mail settings are incomplete, all
                    // four failure-alert keys are stored as -1, which is the same value an unticked
                    // box puts in its delay, so every alert is off.
                    if (((!this.LampFailureCheckBox.Checked && !this.BallastFailureCheckBox.Checked && !this.DeviceFailureCheckBox.Checked) && !this.LocalControlFailureCheckBox.Checked) || !this.checkEmailSettings())
                    {
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailLampFailure, "-1");
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailBallastFailure, "-1");
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailDeviceFailure, "-1");
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailLocalControlFailure, "-1");
                    }
                    else
                    {
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailLampFailure, this.LampFailureTimeDiffNumericUpDown.Value.ToString());
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailBallastFailure, this.BallastFailureTimeDiffNumericUpDown.Value.ToString());
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailDeviceFailure, this.DeviceFailureTimeDiffNumericUpDown.Value.ToString());
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailLocalControlFailure, this.LocalControlFailureTimeDiffNumericUpDown.Value.ToString());
                    }
                    // Subject, addresses and cover letter path are stored only while reports are
                    // enabled. When the box is unticked, these keys keep their previous values and
                    // only the enable flag below is updated to False.
                    if (this.EnableEmergencyReportsEmailCheckBox.Checked)
                    {
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailSubjectEmergencyReports, this.EmailSubjectTextBox.Text);
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailAddressesEmergencyReports, this.EmergencyReportsEmailAddressTextBox.Text);
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_EmailCoverLetterEmergencyReports, this.CoveringLetterPathTextBox.Text);

                    }
                    this.projectServer.SetKeyValue(ProjectSettings.CONST_EnableEmailingEmergencyReports, this.EnableEmergencyReportsEmailCheckBox.Checked.ToString());

                    // The stored version is read before the key is overwritten, so the change can
                    // be detected. numRuntimeVersion.Value is a decimal and is compared with the
                    // int directly.
                    Int32 oldRuntimeVersion = Convert.ToInt32(projectServer.GetKeyValue(ProjectSettings.CONST_RuntimeVersion));
                    if (this.numRuntimeVersion.Value != oldRuntimeVersion)
                    {
                        // Going down to version 1 needs confirmation. On No, nothing in this block
                        // runs and the stored runtime version stays as it was.
                        if (this.numRuntimeVersion.Value == 1)
                        {
                            if (MessageBox.Show("Runtime Offsets and lamp changes done using new version will be deleted. Are you sure?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // Showing the lamp type in failures is forced off here, because
                                // ShowLampTypeCheckBox_CheckedChanged only allows it under version
                                // 2.
                                this.projectServer.SetKeyValue(ProjectSettings.CONST_ShowLampTypeInFailures, "FALSE");
                                this.projectServer.SetKeyValue(ProjectSettings.CONST_RuntimeVersion, this.numRuntimeVersion.Value.ToString());
                                DataTable RunTimeData = _dataServer.GetRunTimeData();
                                DataTable RunTimeDataExt = _dataServer.GetRunTimeDataExt();
                                List<int> runtime_ids_to_delete = new List<int>();
                                int entry_id = 0;
                                int runtime_id = 0;
                                int floor_id = 0;
                                int lamp_no = 0;
                                int offset = 0;
                                string Device = "";
                                string Pointset = "";
                                // Each extension row is matched to its RunTimeData row by
                                // runtime_id. That row supplies the floor, the device and the
                                // "lonmarkobject-lamp" pointset, for example object "X" with lamp
                                // 3 gives "X-3". The offset is then logged as reset with -1, -1.
                                // Rows with no match are skipped, so they are neither logged nor
                                // deleted.
                                foreach (DataRow dr in RunTimeDataExt.Rows)
                                {
                                    entry_id = (int)dr["id"];
                                    runtime_id = (int)dr["runtime_id"];
                                    lamp_no = (int)dr["lamp_no"];
                                    // A null offset in the database is read as 0 rather than cast,
                                    // because casting DBNull.Value to int would throw.
                                    offset = dr["offset"] == DBNull.Value ? 0 : (int)dr["offset"];
                                    var rows = from row in RunTimeData.Rows.Cast<DataRow>()
                                               where (int)row["runtime_id"] == runtime_id
                                               select row;
                                    DataRow runtimeRow = rows.FirstOrDefault();
                                    if (runtimeRow == null) { continue; }
                                    floor_id = (int)runtimeRow["floor_id"];
                                    Device = runtimeRow["appdevice"].ToString();
                                    Pointset = runtimeRow["lonmarkobject"].ToString() + "-" + lamp_no.ToString();
                                    // The list collects the extension row's own "id" values, not
                                    // runtime_id. All deletions are then done in one call after
                                    // the loop.
                                    runtime_ids_to_delete.Add(entry_id);
                                    _dataServer.LogOffsetUpdate(floor_id, Device, Pointset, -1, -1);
                                }
                                _dataServer.DeleteRuntimeDataExt(runtime_ids_to_delete);
                                MessageBox.Show("Please close any floor plans that are already opened to reflect the correct Runtime version", "Information");
                            }

                        }
                        else if (this.numRuntimeVersion.Value == 2)
                        {
                            this.projectServer.SetKeyValue(ProjectSettings.CONST_RuntimeVersion, this.numRuntimeVersion.Value.ToString());
                            MessageBox.Show("Please close any floor plans that are already opened to reflect the correct Runtime version", "Information");
                        }
                    }
                    // The main window is found by its Name and cast to MainForm. Its manual button
                    // is shown only when the stored manual key is non-empty, and that key is read
                    // back after the write above.
                    foreach (Form openForm in System.Windows.Forms.Application.OpenForms)
                    {
                        if (openForm.Name == "MainForm")
                        {
                            ((MainForm)openForm).ManualToolStripButton.Visible = !string.IsNullOrEmpty(this.projectServer.GetKeyValue(ProjectSettings.CONST_OAndMManual));
                            break;
                        }
                    }
                    this.saveTrigger.Save();
                    // A graphic style is stored only when the combo has a selected value.
                    // _graphicStyle keeps the last saved value.
                    if (cmbGraphicStyle.SelectedValue != null)
                    {
                        _graphicStyle = cmbGraphicStyle.SelectedValue.ToString();
                        this.projectServer.SetKeyValue(ProjectSettings.CONST_GraphicStyle, _graphicStyle);
                    }
                    // SMTP settings are written only if the e-mail tab was visited (which loads
                    // them) and a field was edited afterwards. This stops blank, never-loaded
                    // fields from overwriting the stored settings.
                    if (this.emailSettingsLoaded && this.emailSettingsChanged)
                    {
                        int smtpPort;
                        // A port that does not parse as an int stops the save before
                        // SetEmailSettings is called. DialogResult None keeps the dialog open so
                        // the user can correct the field.
                        if (!int.TryParse(this.txtSmtpPort.Text, out smtpPort))
                        {
                            this.DialogResult = System.Windows.Forms.DialogResult.None;
                            MessageBox.Show("The SMTP port must be a whole number.", "E-Mail Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // SSL is taken from chkEmlSSL. The port is the value parsed above, and all
                        // other fields are the raw textbox text.
                        EMailSettings eMailSettings = new EMailSettings
                        {
                            From = this.txtEMailSender.Text,
                            Host = this.txtSmtpHost.Text,
                            Port = smtpPort,
                            UserName = this.txtSmtpUserName.Text,
                            Password = this.txtSmtpPassword.Text,
                            EnableSsl = this.chkEmlSSL.Checked
                        };
                        this.projectServer.SetEmailSettings(eMailSettings);
                    }

                    //dont let save happen if fail desc is empty or used for other statuses

                    string msg = "";

                    // The failure description must be non-blank, and it must not collide with text
                    // used for other emergency test statuses. Otherwise the method returns here
                    // with DialogResult None, so the dialog stays open and the project
                    // management info below is not saved.
                    if (string.IsNullOrWhiteSpace(txbEMTestFailDesc.Text))
                        msg = "EM Test Failure Description field can not be empty.";
                    else if (!EmergencyTestResult.IsValidEmergencyFailDesc(txbEMTestFailDesc.Text.Trim()))
                        msg = "Description is being used for other statuses of EM test.";


                    if (!string.IsNullOrEmpty(msg))
                    {
                        // Switches to the General tab only if another tab is showing, so that
                        // focusing the failure description box below lands on a visible control.
                        if (tabOptions.SelectedTab.Name != tbGeneralSettings.Name)
                            tabOptions.SelectedTab = tbGeneralSettings;

                        txbEMTestFailDesc.Focus();

                        this.DialogResult = System.Windows.Forms.DialogResult.None;
                        MessageBox.Show(msg, "EM Test Failure Description", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The event log is only rewritten when the trimmed text differs from the
                    // cached description. The text is changed from the old description to the new
                    // one, and then the cache is updated, so a second save with the same text does
                    // nothing.
                    if (!_emTestFailDesc.Equals(txbEMTestFailDesc.Text.Trim()))
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription, txbEMTestFailDesc.Text.Trim());

                        _dataServer.UpdateEMTestResultTextInEventlog(_emTestFailDesc, txbEMTestFailDesc.Text.Trim());
                        _emTestFailDesc = txbEMTestFailDesc.Text.Trim();
                    }

                    // Close runs with DialogResult OK, but the method keeps going into the
                    // estimation and project management blocks below.
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
                else
                {
                    this.Visible = true;
                    this.Focus();
                }
            }

            // estimation items files path on clients
            if (!string.IsNullOrEmpty(_EstimationItemFolderPath) && !_EstimationItemFolderPath.Equals( txbEstFolderPath.Text, StringComparison.InvariantCultureIgnoreCase) && Directory.Exists(txbEstFolderPath.Text))
            {
                // The path goes into the application Settings and the static EstimationView path.
                // IsEstimationSettingDirty records that the path changed.
                Settings settings = new Settings();
                settings.EstimationItemPath = txbEstFolderPath.Text;
                settings.Save();
                global::Zalvanix.ZMC.Client.EstimationView.Estimation_Item_Folder_Path = txbEstFolderPath.Text;
                IsEstimationSettingDirty = true;
            }

            // Project management details are saved only under the ProjectManagement licence and
            // only with a non-blank project name. ProjectNameTextBox_TextChanged makes the other
            // fields read-only while the name is blank.
            if (projectServer != null && projectServer.IsLicenseValid(LicenseTypes.ProjectManagement))
            {
                if (!string.IsNullOrWhiteSpace(ProjectNameTextBox.Text))
                {
                    //sync database on GUI vs projectManagementDs
                    DataTable dt = projectManagementDs.Tables["dbo.tb_projects"];
                    // With no stored project row, a new one is inserted. Without an aggregator
                    // there is one row, keyed by the current project name. With an aggregator, one
                    // identical row is added for each database it returns, keyed by that
                    // database's name.
                    if (dt.Rows.Count == 0)
                    {
                        if (dbAggregator == null) //not aggregated
                        {
                            //insert new row
                            DataRow row = dt.NewRow();
                            row["database_name"] = projectServer.GetProjectName();
                            row["project_name"] = ProjectNameTextBox.Text;
                            row["customer_name"] = CustomerNameTextBox.Text;
                            row["building_name"] = BuildingNameTextBox.Text;
                            row["contact_name"] = ContactNameTextBox.Text;
                            row["contact_email"] = EmailTextBox.Text;
                            row["contact_phoneno"] = PhoneTextBox.Text;
                            row["last_updated"] = DateTime.UtcNow;
                            dt.Rows.Add(row);
                        }
                        else
                        {
                            foreach (var pair in dbAggregator.GetAllDatabases())
                            {
                                DataRow row = dt.NewRow();
                                row["database_name"] = pair.Key;
                                row["project_name"] = ProjectNameTextBox.Text;
                                row["customer_name"] = CustomerNameTextBox.Text;
                                row["building_name"] = BuildingNameTextBox.Text;
                                row["contact_name"] = ContactNameTextBox.Text;
                                row["contact_email"] = EmailTextBox.Text;
                                row["contact_phoneno"] = PhoneTextBox.Text;
                                row["last_updated"] = DateTime.UtcNow;
                                dt.Rows.Add(row);
                            }
                        }
                    }
                    else
                    {
                        //dataset pre-populated from hiddenForm which openned at startup, use the first row is OK
                        DataRow row = dt.Rows.Cast<DataRow>().FirstOrDefault();

                        // With an aggregator, the row whose database_name matches the master
                        // database name (trimmed, ignoring case) is used instead of the first row.
                        if (dbAggregator != null)
                        {
                            row = dt.Rows.Cast<DataRow>().FirstOrDefault(x => x.Field<string>("database_name").Trim().ToLower() == dbAggregator.GetMasterDBName().Trim().ToLower());
                        }

                        // If no row matches, the method returns before SetProjectManagementInfo,
                        // so none of the edits are sent.
                        if (row == null)
                        {
                            MessageBox.Show("Unable to find the project", "Error");
                            return;
                        }

                        row["project_name"] = ProjectNameTextBox.Text;
                        row["customer_name"] = CustomerNameTextBox.Text;
                        row["building_name"] = BuildingNameTextBox.Text;
                        row["contact_name"] = ContactNameTextBox.Text;
                        row["contact_email"] = EmailTextBox.Text;
                        row["contact_phoneno"] = PhoneTextBox.Text;
                        row["last_updated"] = DateTime.UtcNow;
                    }

                    _dataServer.SetProjectManagementInfo(projectManagementDs);

                    // AcceptChanges marks the added and edited rows as unchanged in the dataset
                    // once they have been handed to SetProjectManagementInfo.
                    projectManagementDs.AcceptChanges();
                }
            }
        }
        /// <summary>
        /// returnValue is never set to true, so the method returns true. Its only effect is to put
        /// "0" into a blank telephone version before btnSave_Click stores it.
        /// </summary>
        private bool CheckUserValues()
        {
            bool returnValue = false;

            if (this.txtZebraPrinter.Text == null || this.txtZebraPrinter.Text.Trim() == String.Empty)
            {
            }
            if (this.txtDefaultDrive.Text == null || this.txtDefaultDrive.Text.Trim() == String.Empty)
            {
            }
            if (this.txtCustomReplace.Text == null || this.txtCustomReplace.Text.Trim() == String.Empty)
            {
            }
            if (this.txtWebPath.Text == null || this.txtWebPath.Text.Trim() == String.Empty)
            {
            }
            if (this.txttelephoneVersion.Text == null || this.txttelephoneVersion.Text.Trim() == String.Empty)
            {
                this.txttelephoneVersion.Text = "0";
            }

            return !returnValue;
        }
        /// <summary>
        /// Sends the NSS ping through projectServer with true as its argument.
        /// </summary>
        private void btnPing_Click(object sender, EventArgs e)
        {
            projectServer.SendNSSSystemPing(true);
        }
        /// <summary>
        /// A blank address does nothing. Otherwise Process.Start hands the trimmed text to the
        /// shell, which opens a URL in the default program. If it cannot start, the Win32Exception
        /// message is shown instead of being thrown.
        /// </summary>
        private void btnGotoAddress_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtWebAddress.Text)) return;
            try
            {
                System.Diagnostics.Process.Start(txtWebAddress.Text.Trim());
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show("Cannot open " + txtWebAddress.Text.Trim() + ": " + ex.Message, "Web Address");
            }
        }
        private void txttelephoneVersion_TextChanged(object sender, EventArgs e)
        {
            if (this.txttelephoneVersion.Text != null)
            {
                try
                {
                    Convert.ToDouble(this.txttelephoneVersion.Text.Trim());
                }
                catch (Exception)
                {
                }
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void frmOptions_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((System.Windows.Forms.Control.ModifierKeys.Equals(Keys.Control))) && ((System.Windows.Forms.Control.ModifierKeys.Equals(Keys.Shift)))))
            {
                this.tabOptions.TabPages.Add(this.tbEngineerSettings);
            }
        }
        /// <summary>
        /// Ctrl+Shift+L asks for confirmation and then adds the engineer tab if the tab control
        /// does not already have it, or selects it if it does. Ctrl+Shift+U shows the clear portal
        /// button.
        /// </summary>
        private void tabControl1_KeyDown(object sender, KeyEventArgs e)
        {

            // The single & is a bool AND that evaluates all three parts. All three must be true,
            // so both modifiers and the L key are needed.
            if ((e.Control & e.Shift & (e.KeyCode == Keys.L)))
            {
                if (MessageBox.Show("You need to be a Zalvanix Engineer to change these Settings," + Environment.NewLine + "If so Press OK, else Cancel", "Warning", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                {

                    if (this.tabOptions.TabPages["tbEngineerSettings"] == null)
                    {
                        this.tabOptions.TabPages.Add(this.tbEngineerSettings);
                    }
                    else
                    {
                        this.tabOptions.TabPages["tbEngineerSettings"].Select();
                    }
                }
            }
            if ((e.Control & e.Shift & (e.KeyCode == Keys.U)))
            {
                clearPortalButton.Show();
            }
        }
        /// <summary>
        /// Every attempt to switch to the engineer tab asks again. Cancel sets e.Cancel, and the
        /// current tab stays selected.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage != null && e.TabPage.Name == tbEngineerSettings.Name)
            {
                if (MessageBox.Show("You need to be a Zalvanix Engineer to change these Settings," + Environment.NewLine + "If so Press OK, else Cancel", "Warning", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                    e.Cancel = true;
            }
        }
        private void RefreshSettings()
        {
        }
        /// <summary>
        /// The SMTP fields are loaded from projectServer the first time the tab is entered and
        /// never again for this form. The changed flag is cleared afterwards, so filling the fields
        /// here does not count as an edit and btnSave_Click will not save them unless the user
        /// edits one.
        /// </summary>
        private void tabEMail_Enter(object sender, EventArgs e)
        {
            if (!emailSettingsLoaded)
            {
                EMailSettings eMailSettings = this.projectServer.GetEMailSettings();
                this.txtEMailSender.Text = eMailSettings.From;
                this.txtSmtpHost.Text = eMailSettings.Host;
                this.txtSmtpPort.Text = eMailSettings.Port.ToString();
                this.txtSmtpUserName.Text = eMailSettings.UserName;
                this.txtSmtpPassword.Text = eMailSettings.Password;
                this.chkEmlSSL.Checked = eMailSettings.EnableSsl;
                this.emailSettingsLoaded = true;
                this.emailSettingsChanged = false;
            }
        }
        /// <summary>
        /// Marks the e-mail settings as edited. btnSave_Click writes them only when this flag and
        /// emailSettingsLoaded are both set.
        /// </summary>
        private void EMailSettingChanged(object sender, EventArgs e)
        {
            this.emailSettingsChanged = true;
        }
 
        private void chkEnableColour_CheckedChanged(object sender, EventArgs e)
        {
            this.setChooseContentColourEnabled(this.chkEnableColour.Checked);
        }
        /// <summary>
        /// Check or uncheck the Choose Content Colour checkbox and disable the rest of the colour pickers accordingly.
        /// <para>
        /// NB Calls self recursively due to default changed event handler on chkEnableColour.
        /// </para>
        /// </summary>
        private void setChooseContentColourEnabled(bool b)
        {
            // Setting chkEnableColour.Checked below raises chkEnableColour_CheckedChanged, which
            // calls back in here. The flag makes that inner call return at once, and the finally
            // block clears it even if a setter throws.
            if (this.forcingChooseContentColourEnabled) return;
            try
            {
                this.forcingChooseContentColourEnabled = true;
                this.chkEnableColour.Checked = b;
                this.rectColorSwatch.Visible = b;
                this.btnChooseColour.Enabled = b;
            }
            finally
            {
                this.forcingChooseContentColourEnabled = false;
            }
        }
        private void btnChooseColour_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current swatch colour. The swatch only changes on OK, so
            // Cancel keeps the old colour.
            this.colorDialog1.Color = this.rectColorSwatch.FillColor;
            if (this.colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.rectColorSwatch.FillColor = colorDialog1.Color;
            }
        }

        /// <summary>
        /// The dialog is disposed by the using block. Only an OK result replaces the text, which
        /// btnSave_Click saves only if the folder exists.
        /// </summary>
        private void btnEstFolderPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fb = new FolderBrowserDialog { ShowNewFolderButton = false, Description= "Estimation Items Directory" };
            using (fb)
            {
                if (fb.ShowDialog() == DialogResult.OK)
                    txbEstFolderPath.Text = fb.SelectedPath;
            }
        }

        /// <summary>
        /// The full path of the chosen file goes into ManualTextBox. btnSave_Click stores it as the
        /// manual key, and that key decides whether the main window's manual button is visible.
        /// </summary>
        private void BrowseManualButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = "C:\\";
            openFileDialog1.Filter = "All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ManualTextBox.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Ticking is refused unless the runtime version box is 2. Unticking raises this handler
        /// again, but with Checked false the condition fails, so there is no loop.
        /// </summary>
        private void ShowLampTypeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (numRuntimeVersion.Value != 2 && ShowLampTypeCheckBox.Checked)
            {
                MessageBox.Show("Only allowed when runtime version is 2");
                ShowLampTypeCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// The customer, building, contact, e-mail and phone boxes are editable only while the
        /// project name has non-whitespace text.
        /// </summary>
        private void ProjectNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ProjectNameTextBox.Text))
            {
                CustomerNameTextBox.ReadOnly = true;
                BuildingNameTextBox.ReadOnly = true;
                ContactNameTextBox.ReadOnly = true;
                EmailTextBox.ReadOnly = true;
                PhoneTextBox.ReadOnly = true;
            }
            else
            {
                CustomerNameTextBox.ReadOnly = false;
                BuildingNameTextBox.ReadOnly = false;
                ContactNameTextBox.ReadOnly = false;
                EmailTextBox.ReadOnly = false;
                PhoneTextBox.ReadOnly = false;
            }
        }

        private void EmailTextBox_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(EmailTextBox.Text))
            {
                string pattern = @"^\s*[\w\-\+_']+(\.[\w\-\+_']+)*\@[A-Za-z0-9]([\w\.-]*[A-Za-z0-9])?\.[A-Za-z][A-Za-z\.]*[A-Za-z]$";
                if (!string.IsNullOrEmpty(Regex.Replace(EmailTextBox.Text, pattern, string.Empty)))
                {
                    MessageBox.Show("Invalid email address", "Informational");
                    EmailTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// The failure checkboxes follow one pattern. If the e-mail settings are incomplete, the
        /// user is warned and the box is unticked. Ticking enables the delay box and turns -1 into
        /// 0. Unticking disables it and sets -1, the value btnSave_Click stores to turn that alert
        /// off.
        /// </summary>
        private void LampFailureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkEmailSettings())
            {
                System.Windows.Forms.MessageBox.Show("Please update email settings in email tab", "Warning");
                if (LampFailureCheckBox.Checked)
                {
                    // The handler is detached while the box is unticked, so the change does not
                    // call this method again and show the warning a second time.
                    LampFailureCheckBox.CheckedChanged -= new System.EventHandler(this.LampFailureCheckBox_CheckedChanged);
                    LampFailureCheckBox.Checked = false;
                    LampFailureCheckBox.CheckedChanged += new System.EventHandler(this.LampFailureCheckBox_CheckedChanged);
                }
            }
            else if (LampFailureCheckBox.Checked)
            {
                LampFailureTimeDiffNumericUpDown.Enabled = true;
                if (LampFailureTimeDiffNumericUpDown.Value == -1)
                    LampFailureTimeDiffNumericUpDown.Value = 0;
            }
            else
            {
                LampFailureTimeDiffNumericUpDown.Enabled = false;
                LampFailureTimeDiffNumericUpDown.Value = -1;
            }
        }

        /// <summary>
        /// Same pattern as the lamp failure box, applied to ballast failures and their delay box.
        /// </summary>
        private void BallastFailureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkEmailSettings())
            {
                System.Windows.Forms.MessageBox.Show("Please update email settings in email tab", "Warning");
                if (BallastFailureCheckBox.Checked)
                {
                    BallastFailureCheckBox.CheckedChanged -= new System.EventHandler(this.BallastFailureCheckBox_CheckedChanged);
                    BallastFailureCheckBox.Checked = false;
                    BallastFailureCheckBox.CheckedChanged += new System.EventHandler(this.BallastFailureCheckBox_CheckedChanged);
                }
            }
            else if (BallastFailureCheckBox.Checked)
            {
                BallastFailureTimeDiffNumericUpDown.Enabled = true;
                if (BallastFailureTimeDiffNumericUpDown.Value == -1)
                    BallastFailureTimeDiffNumericUpDown.Value = 0;
            }
            else
            {
                BallastFailureTimeDiffNumericUpDown.Enabled = false;
                BallastFailureTimeDiffNumericUpDown.Value = -1;
            }
        }

        /// <summary>
        /// Same pattern as the lamp failure box, applied to device failures and their delay box.
        /// </summary>
        private void DeviceFailureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkEmailSettings())
            {
                System.Windows.Forms.MessageBox.Show("Please update email settings in email tab", "Warning");
                if (DeviceFailureCheckBox.Checked)
                {
                    DeviceFailureCheckBox.CheckedChanged -= new System.EventHandler(this.DeviceFailureCheckBox_CheckedChanged);
                    DeviceFailureCheckBox.Checked = false;
                    DeviceFailureCheckBox.CheckedChanged += new System.EventHandler(this.DeviceFailureCheckBox_CheckedChanged);
                }
            }
            else if (DeviceFailureCheckBox.Checked)
            {
                DeviceFailureTimeDiffNumericUpDown.Enabled = true;
                if (DeviceFailureTimeDiffNumericUpDown.Value == -1)
                    DeviceFailureTimeDiffNumericUpDown.Value = 0;
            }
            else
            {
                DeviceFailureTimeDiffNumericUpDown.Enabled = false;
                DeviceFailureTimeDiffNumericUpDown.Value = -1;
            }
        }

        /// <summary>
        /// Same pattern as the lamp failure box, applied to local control failures and their delay
        /// box.
        /// </summary>
        private void LocalControlFailureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkEmailSettings())
            {
                System.Windows.Forms.MessageBox.Show("Please update email settings in email tab", "Warning");
                if (LocalControlFailureCheckBox.Checked)
                {
                    LocalControlFailureCheckBox.CheckedChanged -= new System.EventHandler(this.LocalControlFailureCheckBox_CheckedChanged);
                    LocalControlFailureCheckBox.Checked = false;
                    LocalControlFailureCheckBox.CheckedChanged += new System.EventHandler(this.LocalControlFailureCheckBox_CheckedChanged);
                }
            }
            else if (LocalControlFailureCheckBox.Checked)
            {
                LocalControlFailureTimeDiffNumericUpDown.Enabled = true;
                if (LocalControlFailureTimeDiffNumericUpDown.Value == -1)
                    LocalControlFailureTimeDiffNumericUpDown.Value = 0;
            }
            else
            {
                LocalControlFailureTimeDiffNumericUpDown.Enabled = false;
                LocalControlFailureTimeDiffNumericUpDown.Value = -1;
            }
        }
    }
}
