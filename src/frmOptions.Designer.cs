using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace Zalvanix.ZMC.Client
{
	/// <summary>
	/// Summary description for frmOptions.
	/// </summary>
	public partial class frmOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer layout; time-difference spinners start at -1 with minimum -1, below the "0
		/// means real time" value.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabOptions = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.btnPing = new System.Windows.Forms.Button();
			this.txtProjectGUID = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnGotoAddress = new System.Windows.Forms.Button();
			this.txtWebAddress = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numPingFrequency = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.tbGeneralSettings = new System.Windows.Forms.TabPage();
			this.tbpnlbase = new System.Windows.Forms.TableLayoutPanel();
			this.BrowseManualButton = new System.Windows.Forms.Button();
			this.ManualTextBox = new System.Windows.Forms.TextBox();
			this.numCloseDown = new System.Windows.Forms.NumericUpDown();
			this.txtWebPath = new System.Windows.Forms.TextBox();
			this.cmbDisablePhotoCell = new System.Windows.Forms.ComboBox();
			this.cmbhasSoundCard = new System.Windows.Forms.ComboBox();
			this.lblWebPath = new System.Windows.Forms.Label();
			this.lblDisablePhotocellControllerOnOff = new System.Windows.Forms.Label();
			this.lblCloseDown = new System.Windows.Forms.Label();
			this.lblHasSoundCard = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.txbEMTestFailDesc = new System.Windows.Forms.TextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.ckbShowModulesInSubsystem1 = new System.Windows.Forms.CheckBox();
			this.label28 = new System.Windows.Forms.Label();
			this.HighlightEmergencyLampsLabel = new System.Windows.Forms.Label();
			this.HighlightEmergencyLampsCheckBox = new System.Windows.Forms.CheckBox();
			this.RuntimeDashBoardStyleLabel = new System.Windows.Forms.Label();
			this.cmbRuntimeDashboardStyle = new System.Windows.Forms.ComboBox();
			this.label34 = new System.Windows.Forms.Label();
			this.chkAutoExportEMResults = new System.Windows.Forms.CheckBox();
			this.tbGraphicSettings = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.label31 = new System.Windows.Forms.Label();
			this.chkLogLightingCommands = new System.Windows.Forms.CheckBox();
			this.label29 = new System.Windows.Forms.Label();
			this.chkShowEmergencyFitting = new System.Windows.Forms.CheckBox();
			this.label19 = new System.Windows.Forms.Label();
			this.cmbgraphicBackColor = new System.Windows.Forms.ComboBox();
			this.cmbFixedForeColor = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.numGraphiccolor = new System.Windows.Forms.NumericUpDown();
			this.numStatusTimer = new System.Windows.Forms.NumericUpDown();
			this.numRepeatDelay = new System.Windows.Forms.NumericUpDown();
			this.txtCustomReplace = new System.Windows.Forms.TextBox();
			this.cmbEnableRepeatDelay = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.numBlue = new System.Windows.Forms.NumericUpDown();
			this.numGreen = new System.Windows.Forms.NumericUpDown();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.numRed = new System.Windows.Forms.NumericUpDown();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnChooseColour = new System.Windows.Forms.Button();
			this.chkEnableColour = new System.Windows.Forms.CheckBox();
			this.shapeContainer1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
			this.rectColorSwatch = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
			this.label24 = new System.Windows.Forms.Label();
			this.chkShowEmerFail = new System.Windows.Forms.CheckBox();
			this.lblGraphicStyle = new System.Windows.Forms.Label();
			this.cmbGraphicStyle = new System.Windows.Forms.ComboBox();
			this.label33 = new System.Windows.Forms.Label();
			this.chkBlindPaddingMax = new System.Windows.Forms.CheckBox();
			this.tbEngineerSettings = new System.Windows.Forms.TabPage();
			this.clearPortalButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblWarning = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.AllowOnlyAuthenticatedUsersLabel = new System.Windows.Forms.Label();
			this.AllowOnlyAuthenticatedUsersCheckBox = new System.Windows.Forms.CheckBox();
			this.EnableRenameModulesLabel = new System.Windows.Forms.Label();
			this.clientPortalButton = new System.Windows.Forms.Button();
			this.clientPortalProjectLabel = new System.Windows.Forms.Label();
			this.cmbShowMerge = new System.Windows.Forms.ComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.clientPortalProjectTextbox = new System.Windows.Forms.TextBox();
			this.txtZebraPrinter = new System.Windows.Forms.TextBox();
			this.lblZebraPrinter = new System.Windows.Forms.Label();
			this.cmbShowCorridorFix = new System.Windows.Forms.ComboBox();
			this.lblShowCorridoorFixButton = new System.Windows.Forms.Label();
			this.txttelephoneVersion = new System.Windows.Forms.TextBox();
			this.lblTelephoneVersion = new System.Windows.Forms.Label();
			this.cmbExportTool = new System.Windows.Forms.ComboBox();
			this.lblExportTool = new System.Windows.Forms.Label();
			this.txtDefaultDrive = new System.Windows.Forms.TextBox();
			this.lblDefaultDrive = new System.Windows.Forms.Label();
			this.cmbDemoMode = new System.Windows.Forms.ComboBox();
			this.lblDemoMode = new System.Windows.Forms.Label();
			this.RenameModulesCheckBox = new System.Windows.Forms.CheckBox();
			this.tbServerSettings = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.EnableAutoCommissioningLabel = new System.Windows.Forms.Label();
			this.ShowLampTypeLabel = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.numBallastVersion = new System.Windows.Forms.NumericUpDown();
			this.label30 = new System.Windows.Forms.Label();
			this.numLampFailureVersion = new System.Windows.Forms.NumericUpDown();
			this.lblEmergencyTestNvDelay = new System.Windows.Forms.Label();
			this.numEmergencyTestNvDelay = new System.Windows.Forms.NumericUpDown();
			this.numNvTimingDelay = new System.Windows.Forms.NumericUpDown();
			this.txtServerDefaultDrive = new System.Windows.Forms.TextBox();
			this.lblBallastFailureVersion = new System.Windows.Forms.Label();
			this.lblLampFailureVersion = new System.Windows.Forms.Label();
			this.lblTimingDelay = new System.Windows.Forms.Label();
			this.cmbHasSoundCardServer = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.lblServerDefaultDrive = new System.Windows.Forms.Label();
			this.chkPollWhenBound = new System.Windows.Forms.CheckBox();
			this.numRuntimeVersion = new System.Windows.Forms.NumericUpDown();
			this.ShowLampTypeCheckBox = new System.Windows.Forms.CheckBox();
			this.EnableAutoCommissioningCheckBox = new System.Windows.Forms.CheckBox();
			this.numBackupCommandTimeOut = new System.Windows.Forms.NumericUpDown();
			this.backupCommandTimeOutLabel = new System.Windows.Forms.Label();
			this.tabEMail = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.txtEMailSender = new System.Windows.Forms.TextBox();
			this.txtSmtpHost = new System.Windows.Forms.TextBox();
			this.txtSmtpPort = new System.Windows.Forms.TextBox();
			this.txtSmtpUserName = new System.Windows.Forms.TextBox();
			this.txtSmtpPassword = new System.Windows.Forms.TextBox();
			this.chkEmlSSL = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.BrowseButton = new System.Windows.Forms.Button();
			this.EnableEmergencyReportsEmailLabel = new System.Windows.Forms.Label();
			this.EmergencyReportsEmailAddressLabel = new System.Windows.Forms.Label();
			this.EmailSubjectLabel = new System.Windows.Forms.Label();
			this.CoveringLetterPathLabel = new System.Windows.Forms.Label();
			this.EnableEmergencyReportsEmailCheckBox = new System.Windows.Forms.CheckBox();
			this.EmergencyReportsEmailAddressTextBox = new System.Windows.Forms.TextBox();
			this.EmailSubjectTextBox = new System.Windows.Forms.TextBox();
			this.CoveringLetterPathTextBox = new System.Windows.Forms.TextBox();
			this.tbEstimationSettings = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.label27 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnEstFolderPath = new System.Windows.Forms.Button();
			this.txbEstFolderPath = new System.Windows.Forms.TextBox();
			this.UsePDRangeShapeLabel = new System.Windows.Forms.Label();
			this.UsePDRangeShapeCheckBox = new System.Windows.Forms.CheckBox();
			this.tbProjectManagementSettings = new System.Windows.Forms.TabPage();
			this.PhoneTextBox = new System.Windows.Forms.TextBox();
			this.BuildingNameTextBox = new System.Windows.Forms.TextBox();
			this.BuildingNameLabel = new System.Windows.Forms.Label();
			this.PhoneLabel = new System.Windows.Forms.Label();
			this.EmailTextBox = new System.Windows.Forms.TextBox();
			this.EmailLabel = new System.Windows.Forms.Label();
			this.ContactNameTextBox = new System.Windows.Forms.TextBox();
			this.ContactNameLabel = new System.Windows.Forms.Label();
			this.CustomerNameTextBox = new System.Windows.Forms.TextBox();
			this.CustomerNameLabel = new System.Windows.Forms.Label();
			this.ProjectNameTextBox = new System.Windows.Forms.TextBox();
			this.ProjectNameLabel = new System.Windows.Forms.Label();
			this.tbTrackEmailFailureSettings = new System.Windows.Forms.TabPage();
			this.LocalControlFailureTimeDiffNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.LocalControlFailureTimeDiffLabel = new System.Windows.Forms.Label();
			this.LocalControlFailureCheckBox = new System.Windows.Forms.CheckBox();
			this.DeviceFailureTimeDiffNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.DeviceFailureTimeDiffLabel = new System.Windows.Forms.Label();
			this.DeviceFailureCheckBox = new System.Windows.Forms.CheckBox();
			this.BallastFailureTimeDiffNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.BallastFailureTimeDiffLabel = new System.Windows.Forms.Label();
			this.BallastFailureCheckBox = new System.Windows.Forms.CheckBox();
			this.LampFailureTimeDiffNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.LampFailureTimeDiffLabel = new System.Windows.Forms.Label();
			this.SendEmailForFailuresLabel = new System.Windows.Forms.Label();
			this.LampFailureCheckBox = new System.Windows.Forms.CheckBox();
			this.tbIPModules = new System.Windows.Forms.TabPage();
			this.RestoreDbButton = new System.Windows.Forms.Button();
			this.BackupDbButton = new System.Windows.Forms.Button();
			this.txtHeatmapServer = new System.Windows.Forms.TextBox();
			this.sqlServerLabel = new System.Windows.Forms.Label();
			this.btnApiKeyTest = new System.Windows.Forms.Button();
			this.txtHeatmapApiKey = new System.Windows.Forms.TextBox();
			this.heatMappingLabel = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.tlpIPSettings = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.label35 = new System.Windows.Forms.Label();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.tabOptions.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPingFrequency)).BeginInit();
			this.tbGeneralSettings.SuspendLayout();
			this.tbpnlbase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCloseDown)).BeginInit();
			this.tbGraphicSettings.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGraphiccolor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStatusTimer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRepeatDelay)).BeginInit();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBlue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGreen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRed)).BeginInit();
			this.panel2.SuspendLayout();
			this.tbEngineerSettings.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tbServerSettings.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBallastVersion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLampFailureVersion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numEmergencyTestNvDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numNvTimingDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRuntimeVersion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBackupCommandTimeOut)).BeginInit();
			this.tabEMail.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tbEstimationSettings.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tbProjectManagementSettings.SuspendLayout();
			this.tbTrackEmailFailureSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LocalControlFailureTimeDiffNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DeviceFailureTimeDiffNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BallastFailureTimeDiffNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LampFailureTimeDiffNumericUpDown)).BeginInit();
			this.tbIPModules.SuspendLayout();
			this.tlpIPSettings.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabOptions
			// 
			this.tabOptions.Controls.Add(this.tabPage1);
			this.tabOptions.Controls.Add(this.tbGeneralSettings);
			this.tabOptions.Controls.Add(this.tbGraphicSettings);
			this.tabOptions.Controls.Add(this.tbEngineerSettings);
			this.tabOptions.Controls.Add(this.tbServerSettings);
			this.tabOptions.Controls.Add(this.tabEMail);
			this.tabOptions.Controls.Add(this.tbEstimationSettings);
			this.tabOptions.Controls.Add(this.tbProjectManagementSettings);
			this.tabOptions.Controls.Add(this.tbTrackEmailFailureSettings);
			this.tabOptions.Controls.Add(this.tbIPModules);
			this.tabOptions.Location = new System.Drawing.Point(8, 8);
			this.tabOptions.Margin = new System.Windows.Forms.Padding(2);
			this.tabOptions.Multiline = true;
			this.tabOptions.Name = "tabOptions";
			this.tabOptions.SelectedIndex = 0;
			this.tabOptions.Size = new System.Drawing.Size(534, 361);
			this.tabOptions.TabIndex = 0;
			this.tabOptions.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
			this.tabOptions.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabOptions_Selected);
			this.tabOptions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl1_KeyDown);
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.White;
			this.tabPage1.Controls.Add(this.btnPing);
			this.tabPage1.Controls.Add(this.txtProjectGUID);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.btnGotoAddress);
			this.tabPage1.Controls.Add(this.txtWebAddress);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.numPingFrequency);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Location = new System.Drawing.Point(4, 40);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(526, 317);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "NSS";
			// 
			// btnPing
			// 
			this.btnPing.Location = new System.Drawing.Point(256, 48);
			this.btnPing.Name = "btnPing";
			this.btnPing.Size = new System.Drawing.Size(96, 24);
			this.btnPing.TabIndex = 8;
			this.btnPing.Text = "Send Test Ping";
			this.btnPing.Click += new System.EventHandler(this.btnPing_Click);
			// 
			// txtProjectGUID
			// 
			this.txtProjectGUID.Location = new System.Drawing.Point(96, 16);
			this.txtProjectGUID.Name = "txtProjectGUID";
			this.txtProjectGUID.Size = new System.Drawing.Size(232, 21);
			this.txtProjectGUID.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 19);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(55, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Project ID";
			// 
			// btnGotoAddress
			// 
			this.btnGotoAddress.Location = new System.Drawing.Point(328, 80);
			this.btnGotoAddress.Name = "btnGotoAddress";
			this.btnGotoAddress.Size = new System.Drawing.Size(24, 21);
			this.btnGotoAddress.TabIndex = 5;
			this.btnGotoAddress.Text = "Go";
			this.btnGotoAddress.Click += new System.EventHandler(this.btnGotoAddress_Click);
			// 
			// txtWebAddress
			// 
			this.txtWebAddress.Location = new System.Drawing.Point(96, 80);
			this.txtWebAddress.Name = "txtWebAddress";
			this.txtWebAddress.Size = new System.Drawing.Size(232, 21);
			this.txtWebAddress.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 83);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(71, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Web Address";
			// 
			// numPingFrequency
			// 
			this.numPingFrequency.Location = new System.Drawing.Point(152, 48);
			this.numPingFrequency.Name = "numPingFrequency";
			this.numPingFrequency.Size = new System.Drawing.Size(72, 21);
			this.numPingFrequency.TabIndex = 2;
			this.numPingFrequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 51);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(129, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Ping Frequency (minutes)";
			// 
			// tbGeneralSettings
			// 
			this.tbGeneralSettings.BackColor = System.Drawing.Color.White;
			this.tbGeneralSettings.Controls.Add(this.tbpnlbase);
			this.tbGeneralSettings.Location = new System.Drawing.Point(4, 22);
			this.tbGeneralSettings.Name = "tbGeneralSettings";
			this.tbGeneralSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tbGeneralSettings.Size = new System.Drawing.Size(526, 335);
			this.tbGeneralSettings.TabIndex = 1;
			this.tbGeneralSettings.Text = "General";
			// 
			// tbpnlbase
			// 
			this.tbpnlbase.BackColor = System.Drawing.Color.Transparent;
			this.tbpnlbase.ColumnCount = 3;
			this.tbpnlbase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 163F));
			this.tbpnlbase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tbpnlbase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this.tbpnlbase.Controls.Add(this.BrowseManualButton, 2, 14);
			this.tbpnlbase.Controls.Add(this.ManualTextBox, 1, 14);
			this.tbpnlbase.Controls.Add(this.numCloseDown, 1, 3);
			this.tbpnlbase.Controls.Add(this.txtWebPath, 1, 7);
			this.tbpnlbase.Controls.Add(this.cmbDisablePhotoCell, 1, 5);
			this.tbpnlbase.Controls.Add(this.cmbhasSoundCard, 1, 1);
			this.tbpnlbase.Controls.Add(this.lblWebPath, 0, 7);
			this.tbpnlbase.Controls.Add(this.lblDisablePhotocellControllerOnOff, 0, 5);
			this.tbpnlbase.Controls.Add(this.lblCloseDown, 0, 3);
			this.tbpnlbase.Controls.Add(this.lblHasSoundCard, 0, 1);
			this.tbpnlbase.Controls.Add(this.label25, 0, 9);
			this.tbpnlbase.Controls.Add(this.txbEMTestFailDesc, 1, 9);
			this.tbpnlbase.Controls.Add(this.label26, 0, 12);
			this.tbpnlbase.Controls.Add(this.ckbShowModulesInSubsystem1, 1, 12);
			this.tbpnlbase.Controls.Add(this.label28, 0, 14);
			this.tbpnlbase.Controls.Add(this.HighlightEmergencyLampsLabel, 0, 15);
			this.tbpnlbase.Controls.Add(this.HighlightEmergencyLampsCheckBox, 1, 15);
			this.tbpnlbase.Controls.Add(this.RuntimeDashBoardStyleLabel, 0, 16);
			this.tbpnlbase.Controls.Add(this.cmbRuntimeDashboardStyle, 1, 16);
			this.tbpnlbase.Controls.Add(this.label34, 0, 17);
			this.tbpnlbase.Controls.Add(this.chkAutoExportEMResults, 1, 17);
			this.tbpnlbase.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbpnlbase.Location = new System.Drawing.Point(3, 3);
			this.tbpnlbase.Name = "tbpnlbase";
			this.tbpnlbase.RowCount = 18;
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tbpnlbase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tbpnlbase.Size = new System.Drawing.Size(520, 248);
			this.tbpnlbase.TabIndex = 0;
			// 
			// BrowseManualButton
			// 
			this.BrowseManualButton.Location = new System.Drawing.Point(490, 155);
			this.BrowseManualButton.Name = "BrowseManualButton";
			this.BrowseManualButton.Size = new System.Drawing.Size(27, 18);
			this.BrowseManualButton.TabIndex = 51;
			this.BrowseManualButton.Text = "...";
			this.BrowseManualButton.UseVisualStyleBackColor = true;
			this.BrowseManualButton.Click += new System.EventHandler(this.BrowseManualButton_Click);
			// 
			// ManualTextBox
			// 
			this.ManualTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ManualTextBox.Location = new System.Drawing.Point(166, 155);
			this.ManualTextBox.Name = "ManualTextBox";
			this.ManualTextBox.Size = new System.Drawing.Size(318, 21);
			this.ManualTextBox.TabIndex = 51;
			// 
			// numCloseDown
			// 
			this.numCloseDown.Dock = System.Windows.Forms.DockStyle.Left;
			this.numCloseDown.Location = new System.Drawing.Point(164, 27);
			this.numCloseDown.Margin = new System.Windows.Forms.Padding(1);
			this.numCloseDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numCloseDown.Name = "numCloseDown";
			this.numCloseDown.Size = new System.Drawing.Size(79, 21);
			this.numCloseDown.TabIndex = 35;
			// 
			// txtWebPath
			// 
			this.txtWebPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtWebPath.Location = new System.Drawing.Point(165, 77);
			this.txtWebPath.Margin = new System.Windows.Forms.Padding(2, 1, 1, 20);
			this.txtWebPath.Name = "txtWebPath";
			this.txtWebPath.Size = new System.Drawing.Size(321, 21);
			this.txtWebPath.TabIndex = 30;
			// 
			// cmbDisablePhotoCell
			// 
			this.cmbDisablePhotoCell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDisablePhotoCell.FormattingEnabled = true;
			this.cmbDisablePhotoCell.Items.AddRange(new object[] {
            "true",
            "false"});
			this.cmbDisablePhotoCell.Location = new System.Drawing.Point(164, 52);
			this.cmbDisablePhotoCell.Margin = new System.Windows.Forms.Padding(1);
			this.cmbDisablePhotoCell.MaxDropDownItems = 2;
			this.cmbDisablePhotoCell.Name = "cmbDisablePhotoCell";
			this.cmbDisablePhotoCell.Size = new System.Drawing.Size(79, 21);
			this.cmbDisablePhotoCell.TabIndex = 19;
			// 
			// cmbhasSoundCard
			// 
			this.cmbhasSoundCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbhasSoundCard.FormattingEnabled = true;
			this.cmbhasSoundCard.Items.AddRange(new object[] {
            "true",
            "false"});
			this.cmbhasSoundCard.Location = new System.Drawing.Point(164, 2);
			this.cmbhasSoundCard.Margin = new System.Windows.Forms.Padding(1);
			this.cmbhasSoundCard.MaxDropDownItems = 2;
			this.cmbhasSoundCard.Name = "cmbhasSoundCard";
			this.cmbhasSoundCard.Size = new System.Drawing.Size(79, 21);
			this.cmbhasSoundCard.TabIndex = 18;
			// 
			// lblWebPath
			// 
			this.lblWebPath.AutoSize = true;
			this.lblWebPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblWebPath.Location = new System.Drawing.Point(2, 76);
			this.lblWebPath.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblWebPath.Name = "lblWebPath";
			this.lblWebPath.Size = new System.Drawing.Size(159, 24);
			this.lblWebPath.TabIndex = 12;
			this.lblWebPath.Text = "Web Path";
			this.lblWebPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDisablePhotocellControllerOnOff
			// 
			this.lblDisablePhotocellControllerOnOff.AutoSize = true;
			this.lblDisablePhotocellControllerOnOff.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDisablePhotocellControllerOnOff.Location = new System.Drawing.Point(2, 51);
			this.lblDisablePhotocellControllerOnOff.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblDisablePhotocellControllerOnOff.Name = "lblDisablePhotocellControllerOnOff";
			this.lblDisablePhotocellControllerOnOff.Size = new System.Drawing.Size(159, 24);
			this.lblDisablePhotocellControllerOnOff.TabIndex = 11;
			this.lblDisablePhotocellControllerOnOff.Text = "Disable Photocell Controller";
			this.lblDisablePhotocellControllerOnOff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCloseDown
			// 
			this.lblCloseDown.AutoSize = true;
			this.lblCloseDown.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCloseDown.Location = new System.Drawing.Point(2, 26);
			this.lblCloseDown.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblCloseDown.Name = "lblCloseDown";
			this.lblCloseDown.Size = new System.Drawing.Size(159, 24);
			this.lblCloseDown.TabIndex = 8;
			this.lblCloseDown.Text = "CloseDown";
			this.lblCloseDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHasSoundCard
			// 
			this.lblHasSoundCard.AutoSize = true;
			this.lblHasSoundCard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblHasSoundCard.Location = new System.Drawing.Point(2, 1);
			this.lblHasSoundCard.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblHasSoundCard.Name = "lblHasSoundCard";
			this.lblHasSoundCard.Size = new System.Drawing.Size(159, 24);
			this.lblHasSoundCard.TabIndex = 7;
			this.lblHasSoundCard.Text = "Has SoundCard";
			this.lblHasSoundCard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label25.Location = new System.Drawing.Point(3, 101);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(157, 24);
			this.label25.TabIndex = 36;
			this.label25.Text = "EM Test Failure Description";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txbEMTestFailDesc
			// 
			this.txbEMTestFailDesc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txbEMTestFailDesc.Location = new System.Drawing.Point(166, 104);
			this.txbEMTestFailDesc.MaxLength = 250;
			this.txbEMTestFailDesc.Name = "txbEMTestFailDesc";
			this.txbEMTestFailDesc.Size = new System.Drawing.Size(318, 21);
			this.txbEMTestFailDesc.TabIndex = 37;
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label26.Location = new System.Drawing.Point(3, 127);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(157, 24);
			this.label26.TabIndex = 38;
			this.label26.Text = "Show Modules In Subsystem 1";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ckbShowModulesInSubsystem1
			// 
			this.ckbShowModulesInSubsystem1.AutoSize = true;
			this.ckbShowModulesInSubsystem1.Location = new System.Drawing.Point(166, 130);
			this.ckbShowModulesInSubsystem1.Name = "ckbShowModulesInSubsystem1";
			this.ckbShowModulesInSubsystem1.Size = new System.Drawing.Size(15, 14);
			this.ckbShowModulesInSubsystem1.TabIndex = 39;
			this.ckbShowModulesInSubsystem1.UseVisualStyleBackColor = true;
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label28.Location = new System.Drawing.Point(3, 152);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(157, 24);
			this.label28.TabIndex = 41;
			this.label28.Text = "Manual";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HighlightEmergencyLampsLabel
			// 
			this.HighlightEmergencyLampsLabel.AutoSize = true;
			this.HighlightEmergencyLampsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HighlightEmergencyLampsLabel.Location = new System.Drawing.Point(3, 176);
			this.HighlightEmergencyLampsLabel.Name = "HighlightEmergencyLampsLabel";
			this.HighlightEmergencyLampsLabel.Size = new System.Drawing.Size(157, 20);
			this.HighlightEmergencyLampsLabel.TabIndex = 52;
			this.HighlightEmergencyLampsLabel.Text = "Highlight Emergency Lamps";
			this.HighlightEmergencyLampsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HighlightEmergencyLampsCheckBox
			// 
			this.HighlightEmergencyLampsCheckBox.AutoSize = true;
			this.HighlightEmergencyLampsCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HighlightEmergencyLampsCheckBox.Location = new System.Drawing.Point(166, 179);
			this.HighlightEmergencyLampsCheckBox.Name = "HighlightEmergencyLampsCheckBox";
			this.HighlightEmergencyLampsCheckBox.Size = new System.Drawing.Size(318, 14);
			this.HighlightEmergencyLampsCheckBox.TabIndex = 53;
			this.HighlightEmergencyLampsCheckBox.UseVisualStyleBackColor = true;
			// 
			// RuntimeDashBoardStyleLabel
			// 
			this.RuntimeDashBoardStyleLabel.Location = new System.Drawing.Point(3, 196);
			this.RuntimeDashBoardStyleLabel.Name = "RuntimeDashBoardStyleLabel";
			this.RuntimeDashBoardStyleLabel.Size = new System.Drawing.Size(157, 24);
			this.RuntimeDashBoardStyleLabel.TabIndex = 1;
			this.RuntimeDashBoardStyleLabel.Text = "Runtime Dashboard Style";
			this.RuntimeDashBoardStyleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbRuntimeDashboardStyle
			// 
			this.cmbRuntimeDashboardStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRuntimeDashboardStyle.FormattingEnabled = true;
			this.cmbRuntimeDashboardStyle.Location = new System.Drawing.Point(166, 199);
			this.cmbRuntimeDashboardStyle.Name = "cmbRuntimeDashboardStyle";
			this.cmbRuntimeDashboardStyle.Size = new System.Drawing.Size(121, 21);
			this.cmbRuntimeDashboardStyle.TabIndex = 52;
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(3, 227);
			this.label34.Margin = new System.Windows.Forms.Padding(3, 5, 5, 0);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(144, 13);
			this.label34.TabIndex = 54;
			this.label34.Text = "Auto Export EM Test Results";
			// 
			// chkAutoExportEMResults
			// 
			this.chkAutoExportEMResults.AutoSize = true;
			this.chkAutoExportEMResults.Location = new System.Drawing.Point(166, 227);
			this.chkAutoExportEMResults.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.chkAutoExportEMResults.Name = "chkAutoExportEMResults";
			this.chkAutoExportEMResults.Size = new System.Drawing.Size(15, 14);
			this.chkAutoExportEMResults.TabIndex = 55;
			this.chkAutoExportEMResults.UseVisualStyleBackColor = true;
			// 
			// tbGraphicSettings
			// 
			this.tbGraphicSettings.Controls.Add(this.tableLayoutPanel2);
			this.tbGraphicSettings.Location = new System.Drawing.Point(4, 22);
			this.tbGraphicSettings.Name = "tbGraphicSettings";
			this.tbGraphicSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tbGraphicSettings.Size = new System.Drawing.Size(526, 335);
			this.tbGraphicSettings.TabIndex = 2;
			this.tbGraphicSettings.Text = "Graphics";
			this.tbGraphicSettings.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 163F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.label31, 0, 22);
			this.tableLayoutPanel2.Controls.Add(this.chkLogLightingCommands, 1, 22);
			this.tableLayoutPanel2.Controls.Add(this.label29, 0, 20);
			this.tableLayoutPanel2.Controls.Add(this.chkShowEmergencyFitting, 1, 20);
			this.tableLayoutPanel2.Controls.Add(this.label19, 0, 16);
			this.tableLayoutPanel2.Controls.Add(this.cmbgraphicBackColor, 1, 13);
			this.tableLayoutPanel2.Controls.Add(this.cmbFixedForeColor, 1, 11);
			this.tableLayoutPanel2.Controls.Add(this.label5, 0, 14);
			this.tableLayoutPanel2.Controls.Add(this.label4, 0, 12);
			this.tableLayoutPanel2.Controls.Add(this.numGraphiccolor, 1, 10);
			this.tableLayoutPanel2.Controls.Add(this.numStatusTimer, 1, 4);
			this.tableLayoutPanel2.Controls.Add(this.numRepeatDelay, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.txtCustomReplace, 1, 6);
			this.tableLayoutPanel2.Controls.Add(this.cmbEnableRepeatDelay, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label9, 0, 10);
			this.tableLayoutPanel2.Controls.Add(this.label10, 0, 8);
			this.tableLayoutPanel2.Controls.Add(this.label13, 0, 6);
			this.tableLayoutPanel2.Controls.Add(this.label14, 0, 4);
			this.tableLayoutPanel2.Controls.Add(this.label15, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.label16, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 1, 8);
			this.tableLayoutPanel2.Controls.Add(this.panel2, 1, 16);
			this.tableLayoutPanel2.Controls.Add(this.label24, 0, 18);
			this.tableLayoutPanel2.Controls.Add(this.chkShowEmerFail, 1, 18);
			this.tableLayoutPanel2.Controls.Add(this.lblGraphicStyle, 0, 26);
			this.tableLayoutPanel2.Controls.Add(this.cmbGraphicStyle, 1, 26);
			this.tableLayoutPanel2.Controls.Add(this.label33, 0, 24);
			this.tableLayoutPanel2.Controls.Add(this.chkBlindPaddingMax, 1, 24);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 26;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(520, 329);
			this.tableLayoutPanel2.TabIndex = 1;
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.BackColor = System.Drawing.Color.Transparent;
			this.label31.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label31.Location = new System.Drawing.Point(3, 256);
			this.label31.Margin = new System.Windows.Forms.Padding(3);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(157, 16);
			this.label31.TabIndex = 50;
			this.label31.Text = "Log Lighting Commands";
			// 
			// chkLogLightingCommands
			// 
			this.chkLogLightingCommands.AutoSize = true;
			this.chkLogLightingCommands.Location = new System.Drawing.Point(166, 256);
			this.chkLogLightingCommands.Name = "chkLogLightingCommands";
			this.chkLogLightingCommands.Size = new System.Drawing.Size(15, 14);
			this.chkLogLightingCommands.TabIndex = 49;
			this.chkLogLightingCommands.UseVisualStyleBackColor = true;
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label29.Location = new System.Drawing.Point(3, 230);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(157, 22);
			this.label29.TabIndex = 48;
			this.label29.Text = "Show Emergency Fittings";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkShowEmergencyFitting
			// 
			this.chkShowEmergencyFitting.AutoSize = true;
			this.chkShowEmergencyFitting.Location = new System.Drawing.Point(166, 233);
			this.chkShowEmergencyFitting.Name = "chkShowEmergencyFitting";
			this.chkShowEmergencyFitting.Size = new System.Drawing.Size(15, 14);
			this.chkShowEmergencyFitting.TabIndex = 47;
			this.chkShowEmergencyFitting.UseVisualStyleBackColor = true;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label19.Location = new System.Drawing.Point(2, 184);
			this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(159, 22);
			this.label19.TabIndex = 41;
			this.label19.Text = "Content Background Colour";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbgraphicBackColor
			// 
			this.cmbgraphicBackColor.Dock = System.Windows.Forms.DockStyle.Left;
			this.cmbgraphicBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbgraphicBackColor.FormattingEnabled = true;
			this.cmbgraphicBackColor.Location = new System.Drawing.Point(164, 161);
			this.cmbgraphicBackColor.Margin = new System.Windows.Forms.Padding(1);
			this.cmbgraphicBackColor.MaxDropDownItems = 10;
			this.cmbgraphicBackColor.Name = "cmbgraphicBackColor";
			this.cmbgraphicBackColor.Size = new System.Drawing.Size(113, 21);
			this.cmbgraphicBackColor.TabIndex = 40;
			// 
			// cmbFixedForeColor
			// 
			this.cmbFixedForeColor.Dock = System.Windows.Forms.DockStyle.Left;
			this.cmbFixedForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFixedForeColor.FormattingEnabled = true;
			this.cmbFixedForeColor.Items.AddRange(new object[] {
            "Full Colour"});
			this.cmbFixedForeColor.Location = new System.Drawing.Point(164, 138);
			this.cmbFixedForeColor.Margin = new System.Windows.Forms.Padding(1);
			this.cmbFixedForeColor.MaxDropDownItems = 10;
			this.cmbFixedForeColor.Name = "cmbFixedForeColor";
			this.cmbFixedForeColor.Size = new System.Drawing.Size(113, 21);
			this.cmbFixedForeColor.TabIndex = 39;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label5.Location = new System.Drawing.Point(2, 161);
			this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(159, 22);
			this.label5.TabIndex = 38;
			this.label5.Text = "Graphic BackColour";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label4.Location = new System.Drawing.Point(2, 138);
			this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(159, 22);
			this.label4.TabIndex = 37;
			this.label4.Text = "Graphic Fixed ForeColour";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numGraphiccolor
			// 
			this.numGraphiccolor.Dock = System.Windows.Forms.DockStyle.Left;
			this.numGraphiccolor.Location = new System.Drawing.Point(164, 116);
			this.numGraphiccolor.Margin = new System.Windows.Forms.Padding(1);
			this.numGraphiccolor.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numGraphiccolor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numGraphiccolor.Name = "numGraphiccolor";
			this.numGraphiccolor.Size = new System.Drawing.Size(79, 21);
			this.numGraphiccolor.TabIndex = 36;
			this.numGraphiccolor.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// numStatusTimer
			// 
			this.numStatusTimer.Dock = System.Windows.Forms.DockStyle.Left;
			this.numStatusTimer.Location = new System.Drawing.Point(164, 47);
			this.numStatusTimer.Margin = new System.Windows.Forms.Padding(1);
			this.numStatusTimer.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numStatusTimer.Name = "numStatusTimer";
			this.numStatusTimer.Size = new System.Drawing.Size(79, 21);
			this.numStatusTimer.TabIndex = 34;
			// 
			// numRepeatDelay
			// 
			this.numRepeatDelay.Dock = System.Windows.Forms.DockStyle.Left;
			this.numRepeatDelay.Location = new System.Drawing.Point(164, 24);
			this.numRepeatDelay.Margin = new System.Windows.Forms.Padding(1);
			this.numRepeatDelay.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.numRepeatDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numRepeatDelay.Name = "numRepeatDelay";
			this.numRepeatDelay.Size = new System.Drawing.Size(79, 21);
			this.numRepeatDelay.TabIndex = 33;
			this.numRepeatDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// txtCustomReplace
			// 
			this.txtCustomReplace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtCustomReplace.Location = new System.Drawing.Point(165, 70);
			this.txtCustomReplace.Margin = new System.Windows.Forms.Padding(2, 1, 1, 20);
			this.txtCustomReplace.Name = "txtCustomReplace";
			this.txtCustomReplace.Size = new System.Drawing.Size(354, 21);
			this.txtCustomReplace.TabIndex = 27;
			// 
			// cmbEnableRepeatDelay
			// 
			this.cmbEnableRepeatDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEnableRepeatDelay.FormattingEnabled = true;
			this.cmbEnableRepeatDelay.Items.AddRange(new object[] {
            "true",
            "false"});
			this.cmbEnableRepeatDelay.Location = new System.Drawing.Point(164, 1);
			this.cmbEnableRepeatDelay.Margin = new System.Windows.Forms.Padding(1);
			this.cmbEnableRepeatDelay.MaxDropDownItems = 2;
			this.cmbEnableRepeatDelay.Name = "cmbEnableRepeatDelay";
			this.cmbEnableRepeatDelay.Size = new System.Drawing.Size(79, 21);
			this.cmbEnableRepeatDelay.TabIndex = 17;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label9.Location = new System.Drawing.Point(2, 115);
			this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(159, 22);
			this.label9.TabIndex = 10;
			this.label9.Text = "GraphicColour";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label10.Location = new System.Drawing.Point(2, 92);
			this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(159, 22);
			this.label10.TabIndex = 9;
			this.label10.Text = "Graphic RGB";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label13.Location = new System.Drawing.Point(2, 69);
			this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(159, 22);
			this.label13.TabIndex = 6;
			this.label13.Text = "Custom Replace Command";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label14.Location = new System.Drawing.Point(2, 46);
			this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(159, 22);
			this.label14.TabIndex = 5;
			this.label14.Text = "StatusTimer";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label15.Location = new System.Drawing.Point(2, 23);
			this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(159, 22);
			this.label15.TabIndex = 4;
			this.label15.Text = "Repeat Delay (seconds)";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label16.Location = new System.Drawing.Point(2, 0);
			this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(159, 22);
			this.label16.TabIndex = 3;
			this.label16.Text = "Enable Repeat Delay";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 6;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel3.Controls.Add(this.numBlue, 5, 0);
			this.tableLayoutPanel3.Controls.Add(this.numGreen, 3, 0);
			this.tableLayoutPanel3.Controls.Add(this.label20, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.label21, 4, 0);
			this.tableLayoutPanel3.Controls.Add(this.label22, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.numRed, 1, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(164, 93);
			this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(1);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(355, 20);
			this.tableLayoutPanel3.TabIndex = 32;
			// 
			// numBlue
			// 
			this.numBlue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.numBlue.Location = new System.Drawing.Point(271, 1);
			this.numBlue.Margin = new System.Windows.Forms.Padding(1);
			this.numBlue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numBlue.Name = "numBlue";
			this.numBlue.Size = new System.Drawing.Size(83, 21);
			this.numBlue.TabIndex = 5;
			// 
			// numGreen
			// 
			this.numGreen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.numGreen.Location = new System.Drawing.Point(154, 1);
			this.numGreen.Margin = new System.Windows.Forms.Padding(1);
			this.numGreen.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numGreen.Name = "numGreen";
			this.numGreen.Size = new System.Drawing.Size(83, 21);
			this.numGreen.TabIndex = 4;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label20.Location = new System.Drawing.Point(115, 0);
			this.label20.Margin = new System.Windows.Forms.Padding(0);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(38, 20);
			this.label20.TabIndex = 2;
			this.label20.Text = "Green";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label21.Location = new System.Drawing.Point(238, 0);
			this.label21.Margin = new System.Windows.Forms.Padding(0);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(32, 20);
			this.label21.TabIndex = 1;
			this.label21.Text = "Blue";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label22.Location = new System.Drawing.Point(0, 0);
			this.label22.Margin = new System.Windows.Forms.Padding(0);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(30, 20);
			this.label22.TabIndex = 0;
			this.label22.Text = "Red";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numRed
			// 
			this.numRed.Dock = System.Windows.Forms.DockStyle.Fill;
			this.numRed.Location = new System.Drawing.Point(31, 1);
			this.numRed.Margin = new System.Windows.Forms.Padding(1);
			this.numRed.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numRed.Name = "numRed";
			this.numRed.Size = new System.Drawing.Size(83, 21);
			this.numRed.TabIndex = 3;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnChooseColour);
			this.panel2.Controls.Add(this.chkEnableColour);
			this.panel2.Controls.Add(this.shapeContainer1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(163, 184);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(357, 22);
			this.panel2.TabIndex = 42;
			// 
			// btnChooseColour
			// 
			this.btnChooseColour.Enabled = false;
			this.btnChooseColour.Location = new System.Drawing.Point(55, 0);
			this.btnChooseColour.Name = "btnChooseColour";
			this.btnChooseColour.Size = new System.Drawing.Size(110, 23);
			this.btnChooseColour.TabIndex = 2;
			this.btnChooseColour.Text = "Choose Colour";
			this.btnChooseColour.UseVisualStyleBackColor = true;
			this.btnChooseColour.Click += new System.EventHandler(this.btnChooseColour_Click);
			// 
			// chkEnableColour
			// 
			this.chkEnableColour.AutoSize = true;
			this.chkEnableColour.Location = new System.Drawing.Point(4, 4);
			this.chkEnableColour.Name = "chkEnableColour";
			this.chkEnableColour.Size = new System.Drawing.Size(15, 14);
			this.chkEnableColour.TabIndex = 0;
			this.chkEnableColour.UseVisualStyleBackColor = true;
			this.chkEnableColour.CheckedChanged += new System.EventHandler(this.chkEnableColour_CheckedChanged);
			// 
			// shapeContainer1
			// 
			this.shapeContainer1.Location = new System.Drawing.Point(0, 0);
			this.shapeContainer1.Margin = new System.Windows.Forms.Padding(0);
			this.shapeContainer1.Name = "shapeContainer1";
			this.shapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.rectColorSwatch});
			this.shapeContainer1.Size = new System.Drawing.Size(357, 22);
			this.shapeContainer1.TabIndex = 1;
			this.shapeContainer1.TabStop = false;
			// 
			// rectColorSwatch
			// 
			this.rectColorSwatch.BorderStyle = System.Drawing.Drawing2D.DashStyle.Custom;
			this.rectColorSwatch.FillColor = System.Drawing.Color.LightGray;
			this.rectColorSwatch.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
			this.rectColorSwatch.Location = new System.Drawing.Point(27, 2);
			this.rectColorSwatch.Name = "rectColorSwtach";
			this.rectColorSwatch.Size = new System.Drawing.Size(17, 16);
			this.rectColorSwatch.Visible = false;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label24.Location = new System.Drawing.Point(3, 207);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(157, 22);
			this.label24.TabIndex = 43;
			this.label24.Text = "Show Emergency Failure";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkShowEmerFail
			// 
			this.chkShowEmerFail.AutoSize = true;
			this.chkShowEmerFail.Location = new System.Drawing.Point(166, 210);
			this.chkShowEmerFail.Name = "chkShowEmerFail";
			this.chkShowEmerFail.Size = new System.Drawing.Size(15, 14);
			this.chkShowEmerFail.TabIndex = 44;
			this.chkShowEmerFail.UseVisualStyleBackColor = true;
			// 
			// lblGraphicStyle
			// 
			this.lblGraphicStyle.AutoSize = true;
			this.lblGraphicStyle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblGraphicStyle.Location = new System.Drawing.Point(3, 302);
			this.lblGraphicStyle.Margin = new System.Windows.Forms.Padding(3);
			this.lblGraphicStyle.Name = "lblGraphicStyle";
			this.lblGraphicStyle.Size = new System.Drawing.Size(157, 13);
			this.lblGraphicStyle.TabIndex = 45;
			this.lblGraphicStyle.Text = "Graphic Style";
			this.lblGraphicStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbGraphicStyle
			// 
			this.cmbGraphicStyle.Dock = System.Windows.Forms.DockStyle.Left;
			this.cmbGraphicStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGraphicStyle.FormattingEnabled = true;
			this.cmbGraphicStyle.Location = new System.Drawing.Point(163, 299);
			this.cmbGraphicStyle.Margin = new System.Windows.Forms.Padding(0);
			this.cmbGraphicStyle.Name = "cmbGraphicStyle";
			this.cmbGraphicStyle.Size = new System.Drawing.Size(158, 21);
			this.cmbGraphicStyle.TabIndex = 46;
			// 
			// label33
			// 
			this.label33.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(3, 280);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(117, 13);
			this.label33.TabIndex = 51;
			this.label33.Text = "Blind Cmd Padding Max";
			// 
			// chkBlindPaddingMax
			// 
			this.chkBlindPaddingMax.AutoSize = true;
			this.chkBlindPaddingMax.Location = new System.Drawing.Point(166, 279);
			this.chkBlindPaddingMax.Name = "chkBlindPaddingMax";
			this.chkBlindPaddingMax.Size = new System.Drawing.Size(15, 14);
			this.chkBlindPaddingMax.TabIndex = 52;
			this.chkBlindPaddingMax.UseVisualStyleBackColor = true;
			// 
			// tbEngineerSettings
			// 
			this.tbEngineerSettings.Controls.Add(this.clearPortalButton);
			this.tbEngineerSettings.Controls.Add(this.panel1);
			this.tbEngineerSettings.Controls.Add(this.tableLayoutPanel1);
			this.tbEngineerSettings.Location = new System.Drawing.Point(4, 22);
			this.tbEngineerSettings.Margin = new System.Windows.Forms.Padding(1);
			this.tbEngineerSettings.Name = "tbEngineerSettings";
			this.tbEngineerSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tbEngineerSettings.Size = new System.Drawing.Size(526, 335);
			this.tbEngineerSettings.TabIndex = 3;
			this.tbEngineerSettings.Text = "Engineer Settings";
			this.tbEngineerSettings.ToolTipText = "You need to be a Zalvanix Engineer to change these settings.";
			this.tbEngineerSettings.UseVisualStyleBackColor = true;
			// 
			// clearPortalButton
			// 
			this.clearPortalButton.Location = new System.Drawing.Point(145, 272);
			this.clearPortalButton.Name = "clearPortalButton";
			this.clearPortalButton.Size = new System.Drawing.Size(75, 23);
			this.clearPortalButton.TabIndex = 2;
			this.clearPortalButton.Text = "Clear portal";
			this.clearPortalButton.UseVisualStyleBackColor = true;
			this.clearPortalButton.Visible = false;
			this.clearPortalButton.Click += new System.EventHandler(this.clearPortalButton_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblWarning);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(3, 308);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(520, 24);
			this.panel1.TabIndex = 1;
			// 
			// lblWarning
			// 
			this.lblWarning.AutoSize = true;
			this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblWarning.ForeColor = System.Drawing.Color.Red;
			this.lblWarning.Location = new System.Drawing.Point(0, 0);
			this.lblWarning.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(412, 18);
			this.lblWarning.TabIndex = 2;
			this.lblWarning.Text = "Warning: You need to be a Zalvanix Engineer to make changes to these settings.";
			this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblWarning.UseCompatibleTextRendering = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
			this.tableLayoutPanel1.Controls.Add(this.AllowOnlyAuthenticatedUsersLabel, 0, 18);
			this.tableLayoutPanel1.Controls.Add(this.AllowOnlyAuthenticatedUsersCheckBox, 0, 18);
			this.tableLayoutPanel1.Controls.Add(this.EnableRenameModulesLabel, 0, 17);
			this.tableLayoutPanel1.Controls.Add(this.clientPortalButton, 2, 15);
			this.tableLayoutPanel1.Controls.Add(this.clientPortalProjectLabel, 0, 15);
			this.tableLayoutPanel1.Controls.Add(this.cmbShowMerge, 1, 13);
			this.tableLayoutPanel1.Controls.Add(this.label23, 0, 13);
			this.tableLayoutPanel1.Controls.Add(this.clientPortalProjectTextbox, 1, 15);
			this.tableLayoutPanel1.Controls.Add(this.txtZebraPrinter, 1, 11);
			this.tableLayoutPanel1.Controls.Add(this.lblZebraPrinter, 0, 11);
			this.tableLayoutPanel1.Controls.Add(this.cmbShowCorridorFix, 1, 9);
			this.tableLayoutPanel1.Controls.Add(this.lblShowCorridoorFixButton, 0, 9);
			this.tableLayoutPanel1.Controls.Add(this.txttelephoneVersion, 1, 7);
			this.tableLayoutPanel1.Controls.Add(this.lblTelephoneVersion, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.cmbExportTool, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.lblExportTool, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.txtDefaultDrive, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblDefaultDrive, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.cmbDemoMode, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblDemoMode, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.RenameModulesCheckBox, 1, 17);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 19;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(520, 267);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// AllowOnlyAuthenticatedUsersLabel
			// 
			this.AllowOnlyAuthenticatedUsersLabel.AutoSize = true;
			this.AllowOnlyAuthenticatedUsersLabel.Location = new System.Drawing.Point(3, 241);
			this.AllowOnlyAuthenticatedUsersLabel.Name = "AllowOnlyAuthenticatedUsersLabel";
			this.AllowOnlyAuthenticatedUsersLabel.Size = new System.Drawing.Size(131, 26);
			this.AllowOnlyAuthenticatedUsersLabel.TabIndex = 42;
			this.AllowOnlyAuthenticatedUsersLabel.Text = "Allow Only Authenticated Users";
			this.AllowOnlyAuthenticatedUsersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AllowOnlyAuthenticatedUsersCheckBox
			// 
			this.AllowOnlyAuthenticatedUsersCheckBox.AutoSize = true;
			this.AllowOnlyAuthenticatedUsersCheckBox.Location = new System.Drawing.Point(143, 244);
			this.AllowOnlyAuthenticatedUsersCheckBox.Name = "AllowOnlyAuthenticatedUsersCheckBox";
			this.AllowOnlyAuthenticatedUsersCheckBox.Size = new System.Drawing.Size(15, 14);
			this.AllowOnlyAuthenticatedUsersCheckBox.TabIndex = 41;
			this.AllowOnlyAuthenticatedUsersCheckBox.UseVisualStyleBackColor = true;
			// 
			// EnableRenameModulesLabel
			// 
			this.EnableRenameModulesLabel.AutoSize = true;
			this.EnableRenameModulesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EnableRenameModulesLabel.Location = new System.Drawing.Point(2, 210);
			this.EnableRenameModulesLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.EnableRenameModulesLabel.Name = "EnableRenameModulesLabel";
			this.EnableRenameModulesLabel.Size = new System.Drawing.Size(136, 31);
			this.EnableRenameModulesLabel.TabIndex = 39;
			this.EnableRenameModulesLabel.Text = "Enable Rename Modules for this session";
			this.EnableRenameModulesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// clientPortalButton
			// 
			this.clientPortalButton.Location = new System.Drawing.Point(478, 185);
			this.clientPortalButton.Margin = new System.Windows.Forms.Padding(1);
			this.clientPortalButton.Name = "clientPortalButton";
			this.clientPortalButton.Size = new System.Drawing.Size(41, 22);
			this.clientPortalButton.TabIndex = 5;
			this.clientPortalButton.Text = "...";
			this.clientPortalButton.UseVisualStyleBackColor = true;
			this.clientPortalButton.Click += new System.EventHandler(this.clientPortalButton_Click);
			// 
			// clientPortalProjectLabel
			// 
			this.clientPortalProjectLabel.AutoSize = true;
			this.clientPortalProjectLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clientPortalProjectLabel.Location = new System.Drawing.Point(2, 184);
			this.clientPortalProjectLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.clientPortalProjectLabel.Name = "clientPortalProjectLabel";
			this.clientPortalProjectLabel.Size = new System.Drawing.Size(136, 24);
			this.clientPortalProjectLabel.TabIndex = 8;
			this.clientPortalProjectLabel.Text = "Client portal project";
			this.clientPortalProjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbShowMerge
			// 
			this.cmbShowMerge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbShowMerge.FormattingEnabled = true;
			this.cmbShowMerge.Items.AddRange(new object[] {
            "true",
            "false"});
			this.cmbShowMerge.Location = new System.Drawing.Point(141, 159);
			this.cmbShowMerge.Margin = new System.Windows.Forms.Padding(1);
			this.cmbShowMerge.MaxDropDownItems = 2;
			this.cmbShowMerge.Name = "cmbShowMerge";
			this.cmbShowMerge.Size = new System.Drawing.Size(79, 21);
			this.cmbShowMerge.TabIndex = 38;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label23.Location = new System.Drawing.Point(2, 158);
			this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(136, 24);
			this.label23.TabIndex = 37;
			this.label23.Text = "Show Merge";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// clientPortalProjectTextbox
			// 
			this.clientPortalProjectTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clientPortalProjectTextbox.Enabled = false;
			this.clientPortalProjectTextbox.Location = new System.Drawing.Point(142, 185);
			this.clientPortalProjectTextbox.Margin = new System.Windows.Forms.Padding(2, 1, 1, 20);
			this.clientPortalProjectTextbox.Name = "clientPortalProjectTextbox";
			this.clientPortalProjectTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.clientPortalProjectTextbox.Size = new System.Drawing.Size(334, 21);
			this.clientPortalProjectTextbox.TabIndex = 4;
			// 
			// txtZebraPrinter
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.txtZebraPrinter, 2);
			this.txtZebraPrinter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtZebraPrinter.Location = new System.Drawing.Point(142, 133);
			this.txtZebraPrinter.Margin = new System.Windows.Forms.Padding(2, 1, 1, 20);
			this.txtZebraPrinter.Name = "txtZebraPrinter";
			this.txtZebraPrinter.Size = new System.Drawing.Size(377, 21);
			this.txtZebraPrinter.TabIndex = 36;
			// 
			// lblZebraPrinter
			// 
			this.lblZebraPrinter.AutoSize = true;
			this.lblZebraPrinter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblZebraPrinter.Location = new System.Drawing.Point(2, 132);
			this.lblZebraPrinter.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblZebraPrinter.Name = "lblZebraPrinter";
			this.lblZebraPrinter.Size = new System.Drawing.Size(136, 24);
			this.lblZebraPrinter.TabIndex = 35;
			this.lblZebraPrinter.Text = "Zebra Printer";
			this.lblZebraPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbShowCorridorFix
			// 
			this.cmbShowCorridorFix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbShowCorridorFix.FormattingEnabled = true;
			this.cmbShowCorridorFix.Items.AddRange(new object[] {
            "true",
            "false"});
			this.cmbShowCorridorFix.Location = new System.Drawing.Point(141, 107);
			this.cmbShowCorridorFix.Margin = new System.Windows.Forms.Padding(1);
			this.cmbShowCorridorFix.MaxDropDownItems = 2;
			this.cmbShowCorridorFix.Name = "cmbShowCorridorFix";
			this.cmbShowCorridorFix.Size = new System.Drawing.Size(79, 21);
			this.cmbShowCorridorFix.TabIndex = 34;
			// 
			// lblShowCorridoorFixButton
			// 
			this.lblShowCorridoorFixButton.AutoSize = true;
			this.lblShowCorridoorFixButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblShowCorridoorFixButton.Location = new System.Drawing.Point(2, 106);
			this.lblShowCorridoorFixButton.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblShowCorridoorFixButton.Name = "lblShowCorridoorFixButton";
			this.lblShowCorridoorFixButton.Size = new System.Drawing.Size(136, 24);
			this.lblShowCorridoorFixButton.TabIndex = 33;
			this.lblShowCorridoorFixButton.Text = "Show Corridoor Fix";
			this.lblShowCorridoorFixButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txttelephoneVersion
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.txttelephoneVersion, 2);
			this.txttelephoneVersion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txttelephoneVersion.Location = new System.Drawing.Point(142, 81);
			this.txttelephoneVersion.Margin = new System.Windows.Forms.Padding(2, 1, 1, 20);
			this.txttelephoneVersion.Name = "txttelephoneVersion";
			this.txttelephoneVersion.Size = new System.Drawing.Size(377, 21);
			this.txttelephoneVersion.TabIndex = 32;
			// 
			// lblTelephoneVersion
			// 
			this.lblTelephoneVersion.AutoSize = true;
			this.lblTelephoneVersion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTelephoneVersion.Location = new System.Drawing.Point(2, 80);
			this.lblTelephoneVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblTelephoneVersion.Name = "lblTelephoneVersion";
			this.lblTelephoneVersion.Size = new System.Drawing.Size(136, 24);
			this.lblTelephoneVersion.TabIndex = 29;
			this.lblTelephoneVersion.Text = "Telephone Version";
			this.lblTelephoneVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbExportTool
			// 
			this.cmbExportTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbExportTool.FormattingEnabled = true;
			this.cmbExportTool.Items.AddRange(new object[] {
            "true",
            "false"});
			this.cmbExportTool.Location = new System.Drawing.Point(141, 55);
			this.cmbExportTool.Margin = new System.Windows.Forms.Padding(1);
			this.cmbExportTool.MaxDropDownItems = 2;
			this.cmbExportTool.Name = "cmbExportTool";
			this.cmbExportTool.Size = new System.Drawing.Size(79, 21);
			this.cmbExportTool.TabIndex = 28;
			// 
			// lblExportTool
			// 
			this.lblExportTool.AutoSize = true;
			this.lblExportTool.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblExportTool.Location = new System.Drawing.Point(2, 54);
			this.lblExportTool.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblExportTool.Name = "lblExportTool";
			this.lblExportTool.Size = new System.Drawing.Size(136, 24);
			this.lblExportTool.TabIndex = 27;
			this.lblExportTool.Text = "Export Tool";
			this.lblExportTool.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDefaultDrive
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.txtDefaultDrive, 2);
			this.txtDefaultDrive.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtDefaultDrive.Location = new System.Drawing.Point(142, 29);
			this.txtDefaultDrive.Margin = new System.Windows.Forms.Padding(2, 1, 1, 20);
			this.txtDefaultDrive.Name = "txtDefaultDrive";
			this.txtDefaultDrive.Size = new System.Drawing.Size(377, 21);
			this.txtDefaultDrive.TabIndex = 26;
			this.txtDefaultDrive.Text = "C:\\";
			// 
			// lblDefaultDrive
			// 
			this.lblDefaultDrive.AutoSize = true;
			this.lblDefaultDrive.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDefaultDrive.Location = new System.Drawing.Point(2, 28);
			this.lblDefaultDrive.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblDefaultDrive.Name = "lblDefaultDrive";
			this.lblDefaultDrive.Size = new System.Drawing.Size(136, 24);
			this.lblDefaultDrive.TabIndex = 25;
			this.lblDefaultDrive.Text = "Client Default Drive";
			this.lblDefaultDrive.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbDemoMode
			// 
			this.cmbDemoMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDemoMode.FormattingEnabled = true;
			this.cmbDemoMode.Items.AddRange(new object[] {
            "true",
            "false"});
			this.cmbDemoMode.Location = new System.Drawing.Point(141, 3);
			this.cmbDemoMode.Margin = new System.Windows.Forms.Padding(1);
			this.cmbDemoMode.MaxDropDownItems = 2;
			this.cmbDemoMode.Name = "cmbDemoMode";
			this.cmbDemoMode.Size = new System.Drawing.Size(79, 21);
			this.cmbDemoMode.TabIndex = 17;
			// 
			// lblDemoMode
			// 
			this.lblDemoMode.AutoSize = true;
			this.lblDemoMode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDemoMode.Location = new System.Drawing.Point(2, 2);
			this.lblDemoMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblDemoMode.Name = "lblDemoMode";
			this.lblDemoMode.Size = new System.Drawing.Size(136, 24);
			this.lblDemoMode.TabIndex = 2;
			this.lblDemoMode.Text = "Demo Mode";
			this.lblDemoMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RenameModulesCheckBox
			// 
			this.RenameModulesCheckBox.AutoSize = true;
			this.RenameModulesCheckBox.Location = new System.Drawing.Point(143, 213);
			this.RenameModulesCheckBox.Name = "RenameModulesCheckBox";
			this.RenameModulesCheckBox.Size = new System.Drawing.Size(15, 14);
			this.RenameModulesCheckBox.TabIndex = 40;
			this.RenameModulesCheckBox.UseVisualStyleBackColor = true;
			// 
			// tbServerSettings
			// 
			this.tbServerSettings.Controls.Add(this.tableLayoutPanel4);
			this.tbServerSettings.Location = new System.Drawing.Point(4, 22);
			this.tbServerSettings.Name = "tbServerSettings";
			this.tbServerSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tbServerSettings.Size = new System.Drawing.Size(526, 335);
			this.tbServerSettings.TabIndex = 4;
			this.tbServerSettings.Text = "Server";
			this.tbServerSettings.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 2;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 154F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Controls.Add(this.EnableAutoCommissioningLabel, 0, 16);
			this.tableLayoutPanel4.Controls.Add(this.ShowLampTypeLabel, 0, 15);
			this.tableLayoutPanel4.Controls.Add(this.label32, 0, 14);
			this.tableLayoutPanel4.Controls.Add(this.numBallastVersion, 1, 11);
			this.tableLayoutPanel4.Controls.Add(this.label30, 0, 13);
			this.tableLayoutPanel4.Controls.Add(this.numLampFailureVersion, 1, 9);
			this.tableLayoutPanel4.Controls.Add(this.lblEmergencyTestNvDelay, 0, 7);
			this.tableLayoutPanel4.Controls.Add(this.numEmergencyTestNvDelay, 1, 7);
			this.tableLayoutPanel4.Controls.Add(this.numNvTimingDelay, 1, 5);
			this.tableLayoutPanel4.Controls.Add(this.txtServerDefaultDrive, 1, 1);
			this.tableLayoutPanel4.Controls.Add(this.lblBallastFailureVersion, 0, 11);
			this.tableLayoutPanel4.Controls.Add(this.lblLampFailureVersion, 0, 9);
			this.tableLayoutPanel4.Controls.Add(this.lblTimingDelay, 0, 5);
			this.tableLayoutPanel4.Controls.Add(this.cmbHasSoundCardServer, 1, 3);
			this.tableLayoutPanel4.Controls.Add(this.label7, 0, 3);
			this.tableLayoutPanel4.Controls.Add(this.lblServerDefaultDrive, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.chkPollWhenBound, 1, 13);
			this.tableLayoutPanel4.Controls.Add(this.numRuntimeVersion, 1, 14);
			this.tableLayoutPanel4.Controls.Add(this.ShowLampTypeCheckBox, 1, 15);
			this.tableLayoutPanel4.Controls.Add(this.EnableAutoCommissioningCheckBox, 1, 16);
			this.tableLayoutPanel4.Controls.Add(this.numBackupCommandTimeOut, 1, 17);
			this.tableLayoutPanel4.Controls.Add(this.backupCommandTimeOutLabel, 0, 17);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 18;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(520, 288);
			this.tableLayoutPanel4.TabIndex = 1;
			// 
			// EnableAutoCommissioningLabel
			// 
			this.EnableAutoCommissioningLabel.AutoSize = true;
			this.EnableAutoCommissioningLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EnableAutoCommissioningLabel.Location = new System.Drawing.Point(2, 229);
			this.EnableAutoCommissioningLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.EnableAutoCommissioningLabel.Name = "EnableAutoCommissioningLabel";
			this.EnableAutoCommissioningLabel.Size = new System.Drawing.Size(150, 24);
			this.EnableAutoCommissioningLabel.TabIndex = 50;
			this.EnableAutoCommissioningLabel.Text = "Enable Auto Commissioning";
			this.EnableAutoCommissioningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ShowLampTypeLabel
			// 
			this.ShowLampTypeLabel.AutoSize = true;
			this.ShowLampTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ShowLampTypeLabel.Location = new System.Drawing.Point(2, 209);
			this.ShowLampTypeLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.ShowLampTypeLabel.Name = "ShowLampTypeLabel";
			this.ShowLampTypeLabel.Size = new System.Drawing.Size(150, 20);
			this.ShowLampTypeLabel.TabIndex = 48;
			this.ShowLampTypeLabel.Text = "Show Lamp type in failures";
			this.ShowLampTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label32.Location = new System.Drawing.Point(3, 178);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(148, 31);
			this.label32.TabIndex = 46;
			this.label32.Text = "Runtime Version";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numBallastVersion
			// 
			this.numBallastVersion.Dock = System.Windows.Forms.DockStyle.Left;
			this.numBallastVersion.Location = new System.Drawing.Point(155, 133);
			this.numBallastVersion.Margin = new System.Windows.Forms.Padding(1);
			this.numBallastVersion.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
			this.numBallastVersion.Name = "numBallastVersion";
			this.numBallastVersion.Size = new System.Drawing.Size(79, 21);
			this.numBallastVersion.TabIndex = 42;
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label30.Location = new System.Drawing.Point(3, 158);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(148, 20);
			this.label30.TabIndex = 43;
			this.label30.Text = "Monitorsets poll when bound";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numLampFailureVersion
			// 
			this.numLampFailureVersion.Dock = System.Windows.Forms.DockStyle.Left;
			this.numLampFailureVersion.Location = new System.Drawing.Point(155, 107);
			this.numLampFailureVersion.Margin = new System.Windows.Forms.Padding(1);
			this.numLampFailureVersion.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
			this.numLampFailureVersion.Name = "numLampFailureVersion";
			this.numLampFailureVersion.Size = new System.Drawing.Size(79, 21);
			this.numLampFailureVersion.TabIndex = 41;
			// 
			// lblEmergencyTestNvDelay
			// 
			this.lblEmergencyTestNvDelay.AutoSize = true;
			this.lblEmergencyTestNvDelay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblEmergencyTestNvDelay.Location = new System.Drawing.Point(2, 80);
			this.lblEmergencyTestNvDelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblEmergencyTestNvDelay.Name = "lblEmergencyTestNvDelay";
			this.lblEmergencyTestNvDelay.Size = new System.Drawing.Size(150, 24);
			this.lblEmergencyTestNvDelay.TabIndex = 40;
			this.lblEmergencyTestNvDelay.Text = "Emergency Test NvDelay";
			this.lblEmergencyTestNvDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numEmergencyTestNvDelay
			// 
			this.numEmergencyTestNvDelay.Dock = System.Windows.Forms.DockStyle.Left;
			this.numEmergencyTestNvDelay.Location = new System.Drawing.Point(155, 81);
			this.numEmergencyTestNvDelay.Margin = new System.Windows.Forms.Padding(1);
			this.numEmergencyTestNvDelay.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
			this.numEmergencyTestNvDelay.Name = "numEmergencyTestNvDelay";
			this.numEmergencyTestNvDelay.Size = new System.Drawing.Size(79, 21);
			this.numEmergencyTestNvDelay.TabIndex = 39;
			// 
			// numNvTimingDelay
			// 
			this.numNvTimingDelay.Dock = System.Windows.Forms.DockStyle.Left;
			this.numNvTimingDelay.Location = new System.Drawing.Point(155, 55);
			this.numNvTimingDelay.Margin = new System.Windows.Forms.Padding(1);
			this.numNvTimingDelay.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
			this.numNvTimingDelay.Name = "numNvTimingDelay";
			this.numNvTimingDelay.Size = new System.Drawing.Size(79, 21);
			this.numNvTimingDelay.TabIndex = 38;
			// 
			// txtServerDefaultDrive
			// 
			this.txtServerDefaultDrive.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtServerDefaultDrive.Location = new System.Drawing.Point(156, 3);
			this.txtServerDefaultDrive.Margin = new System.Windows.Forms.Padding(2, 1, 1, 20);
			this.txtServerDefaultDrive.Name = "txtServerDefaultDrive";
			this.txtServerDefaultDrive.Size = new System.Drawing.Size(363, 21);
			this.txtServerDefaultDrive.TabIndex = 37;
			this.txtServerDefaultDrive.Text = "C:\\";
			// 
			// lblBallastFailureVersion
			// 
			this.lblBallastFailureVersion.AutoSize = true;
			this.lblBallastFailureVersion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblBallastFailureVersion.Location = new System.Drawing.Point(2, 132);
			this.lblBallastFailureVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblBallastFailureVersion.Name = "lblBallastFailureVersion";
			this.lblBallastFailureVersion.Size = new System.Drawing.Size(150, 24);
			this.lblBallastFailureVersion.TabIndex = 35;
			this.lblBallastFailureVersion.Text = "Ballast Version";
			this.lblBallastFailureVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLampFailureVersion
			// 
			this.lblLampFailureVersion.AutoSize = true;
			this.lblLampFailureVersion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblLampFailureVersion.Location = new System.Drawing.Point(2, 106);
			this.lblLampFailureVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblLampFailureVersion.Name = "lblLampFailureVersion";
			this.lblLampFailureVersion.Size = new System.Drawing.Size(150, 24);
			this.lblLampFailureVersion.TabIndex = 33;
			this.lblLampFailureVersion.Text = "Lamp Failure Version";
			this.lblLampFailureVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTimingDelay
			// 
			this.lblTimingDelay.AutoSize = true;
			this.lblTimingDelay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTimingDelay.Location = new System.Drawing.Point(2, 54);
			this.lblTimingDelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblTimingDelay.Name = "lblTimingDelay";
			this.lblTimingDelay.Size = new System.Drawing.Size(150, 24);
			this.lblTimingDelay.TabIndex = 29;
			this.lblTimingDelay.Text = "Nv Timing Delay";
			this.lblTimingDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbHasSoundCardServer
			// 
			this.cmbHasSoundCardServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbHasSoundCardServer.FormattingEnabled = true;
			this.cmbHasSoundCardServer.Items.AddRange(new object[] {
            "true",
            "false"});
			this.cmbHasSoundCardServer.Location = new System.Drawing.Point(155, 29);
			this.cmbHasSoundCardServer.Margin = new System.Windows.Forms.Padding(1);
			this.cmbHasSoundCardServer.MaxDropDownItems = 2;
			this.cmbHasSoundCardServer.Name = "cmbHasSoundCardServer";
			this.cmbHasSoundCardServer.Size = new System.Drawing.Size(79, 21);
			this.cmbHasSoundCardServer.TabIndex = 28;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label7.Location = new System.Drawing.Point(2, 28);
			this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(150, 24);
			this.label7.TabIndex = 27;
			this.label7.Text = "Has Sound Card";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblServerDefaultDrive
			// 
			this.lblServerDefaultDrive.AutoSize = true;
			this.lblServerDefaultDrive.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblServerDefaultDrive.Location = new System.Drawing.Point(2, 2);
			this.lblServerDefaultDrive.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblServerDefaultDrive.Name = "lblServerDefaultDrive";
			this.lblServerDefaultDrive.Size = new System.Drawing.Size(150, 24);
			this.lblServerDefaultDrive.TabIndex = 2;
			this.lblServerDefaultDrive.Text = "Server Default Drive";
			this.lblServerDefaultDrive.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkPollWhenBound
			// 
			this.chkPollWhenBound.AutoSize = true;
			this.chkPollWhenBound.Location = new System.Drawing.Point(157, 161);
			this.chkPollWhenBound.Name = "chkPollWhenBound";
			this.chkPollWhenBound.Size = new System.Drawing.Size(15, 14);
			this.chkPollWhenBound.TabIndex = 44;
			this.chkPollWhenBound.UseVisualStyleBackColor = true;
			// 
			// numRuntimeVersion
			// 
			this.numRuntimeVersion.Location = new System.Drawing.Point(157, 181);
			this.numRuntimeVersion.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.numRuntimeVersion.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numRuntimeVersion.Name = "numRuntimeVersion";
			this.numRuntimeVersion.Size = new System.Drawing.Size(77, 21);
			this.numRuntimeVersion.TabIndex = 47;
			this.numRuntimeVersion.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// ShowLampTypeCheckBox
			// 
			this.ShowLampTypeCheckBox.AutoSize = true;
			this.ShowLampTypeCheckBox.Location = new System.Drawing.Point(157, 212);
			this.ShowLampTypeCheckBox.Name = "ShowLampTypeCheckBox";
			this.ShowLampTypeCheckBox.Size = new System.Drawing.Size(15, 14);
			this.ShowLampTypeCheckBox.TabIndex = 49;
			this.ShowLampTypeCheckBox.UseVisualStyleBackColor = true;
			this.ShowLampTypeCheckBox.CheckedChanged += new System.EventHandler(this.ShowLampTypeCheckBox_CheckedChanged);
			// 
			// EnableAutoCommissioningCheckBox
			// 
			this.EnableAutoCommissioningCheckBox.AutoSize = true;
			this.EnableAutoCommissioningCheckBox.Location = new System.Drawing.Point(157, 232);
			this.EnableAutoCommissioningCheckBox.Name = "EnableAutoCommissioningCheckBox";
			this.EnableAutoCommissioningCheckBox.Size = new System.Drawing.Size(15, 14);
			this.EnableAutoCommissioningCheckBox.TabIndex = 51;
			this.EnableAutoCommissioningCheckBox.UseVisualStyleBackColor = true;
			// 
			// numBackupCommandTimeOut
			// 
			this.numBackupCommandTimeOut.Location = new System.Drawing.Point(157, 256);
			this.numBackupCommandTimeOut.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numBackupCommandTimeOut.Name = "numBackupCommandTimeOut";
			this.numBackupCommandTimeOut.Size = new System.Drawing.Size(79, 21);
			this.numBackupCommandTimeOut.TabIndex = 53;
			// 
			// backupCommandTimeOutLabel
			// 
			this.backupCommandTimeOutLabel.AutoSize = true;
			this.backupCommandTimeOutLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.backupCommandTimeOutLabel.Location = new System.Drawing.Point(3, 253);
			this.backupCommandTimeOutLabel.Name = "backupCommandTimeOutLabel";
			this.backupCommandTimeOutLabel.Size = new System.Drawing.Size(135, 13);
			this.backupCommandTimeOutLabel.TabIndex = 52;
			this.backupCommandTimeOutLabel.Text = "Backup Command Time out";
			this.backupCommandTimeOutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabEMail
			// 
			this.tabEMail.Controls.Add(this.tableLayoutPanel5);
			this.tabEMail.Location = new System.Drawing.Point(4, 22);
			this.tabEMail.Name = "tabEMail";
			this.tabEMail.Padding = new System.Windows.Forms.Padding(3);
			this.tabEMail.Size = new System.Drawing.Size(526, 335);
			this.tabEMail.TabIndex = 5;
			this.tabEMail.Text = "EMail";
			this.tabEMail.UseVisualStyleBackColor = true;
			this.tabEMail.Enter += new System.EventHandler(this.tabEMail_Enter);
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 163F));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel5.Controls.Add(this.label18, 0, 5);
			this.tableLayoutPanel5.Controls.Add(this.label17, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.label6, 0, 4);
			this.tableLayoutPanel5.Controls.Add(this.label8, 0, 3);
			this.tableLayoutPanel5.Controls.Add(this.label11, 0, 2);
			this.tableLayoutPanel5.Controls.Add(this.label12, 0, 1);
			this.tableLayoutPanel5.Controls.Add(this.txtEMailSender, 1, 0);
			this.tableLayoutPanel5.Controls.Add(this.txtSmtpHost, 1, 1);
			this.tableLayoutPanel5.Controls.Add(this.txtSmtpPort, 1, 2);
			this.tableLayoutPanel5.Controls.Add(this.txtSmtpUserName, 1, 3);
			this.tableLayoutPanel5.Controls.Add(this.txtSmtpPassword, 1, 4);
			this.tableLayoutPanel5.Controls.Add(this.chkEmlSSL, 1, 5);
			this.tableLayoutPanel5.Controls.Add(this.groupBox1, 0, 6);
			this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 7;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel5.Size = new System.Drawing.Size(520, 329);
			this.tableLayoutPanel5.TabIndex = 1;
			// 
			// label18
			// 
			this.label18.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(2, 147);
			this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(45, 13);
			this.label18.TabIndex = 37;
			this.label18.Text = "Use SSL";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label17
			// 
			this.label17.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(2, 7);
			this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(68, 13);
			this.label17.TabIndex = 36;
			this.label17.Text = "EMail Sender";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(2, 119);
			this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(53, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "Password";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(2, 91);
			this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 13);
			this.label8.TabIndex = 11;
			this.label8.Text = "UserName";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(2, 63);
			this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(56, 13);
			this.label11.TabIndex = 8;
			this.label11.Text = "SMTP Port";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(2, 35);
			this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(58, 13);
			this.label12.TabIndex = 7;
			this.label12.Text = "SMTP Host";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtEMailSender
			// 
			this.txtEMailSender.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtEMailSender.Location = new System.Drawing.Point(166, 3);
			this.txtEMailSender.Name = "txtEMailSender";
			this.txtEMailSender.Size = new System.Drawing.Size(351, 21);
			this.txtEMailSender.TabIndex = 38;
			this.txtEMailSender.TextChanged += new System.EventHandler(this.EMailSettingChanged);
			// 
			// txtSmtpHost
			// 
			this.txtSmtpHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtSmtpHost.Location = new System.Drawing.Point(166, 31);
			this.txtSmtpHost.Name = "txtSmtpHost";
			this.txtSmtpHost.Size = new System.Drawing.Size(351, 21);
			this.txtSmtpHost.TabIndex = 39;
			this.txtSmtpHost.TextChanged += new System.EventHandler(this.EMailSettingChanged);
			// 
			// txtSmtpPort
			// 
			this.txtSmtpPort.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtSmtpPort.Location = new System.Drawing.Point(166, 59);
			this.txtSmtpPort.Name = "txtSmtpPort";
			this.txtSmtpPort.Size = new System.Drawing.Size(351, 21);
			this.txtSmtpPort.TabIndex = 40;
			this.txtSmtpPort.TextChanged += new System.EventHandler(this.EMailSettingChanged);
			// 
			// txtSmtpUserName
			// 
			this.txtSmtpUserName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtSmtpUserName.Location = new System.Drawing.Point(166, 87);
			this.txtSmtpUserName.Name = "txtSmtpUserName";
			this.txtSmtpUserName.Size = new System.Drawing.Size(351, 21);
			this.txtSmtpUserName.TabIndex = 41;
			this.txtSmtpUserName.TextChanged += new System.EventHandler(this.EMailSettingChanged);
			// 
			// txtSmtpPassword
			// 
			this.txtSmtpPassword.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtSmtpPassword.Location = new System.Drawing.Point(166, 115);
			this.txtSmtpPassword.Name = "txtSmtpPassword";
			this.txtSmtpPassword.Size = new System.Drawing.Size(351, 21);
			this.txtSmtpPassword.TabIndex = 42;
			this.txtSmtpPassword.TextChanged += new System.EventHandler(this.EMailSettingChanged);
			// 
			// chkEmlSSL
			// 
			this.chkEmlSSL.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.chkEmlSSL.AutoSize = true;
			this.chkEmlSSL.Location = new System.Drawing.Point(166, 147);
			this.chkEmlSSL.Name = "chkEmlSSL";
			this.chkEmlSSL.Size = new System.Drawing.Size(15, 14);
			this.chkEmlSSL.TabIndex = 43;
			this.chkEmlSSL.UseVisualStyleBackColor = true;
			this.chkEmlSSL.CheckedChanged += new System.EventHandler(this.EMailSettingChanged);
			// 
			// groupBox1
			// 
			this.tableLayoutPanel5.SetColumnSpan(this.groupBox1, 2);
			this.groupBox1.Controls.Add(this.BrowseButton);
			this.groupBox1.Controls.Add(this.EnableEmergencyReportsEmailLabel);
			this.groupBox1.Controls.Add(this.EmergencyReportsEmailAddressLabel);
			this.groupBox1.Controls.Add(this.EmailSubjectLabel);
			this.groupBox1.Controls.Add(this.CoveringLetterPathLabel);
			this.groupBox1.Controls.Add(this.EnableEmergencyReportsEmailCheckBox);
			this.groupBox1.Controls.Add(this.EmergencyReportsEmailAddressTextBox);
			this.groupBox1.Controls.Add(this.EmailSubjectTextBox);
			this.groupBox1.Controls.Add(this.CoveringLetterPathTextBox);
			this.groupBox1.Location = new System.Drawing.Point(3, 171);
			this.groupBox1.Name = "groupBox1";
			this.tableLayoutPanel5.SetRowSpan(this.groupBox1, 4);
			this.groupBox1.Size = new System.Drawing.Size(514, 137);
			this.groupBox1.TabIndex = 44;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Email Emergency Reports";
			// 
			// BrowseButton
			// 
			this.BrowseButton.Location = new System.Drawing.Point(480, 100);
			this.BrowseButton.Name = "BrowseButton";
			this.BrowseButton.Size = new System.Drawing.Size(28, 23);
			this.BrowseButton.TabIndex = 60;
			this.BrowseButton.Text = "...";
			this.BrowseButton.UseVisualStyleBackColor = true;
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EnableEmergencyReportsEmailLabel
			// 
			this.EnableEmergencyReportsEmailLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.EnableEmergencyReportsEmailLabel.AutoSize = true;
			this.EnableEmergencyReportsEmailLabel.Location = new System.Drawing.Point(0, 22);
			this.EnableEmergencyReportsEmailLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.EnableEmergencyReportsEmailLabel.Name = "EnableEmergencyReportsEmailLabel";
			this.EnableEmergencyReportsEmailLabel.Size = new System.Drawing.Size(80, 13);
			this.EnableEmergencyReportsEmailLabel.TabIndex = 52;
			this.EnableEmergencyReportsEmailLabel.Text = "Enable emailing";
			this.EnableEmergencyReportsEmailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EmergencyReportsEmailAddressLabel
			// 
			this.EmergencyReportsEmailAddressLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.EmergencyReportsEmailAddressLabel.AutoSize = true;
			this.EmergencyReportsEmailAddressLabel.Location = new System.Drawing.Point(0, 44);
			this.EmergencyReportsEmailAddressLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.EmergencyReportsEmailAddressLabel.Name = "EmergencyReportsEmailAddressLabel";
			this.EmergencyReportsEmailAddressLabel.Size = new System.Drawing.Size(117, 13);
			this.EmergencyReportsEmailAddressLabel.TabIndex = 53;
			this.EmergencyReportsEmailAddressLabel.Text = "Receiver email address";
			this.EmergencyReportsEmailAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EmailSubjectLabel
			// 
			this.EmailSubjectLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.EmailSubjectLabel.AutoSize = true;
			this.EmailSubjectLabel.Location = new System.Drawing.Point(0, 77);
			this.EmailSubjectLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.EmailSubjectLabel.Name = "EmailSubjectLabel";
			this.EmailSubjectLabel.Size = new System.Drawing.Size(43, 13);
			this.EmailSubjectLabel.TabIndex = 54;
			this.EmailSubjectLabel.Text = "Subject";
			this.EmailSubjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CoveringLetterPathLabel
			// 
			this.CoveringLetterPathLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.CoveringLetterPathLabel.AutoSize = true;
			this.CoveringLetterPathLabel.Location = new System.Drawing.Point(0, 104);
			this.CoveringLetterPathLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.CoveringLetterPathLabel.Name = "CoveringLetterPathLabel";
			this.CoveringLetterPathLabel.Size = new System.Drawing.Size(115, 13);
			this.CoveringLetterPathLabel.TabIndex = 55;
			this.CoveringLetterPathLabel.Text = "Path of covering letter";
			this.CoveringLetterPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EnableEmergencyReportsEmailCheckBox
			// 
			this.EnableEmergencyReportsEmailCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.EnableEmergencyReportsEmailCheckBox.AutoSize = true;
			this.EnableEmergencyReportsEmailCheckBox.Location = new System.Drawing.Point(85, 25);
			this.EnableEmergencyReportsEmailCheckBox.Name = "EnableEmergencyReportsEmailCheckBox";
			this.EnableEmergencyReportsEmailCheckBox.Size = new System.Drawing.Size(15, 14);
			this.EnableEmergencyReportsEmailCheckBox.TabIndex = 56;
			this.EnableEmergencyReportsEmailCheckBox.UseVisualStyleBackColor = true;
			this.EnableEmergencyReportsEmailCheckBox.CheckedChanged += new System.EventHandler(this.EnableEmergencyReportsEmailCheckBox_CheckedChanged);
			// 
			// EmergencyReportsEmailAddressTextBox
			// 
			this.EmergencyReportsEmailAddressTextBox.Location = new System.Drawing.Point(122, 41);
			this.EmergencyReportsEmailAddressTextBox.Name = "EmergencyReportsEmailAddressTextBox";
			this.EmergencyReportsEmailAddressTextBox.Size = new System.Drawing.Size(386, 21);
			this.EmergencyReportsEmailAddressTextBox.TabIndex = 57;
			// 
			// EmailSubjectTextBox
			// 
			this.EmailSubjectTextBox.Location = new System.Drawing.Point(122, 73);
			this.EmailSubjectTextBox.Name = "EmailSubjectTextBox";
			this.EmailSubjectTextBox.Size = new System.Drawing.Size(386, 21);
			this.EmailSubjectTextBox.TabIndex = 58;
			// 
			// CoveringLetterPathTextBox
			// 
			this.CoveringLetterPathTextBox.Location = new System.Drawing.Point(122, 101);
			this.CoveringLetterPathTextBox.Name = "CoveringLetterPathTextBox";
			this.CoveringLetterPathTextBox.Size = new System.Drawing.Size(351, 21);
			this.CoveringLetterPathTextBox.TabIndex = 59;
			// 
			// tbEstimationSettings
			// 
			this.tbEstimationSettings.Controls.Add(this.tableLayoutPanel6);
			this.tbEstimationSettings.Location = new System.Drawing.Point(4, 22);
			this.tbEstimationSettings.Name = "tbEstimationSettings";
			this.tbEstimationSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tbEstimationSettings.Size = new System.Drawing.Size(526, 335);
			this.tbEstimationSettings.TabIndex = 6;
			this.tbEstimationSettings.Text = "Estimation";
			this.tbEstimationSettings.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel6
			// 
			this.tableLayoutPanel6.ColumnCount = 2;
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel6.Controls.Add(this.label27, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.panel3, 1, 0);
			this.tableLayoutPanel6.Controls.Add(this.UsePDRangeShapeLabel, 0, 1);
			this.tableLayoutPanel6.Controls.Add(this.UsePDRangeShapeCheckBox, 1, 1);
			this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 8;
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this.tableLayoutPanel6.Size = new System.Drawing.Size(520, 329);
			this.tableLayoutPanel6.TabIndex = 0;
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label27.Location = new System.Drawing.Point(3, 0);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(134, 41);
			this.label27.TabIndex = 0;
			this.label27.Text = "Estimation Folder Path:";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnEstFolderPath);
			this.panel3.Controls.Add(this.txbEstFolderPath);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(143, 3);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(374, 35);
			this.panel3.TabIndex = 3;
			// 
			// btnEstFolderPath
			// 
			this.btnEstFolderPath.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnEstFolderPath.Location = new System.Drawing.Point(299, 0);
			this.btnEstFolderPath.Name = "btnEstFolderPath";
			this.btnEstFolderPath.Size = new System.Drawing.Size(75, 35);
			this.btnEstFolderPath.TabIndex = 2;
			this.btnEstFolderPath.Text = "Browse...";
			this.btnEstFolderPath.UseVisualStyleBackColor = true;
			this.btnEstFolderPath.Click += new System.EventHandler(this.btnEstFolderPath_Click);
			// 
			// txbEstFolderPath
			// 
			this.txbEstFolderPath.Dock = System.Windows.Forms.DockStyle.Left;
			this.txbEstFolderPath.Location = new System.Drawing.Point(0, 0);
			this.txbEstFolderPath.Name = "txbEstFolderPath";
			this.txbEstFolderPath.ReadOnly = true;
			this.txbEstFolderPath.Size = new System.Drawing.Size(175, 21);
			this.txbEstFolderPath.TabIndex = 1;
			// 
			// UsePDRangeShapeLabel
			// 
			this.UsePDRangeShapeLabel.AutoSize = true;
			this.UsePDRangeShapeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UsePDRangeShapeLabel.Location = new System.Drawing.Point(3, 41);
			this.UsePDRangeShapeLabel.Name = "UsePDRangeShapeLabel";
			this.UsePDRangeShapeLabel.Size = new System.Drawing.Size(134, 41);
			this.UsePDRangeShapeLabel.TabIndex = 4;
			this.UsePDRangeShapeLabel.Text = "Use PD Range Sensor";
			this.UsePDRangeShapeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UsePDRangeShapeCheckBox
			// 
			this.UsePDRangeShapeCheckBox.AutoSize = true;
			this.UsePDRangeShapeCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UsePDRangeShapeCheckBox.Location = new System.Drawing.Point(143, 44);
			this.UsePDRangeShapeCheckBox.Name = "UsePDRangeShapeCheckBox";
			this.UsePDRangeShapeCheckBox.Size = new System.Drawing.Size(374, 35);
			this.UsePDRangeShapeCheckBox.TabIndex = 5;
			this.UsePDRangeShapeCheckBox.UseVisualStyleBackColor = true;
			// 
			// tbProjectManagementSettings
			// 
			this.tbProjectManagementSettings.Controls.Add(this.PhoneTextBox);
			this.tbProjectManagementSettings.Controls.Add(this.BuildingNameTextBox);
			this.tbProjectManagementSettings.Controls.Add(this.BuildingNameLabel);
			this.tbProjectManagementSettings.Controls.Add(this.PhoneLabel);
			this.tbProjectManagementSettings.Controls.Add(this.EmailTextBox);
			this.tbProjectManagementSettings.Controls.Add(this.EmailLabel);
			this.tbProjectManagementSettings.Controls.Add(this.ContactNameTextBox);
			this.tbProjectManagementSettings.Controls.Add(this.ContactNameLabel);
			this.tbProjectManagementSettings.Controls.Add(this.CustomerNameTextBox);
			this.tbProjectManagementSettings.Controls.Add(this.CustomerNameLabel);
			this.tbProjectManagementSettings.Controls.Add(this.ProjectNameTextBox);
			this.tbProjectManagementSettings.Controls.Add(this.ProjectNameLabel);
			this.tbProjectManagementSettings.Location = new System.Drawing.Point(4, 22);
			this.tbProjectManagementSettings.Name = "tbProjectManagementSettings";
			this.tbProjectManagementSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tbProjectManagementSettings.Size = new System.Drawing.Size(526, 335);
			this.tbProjectManagementSettings.TabIndex = 7;
			this.tbProjectManagementSettings.Text = "Project Management";
			this.tbProjectManagementSettings.UseVisualStyleBackColor = true;
			// 
			// PhoneTextBox
			// 
			this.PhoneTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PhoneTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.PhoneTextBox.Location = new System.Drawing.Point(107, 168);
			this.PhoneTextBox.MaxLength = 50;
			this.PhoneTextBox.Name = "PhoneTextBox";
			this.PhoneTextBox.ReadOnly = true;
			this.PhoneTextBox.Size = new System.Drawing.Size(219, 21);
			this.PhoneTextBox.TabIndex = 40;
			// 
			// BuildingNameTextBox
			// 
			this.BuildingNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BuildingNameTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.BuildingNameTextBox.Location = new System.Drawing.Point(107, 76);
			this.BuildingNameTextBox.MaxLength = 50;
			this.BuildingNameTextBox.Name = "BuildingNameTextBox";
			this.BuildingNameTextBox.ReadOnly = true;
			this.BuildingNameTextBox.Size = new System.Drawing.Size(352, 21);
			this.BuildingNameTextBox.TabIndex = 37;
			// 
			// BuildingNameLabel
			// 
			this.BuildingNameLabel.AutoSize = true;
			this.BuildingNameLabel.Location = new System.Drawing.Point(16, 79);
			this.BuildingNameLabel.Name = "BuildingNameLabel";
			this.BuildingNameLabel.Size = new System.Drawing.Size(73, 13);
			this.BuildingNameLabel.TabIndex = 43;
			this.BuildingNameLabel.Text = "Building Name";
			// 
			// PhoneLabel
			// 
			this.PhoneLabel.AutoSize = true;
			this.PhoneLabel.Location = new System.Drawing.Point(16, 171);
			this.PhoneLabel.Name = "PhoneLabel";
			this.PhoneLabel.Size = new System.Drawing.Size(37, 13);
			this.PhoneLabel.TabIndex = 46;
			this.PhoneLabel.Text = "Phone";
			// 
			// EmailTextBox
			// 
			this.EmailTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.EmailTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.EmailTextBox.Location = new System.Drawing.Point(107, 138);
			this.EmailTextBox.MaxLength = 50;
			this.EmailTextBox.Name = "EmailTextBox";
			this.EmailTextBox.ReadOnly = true;
			this.EmailTextBox.Size = new System.Drawing.Size(352, 21);
			this.EmailTextBox.TabIndex = 39;
			this.EmailTextBox.Leave += new System.EventHandler(this.EmailTextBox_Leave);
			// 
			// EmailLabel
			// 
			this.EmailLabel.AutoSize = true;
			this.EmailLabel.Location = new System.Drawing.Point(15, 141);
			this.EmailLabel.Name = "EmailLabel";
			this.EmailLabel.Size = new System.Drawing.Size(31, 13);
			this.EmailLabel.TabIndex = 45;
			this.EmailLabel.Text = "Email";
			// 
			// ContactNameTextBox
			// 
			this.ContactNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ContactNameTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.ContactNameTextBox.Location = new System.Drawing.Point(107, 106);
			this.ContactNameTextBox.MaxLength = 50;
			this.ContactNameTextBox.Name = "ContactNameTextBox";
			this.ContactNameTextBox.ReadOnly = true;
			this.ContactNameTextBox.Size = new System.Drawing.Size(352, 21);
			this.ContactNameTextBox.TabIndex = 38;
			// 
			// ContactNameLabel
			// 
			this.ContactNameLabel.AutoSize = true;
			this.ContactNameLabel.Location = new System.Drawing.Point(15, 109);
			this.ContactNameLabel.Name = "ContactNameLabel";
			this.ContactNameLabel.Size = new System.Drawing.Size(75, 13);
			this.ContactNameLabel.TabIndex = 44;
			this.ContactNameLabel.Text = "Contact Name";
			// 
			// CustomerNameTextBox
			// 
			this.CustomerNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.CustomerNameTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.CustomerNameTextBox.Location = new System.Drawing.Point(107, 48);
			this.CustomerNameTextBox.MaxLength = 50;
			this.CustomerNameTextBox.Name = "CustomerNameTextBox";
			this.CustomerNameTextBox.ReadOnly = true;
			this.CustomerNameTextBox.Size = new System.Drawing.Size(352, 21);
			this.CustomerNameTextBox.TabIndex = 36;
			// 
			// CustomerNameLabel
			// 
			this.CustomerNameLabel.AutoSize = true;
			this.CustomerNameLabel.Location = new System.Drawing.Point(15, 51);
			this.CustomerNameLabel.Name = "CustomerNameLabel";
			this.CustomerNameLabel.Size = new System.Drawing.Size(83, 13);
			this.CustomerNameLabel.TabIndex = 42;
			this.CustomerNameLabel.Text = "Customer Name";
			// 
			// ProjectNameTextBox
			// 
			this.ProjectNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ProjectNameTextBox.Location = new System.Drawing.Point(107, 17);
			this.ProjectNameTextBox.MaxLength = 50;
			this.ProjectNameTextBox.Name = "ProjectNameTextBox";
			this.ProjectNameTextBox.Size = new System.Drawing.Size(352, 21);
			this.ProjectNameTextBox.TabIndex = 35;
			this.ProjectNameTextBox.TextChanged += new System.EventHandler(this.ProjectNameTextBox_TextChanged);
			// 
			// ProjectNameLabel
			// 
			this.ProjectNameLabel.AutoSize = true;
			this.ProjectNameLabel.Location = new System.Drawing.Point(15, 17);
			this.ProjectNameLabel.Name = "ProjectNameLabel";
			this.ProjectNameLabel.Size = new System.Drawing.Size(71, 13);
			this.ProjectNameLabel.TabIndex = 41;
			this.ProjectNameLabel.Text = "Project Name";
			// 
			// tbTrackEmailFailureSettings
			// 
			this.tbTrackEmailFailureSettings.Controls.Add(this.LocalControlFailureTimeDiffNumericUpDown);
			this.tbTrackEmailFailureSettings.Controls.Add(this.LocalControlFailureTimeDiffLabel);
			this.tbTrackEmailFailureSettings.Controls.Add(this.LocalControlFailureCheckBox);
			this.tbTrackEmailFailureSettings.Controls.Add(this.DeviceFailureTimeDiffNumericUpDown);
			this.tbTrackEmailFailureSettings.Controls.Add(this.DeviceFailureTimeDiffLabel);
			this.tbTrackEmailFailureSettings.Controls.Add(this.DeviceFailureCheckBox);
			this.tbTrackEmailFailureSettings.Controls.Add(this.BallastFailureTimeDiffNumericUpDown);
			this.tbTrackEmailFailureSettings.Controls.Add(this.BallastFailureTimeDiffLabel);
			this.tbTrackEmailFailureSettings.Controls.Add(this.BallastFailureCheckBox);
			this.tbTrackEmailFailureSettings.Controls.Add(this.LampFailureTimeDiffNumericUpDown);
			this.tbTrackEmailFailureSettings.Controls.Add(this.LampFailureTimeDiffLabel);
			this.tbTrackEmailFailureSettings.Controls.Add(this.SendEmailForFailuresLabel);
			this.tbTrackEmailFailureSettings.Controls.Add(this.LampFailureCheckBox);
			this.tbTrackEmailFailureSettings.Location = new System.Drawing.Point(4, 40);
			this.tbTrackEmailFailureSettings.Name = "tbTrackEmailFailureSettings";
			this.tbTrackEmailFailureSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tbTrackEmailFailureSettings.Size = new System.Drawing.Size(526, 317);
			this.tbTrackEmailFailureSettings.TabIndex = 8;
			this.tbTrackEmailFailureSettings.Text = "Email Failure Settings";
			this.tbTrackEmailFailureSettings.UseVisualStyleBackColor = true;
			// 
			// LocalControlFailureTimeDiffNumericUpDown
			// 
			this.LocalControlFailureTimeDiffNumericUpDown.Enabled = false;
			this.LocalControlFailureTimeDiffNumericUpDown.Location = new System.Drawing.Point(342, 119);
			this.LocalControlFailureTimeDiffNumericUpDown.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
			this.LocalControlFailureTimeDiffNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.LocalControlFailureTimeDiffNumericUpDown.Name = "LocalControlFailureTimeDiffNumericUpDown";
			this.LocalControlFailureTimeDiffNumericUpDown.Size = new System.Drawing.Size(120, 21);
			this.LocalControlFailureTimeDiffNumericUpDown.TabIndex = 12;
			this.LocalControlFailureTimeDiffNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			// 
			// LocalControlFailureTimeDiffLabel
			// 
			this.LocalControlFailureTimeDiffLabel.AutoSize = true;
			this.LocalControlFailureTimeDiffLabel.Location = new System.Drawing.Point(112, 123);
			this.LocalControlFailureTimeDiffLabel.Name = "LocalControlFailureTimeDiffLabel";
			this.LocalControlFailureTimeDiffLabel.Size = new System.Drawing.Size(223, 13);
			this.LocalControlFailureTimeDiffLabel.TabIndex = 11;
			this.LocalControlFailureTimeDiffLabel.Text = "Time Difference between each email (in Mins)";
			// 
			// LocalControlFailureCheckBox
			// 
			this.LocalControlFailureCheckBox.AutoSize = true;
			this.LocalControlFailureCheckBox.Location = new System.Drawing.Point(16, 121);
			this.LocalControlFailureCheckBox.Name = "LocalControlFailureCheckBox";
			this.LocalControlFailureCheckBox.Size = new System.Drawing.Size(88, 17);
			this.LocalControlFailureCheckBox.TabIndex = 10;
			this.LocalControlFailureCheckBox.Text = "Local Control";
			this.LocalControlFailureCheckBox.UseVisualStyleBackColor = true;
			this.LocalControlFailureCheckBox.CheckedChanged += new System.EventHandler(this.LocalControlFailureCheckBox_CheckedChanged);
			// 
			// DeviceFailureTimeDiffNumericUpDown
			// 
			this.DeviceFailureTimeDiffNumericUpDown.Enabled = false;
			this.DeviceFailureTimeDiffNumericUpDown.Location = new System.Drawing.Point(342, 90);
			this.DeviceFailureTimeDiffNumericUpDown.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
			this.DeviceFailureTimeDiffNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.DeviceFailureTimeDiffNumericUpDown.Name = "DeviceFailureTimeDiffNumericUpDown";
			this.DeviceFailureTimeDiffNumericUpDown.Size = new System.Drawing.Size(120, 21);
			this.DeviceFailureTimeDiffNumericUpDown.TabIndex = 9;
			this.DeviceFailureTimeDiffNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			// 
			// DeviceFailureTimeDiffLabel
			// 
			this.DeviceFailureTimeDiffLabel.AutoSize = true;
			this.DeviceFailureTimeDiffLabel.Location = new System.Drawing.Point(112, 94);
			this.DeviceFailureTimeDiffLabel.Name = "DeviceFailureTimeDiffLabel";
			this.DeviceFailureTimeDiffLabel.Size = new System.Drawing.Size(223, 13);
			this.DeviceFailureTimeDiffLabel.TabIndex = 8;
			this.DeviceFailureTimeDiffLabel.Text = "Time Difference between each email (in Mins)";
			// 
			// DeviceFailureCheckBox
			// 
			this.DeviceFailureCheckBox.AutoSize = true;
			this.DeviceFailureCheckBox.Location = new System.Drawing.Point(16, 92);
			this.DeviceFailureCheckBox.Name = "DeviceFailureCheckBox";
			this.DeviceFailureCheckBox.Size = new System.Drawing.Size(93, 17);
			this.DeviceFailureCheckBox.TabIndex = 7;
			this.DeviceFailureCheckBox.Text = "Device Failure";
			this.DeviceFailureCheckBox.UseVisualStyleBackColor = true;
			this.DeviceFailureCheckBox.CheckedChanged += new System.EventHandler(this.DeviceFailureCheckBox_CheckedChanged);
			// 
			// BallastFailureTimeDiffNumericUpDown
			// 
			this.BallastFailureTimeDiffNumericUpDown.Enabled = false;
			this.BallastFailureTimeDiffNumericUpDown.Location = new System.Drawing.Point(342, 60);
			this.BallastFailureTimeDiffNumericUpDown.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
			this.BallastFailureTimeDiffNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.BallastFailureTimeDiffNumericUpDown.Name = "BallastFailureTimeDiffNumericUpDown";
			this.BallastFailureTimeDiffNumericUpDown.Size = new System.Drawing.Size(120, 21);
			this.BallastFailureTimeDiffNumericUpDown.TabIndex = 6;
			this.BallastFailureTimeDiffNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			// 
			// BallastFailureTimeDiffLabel
			// 
			this.BallastFailureTimeDiffLabel.AutoSize = true;
			this.BallastFailureTimeDiffLabel.Location = new System.Drawing.Point(112, 64);
			this.BallastFailureTimeDiffLabel.Name = "BallastFailureTimeDiffLabel";
			this.BallastFailureTimeDiffLabel.Size = new System.Drawing.Size(223, 13);
			this.BallastFailureTimeDiffLabel.TabIndex = 5;
			this.BallastFailureTimeDiffLabel.Text = "Time Difference between each email (in Mins)";
			// 
			// BallastFailureCheckBox
			// 
			this.BallastFailureCheckBox.AutoSize = true;
			this.BallastFailureCheckBox.Location = new System.Drawing.Point(16, 62);
			this.BallastFailureCheckBox.Name = "BallastFailureCheckBox";
			this.BallastFailureCheckBox.Size = new System.Drawing.Size(92, 17);
			this.BallastFailureCheckBox.TabIndex = 4;
			this.BallastFailureCheckBox.Text = "Ballast Failure";
			this.BallastFailureCheckBox.UseVisualStyleBackColor = true;
			this.BallastFailureCheckBox.CheckedChanged += new System.EventHandler(this.BallastFailureCheckBox_CheckedChanged);
			// 
			// LampFailureTimeDiffNumericUpDown
			// 
			this.LampFailureTimeDiffNumericUpDown.Enabled = false;
			this.LampFailureTimeDiffNumericUpDown.Location = new System.Drawing.Point(342, 32);
			this.LampFailureTimeDiffNumericUpDown.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
			this.LampFailureTimeDiffNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.LampFailureTimeDiffNumericUpDown.Name = "LampFailureTimeDiffNumericUpDown";
			this.LampFailureTimeDiffNumericUpDown.Size = new System.Drawing.Size(120, 21);
			this.LampFailureTimeDiffNumericUpDown.TabIndex = 3;
			this.LampFailureTimeDiffNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			// 
			// LampFailureTimeDiffLabel
			// 
			this.LampFailureTimeDiffLabel.AutoSize = true;
			this.LampFailureTimeDiffLabel.Location = new System.Drawing.Point(112, 36);
			this.LampFailureTimeDiffLabel.Name = "LampFailureTimeDiffLabel";
			this.LampFailureTimeDiffLabel.Size = new System.Drawing.Size(223, 13);
			this.LampFailureTimeDiffLabel.TabIndex = 2;
			this.LampFailureTimeDiffLabel.Text = "Time Difference between each email (in Mins)";
			// 
			// SendEmailForFailuresLabel
			// 
			this.SendEmailForFailuresLabel.AutoSize = true;
			this.SendEmailForFailuresLabel.Location = new System.Drawing.Point(16, 10);
			this.SendEmailForFailuresLabel.Name = "SendEmailForFailuresLabel";
			this.SendEmailForFailuresLabel.Size = new System.Drawing.Size(330, 13);
			this.SendEmailForFailuresLabel.TabIndex = 1;
			this.SendEmailForFailuresLabel.Text = "Select Failures to be emailed. Time difference \"0\" indicates real time";
			// 
			// LampFailureCheckBox
			// 
			this.LampFailureCheckBox.AutoSize = true;
			this.LampFailureCheckBox.Location = new System.Drawing.Point(16, 34);
			this.LampFailureCheckBox.Name = "LampFailureCheckBox";
			this.LampFailureCheckBox.Size = new System.Drawing.Size(86, 17);
			this.LampFailureCheckBox.TabIndex = 0;
			this.LampFailureCheckBox.Text = "Lamp Failure";
			this.LampFailureCheckBox.UseVisualStyleBackColor = true;
			this.LampFailureCheckBox.CheckedChanged += new System.EventHandler(this.LampFailureCheckBox_CheckedChanged);
			// 
			// tbIPModules
			// 
			this.tbIPModules.Controls.Add(this.tlpIPSettings);
			this.tbIPModules.Location = new System.Drawing.Point(4, 40);
			this.tbIPModules.Name = "tbIPModules";
			this.tbIPModules.Padding = new System.Windows.Forms.Padding(3);
			this.tbIPModules.Size = new System.Drawing.Size(526, 317);
			this.tbIPModules.TabIndex = 9;
			this.tbIPModules.Text = "IP Modules";
			this.tbIPModules.UseVisualStyleBackColor = true;
			// 
			// RestoreDbButton
			// 
			this.RestoreDbButton.Location = new System.Drawing.Point(84, 3);
			this.RestoreDbButton.Name = "RestoreDbButton";
			this.RestoreDbButton.Size = new System.Drawing.Size(75, 23);
			this.RestoreDbButton.TabIndex = 6;
			this.RestoreDbButton.Text = "Restore DB";
			this.RestoreDbButton.UseVisualStyleBackColor = true;
			this.RestoreDbButton.Click += new System.EventHandler(this.RestoreDbButton_Click);
			// 
			// BackupDbButton
			// 
			this.BackupDbButton.Location = new System.Drawing.Point(3, 3);
			this.BackupDbButton.Name = "BackupDbButton";
			this.BackupDbButton.Size = new System.Drawing.Size(75, 23);
			this.BackupDbButton.TabIndex = 5;
			this.BackupDbButton.Text = "Backup DB";
			this.BackupDbButton.UseVisualStyleBackColor = true;
			this.BackupDbButton.Click += new System.EventHandler(this.BackupDbButton_Click);
			// 
			// txtHeatmapServer
			// 
			this.txtHeatmapServer.Location = new System.Drawing.Point(180, 77);
			this.txtHeatmapServer.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
			this.txtHeatmapServer.Name = "txtHeatmapServer";
			this.txtHeatmapServer.Size = new System.Drawing.Size(190, 21);
			this.txtHeatmapServer.TabIndex = 4;
			// 
			// sqlServerLabel
			// 
			this.sqlServerLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.sqlServerLabel.AutoSize = true;
			this.sqlServerLabel.Location = new System.Drawing.Point(75, 81);
			this.sqlServerLabel.Name = "sqlServerLabel";
			this.sqlServerLabel.Size = new System.Drawing.Size(99, 13);
			this.sqlServerLabel.TabIndex = 3;
			this.sqlServerLabel.Text = "Sql Server (2019+)";
			// 
			// btnApiKeyTest
			// 
			this.btnApiKeyTest.Location = new System.Drawing.Point(199, 3);
			this.btnApiKeyTest.Name = "btnApiKeyTest";
			this.btnApiKeyTest.Size = new System.Drawing.Size(75, 23);
			this.btnApiKeyTest.TabIndex = 2;
			this.btnApiKeyTest.Text = "Test";
			this.btnApiKeyTest.UseVisualStyleBackColor = true;
			this.btnApiKeyTest.Click += new System.EventHandler(this.btnApiKeyTest_Click);
			// 
			// txtHeatmapApiKey
			// 
			this.txtHeatmapApiKey.Location = new System.Drawing.Point(3, 3);
			this.txtHeatmapApiKey.Name = "txtHeatmapApiKey";
			this.txtHeatmapApiKey.Size = new System.Drawing.Size(190, 21);
			this.txtHeatmapApiKey.TabIndex = 1;
			// 
			// heatMappingLabel
			// 
			this.heatMappingLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.heatMappingLabel.AutoSize = true;
			this.heatMappingLabel.Location = new System.Drawing.Point(101, 11);
			this.heatMappingLabel.Name = "heatMappingLabel";
			this.heatMappingLabel.Size = new System.Drawing.Size(73, 13);
			this.heatMappingLabel.TabIndex = 0;
			this.heatMappingLabel.Text = "Read API Key";
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSave.Location = new System.Drawing.Point(386, 391);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(467, 391);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tlpIPSettings
			// 
			this.tlpIPSettings.ColumnCount = 2;
			this.tlpIPSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.03846F));
			this.tlpIPSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.96154F));
			this.tlpIPSettings.Controls.Add(this.flowLayoutPanel1, 1, 0);
			this.tlpIPSettings.Controls.Add(this.heatMappingLabel, 0, 0);
			this.tlpIPSettings.Controls.Add(this.label35, 0, 1);
			this.tlpIPSettings.Controls.Add(this.txtHeatmapServer, 1, 2);
			this.tlpIPSettings.Controls.Add(this.sqlServerLabel, 0, 2);
			this.tlpIPSettings.Controls.Add(this.flowLayoutPanel2, 0, 3);
			this.tlpIPSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpIPSettings.Location = new System.Drawing.Point(3, 3);
			this.tlpIPSettings.Name = "tlpIPSettings";
			this.tlpIPSettings.RowCount = 4;
			this.tlpIPSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tlpIPSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tlpIPSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tlpIPSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tlpIPSettings.Size = new System.Drawing.Size(520, 311);
			this.tlpIPSettings.TabIndex = 7;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayoutPanel1.Controls.Add(this.txtHeatmapApiKey);
			this.flowLayoutPanel1.Controls.Add(this.btnApiKeyTest);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(180, 3);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(337, 29);
			this.flowLayoutPanel1.TabIndex = 0;
			// 
			// label35
			// 
			this.label35.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label35.AutoSize = true;
			this.label35.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label35.Location = new System.Drawing.Point(3, 46);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(83, 13);
			this.label35.TabIndex = 1;
			this.label35.Text = "Heatmapping";
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayoutPanel2.Controls.Add(this.BackupDbButton);
			this.flowLayoutPanel2.Controls.Add(this.RestoreDbButton);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 108);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(171, 200);
			this.flowLayoutPanel2.TabIndex = 5;
			// 
			// frmOptions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(554, 426);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.tabOptions);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "  ";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmOptions_KeyPress);
			this.tabOptions.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPingFrequency)).EndInit();
			this.tbGeneralSettings.ResumeLayout(false);
			this.tbpnlbase.ResumeLayout(false);
			this.tbpnlbase.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCloseDown)).EndInit();
			this.tbGraphicSettings.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGraphiccolor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStatusTimer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRepeatDelay)).EndInit();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBlue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGreen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRed)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.tbEngineerSettings.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tbServerSettings.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBallastVersion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLampFailureVersion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numEmergencyTestNvDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numNvTimingDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRuntimeVersion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBackupCommandTimeOut)).EndInit();
			this.tabEMail.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tbEstimationSettings.ResumeLayout(false);
			this.tableLayoutPanel6.ResumeLayout(false);
			this.tableLayoutPanel6.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.tbProjectManagementSettings.ResumeLayout(false);
			this.tbProjectManagementSettings.PerformLayout();
			this.tbTrackEmailFailureSettings.ResumeLayout(false);
			this.tbTrackEmailFailureSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.LocalControlFailureTimeDiffNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DeviceFailureTimeDiffNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BallastFailureTimeDiffNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LampFailureTimeDiffNumericUpDown)).EndInit();
			this.tbIPModules.ResumeLayout(false);
			this.tlpIPSettings.ResumeLayout(false);
			this.tlpIPSettings.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

	}
}
