/*
 * Backs a tabbed options dialog for a project. The tabs left visible depend on which constructor
 * ran, on licence checks, on whether a database aggregator is present and on a key chord held
 * while loading. Either the first constructor or LoadSettings stores the project server and data
 * server. LoadSettings then fetches the aggregator before the estimation and project-management
 * loaders run, because both branch on it. Each loader copies stored key values or database rows
 * into controls, and the email-failure loader can also write reset values back to the server. Tabs
 * are removed by name through RemoveTab, which ignores pages that are already gone, so removing a
 * tab twice does no harm.
 */
using LicenseProvider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;
using LightscapeDbAggregator.Aggregator;
using Zalvanix.ZMC.Base;

namespace Zalvanix.ZMC.Client
{
    public partial class frmOptions : Form
    {
        /// <summary>
        /// Each constructor calls InitializeComponent before it touches any of these controls; the
        /// tab pages among them are later looked up by their Name and removed as licence and mode
        /// require.
        /// </summary>
        private System.Windows.Forms.TabControl tabOptions;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numPingFrequency;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWebAddress;
        private System.Windows.Forms.Button btnGotoAddress;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtProjectGUID;
        private System.Windows.Forms.Button btnPing;
        private System.Windows.Forms.TabPage tbGeneralSettings;
        private System.Windows.Forms.TableLayoutPanel tbpnlbase;
        private System.Windows.Forms.Label lblCloseDown;
        private System.Windows.Forms.Label lblHasSoundCard;
        private System.Windows.Forms.Label lblWebPath;
        private System.Windows.Forms.Label lblDisablePhotocellControllerOnOff;
        private System.Windows.Forms.ComboBox cmbDisablePhotoCell;
        private System.Windows.Forms.ComboBox cmbhasSoundCard;
        private System.Windows.Forms.TextBox txtWebPath;
        private System.Windows.Forms.NumericUpDown numCloseDown;
        private System.Windows.Forms.TabPage tbGraphicSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.NumericUpDown numGraphiccolor;
        private System.Windows.Forms.NumericUpDown numStatusTimer;
        private System.Windows.Forms.NumericUpDown numRepeatDelay;
        private System.Windows.Forms.TextBox txtCustomReplace;
        private System.Windows.Forms.ComboBox cmbEnableRepeatDelay;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.NumericUpDown numBlue;
        private System.Windows.Forms.NumericUpDown numGreen;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown numRed;
        private System.Windows.Forms.TabPage tbEngineerSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox cmbShowCorridorFix;
        private System.Windows.Forms.Label lblShowCorridoorFixButton;
        private System.Windows.Forms.TextBox txttelephoneVersion;
        private System.Windows.Forms.Label lblTelephoneVersion;
        private System.Windows.Forms.ComboBox cmbExportTool;
        private System.Windows.Forms.Label lblExportTool;
        private System.Windows.Forms.TextBox txtDefaultDrive;
        private System.Windows.Forms.Label lblDefaultDrive;
        private System.Windows.Forms.ComboBox cmbDemoMode;
        private System.Windows.Forms.Label lblDemoMode;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.TextBox txtZebraPrinter;
        private System.Windows.Forms.Label lblZebraPrinter;
        private System.Windows.Forms.TabPage tbServerSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label lblEmergencyTestNvDelay;
        private System.Windows.Forms.NumericUpDown numEmergencyTestNvDelay;
        private System.Windows.Forms.NumericUpDown numNvTimingDelay;
        private System.Windows.Forms.TextBox txtServerDefaultDrive;
        private System.Windows.Forms.Label lblBallastFailureVersion;
        private System.Windows.Forms.Label lblLampFailureVersion;
        private System.Windows.Forms.Label lblTimingDelay;
        private System.Windows.Forms.ComboBox cmbHasSoundCardServer;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numBallastVersion;
        private System.Windows.Forms.NumericUpDown numLampFailureVersion;
        private System.Windows.Forms.ComboBox cmbgraphicBackColor;
        private System.Windows.Forms.ComboBox cmbFixedForeColor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabEMail;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtEMailSender;
        private System.Windows.Forms.TextBox txtSmtpHost;
        private System.Windows.Forms.TextBox txtSmtpPort;
        private System.Windows.Forms.TextBox txtSmtpUserName;
        private System.Windows.Forms.TextBox txtSmtpPassword;
        private System.Windows.Forms.CheckBox chkEmlSSL;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ComboBox cmbShowMerge;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnChooseColour;
        private System.Windows.Forms.CheckBox chkEnableColour;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectColorSwatch;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.CheckBox chkShowEmerFail;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TabPage tbEstimationSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TextBox txbEstFolderPath;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnEstFolderPath;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox txbEMTestFailDesc;
        private System.Windows.Forms.Label lblServerDefaultDrive;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox ckbShowModulesInSubsystem1;
        private System.Windows.Forms.Label lblGraphicStyle;
        private System.Windows.Forms.ComboBox cmbGraphicStyle;
        private System.Windows.Forms.Button BrowseManualButton;
        private System.Windows.Forms.TextBox ManualTextBox;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.CheckBox chkShowEmergencyFitting;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.CheckBox chkPollWhenBound;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.CheckBox chkLogLightingCommands;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.NumericUpDown numRuntimeVersion;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckBox chkBlindPaddingMax;
        private System.Windows.Forms.Label ShowLampTypeLabel;
        private System.Windows.Forms.CheckBox ShowLampTypeCheckBox;
        private System.Windows.Forms.Label EnableAutoCommissioningLabel;
        private System.Windows.Forms.CheckBox EnableAutoCommissioningCheckBox;
        private System.Windows.Forms.TabPage tbProjectManagementSettings;
        private System.Windows.Forms.TextBox PhoneTextBox;
        private System.Windows.Forms.TextBox BuildingNameTextBox;
        private System.Windows.Forms.Label BuildingNameLabel;
        private System.Windows.Forms.Label PhoneLabel;
        private System.Windows.Forms.TextBox EmailTextBox;
        private System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.TextBox ContactNameTextBox;
        private System.Windows.Forms.Label ContactNameLabel;
        private System.Windows.Forms.TextBox CustomerNameTextBox;
        private System.Windows.Forms.Label CustomerNameLabel;
        private System.Windows.Forms.TextBox ProjectNameTextBox;
        private System.Windows.Forms.Label ProjectNameLabel;
        private SettingSaveTrigger saveTrigger;
        private System.Windows.Forms.TabPage tbTrackEmailFailureSettings;
        private System.Windows.Forms.NumericUpDown LampFailureTimeDiffNumericUpDown;
        private System.Windows.Forms.Label LampFailureTimeDiffLabel;
        private System.Windows.Forms.Label SendEmailForFailuresLabel;
        private System.Windows.Forms.CheckBox LampFailureCheckBox;
        private System.Windows.Forms.NumericUpDown LocalControlFailureTimeDiffNumericUpDown;
        private System.Windows.Forms.Label LocalControlFailureTimeDiffLabel;
        private System.Windows.Forms.CheckBox LocalControlFailureCheckBox;
        private System.Windows.Forms.NumericUpDown DeviceFailureTimeDiffNumericUpDown;
        private System.Windows.Forms.Label DeviceFailureTimeDiffLabel;
        private System.Windows.Forms.CheckBox DeviceFailureCheckBox;
        private System.Windows.Forms.NumericUpDown BallastFailureTimeDiffNumericUpDown;
        private System.Windows.Forms.Label BallastFailureTimeDiffLabel;
        private System.Windows.Forms.CheckBox BallastFailureCheckBox;
        /// <summary>
        /// Holds the data set read in loadProjectManagementSettings; its "dbo.tb_projects" table
        /// supplies the project, customer, building and contact text boxes.
        /// </summary>
        private DataSet projectManagementDs;
        private System.Windows.Forms.Button clearPortalButton;
        private System.Windows.Forms.Label backupCommandTimeOutLabel;
        private System.Windows.Forms.NumericUpDown numBackupCommandTimeOut;
        private System.Windows.Forms.Label HighlightEmergencyLampsLabel;
        private System.Windows.Forms.CheckBox HighlightEmergencyLampsCheckBox;
        private System.Windows.Forms.Label EnableRenameModulesLabel;
        private System.Windows.Forms.Label RuntimeDashBoardStyleLabel;
        private System.Windows.Forms.ComboBox cmbRuntimeDashboardStyle;
        private System.Windows.Forms.CheckBox RenameModulesCheckBox;
        private System.Windows.Forms.Label UsePDRangeShapeLabel;
        private System.Windows.Forms.CheckBox UsePDRangeShapeCheckBox;
        private System.Windows.Forms.Label AllowOnlyAuthenticatedUsersLabel;
        private System.Windows.Forms.CheckBox AllowOnlyAuthenticatedUsersCheckBox;
        private System.Windows.Forms.Button clientPortalButton;
        private System.Windows.Forms.Label clientPortalProjectLabel;
        private System.Windows.Forms.TextBox clientPortalProjectTextbox;
        private System.Windows.Forms.TabPage tbIPModules;
        private System.Windows.Forms.Button btnApiKeyTest;
        private System.Windows.Forms.TextBox txtHeatmapApiKey;
        private System.Windows.Forms.Label heatMappingLabel;
        private System.Windows.Forms.TextBox txtHeatmapServer;
        private System.Windows.Forms.Label sqlServerLabel;
        private System.Windows.Forms.Button RestoreDbButton;
        private System.Windows.Forms.Button BackupDbButton;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.CheckBox chkAutoExportEMResults;
        /// <summary>
        /// Taken from the project server in LoadSettings and null before that; while it is null the
        /// estimation tab is not removed on its account, and project details come from the first
        /// project row.
        /// </summary>
        private IDbAggregator dbAggregator;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label EnableEmergencyReportsEmailLabel;
        private System.Windows.Forms.Label EmergencyReportsEmailAddressLabel;
        private System.Windows.Forms.Label EmailSubjectLabel;
        private System.Windows.Forms.Label CoveringLetterPathLabel;
        private System.Windows.Forms.CheckBox EnableEmergencyReportsEmailCheckBox;
        private System.Windows.Forms.TextBox EmergencyReportsEmailAddressTextBox;
        private System.Windows.Forms.TextBox EmailSubjectTextBox;
        private System.Windows.Forms.TextBox CoveringLetterPathTextBox;
        private System.Windows.Forms.TableLayoutPanel tlpIPSettings;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button BrowseButton;
        private string heatMapFolderPath;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Copied from the isSetting argument of LoadSettings; only when it is true does that
        /// method fill the colour combos, load stored settings and offer the engineer tab.
        /// </summary>
        bool isSettings = false;
        /// <summary>
        /// Set by the first constructor or by LoadSettings; after the parameterless constructor it
        /// stays null until LoadSettings runs.
        /// </summary>
        IProjectServer projectServer = null;
        IDataServer _dataServer;
        /// <summary>
        /// Starts as "0" and is exposed read-only through GraphicStyle, so callers see "0" unless
        /// the class assigns another value.
        /// </summary>
        string _graphicStyle = "0";
        public string GraphicStyle
        {
            get
            {
                return _graphicStyle;
            }
        }
        private string _emTestFailDesc;

        /// <summary>
        /// Reads the checkbox live, so it reflects the user's current tick even if nothing has been
        /// saved.
        /// </summary>
        public bool ShowModulesInSubsystem1
        {
            get
            {
                return ckbShowModulesInSubsystem1.Checked;
            }
        }
        bool emailSettingsLoaded = false;
        bool emailSettingsChanged = false;
        bool forcingChooseContentColourEnabled = false;

        /// <summary>
        /// Creates the controls first, because every following line reads or writes them. It then
        /// fills the ping tab from the server's NSS values and removes the engineer, general,
        /// graphic and server tabs. dbAggregator is still null here, so loadEstimationSettings
        /// decides the estimation tab only from the licence and the shared-folder key.
        /// </summary>
        public frmOptions(IProjectServer ProjectServer, IDataServer dataServer)
        {
            InitializeComponent();
            projectServer = ProjectServer;
            // A NumericUpDown throws ArgumentOutOfRangeException when it is given a value outside
            // its Minimum..Maximum, so the stored ping frequency has to lie within that range.
            numPingFrequency.Value = projectServer.NSSPingFrequency;
            txtWebAddress.Text = projectServer.NSSWebsiteAddress;
            txtProjectGUID.Text = projectServer.ProjectGUID;
            _dataServer = dataServer;
            RemoveTab(tabOptions.TabPages["tbEngineerSettings"]);
            RemoveTab(tabOptions.TabPages["tbGeneralSettings"]);
            
            RemoveTab(tabOptions.TabPages["tbGraphicSettings"]);
            RemoveTab(tabOptions.TabPages["tbServerSettings"]);
            loadEstimationSettings();
        }

        /// <summary>
        /// Keeps every tab except the ping page. A key lookup on TabPages matches a page's Name
        /// ignoring case and returns null when no page has that name, and RemoveTab accepts null.
        /// </summary>
        public frmOptions()
        {
            InitializeComponent();
            RemoveTab(tabOptions.TabPages["tabpage1"]);
        }



        /// <summary>
        /// populates the default colour selection combo, colours that are visible or "light" enough to be used for monochrome drawing colours will be excluded.
        /// </summary>
        /// <returns></returns>
        private bool PopulateColourCombo()
        {
            // Builds the colour list once and fills both combos from it; "Full Colour" is offered
            // only as a foreground choice.
            List<string> lstcolors = new List<string>();
            // Enum.GetNames returns the names ordered by their underlying value, so the combos
            // list colours in KnownColor order.
            string[] names = Enum.GetNames(typeof(KnownColor));
            KnownColor kc;
            foreach (string s in names)
            {
                // Each name is parsed back to its enum value so that it can be compared by
                // position with Transparent.
                kc = (KnownColor)Enum.Parse(typeof(KnownColor), s);

                // Only colours after Transparent are offered; it and the system colours before it are left out.
                if (kc > KnownColor.Transparent)
                {
                    lstcolors.Add(s);
                }
            }

            cmbFixedForeColor.Items.Clear();
            // "Full Colour" sits at index 0 and is the default selection, so the foreground starts
            // out in colour rather than fixed to one hue.
            cmbFixedForeColor.Items.Add("Full Colour");
            cmbFixedForeColor.Items.AddRange(lstcolors.ToArray());
            cmbFixedForeColor.SelectedIndex = 0;

            cmbgraphicBackColor.Items.Clear();
            cmbgraphicBackColor.Items.AddRange(lstcolors.ToArray());
            // White lies after Transparent in KnownColor, so it is in the list and becomes the
            // default background; if IndexOf returned -1, the combo would simply show no
            // selection.
            cmbgraphicBackColor.SelectedIndex = cmbgraphicBackColor.Items.IndexOf("White");

            // The method returns true on every path.
            return true;
        }

        /// <summary>
        /// The setter is private, so only this class can mark the estimation settings as changed.
        /// </summary>
        public bool IsEstimationSettingDirty { get; private set; }


        /// <summary>
        /// Estimation Setting
        /// </summary>
        // load estimation settings
        private void loadEstimationSettings()
        {
            // The flag is true only when the stored value is non-blank and Convert.ToBoolean
            // parses it as true. For example, "True" gives true and "false" gives false, while a
            // blank value gives false without Convert being called. Text other than a boolean word
            // makes Convert.ToBoolean throw FormatException.
            var IsUseCommonEstItemFolder = !string.IsNullOrWhiteSpace(projectServer.GetKeyValue(ProjectSettings.CONST_UseShared_EstimationItemsFolder)) && Convert.ToBoolean(projectServer.GetKeyValue(ProjectSettings.CONST_UseShared_EstimationItemsFolder));
            // The estimation tab stays only when the Estimation licence is valid and the shared
            // items folder is not in use. The chained assignment puts the same folder path into
            // the text box and the cached field.
            if (projectServer != null && projectServer.IsLicenseValid(Zalvanix.ZMC.Global.LicenseTypes.Estimation) && !IsUseCommonEstItemFolder)
                _EstimationItemFolderPath = txbEstFolderPath.Text = EstimationView.Estimation_Item_Folder_Path;
            
            else
            {
                // Without a valid licence, or when the shared folder is used, both the engineer
                // and estimation tabs go. If this method runs a second time, the lookups return
                // null and RemoveTab does nothing.
                RemoveTab(tabOptions.TabPages["tbEngineerSettings"]);
                RemoveTab(tabOptions.TabPages["tbEstimationSettings"]);
            }
            // Once an aggregator is present, the estimation tab is removed even when it is
            // licensed. The null and Contains checks make the removal run only while the page is
            // still in the collection.
            if (dbAggregator != null)
            {
                if (tabOptions.TabPages["tbEstimationSettings"] != null && tabOptions.TabPages.Contains(tabOptions.TabPages["tbEstimationSettings"]))
                    RemoveTab(tabOptions.TabPages["tbEstimationSettings"]);
            } 

        }


        public bool? CurrentYearOnly;

        /// <summary>
        /// Receives the folder path shown on the estimation tab; it stays null when that tab was
        /// removed.
        /// </summary>
        private string _EstimationItemFolderPath;


        /// <summary>
        /// Settings load 
        /// </summary>
        public void LoadSettings(IProjectServer ProjectServer, IDataServer dataServer, bool isSetting = false, bool promptMessage = false)
        {
            tbEngineerSettings.Hide();
            isSettings = isSetting;
            projectServer = ProjectServer;
            _dataServer = dataServer;
            // The aggregator must be fetched before the two loaders below, because
            // loadEstimationSettings may drop a tab on its account and
            // loadProjectManagementSettings uses it to choose the project row.
            dbAggregator = projectServer.GetDbAggregator;
            loadEstimationSettings();
            loadProjectManagementSettings();
            // This call can write "-1" back to the project server for all four failure types, so
            // merely opening the dialog may change stored settings.
            loadEmailFailureSettings();
            if (isSettings)
            {
                // With promptMessage, Cancel and the title-bar control box are disabled before the
                // message is shown, so the dialog cannot be dismissed that way and the user is
                // pushed to complete the configuration.
                if (promptMessage)
                {
                    btnCancel.Enabled = false;
                    ControlBox = false;
                    MessageBox.Show("Please set all the configuration and Settings for this project", "Information");
                }
               
                // The colour combos get their defaults, Full Colour and White, before
                // LoadSettingsFromDB runs, so any selection that method makes replaces them.
                PopulateColourCombo();
                LoadSettingsFromDB();
                //engineer settings only for designers with a suitable key combination
                if (ModifierKeys.Equals(Keys.Shift | Keys.Control))
                {
                    // Pressing OK keeps the engineer tab for this session, and Cancel removes it.
                    if (MessageBox.Show("You need to be a Zalvanix Engineer to change these Settings," + Environment.NewLine + "If so Press OK, else Cancel", "Warning", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        RemoveTab(tabOptions.TabPages["tbEngineerSettings"]);
                    }
                }
                else
                {
                    RemoveTab(tabOptions.TabPages["tbEngineerSettings"]);
                }
                // Index 1 means whichever page is second after all the removals above, not a fixed
                // tab.
                tabOptions.TabPages[1].Focus();
            }
            this.Focus();
        }

        /// <summary>
        /// Each of the four failure types, lamp, ballast, device and local control, pairs a
        /// checkbox with a number. The stored text "-1", or an empty value, means that alerts for
        /// the type are off.
        /// </summary>
        private void loadEmailFailureSettings()
        {
            if (projectServer != null)
            {
                // When checkEmailSettings returns false, all four types are switched off both on
                // screen and in the project server, so any interval stored earlier is overwritten
                // with "-1".
                if (!checkEmailSettings())
                {
                    LampFailureCheckBox.Checked = false;
                    LampFailureTimeDiffNumericUpDown.Value = -1;
                    projectServer.SetKeyValue(ProjectSettings.CONST_EmailLampFailure, "-1");

                    BallastFailureCheckBox.Checked = false;
                    BallastFailureTimeDiffNumericUpDown.Value = -1;
                    projectServer.SetKeyValue(ProjectSettings.CONST_EmailBallastFailure, "-1");

                    DeviceFailureCheckBox.Checked = false;
                    DeviceFailureTimeDiffNumericUpDown.Value = -1;
                    projectServer.SetKeyValue(ProjectSettings.CONST_EmailDeviceFailure, "-1");

                    LocalControlFailureCheckBox.Checked = false;
                    LocalControlFailureTimeDiffNumericUpDown.Value = -1;
                    projectServer.SetKeyValue(ProjectSettings.CONST_EmailLocalControlFailure, "-1");
                }
                else
                {
                    // Any value other than empty or "-1" turns the type on and shows the number.
                    // For example, "30" ticks the box and shows 30, while null, "" or "-1" clears
                    // it and shows -1. Non-numeric text makes Convert.ToInt32 throw
                    // FormatException.
                    string val = projectServer.GetKeyValue(ProjectSettings.CONST_EmailLampFailure);
                    if (!string.IsNullOrEmpty(val) && val != "-1")
                    {
                        LampFailureCheckBox.Checked = true;
                        LampFailureTimeDiffNumericUpDown.Value = Convert.ToInt32(val);
                    }
                    else
                    {
                        LampFailureCheckBox.Checked = false;
                        LampFailureTimeDiffNumericUpDown.Value = -1;
                    }

                    // The ballast, device and local-control keys follow the same rule as the lamp
                    // key.
                    val = projectServer.GetKeyValue(ProjectSettings.CONST_EmailBallastFailure);
                    if (!string.IsNullOrEmpty(val) && val != "-1")
                    {
                        BallastFailureCheckBox.Checked = true;
                        BallastFailureTimeDiffNumericUpDown.Value = Convert.ToInt32(val);
                    }
                    else
                    {
                        BallastFailureCheckBox.Checked = false;
                        BallastFailureTimeDiffNumericUpDown.Value = -1;
                    }

                    val = projectServer.GetKeyValue(ProjectSettings.CONST_EmailDeviceFailure);
                    if (!string.IsNullOrEmpty(val) && val != "-1")
                    {
                        DeviceFailureCheckBox.Checked = true;
                        DeviceFailureTimeDiffNumericUpDown.Value = Convert.ToInt32(val);
                    }
                    else
                    {
                        DeviceFailureCheckBox.Checked = false;
                        DeviceFailureTimeDiffNumericUpDown.Value = -1;
                    }

                    val = projectServer.GetKeyValue(ProjectSettings.CONST_EmailLocalControlFailure);
                    if (!string.IsNullOrEmpty(val) && val != "-1")
                    {
                        LocalControlFailureCheckBox.Checked = true;
                        LocalControlFailureTimeDiffNumericUpDown.Value = Convert.ToInt32(val);
                    }
                    else
                    {
                        LocalControlFailureCheckBox.Checked = false;
                        LocalControlFailureTimeDiffNumericUpDown.Value = -1;
                    }

                }
            }
        }

        private void loadProjectManagementSettings()
        {
            // Without a valid ProjectManagement licence, or with no project server, the
            // project-management tab is removed instead of filled.
            if (projectServer != null && projectServer.IsLicenseValid(Zalvanix.ZMC.Global.LicenseTypes.ProjectManagement))
            {
                projectManagementDs = _dataServer.GetProjectManagementInfo();
                if (projectManagementDs != null)
                {
                    var details = projectManagementDs.Tables["dbo.tb_projects"];
                    if (details != null)
                    {
                        // The first project row is the default choice and is used when there is no
                        // aggregator.
                        var row = details.Rows.Cast<DataRow>().FirstOrDefault();
                        if (dbAggregator != null)
                        {
                            // With an aggregator, the chosen row is the one whose database_name
                            // equals the master database name after both are trimmed and
                            // lower-cased. For example, " MainDB " matches "maindb". If no row
                            // matches, row becomes null.
                            row = details.Rows.Cast<DataRow>().FirstOrDefault(x => x.Field<string>("database_name").Trim().ToLower() == dbAggregator.GetMasterDBName().Trim().ToLower());
                        }

                        // With no row to show, the method returns and leaves the text boxes as
                        // they were.
                        if (row == null) return;
                        // A DBNull column yields null text, which a TextBox then reads back as an
                        // empty string; every other value is shown through ToString.
                        ProjectNameTextBox.Text = row["project_name"] == DBNull.Value
                                                      ? null
                                                      : row["project_name"].ToString();
                        CustomerNameTextBox.Text = row["customer_name"] == DBNull.Value
                                                       ? null
                                                       : row["customer_name"].ToString();
                        BuildingNameTextBox.Text = row["building_name"] == DBNull.Value
                                                       ? null
                                                       : row["building_name"].ToString();
                        ContactNameTextBox.Text = row["contact_name"] == DBNull.Value
                                                      ? null
                                                      : row["contact_name"].ToString();
                        EmailTextBox.Text = row["contact_email"] == DBNull.Value
                                                ? null
                                                : row["contact_email"].ToString();
                        PhoneTextBox.Text = row["contact_phoneno"] == DBNull.Value
                                                ? null
                                                : row["contact_phoneno"].ToString();
                    }
                }
            }
            else
            {
                RemoveTab(tabOptions.TabPages["tbProjectManagementSettings"]);
            }
        }

        /// <summary>
        /// Callers pass the result of a TabPages key lookup directly. That lookup yields null for a
        /// name that is absent or already removed, so the check lets every removal be repeated
        /// safely.
        /// </summary>
        private void RemoveTab(TabPage tb)
        {
            if (tb != null)
            {
                tabOptions.TabPages.Remove(tb);
            }
        }
    }
}
