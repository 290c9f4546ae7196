/*
 * Fills the options form from project settings held by the project server, and supplies the
 * helpers that go with it. LoadSettingsFromDB works through the settings one at a time. For most
 * keys it calls GetKeyValue and, if nothing is stored, writes a default with SetKeyValue. It then
 * reads the key again and copies the text into a control, converting it to a number or a boolean
 * where the control needs one. Some checkboxes and text boxes are instead handed to
 * SettingControlHelper.InitForSetting, all with one shared SettingSaveTrigger, and the
 * graphic-style choices depend on a license check.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Linq;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;
using System.Drawing;
using Zalvanix.ZMC.Global;

namespace Zalvanix.ZMC.Client
{
    public partial class frmOptions : Form
    {
        #region LoadSettings

        /// <summary>
        /// Loads settings from database.
        /// </summary>
        private void LoadSettingsFromDB()
        {
            // Any exception ends loading at that point and is shown: the fields after it keep
            // their designer values. The handler subscription below is made either way.
            try
            {
                // With no project server nothing below runs, so every control keeps its designer
                // value and nothing is written to the store.
                if (projectServer != null)
                {
                    // Each setting follows the same pattern: look it up, store a default when it
                    // is absent so the store holds a value from now on, then read it again and use
                    // it. The second read is what reaches the control, so the value shown is
                    // always the stored one.
                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASCloseDown) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASCloseDown, "0");
                    }
                    // Convert.ToInt32 throws FormatException on a stored value that is not a whole
                    // number. The exception goes to the catch below and stops the rest of the
                    // load.
                    numCloseDown.Value = Convert.ToInt32(projectServer.GetKeyValue(ProjectSettings.CONST_ASCloseDown));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASCustomReplaceCommand) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASCustomReplaceCommand, "BLIND");
                    }
                    txtCustomReplace.Text = projectServer.GetKeyValue(ProjectSettings.CONST_ASCustomReplaceCommand);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASDefaultDriveClient) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASDefaultDriveClient, "C:\\");
                    }
                    txtDefaultDrive.Text = projectServer.GetKeyValue(ProjectSettings.CONST_ASDefaultDriveClient);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASDemoMode) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASDemoMode, "false");
                    }
                    // SelectedItem is matched against the list items as an exact string, so the
                    // stored text has to be spelled just like an item for it to be selected.
                    cmbDemoMode.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASDemoMode);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff, "false");
                    }
                    cmbDisablePhotoCell.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASEnableRepeatDelay) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASEnableRepeatDelay, "false");
                    }
                    // ToLower lets a value stored as "False" or "TRUE" still match the lower-case
                    // items in the list.
                    cmbEnableRepeatDelay.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASEnableRepeatDelay).ToLower();

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASExportTool) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASExportTool, "false");
                    }
                    cmbExportTool.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASExportTool).ToLower();

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASGraphicRed) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASGraphicRed, "255");
                    }
                    // The three colour parts default to "255" each, so a fresh project gets 255,
                    // 255, 255 in these controls.
                    numRed.Value = Convert.ToInt32(projectServer.GetKeyValue(ProjectSettings.CONST_ASGraphicRed));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASGraphicBlue) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASGraphicBlue, "255");
                    }
                    numBlue.Value = Convert.ToInt32(projectServer.GetKeyValue(ProjectSettings.CONST_ASGraphicBlue));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASGraphicGreen) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASGraphicGreen, "255");
                    }
                    numGreen.Value = Convert.ToInt32(projectServer.GetKeyValue(ProjectSettings.CONST_ASGraphicGreen));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASGraphicColor) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASGraphicColor, "11");
                    }
                    numGraphiccolor.Value = Convert.ToInt32(projectServer.GetKeyValue(ProjectSettings.CONST_ASGraphicColor));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASHasSoundCardClient) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASHasSoundCardClient, "false");
                    }
                    cmbhasSoundCard.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASHasSoundCardClient);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASRepeatDelay) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASRepeatDelay, "0");
                    }
                    // The value is read as a long so that a large stored number can be
                    // range-checked below instead of failing to convert to int.
                    long repeatDelay = Convert.ToInt64(projectServer.GetKeyValue(ProjectSettings.CONST_ASRepeatDelay));
                    // Values outside 1 to 100000, including the stored default of 0, are shown as
                    // 1; only the control is changed, and the stored value stays as it was until
                    // the form saves it.
                    if (repeatDelay < 1 || repeatDelay > 100000) repeatDelay = 1;
                    numRepeatDelay.Value = repeatDelay;

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASShowCorridoorFixButton) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASShowCorridoorFixButton, "false");
                    }
                    cmbShowCorridorFix.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASShowCorridoorFixButton).ToLower();

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASShowMerge) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASShowMerge, "false");
                    }
                    cmbShowMerge.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASShowMerge).ToLower();

                    // Convert.ToBoolean reads the stored "False" back regardless of case.
                    if (projectServer.GetKeyValue(ProjectSettings.CONST_RenameModulesEnabled) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_RenameModulesEnabled, "False");
                    }
                    RenameModulesCheckBox.Checked = Convert.ToBoolean(projectServer.GetKeyValue(ProjectSettings.CONST_RenameModulesEnabled));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASStatusTimer) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASStatusTimer, "0");
                    }
                    // Convert.ToUInt32 throws OverflowException on a negative stored value such as
                    // "-5", which ends the load.
                    numStatusTimer.Value = Convert.ToUInt32(projectServer.GetKeyValue(ProjectSettings.CONST_ASStatusTimer));


                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASTelephoneVersion) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASTelephoneVersion, "0");
                    }
                    txttelephoneVersion.Text = projectServer.GetKeyValue(ProjectSettings.CONST_ASTelephoneVersion);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASWebPath) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASWebPath, "");
                    }
                    txtWebPath.Text = projectServer.GetKeyValue(ProjectSettings.CONST_ASWebPath);

                    // This assignment runs before any default exists for this key. The same box is
                    // filled again further down, after an empty default has been stored.
                    ManualTextBox.Text = projectServer.GetKeyValue(ProjectSettings.CONST_OAndMManual);

                    // Only the default is stored here. The checkbox for this key is set up later
                    // through SettingControlHelper.InitForSetting.
                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ShowEmergencyFittings) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ShowEmergencyFittings, "false");
                    }

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASZebraPrinter) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASZebraPrinter, "");
                    }
                    txtZebraPrinter.Text = projectServer.GetKeyValue(ProjectSettings.CONST_ASZebraPrinter);

                    // The stored style has to equal one of the enum's string names exactly,
                    // because FindIndex compares with == and is case-sensitive.
                    string runtimeStyle = projectServer.GetKeyValue(ProjectSettings.CONST_RuntimeDashboardStyle);
                    var enumItems = BaseUtil.GetEnumStringList<ZMCBase.Enums.RuntimeDashboardStyle>();
                    var index = enumItems.FindIndex(s => s == runtimeStyle);
                    // A missing style, or a stored name that is no longer in the enum, falls back
                    // to the first name in the list. That name is written back to the store, and
                    // index 0 is selected.
                    if(runtimeStyle == null || index == -1)
                    {
                        runtimeStyle = enumItems[0];
                        projectServer.SetKeyValue(ProjectSettings.CONST_RuntimeDashboardStyle, runtimeStyle);
                        index = 0;
                    }
                    // DataSource is set before SelectedIndex because the index refers to a
                    // position in enumItems. Setting the index first would point into a list the
                    // combo box does not have yet.
                    cmbRuntimeDashboardStyle.DataSource = enumItems;
                    cmbRuntimeDashboardStyle.SelectedIndex = index;

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASGRAPHICSFIXEDFORECOLOUR) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASGRAPHICSFIXEDFORECOLOUR, "Full Colour");
                    }
                    cmbFixedForeColor.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASGRAPHICSFIXEDFORECOLOUR);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASGRAPHICSBACKCOLOUR) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASGRAPHICSBACKCOLOUR, "White");
                    }
                    cmbgraphicBackColor.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASGRAPHICSBACKCOLOUR);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASDefaultDriveServer) == null)
		            {
			            projectServer.SetKeyValue(ProjectSettings.CONST_ASDefaultDriveServer, "C:\\");
		            }
		            txtServerDefaultDrive.Text = projectServer.GetKeyValue(ProjectSettings.CONST_ASDefaultDriveServer);

		            if (projectServer.GetKeyValue(ProjectSettings.CONST_ASHasSoundCardServer) == null)
		            {
			            projectServer.SetKeyValue(ProjectSettings.CONST_ASHasSoundCardServer, "false");
		            }
		            cmbHasSoundCardServer.SelectedItem = projectServer.GetKeyValue(ProjectSettings.CONST_ASHasSoundCardServer);

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASTimingNvDelay) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASTimingNvDelay, "0");
                    }
                    // Convert.ToDecimal reads the stored text, so a value such as "0.0" becomes 0,
                    // and values with a fractional part are kept.
                    numNvTimingDelay.Value = Convert.ToDecimal(projectServer.GetKeyValue(ProjectSettings.CONST_ASTimingNvDelay));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASEmergencyTestNvDelay) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASEmergencyTestNvDelay, "0");
                    }
                    numEmergencyTestNvDelay.Value = Convert.ToDecimal(projectServer.GetKeyValue(ProjectSettings.CONST_ASEmergencyTestNvDelay));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASLampFailureVersion) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASLampFailureVersion, "0.0");
                    }
                    numLampFailureVersion.Value = Convert.ToDecimal(projectServer.GetKeyValue(ProjectSettings.CONST_ASLampFailureVersion));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASBallastFailureVersion) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASBallastFailureVersion, "0.0");
                    }
                    numBallastVersion.Value = Convert.ToDecimal(projectServer.GetKeyValue(ProjectSettings.CONST_ASBallastFailureVersion));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASCommonBackgroundColour) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASCommonBackgroundColour, "");
                    }
                    // The stored colour is either empty, meaning no custom colour, or the swatch
                    // colour's ARGB value written as a decimal integer.
                    setContentBackgroundColour(projectServer.GetKeyValue(ProjectSettings.CONST_ASCommonBackgroundColour));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure, "false");
                    }
                    // Convert.ToBoolean accepts "true" and "false" in any case. Any other text
                    // throws FormatException and ends the load.
                    chkShowEmerFail.Checked = Convert.ToBoolean(projectServer.GetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure));

                    if (projectServer.GetKeyValue(ProjectSettings.CONST_OAndMManual) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_OAndMManual, "");
                    }
                    ManualTextBox.Text = projectServer.GetKeyValue(ProjectSettings.CONST_OAndMManual);

                 
                    if (projectServer.GetKeyValue(ProjectSettings.CONST_RuntimeVersion) == null)
                    {
                        projectServer.SetKeyValue(ProjectSettings.CONST_RuntimeVersion, "2");
                    }
                    // A missing runtime version is stored as "2" before the control is set.
                    numRuntimeVersion.Value = Convert.ToInt32(projectServer.GetKeyValue(ProjectSettings.CONST_RuntimeVersion));

                    setClientPortalProjectTextbox();

                    // No default is written for this key. When the value is missing or blank, the
                    // checkbox keeps whatever state it already had.
                    var keyValue = projectServer.GetKeyValue(ProjectSettings.CONST_AllowOnlyAuthenticatedUsers);
                    if (!string.IsNullOrWhiteSpace(keyValue)) AllowOnlyAuthenticatedUsersCheckBox.Checked = Convert.ToBoolean(keyValue);

                    //for many settings, we can use the SettingControlHelper class
                    saveTrigger = new SettingSaveTrigger();
                    SettingControlHelper.InitForSetting(chkShowEmergencyFitting, ProjectSettings.CONST_ShowEmergencyFittings, false, projectServer, saveTrigger);
                    SettingControlHelper.InitForSetting(chkLogLightingCommands, ProjectSettings.CONST_LogGraphicLightingCommands, false, projectServer, saveTrigger);

		            SettingControlHelper.InitForSetting(ckbShowModulesInSubsystem1, ProjectSettings.CONST_ASShowModulesInSubsystem1, false, projectServer, saveTrigger);
		            SettingControlHelper.InitForSetting(chkBlindPaddingMax, ProjectSettings.CONST_BlindsEmptyParamsMax, false, projectServer, saveTrigger);
		            SettingControlHelper.InitForSetting(HighlightEmergencyLampsCheckBox, ProjectSettings.CONST_HighlightEmergencyLamps, false, projectServer, saveTrigger);
                    SettingControlHelper.InitForSetting(chkAutoExportEMResults, ProjectSettings.CONST_AutoExportEmergencyReports, false, projectServer, saveTrigger);
                    SettingControlHelper.InitForSetting(EnableEmergencyReportsEmailCheckBox, ProjectSettings.CONST_EnableEmailingEmergencyReports, false, projectServer, saveTrigger);


                    // These three keys get no default. A null from the store makes the TextBox
                    // show an empty string.
                    EmailSubjectTextBox.Text = projectServer.GetKeyValue(ProjectSettings.CONST_EmailSubjectEmergencyReports);
                    EmergencyReportsEmailAddressTextBox.Text = projectServer.GetKeyValue(ProjectSettings.CONST_EmailAddressesEmergencyReports);
                    CoveringLetterPathTextBox.Text = projectServer.GetKeyValue(ProjectSettings.CONST_EmailCoverLetterEmergencyReports);

                    //enable/disable the controls relating to emailing emergency reports.
                    CoveringLetterPathTextBox.Enabled = BrowseButton.Enabled = EmergencyReportsEmailAddressTextBox.Enabled = EmailSubjectTextBox.Enabled =
                        EnableEmergencyReportsEmailCheckBox.Checked;

		            SettingControlHelper.InitForSetting(txtHeatmapApiKey, ProjectSettings.CONST_HeatmapAPIKey, "", projectServer, saveTrigger);
		            // The default server name depends on the data server's SQL Server version; see
		            // getDefaultHeatmapServer.
		            SettingControlHelper.InitForSetting(txtHeatmapServer, ProjectSettings.CONST_HeatmapServerKey, getDefaultHeatmapServer(), projectServer, saveTrigger);

                    _emTestFailDesc = projectServer.GetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription);
                    // A null or empty description is replaced by the default battery-failure text,
                    // and that text is saved. The key therefore always holds text once the form
                    // has loaded.
                    if (String.IsNullOrEmpty(_emTestFailDesc))
                    {
                        _emTestFailDesc = EmergencyTestResult.GetDefaultBatteryFailDesc();
                        projectServer.SetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription, _emTestFailDesc);
                    }
		            txbEMTestFailDesc.Text = _emTestFailDesc;

		            // These three flags are on only when the stored text is exactly "TRUE". A
		            // stored "True", "true" or null leaves the box unchecked, and no default is
		            // written.
		            chkPollWhenBound.Checked = projectServer.GetKeyValue(ProjectSettings.CONST_PollBackgroundMSWhenBound) == "TRUE";
		            ShowLampTypeCheckBox.Checked = projectServer.GetKeyValue(ProjectSettings.CONST_ShowLampTypeInFailures) == "TRUE";
		            EnableAutoCommissioningCheckBox.Checked = projectServer.GetKeyValue(ProjectSettings.CONST_EnableAutoCommissioning) == "TRUE";

		            var backupCommandTimeOutText = projectServer.GetKeyValue(ProjectSettings.CONST_BackupCommandTimeOut);
		            // A missing timeout shows 30 but is not saved. Non-numeric text throws
		            // FormatException.
		            numBackupCommandTimeOut.Value =  backupCommandTimeOutText == null ? 30 : Convert.ToInt32(backupCommandTimeOutText);
                    // With the AdvancedPDRanges license, the style picker is made visible and
                    // style key 2 ("Estimation") is offered. Without it, key 2 is taken out of
                    // s_GraphicStyles. The dictionary is changed in place, so the result of this
                    // check stays in it for later loads.
                    if (projectServer.IsLicenseValid(LicenseTypes.AdvancedPDRanges))
                    {
                        lblGraphicStyle.Visible = true;
                        cmbGraphicStyle.Visible = true;

                        string value = null;
                        // TryGetValue leaves value null when key 2 is absent, so the add below
                        // runs only when the entry is missing or has empty text.
                        s_GraphicStyles.TryGetValue(2, out value);
                        if (string.IsNullOrEmpty(value))
                        {
                            s_GraphicStyles.Add(2, "Estimation");
                        }

                        // Binding through a BindingSource shows the dictionary's KeyValuePair
                        // items. ValueMember and DisplayMember then pick the numeric key as the
                        // value and the text as what the user sees.
                        cmbGraphicStyle.DataSource = new BindingSource(s_GraphicStyles, null);
                        cmbGraphicStyle.ValueMember = "Key";
                        cmbGraphicStyle.DisplayMember = "Value";
                        // Convert.ToBoolean returns false for a null string, so a missing
                        // UsePDRangeShape key leaves the box unchecked.
                        UsePDRangeShapeCheckBox.Checked = Convert.ToBoolean(projectServer.GetKeyValue(ProjectSettings.CONST_UsePDRangeShape));
                        _graphicStyle = projectServer.GetKeyValue(ProjectSettings.CONST_GraphicStyle);
                        if (string.IsNullOrEmpty(_graphicStyle))
                        {
                            _graphicStyle = "0";
                            projectServer.SetKeyValue(ProjectSettings.CONST_GraphicStyle, _graphicStyle);
                        }
                        // The stored style is compared with each key's string form. For example, a
                        // stored "2" selects the position of key 2. Keys.ToList and the
                        // BindingSource list the same dictionary in the same order, so the
                        // positions line up. A value that is not found gives -1, which clears the
                        // selection.
                        cmbGraphicStyle.SelectedIndex = s_GraphicStyles.Keys.ToList().FindIndex(k => k.ToString().Equals(_graphicStyle));
                    }
                    else
                    {
                        // Without the license, key 2 is removed before binding, so "Estimation"
                        // cannot be chosen. A stored "2" then finds no key and leaves the picker
                        // with nothing selected.
                        s_GraphicStyles.Remove(2);
                        cmbGraphicStyle.DataSource = new BindingSource(s_GraphicStyles, null);
                        cmbGraphicStyle.ValueMember = "Key";
                        cmbGraphicStyle.DisplayMember = "Value";
                        _graphicStyle = projectServer.GetKeyValue(ProjectSettings.CONST_GraphicStyle);
                        if (string.IsNullOrEmpty(_graphicStyle))
                        {
                            _graphicStyle = "0";
                            projectServer.SetKeyValue(ProjectSettings.CONST_GraphicStyle, _graphicStyle);
                        }
                        cmbGraphicStyle.SelectedIndex = s_GraphicStyles.Keys.ToList().FindIndex(k => k.ToString().Equals(_graphicStyle));
                    }
                }
            }
            catch (Exception ex)
            {
                // Message.Show reports only the first failure. Every control after the failing
                // setting keeps the value it had before.
                MessageBox.Show("The stored settings could not all be loaded: " + ex.Message, "Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The handler is attached only after EnableAutoCommissioningCheckBox.Checked has
                // been set above. That way the value loaded from the store does not raise
                // CheckedChanged as if the user had clicked the box.
                EnableAutoCommissioningCheckBox.CheckedChanged += EnableAutoCommissioningCheckBox_CheckedChanged;
            }
        }
        #endregion

        /// <summary>
        /// Returns the project's SQLServer when the data server reports SQL Server 2019 or newer.
        /// Otherwise it returns the named instance Sql2019 on the local machine, which is what the
        /// leading "." stands for.
        /// </summary>
        private string getDefaultHeatmapServer()
        {
            if (_dataServer.IsSql2019OrBetter()) return projectServer.SQLServer;
            else return ".\\Sql2019";
        }

        /// <summary>
        /// Reads a boolean setting into a checkbox in the same read, default-and-save, convert
        /// pattern as above. A missing value is stored as lower-case "true" or "false". Any stored
        /// text other than a boolean in some letter case makes Convert.ToBoolean throw
        /// FormatException.
        /// </summary>
        private void getBoolSetting(CheckBox cbx, string settingName, bool defaultValue)
        {
            var on = projectServer.GetKeyValue(settingName);
            if (on == null)
            {
                on = defaultValue ? "true" : "false";
                projectServer.SetKeyValue(settingName, on);
            }
            cbx.Checked = Convert.ToBoolean(on);
        }

        /// <summary>
        /// An empty value turns the colour choice off. Any other value turns it on and, if it
        /// parses as an int, becomes the swatch colour. For example, "-65536" is ARGB FFFF0000,
        /// opaque red. Text that does not parse leaves the choice on, but the swatch keeps its
        /// current colour.
        /// </summary>
        private void setContentBackgroundColour(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                setChooseContentColourEnabled(false);
            }
            else
            {
                setChooseContentColourEnabled(true);
                int argb;
                if (!int.TryParse(s, out argb)) return;

                rectColorSwatch.FillColor = Color.FromArgb(argb);
            }
        }

        /// <summary>
        /// This is the reverse of setContentBackgroundColour. It returns an empty string when
        /// chkEnableColour is unchecked, otherwise the swatch colour's ARGB as a decimal integer,
        /// for example "-65536" for opaque red. The result can be stored and read back unchanged.
        /// </summary>
        private string getContentBackgroundColour()
        {
            if (chkEnableColour.Checked == false) return "";
            return rectColorSwatch.FillColor.ToArgb().ToString();
        }

        protected override void Dispose( bool disposing )
        {
            // The components container is released only when disposing is true, that is, on a call
            // to Dispose rather than from the finalizer. base.Dispose runs in both cases.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
