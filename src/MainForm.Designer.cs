/*
 * Builds the main window's controls: a dock manager for tabbed documents and tool windows, two
 * toolbars, the menu bar, a status strip and two timers, and it wires their events to the form's
 * handlers.
 */
using Zalvanix.ZMC.Client.Visual;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public partial class MainForm : Form, IDaliGpEditService, IObjectOnDrawingsService
    {
        #region Initialization
        /// <summary>
        /// Layout is suspended and initialisation begun before any property is set, then resumed at
        /// the end, so layout runs once. The timeout timer starts enabled and ticks every 60000 ms;
        /// the start-project timer stays disabled until something starts it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            ActiproSoftware.UIStudio.Dock.Office2003DockRenderer office2003DockRenderer1 = new ActiproSoftware.UIStudio.Dock.Office2003DockRenderer(ActiproSoftware.Drawing.WindowsColorSchemeType.Standard);
            ActiproSoftware.Drawing.MultiColorLinearGradient multiColorLinearGradient1 = new ActiproSoftware.Drawing.MultiColorLinearGradient();
            ActiproSoftware.Drawing.MultiColorLinearGradient multiColorLinearGradient2 = new ActiproSoftware.Drawing.MultiColorLinearGradient();
            ActiproSoftware.Drawing.MultiColorLinearGradient multiColorLinearGradient3 = new ActiproSoftware.Drawing.MultiColorLinearGradient();
            ActiproSoftware.Drawing.MultiColorLinearGradient multiColorLinearGradient4 = new ActiproSoftware.Drawing.MultiColorLinearGradient();
            ActiproSoftware.UIStudio.TabStrip.Office2003ToolWindowTabStripRenderer office2003ToolWindowTabStripRenderer1 = new ActiproSoftware.UIStudio.TabStrip.Office2003ToolWindowTabStripRenderer(ActiproSoftware.Drawing.WindowsColorSchemeType.Standard);
            ActiproSoftware.Drawing.MultiColorLinearGradient multiColorLinearGradient5 = new ActiproSoftware.Drawing.MultiColorLinearGradient();
            ActiproSoftware.Drawing.MultiColorLinearGradient multiColorLinearGradient6 = new ActiproSoftware.Drawing.MultiColorLinearGradient();
            ActiproSoftware.UIStudio.TabStrip.Office2003ToolWindowTabStripRenderer office2003ToolWindowTabStripRenderer2 = new ActiproSoftware.UIStudio.TabStrip.Office2003ToolWindowTabStripRenderer(ActiproSoftware.Drawing.WindowsColorSchemeType.Standard);
            ActiproSoftware.Drawing.MultiColorLinearGradient multiColorLinearGradient7 = new ActiproSoftware.Drawing.MultiColorLinearGradient();
            ActiproSoftware.Drawing.MultiColorLinearGradient multiColorLinearGradient8 = new ActiproSoftware.Drawing.MultiColorLinearGradient();
            this.TabImages = new System.Windows.Forms.ImageList(this.components);
            this.AppStatusPanel = new System.Windows.Forms.StatusBarPanel();
            this.stsNetwork = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.sbpChannel = new System.Windows.Forms.StatusBarPanel();
            this.TimingOverridePanel = new System.Windows.Forms.StatusBarPanel();
            this.InterfaceStatusPanel = new System.Windows.Forms.StatusBarPanel();
            this.NetStatusPanel = new System.Windows.Forms.StatusBarPanel();
            this.UserStausPanel = new System.Windows.Forms.StatusBarPanel();
            this.sbpLicense = new System.Windows.Forms.StatusBarPanel();
            this.toolImages = new System.Windows.Forms.ImageList(this.components);
            this.imgStatusBar = new System.Windows.Forms.ImageList(this.components);
            this.tmrTimeout = new System.Windows.Forms.Timer(this.components);
            this.DockMan = new ActiproSoftware.UIStudio.Dock.DockManager(this.components);
            this.tlStripLighting = new System.Windows.Forms.ToolStrip();
            this.tlStrpBtnOn = new System.Windows.Forms.ToolStripButton();
            this.Separatr1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpBtnOff = new System.Windows.Forms.ToolStripButton();
            this.Separatr2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpBtnDim = new System.Windows.Forms.ToolStripButton();
            this.Separatr3 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpBtnEtest = new System.Windows.Forms.ToolStripButton();
            this.Separatr4 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpTiming = new System.Windows.Forms.ToolStripButton();
            this.Separatr5 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpRuntime = new System.Windows.Forms.ToolStripButton();
            this.Separatr6 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpBtnTelephone = new System.Windows.Forms.ToolStripButton();
            this.Separatr7 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpBtnInternet = new System.Windows.Forms.ToolStripButton();
            this.Separator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpbtnfpgColor = new System.Windows.Forms.ToolStripButton();
            this.Separator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpbtnHome = new System.Windows.Forms.ToolStripButton();
            this.Separator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpBtnBatteryFailure = new System.Windows.Forms.ToolStripButton();
            this.Separator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpBtnLampFailure = new System.Windows.Forms.ToolStripButton();
            this.Separator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpBtnLicensing = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnDemo = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnBlinds = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnOverrideTiming = new System.Windows.Forms.ToolStripButton();
            this.tlstrpSOLRITODeliGroups = new System.Windows.Forms.ToolStripButton();
            this.tlstrpbtnSOLRITOUpdate = new System.Windows.Forms.ToolStripButton();
            this.tlStrpbtnSOLRITOTempateUpdate = new System.Windows.Forms.ToolStripButton();
            this.tlstrpbtnLannerixPhotoCell = new System.Windows.Forms.ToolStripButton();
            this.tlstrpbtnAction = new System.Windows.Forms.ToolStripButton();
            this.tlStrpbtnballastFailure = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnDeviceFailure = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnLocalControlFailure = new System.Windows.Forms.ToolStripButton();
            this.tlbtnUser = new System.Windows.Forms.ToolStripButton();
            this.tlbtnTouchPanel = new System.Windows.Forms.ToolStripButton();
            this.ManualToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tlStrpRuntimeLamps = new System.Windows.Forms.ToolStripButton();
            this.tlStrpRuntimeDashboard = new System.Windows.Forms.ToolStripButton();
            this.tlbtnHeatmap = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnTestEmail = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnFailuresSummary = new System.Windows.Forms.ToolStripButton();
            this.tsbEnergyStats = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tlbtnZoomOverview = new System.Windows.Forms.ToolStripButton();
            this.tlbtnZoomSelect = new System.Windows.Forms.ToolStripButton();
            this.tlbtnZoomExtents = new System.Windows.Forms.ToolStripButton();
            this.tlbtnZoom100 = new System.Windows.Forms.ToolStripButton();
            this.tlbtnPan = new System.Windows.Forms.ToolStripButton();
            this.tlbtnZoomPlus = new System.Windows.Forms.ToolStripButton();
            this.tlbtnZoomMinus = new System.Windows.Forms.ToolStripButton();
            this.tlbtnZoomPrevious = new System.Windows.Forms.ToolStripButton();
            this.Seperator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbtnStateSelect = new System.Windows.Forms.ToolStripButton();
            this.tlbtnUnselect = new System.Windows.Forms.ToolStripButton();
            this.tlbtnWindowSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbtnEditMode = new System.Windows.Forms.ToolStripButton();
            this.tlbtnTempFill = new System.Windows.Forms.ToolStripButton();
            this.Seperator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbtnLampShapeRect = new System.Windows.Forms.ToolStripButton();
            this.tlbtnLampShapeSq = new System.Windows.Forms.ToolStripButton();
            this.tlbtnLampShapeRd = new System.Windows.Forms.ToolStripButton();
            this.tlbtnLampShapeEmergSensor = new System.Windows.Forms.ToolStripButton();
            this.tlStrpDropDownBtnShapes = new System.Windows.Forms.ToolStripDropDownButton();
            this.Seperator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbtnDropLampMode = new System.Windows.Forms.ToolStripButton();
            this.tlbtnCreateGroup = new System.Windows.Forms.ToolStripButton();
            this.tlbtnRegime = new System.Windows.Forms.ToolStripButton();
            this.tlbtnProperties = new System.Windows.Forms.ToolStripButton();
            this.tlbtnType = new System.Windows.Forms.ToolStripButton();
            this.tlbtnLayers = new System.Windows.Forms.ToolStripButton();
            this.tlbtnBlockText = new System.Windows.Forms.ToolStripButton();
            this.tlbtnRuntime = new System.Windows.Forms.ToolStripButton();
            this.Separator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbtnWebPublish = new System.Windows.Forms.ToolStripButton();
            this.tlbtntelephoneGroup = new System.Windows.Forms.ToolStripButton();
            this.Seperator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tlbtnFixCorHold = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnDetailText = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnHighlightGroups = new System.Windows.Forms.ToolStripButton();
            this.tlStrpDropDownPortings = new System.Windows.Forms.ToolStripDropDownButton();
            this.tlStrpBtnPortingDrawings = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpBtnShortAddresses = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpBtnNormalView = new System.Windows.Forms.ToolStripMenuItem();
            this.tlstrpbtnPrint = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnSaveToPdf = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnLegend = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnRotatePDF = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrplblRule = new System.Windows.Forms.ToolStripLabel();
            this.tlStrpcmbRules = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpbtnAutoSetRule = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnCropPDF = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnExport = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnExportOptionsPDF = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnExportXmlFloorInfo = new System.Windows.Forms.ToolStripButton();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFiProjectInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFiBackupProjectData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAction = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuACManualCntrl = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcMaOn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuACMaOff = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcManDim = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuACGraphicCtrl = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraZoomOverview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraZoomSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraZoomExtens = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraZoom100 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraZoomPlus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraZoomMinus = new System.Windows.Forms.ToolStripMenuItem();
            this.minusPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraPan = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraStateSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraUnSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraEditMode = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraTempFill = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraShape = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcShpModule = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcShapeLamp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcShpRound = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcShpRectangle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcShpSquare = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcShpEmergSensor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraSingleLampMode = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraCreateGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraRegime = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcGraType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcEmerTest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuACTime = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuACTelephone = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuACLocalPC = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEdCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEdGoto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdProjectNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUsrLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUsrLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUsrConfigureUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToNetworkExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToBuildingExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToMonitorExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToEstimationExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToGraphicToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToConsoleDebugger = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToTaskList = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToColorOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToCreateGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToErrorWizard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToVisualBuilder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToResourceManager = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToBackupSchedule = new System.Windows.Forms.ToolStripMenuItem();
            this.templatedBindToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMergeRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMergeApplyMergeFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMergeReconcile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMergeGenereateMergeFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMergeGenerateReferenceFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMergeReviewAlerts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMigrateEmTestLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAlarms = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeviceReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddressingReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRuleEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenBinding = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMileStones = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnagging = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCreateModulesFromSpreadsheet = new System.Windows.Forms.ToolStripMenuItem();
            this.autogenerateEmergencyLampZoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autogenerateZonesFromFloorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddressingMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCreateAddressingDelta = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuApplyAddressingDelta = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBACnetPointReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInitLEDCompensation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindReference = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLuxSensorTypes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpDropInputDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpMonitoring = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpMoMonitoringRules = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpMoConfigureAlways = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpSetupAutoBindSession = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpEndAutoBindSession = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bacnetConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHeContents = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHeSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHeIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHeShowHomePage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHeRequestTechnicalSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHeConfigureOnlineSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHeAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.MainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.StaStrpAppStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.stastrpNetwork = new System.Windows.Forms.ToolStripStatusLabel();
            this.stastrpPanel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.stastrpChannel = new System.Windows.Forms.ToolStripStatusLabel();
            this.stastrpTimingOverride = new System.Windows.Forms.ToolStripStatusLabel();
            this.stastrpInterfaceStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.staStrpNetStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.staStrpUserStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.staStrpLicense = new System.Windows.Forms.ToolStripStatusLabel();
            this.staStrpLampFailureCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.ShapesImageList = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tmrStartProject = new System.Windows.Forms.Timer(this.components);
            this.debugConsole = new ZMCDebugConsole();
            this.NetworkView1 = new ZMCNetworkView();
            this.MonitorSetView1 = new ZMCMonitorSetView();
            this.taskList1 = new ZMCTaskList();
            ((System.ComponentModel.ISupportInitialize)(this.AppStatusPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stsNetwork)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimingOverridePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceStatusPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NetStatusPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserStausPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpLicense)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DockMan)).BeginInit();
            this.tlStripLighting.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.MainStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabImages
            // 
            this.TabImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TabImages.ImageStream")));
            this.TabImages.TransparentColor = System.Drawing.Color.Transparent;
            this.TabImages.Images.SetKeyName(0, "monitor.png");
            this.TabImages.Images.SetKeyName(1, "network.png");
            this.TabImages.Images.SetKeyName(2, "building.png");
            this.TabImages.Images.SetKeyName(3, "");
            this.TabImages.Images.SetKeyName(4, "");
            // 
            // AppStatusPanel
            // 
            this.AppStatusPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.AppStatusPanel.Name = "AppStatusPanel";
            this.AppStatusPanel.Text = "Ready";
            this.AppStatusPanel.Width = 226;
            // 
            // stsNetwork
            // 
            this.stsNetwork.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.stsNetwork.Name = "stsNetwork";
            this.stsNetwork.Text = "Network:";
            this.stsNetwork.Width = 60;
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Width = 10;
            // 
            // sbpChannel
            // 
            this.sbpChannel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.sbpChannel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.sbpChannel.Name = "sbpChannel";
            this.sbpChannel.Text = "Channel";
            this.sbpChannel.Width = 54;
            // 
            // TimingOverridePanel
            // 
            this.TimingOverridePanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.TimingOverridePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.TimingOverridePanel.Name = "TimingOverridePanel";
            this.TimingOverridePanel.Text = "Override";
            this.TimingOverridePanel.Width = 57;
            // 
            // InterfaceStatusPanel
            // 
            this.InterfaceStatusPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.InterfaceStatusPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.InterfaceStatusPanel.Name = "InterfaceStatusPanel";
            this.InterfaceStatusPanel.Width = 10;
            // 
            // NetStatusPanel
            // 
            this.NetStatusPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.NetStatusPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.NetStatusPanel.Name = "NetStatusPanel";
            this.NetStatusPanel.Width = 10;
            // 
            // UserStausPanel
            // 
            this.UserStausPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.UserStausPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("UserStausPanel.Icon")));
            this.UserStausPanel.Name = "UserStausPanel";
            this.UserStausPanel.Text = "Current user: <None>";
            this.UserStausPanel.Width = 148;
            // 
            // sbpLicense
            // 
            this.sbpLicense.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.sbpLicense.Name = "sbpLicense";
            this.sbpLicense.Text = "Credits:";
            this.sbpLicense.Width = 53;
            // 
            // toolImages
            // 
            this.toolImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolImages.ImageStream")));
            this.toolImages.TransparentColor = System.Drawing.Color.White;
            this.toolImages.Images.SetKeyName(0, "");
            this.toolImages.Images.SetKeyName(1, "");
            this.toolImages.Images.SetKeyName(2, "");
            this.toolImages.Images.SetKeyName(3, "");
            this.toolImages.Images.SetKeyName(4, "");
            this.toolImages.Images.SetKeyName(5, "");
            this.toolImages.Images.SetKeyName(6, "");
            this.toolImages.Images.SetKeyName(7, "");
            this.toolImages.Images.SetKeyName(8, "");
            this.toolImages.Images.SetKeyName(9, "");
            this.toolImages.Images.SetKeyName(10, "");
            this.toolImages.Images.SetKeyName(11, "");
            this.toolImages.Images.SetKeyName(12, "");
            this.toolImages.Images.SetKeyName(13, "");
            this.toolImages.Images.SetKeyName(14, "");
            this.toolImages.Images.SetKeyName(15, "");
            this.toolImages.Images.SetKeyName(16, "");
            this.toolImages.Images.SetKeyName(17, "");
            this.toolImages.Images.SetKeyName(18, "");
            this.toolImages.Images.SetKeyName(19, "");
            this.toolImages.Images.SetKeyName(20, "");
            this.toolImages.Images.SetKeyName(21, "");
            this.toolImages.Images.SetKeyName(22, "");
            this.toolImages.Images.SetKeyName(23, "");
            this.toolImages.Images.SetKeyName(24, "");
            this.toolImages.Images.SetKeyName(25, "");
            this.toolImages.Images.SetKeyName(26, "");
            this.toolImages.Images.SetKeyName(27, "");
            this.toolImages.Images.SetKeyName(28, "");
            this.toolImages.Images.SetKeyName(29, "");
            this.toolImages.Images.SetKeyName(30, "");
            this.toolImages.Images.SetKeyName(31, "");
            this.toolImages.Images.SetKeyName(32, "");
            this.toolImages.Images.SetKeyName(33, "");
            this.toolImages.Images.SetKeyName(34, "");
            this.toolImages.Images.SetKeyName(35, "");
            this.toolImages.Images.SetKeyName(36, "");
            this.toolImages.Images.SetKeyName(37, "");
            this.toolImages.Images.SetKeyName(38, "");
            this.toolImages.Images.SetKeyName(39, "");
            this.toolImages.Images.SetKeyName(40, "");
            this.toolImages.Images.SetKeyName(41, "");
            this.toolImages.Images.SetKeyName(42, "");
            this.toolImages.Images.SetKeyName(43, "");
            this.toolImages.Images.SetKeyName(44, "lighton.png");
            this.toolImages.Images.SetKeyName(45, "lampfailure.png");
            this.toolImages.Images.SetKeyName(46, "lightoff.jpg");
            this.toolImages.Images.SetKeyName(47, "emergencytest.png");
            this.toolImages.Images.SetKeyName(48, "dimlights.png");
            this.toolImages.Images.SetKeyName(49, "cp_icon_clock7.gif");
            this.toolImages.Images.SetKeyName(50, "runtimetick.png");
            this.toolImages.Images.SetKeyName(51, "phone.png");
            this.toolImages.Images.SetKeyName(52, "home.png");
            this.toolImages.Images.SetKeyName(53, "license.png");
            this.toolImages.Images.SetKeyName(54, "demo.png");
            this.toolImages.Images.SetKeyName(55, "blinds.png");
            this.toolImages.Images.SetKeyName(56, "batteryfailure.png");
            // 
            // imgStatusBar
            // 
            this.imgStatusBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgStatusBar.ImageStream")));
            this.imgStatusBar.TransparentColor = System.Drawing.Color.Transparent;
            this.imgStatusBar.Images.SetKeyName(0, "");
            // 
            // tmrTimeout
            // 
            this.tmrTimeout.Enabled = true;
            this.tmrTimeout.Interval = 60000;
            this.tmrTimeout.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // DockMan
            // 
            this.DockMan.AutoHideCloseDelay = 60;
            this.DockMan.DefaultMdiWindowState = System.Windows.Forms.FormWindowState.Maximized;
            multiColorLinearGradient1.Angle = 90F;
            multiColorLinearGradient1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(165)))), ((int)(((byte)(33)))));
            multiColorLinearGradient1.IntermediateColors = new ActiproSoftware.Drawing.LinearGradientColorPosition[] {
        new ActiproSoftware.Drawing.LinearGradientColorPosition(System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(65))))), 0.5F)};
            multiColorLinearGradient1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(241)))), ((int)(((byte)(184)))));
            office2003DockRenderer1.DockContainerTitleBarActiveBackgroundFill = multiColorLinearGradient1;
            multiColorLinearGradient2.Angle = 90F;
            multiColorLinearGradient2.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(203)))), ((int)(((byte)(136)))));
            multiColorLinearGradient2.IntermediateColors = new ActiproSoftware.Drawing.LinearGradientColorPosition[] {
        new ActiproSoftware.Drawing.LinearGradientColorPosition(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(225)))), ((int)(((byte)(172))))), 0.5F)};
            multiColorLinearGradient2.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
            office2003DockRenderer1.DockContainerTitleBarButtonHotBackgroundFill = multiColorLinearGradient2;
            multiColorLinearGradient3.Angle = 90F;
            multiColorLinearGradient3.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(223)))), ((int)(((byte)(154)))));
            multiColorLinearGradient3.IntermediateColors = new ActiproSoftware.Drawing.LinearGradientColorPosition[] {
        new ActiproSoftware.Drawing.LinearGradientColorPosition(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(177)))), ((int)(((byte)(109))))), 0.5F)};
            multiColorLinearGradient3.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(128)))), ((int)(((byte)(62)))));
            office2003DockRenderer1.DockContainerTitleBarButtonHotPressedBackgroundFill = multiColorLinearGradient3;
            multiColorLinearGradient4.Angle = 90F;
            multiColorLinearGradient4.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            multiColorLinearGradient4.IntermediateColors = new ActiproSoftware.Drawing.LinearGradientColorPosition[] {
        new ActiproSoftware.Drawing.LinearGradientColorPosition(System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(228)))), ((int)(((byte)(228))))), 0.5F)};
            multiColorLinearGradient4.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            office2003DockRenderer1.DockContainerTitleBarInactiveBackgroundFill = multiColorLinearGradient4;
            this.DockMan.DockRenderer = office2003DockRenderer1;
            this.DockMan.DocumentMdiStyle = ActiproSoftware.UIStudio.Dock.DocumentMdiStyle.TabbedMdi;
            this.DockMan.HostContainerControl = this;
            this.DockMan.ImageList = this.TabImages;
            this.DockMan.NextWindowNavigationType = ActiproSoftware.UIStudio.Dock.NextWindowNavigationType.VisualStudio2005;
            this.DockMan.TabbedMdiContainerButtonStyle = ActiproSoftware.UIStudio.Dock.TabbedMdiContainerButtonStyle.VisualStudio2005;
            multiColorLinearGradient5.Angle = 90F;
            multiColorLinearGradient5.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(203)))), ((int)(((byte)(136)))));
            multiColorLinearGradient5.IntermediateColors = new ActiproSoftware.Drawing.LinearGradientColorPosition[] {
        new ActiproSoftware.Drawing.LinearGradientColorPosition(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(225)))), ((int)(((byte)(172))))), 0.5F)};
            multiColorLinearGradient5.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
            office2003ToolWindowTabStripRenderer1.TabStripButtonHotBackgroundFill = multiColorLinearGradient5;
            multiColorLinearGradient6.Angle = 90F;
            multiColorLinearGradient6.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(223)))), ((int)(((byte)(154)))));
            multiColorLinearGradient6.IntermediateColors = new ActiproSoftware.Drawing.LinearGradientColorPosition[] {
        new ActiproSoftware.Drawing.LinearGradientColorPosition(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(177)))), ((int)(((byte)(109))))), 0.5F)};
            multiColorLinearGradient6.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(128)))), ((int)(((byte)(62)))));
            office2003ToolWindowTabStripRenderer1.TabStripButtonHotPressedBackgroundFill = multiColorLinearGradient6;
            this.DockMan.TabbedMdiContainerTabStripRenderer = office2003ToolWindowTabStripRenderer1;
            this.DockMan.TabbedMdiTabImagesVisible = true;
            multiColorLinearGradient7.Angle = 90F;
            multiColorLinearGradient7.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(203)))), ((int)(((byte)(136)))));
            multiColorLinearGradient7.IntermediateColors = new ActiproSoftware.Drawing.LinearGradientColorPosition[] {
        new ActiproSoftware.Drawing.LinearGradientColorPosition(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(225)))), ((int)(((byte)(172))))), 0.5F)};
            multiColorLinearGradient7.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
            office2003ToolWindowTabStripRenderer2.TabStripButtonHotBackgroundFill = multiColorLinearGradient7;
            multiColorLinearGradient8.Angle = 90F;
            multiColorLinearGradient8.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(223)))), ((int)(((byte)(154)))));
            multiColorLinearGradient8.IntermediateColors = new ActiproSoftware.Drawing.LinearGradientColorPosition[] {
        new ActiproSoftware.Drawing.LinearGradientColorPosition(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(177)))), ((int)(((byte)(109))))), 0.5F)};
            multiColorLinearGradient8.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(128)))), ((int)(((byte)(62)))));
            office2003ToolWindowTabStripRenderer2.TabStripButtonHotPressedBackgroundFill = multiColorLinearGradient8;
            this.DockMan.ToolWindowContainerTabStripRenderer = office2003ToolWindowTabStripRenderer2;
            this.DockMan.ToolWindowsCanBecomeDocuments = false;
            this.DockMan.SelectedDocumentChanged += new ActiproSoftware.UIStudio.Dock.TabbedMdiWindowEventHandler(this.DockMan_SelectedDocumentChanged);
            this.DockMan.ToolWindowDragged += new System.EventHandler(this.DockMan_ToolWindowDragged);
            this.DockMan.ToolWindowDragging += new System.ComponentModel.CancelEventHandler(this.DockMan_ToolWindowDragging);
            this.DockMan.ToolWindowLayoutLoaded += new System.EventHandler(this.DockMan_ToolWindowLayoutLoaded);
            this.DockMan.WindowClosing += new ActiproSoftware.UIStudio.Dock.TabbedMdiWindowClosingEventHandler(this.DockMan_WindowClosing);
            // 
            // tlStripLighting
            // 
            this.tlStripLighting.BackColor = System.Drawing.SystemColors.Control;
            this.tlStripLighting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpBtnOn,
            this.Separatr1,
            this.tlStrpBtnOff,
            this.Separatr2,
            this.tlStrpBtnDim,
            this.Separatr3,
            this.tlStrpBtnEtest,
            this.Separatr4,
            this.tlStrpTiming,
            this.Separatr5,
            this.tlStrpRuntime,
            this.Separatr6,
            this.tlStrpBtnTelephone,
            this.Separatr7,
            this.tlStrpBtnInternet,
            this.Separator8,
            this.tlStrpbtnfpgColor,
            this.Separator9,
            this.tlStrpbtnHome,
            this.Separator10,
            this.tlStrpBtnBatteryFailure,
            this.Separator11,
            this.tlStrpBtnLampFailure,
            this.Separator12,
            this.tlStrpBtnLicensing,
            this.tlStrpBtnDemo,
            this.tlStrpBtnBlinds,
            this.tlStrpBtnOverrideTiming,
            this.tlstrpSOLRITODeliGroups,
            this.tlstrpbtnSOLRITOUpdate,
            this.tlStrpbtnSOLRITOTempateUpdate,
            this.tlstrpbtnLannerixPhotoCell,
            this.tlstrpbtnAction,
            this.tlStrpbtnballastFailure,
            this.tlStrpBtnDeviceFailure,
            this.tlStrpBtnLocalControlFailure,
            this.tlbtnUser,
            this.tlbtnTouchPanel,
            this.ManualToolStripButton,
            this.tlStrpRuntimeLamps,
            this.tlStrpRuntimeDashboard,
            this.tlbtnHeatmap,
            this.tlStrpBtnTestEmail,
            this.tlStrpBtnFailuresSummary,
            this.tsbEnergyStats});
            this.tlStripLighting.Location = new System.Drawing.Point(0, 24);
            this.tlStripLighting.Name = "tlStripLighting";
            this.tlStripLighting.Size = new System.Drawing.Size(930, 25);
            this.tlStripLighting.Stretch = true;
            this.tlStripLighting.TabIndex = 13;
            this.tlStripLighting.Text = "toolStrip1";
            this.tlStripLighting.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tlStripLighting_ItemClicked);
            this.tlStripLighting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlStripLighting_MouseDown);
            // 
            // tlStrpBtnOn
            // 
            this.tlStrpBtnOn.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnOn.Image")));
            this.tlStrpBtnOn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnOn.Name = "tlStrpBtnOn";
            this.tlStrpBtnOn.Size = new System.Drawing.Size(43, 22);
            this.tlStrpBtnOn.Tag = "0";
            this.tlStrpBtnOn.Text = "On";
            // 
            // Separatr1
            // 
            this.Separatr1.Name = "Separatr1";
            this.Separatr1.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpBtnOff
            // 
            this.tlStrpBtnOff.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnOff.Image")));
            this.tlStrpBtnOff.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnOff.Name = "tlStrpBtnOff";
            this.tlStrpBtnOff.Size = new System.Drawing.Size(44, 22);
            this.tlStrpBtnOff.Tag = "1";
            this.tlStrpBtnOff.Text = "Off";
            // 
            // Separatr2
            // 
            this.Separatr2.Name = "Separatr2";
            this.Separatr2.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpBtnDim
            // 
            this.tlStrpBtnDim.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnDim.Image")));
            this.tlStrpBtnDim.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnDim.Name = "tlStrpBtnDim";
            this.tlStrpBtnDim.Size = new System.Drawing.Size(49, 22);
            this.tlStrpBtnDim.Tag = "2";
            this.tlStrpBtnDim.Text = "Dim";
            // 
            // Separatr3
            // 
            this.Separatr3.Name = "Separatr3";
            this.Separatr3.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpBtnEtest
            // 
            this.tlStrpBtnEtest.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnEtest.Image")));
            this.tlStrpBtnEtest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnEtest.Name = "tlStrpBtnEtest";
            this.tlStrpBtnEtest.Size = new System.Drawing.Size(56, 22);
            this.tlStrpBtnEtest.Text = "E.Test";
            this.tlStrpBtnEtest.ToolTipText = "Emergency Test";
            // 
            // Separatr4
            // 
            this.Separatr4.Name = "Separatr4";
            this.Separatr4.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpTiming
            // 
            this.tlStrpTiming.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpTiming.Image")));
            this.tlStrpTiming.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpTiming.Name = "tlStrpTiming";
            this.tlStrpTiming.Size = new System.Drawing.Size(64, 22);
            this.tlStrpTiming.Text = "Timing";
            this.tlStrpTiming.ToolTipText = "Timing Schedule";
            // 
            // Separatr5
            // 
            this.Separatr5.Name = "Separatr5";
            this.Separatr5.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpRuntime
            // 
            this.tlStrpRuntime.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpRuntime.Image")));
            this.tlStrpRuntime.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpRuntime.Name = "tlStrpRuntime";
            this.tlStrpRuntime.Size = new System.Drawing.Size(72, 22);
            this.tlStrpRuntime.Text = "Runtime";
            this.tlStrpRuntime.ToolTipText = "The total run hours of the lamps on the current graphic";
            // 
            // Separatr6
            // 
            this.Separatr6.Name = "Separatr6";
            this.Separatr6.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpBtnTelephone
            // 
            this.tlStrpBtnTelephone.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnTelephone.Image")));
            this.tlStrpBtnTelephone.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnTelephone.Name = "tlStrpBtnTelephone";
            this.tlStrpBtnTelephone.Size = new System.Drawing.Size(47, 22);
            this.tlStrpBtnTelephone.Text = "Tele";
            this.tlStrpBtnTelephone.ToolTipText = "Telephone";
            // 
            // Separatr7
            // 
            this.Separatr7.Name = "Separatr7";
            this.Separatr7.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpBtnInternet
            // 
            this.tlStrpBtnInternet.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnInternet.Image")));
            this.tlStrpBtnInternet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnInternet.Name = "tlStrpBtnInternet";
            this.tlStrpBtnInternet.Size = new System.Drawing.Size(73, 22);
            this.tlStrpBtnInternet.Text = "Local PC";
            this.tlStrpBtnInternet.ToolTipText = "Local PC Control";
            // 
            // Separator8
            // 
            this.Separator8.Name = "Separator8";
            this.Separator8.Size = new System.Drawing.Size(6, 25);
            this.Separator8.Visible = false;
            // 
            // tlStrpbtnfpgColor
            // 
            this.tlStrpbtnfpgColor.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpbtnfpgColor.Image")));
            this.tlStrpbtnfpgColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpbtnfpgColor.Name = "tlStrpbtnfpgColor";
            this.tlStrpbtnfpgColor.Size = new System.Drawing.Size(56, 22);
            this.tlStrpbtnfpgColor.Text = "Color";
            this.tlStrpbtnfpgColor.ToolTipText = "Color options for the front page";
            this.tlStrpbtnfpgColor.Visible = false;
            // 
            // Separator9
            // 
            this.Separator9.Name = "Separator9";
            this.Separator9.Size = new System.Drawing.Size(6, 25);
            this.Separator9.Visible = false;
            // 
            // tlStrpbtnHome
            // 
            this.tlStrpbtnHome.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpbtnHome.Image")));
            this.tlStrpbtnHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpbtnHome.Name = "tlStrpbtnHome";
            this.tlStrpbtnHome.Size = new System.Drawing.Size(60, 22);
            this.tlStrpbtnHome.Text = "Home";
            this.tlStrpbtnHome.ToolTipText = "The default view on the front page";
            // 
            // Separator10
            // 
            this.Separator10.BackColor = System.Drawing.Color.LightSteelBlue;
            this.Separator10.Name = "Separator10";
            this.Separator10.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpBtnBatteryFailure
            // 
            this.tlStrpBtnBatteryFailure.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnBatteryFailure.Image")));
            this.tlStrpBtnBatteryFailure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnBatteryFailure.Name = "tlStrpBtnBatteryFailure";
            this.tlStrpBtnBatteryFailure.Size = new System.Drawing.Size(82, 22);
            this.tlStrpBtnBatteryFailure.Text = "Em Failure";
            this.tlStrpBtnBatteryFailure.ToolTipText = "List emergency failures";
            // 
            // Separator11
            // 
            this.Separator11.Name = "Separator11";
            this.Separator11.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpBtnLampFailure
            // 
            this.tlStrpBtnLampFailure.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnLampFailure.Image")));
            this.tlStrpBtnLampFailure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnLampFailure.Name = "tlStrpBtnLampFailure";
            this.tlStrpBtnLampFailure.Size = new System.Drawing.Size(57, 22);
            this.tlStrpBtnLampFailure.Text = "Lamp";
            this.tlStrpBtnLampFailure.ToolTipText = "Shows the failed lamps on DELi modules if any present in the project";
            // 
            // Separator12
            // 
            this.Separator12.Name = "Separator12";
            this.Separator12.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpBtnLicensing
            // 
            this.tlStrpBtnLicensing.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnLicensing.Image")));
            this.tlStrpBtnLicensing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnLicensing.Name = "tlStrpBtnLicensing";
            this.tlStrpBtnLicensing.Size = new System.Drawing.Size(77, 22);
            this.tlStrpBtnLicensing.Text = "Licensing";
            // 
            // tlStrpBtnDemo
            // 
            this.tlStrpBtnDemo.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnDemo.Image")));
            this.tlStrpBtnDemo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnDemo.Name = "tlStrpBtnDemo";
            this.tlStrpBtnDemo.Size = new System.Drawing.Size(59, 22);
            this.tlStrpBtnDemo.Text = "Demo";
            // 
            // tlStrpBtnBlinds
            // 
            this.tlStrpBtnBlinds.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnBlinds.Image")));
            this.tlStrpBtnBlinds.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnBlinds.Name = "tlStrpBtnBlinds";
            this.tlStrpBtnBlinds.Size = new System.Drawing.Size(59, 22);
            this.tlStrpBtnBlinds.Text = "Blinds";
            this.tlStrpBtnBlinds.ToolTipText = "Blind Control";
            // 
            // tlStrpBtnOverrideTiming
            // 
            this.tlStrpBtnOverrideTiming.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnOverrideTiming.Image")));
            this.tlStrpBtnOverrideTiming.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnOverrideTiming.Name = "tlStrpBtnOverrideTiming";
            this.tlStrpBtnOverrideTiming.Size = new System.Drawing.Size(72, 20);
            this.tlStrpBtnOverrideTiming.Text = "Override";
            this.tlStrpBtnOverrideTiming.ToolTipText = "Override Timing";
            // 
            // tlstrpSOLRITODeliGroups
            // 
            this.tlstrpSOLRITODeliGroups.Image = ((System.Drawing.Image)(resources.GetObject("tlstrpSOLRITODeliGroups.Image")));
            this.tlstrpSOLRITODeliGroups.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlstrpSOLRITODeliGroups.Name = "tlstrpSOLRITODeliGroups";
            this.tlstrpSOLRITODeliGroups.Size = new System.Drawing.Size(88, 20);
            this.tlstrpSOLRITODeliGroups.Text = "Deli Groups";
            // 
            // tlstrpbtnSOLRITOUpdate
            // 
            this.tlstrpbtnSOLRITOUpdate.Image = ((System.Drawing.Image)(resources.GetObject("tlstrpbtnSOLRITOUpdate.Image")));
            this.tlstrpbtnSOLRITOUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlstrpbtnSOLRITOUpdate.Name = "tlstrpbtnSOLRITOUpdate";
            this.tlstrpbtnSOLRITOUpdate.Size = new System.Drawing.Size(92, 20);
            this.tlstrpbtnSOLRITOUpdate.Text = "SOLRITO Update";
            // 
            // tlStrpbtnSOLRITOTempateUpdate
            // 
            this.tlStrpbtnSOLRITOTempateUpdate.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpbtnSOLRITOTempateUpdate.Image")));
            this.tlStrpbtnSOLRITOTempateUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpbtnSOLRITOTempateUpdate.Name = "tlStrpbtnSOLRITOTempateUpdate";
            this.tlStrpbtnSOLRITOTempateUpdate.Size = new System.Drawing.Size(78, 20);
            this.tlStrpbtnSOLRITOTempateUpdate.Text = "SOLRITO Re-T";
            // 
            // tlstrpbtnLannerixPhotoCell
            // 
            this.tlstrpbtnLannerixPhotoCell.Image = ((System.Drawing.Image)(resources.GetObject("tlstrpbtnLannerixPhotoCell.Image")));
            this.tlstrpbtnLannerixPhotoCell.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlstrpbtnLannerixPhotoCell.Name = "tlstrpbtnLannerixPhotoCell";
            this.tlstrpbtnLannerixPhotoCell.Size = new System.Drawing.Size(82, 20);
            this.tlstrpbtnLannerixPhotoCell.Text = "Photocells";
            // 
            // tlstrpbtnAction
            // 
            this.tlstrpbtnAction.Image = ((System.Drawing.Image)(resources.GetObject("tlstrpbtnAction.Image")));
            this.tlstrpbtnAction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlstrpbtnAction.Name = "tlstrpbtnAction";
            this.tlstrpbtnAction.Size = new System.Drawing.Size(62, 20);
            this.tlstrpbtnAction.Text = "Action";
            // 
            // tlStrpbtnballastFailure
            // 
            this.tlStrpbtnballastFailure.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpbtnballastFailure.Image")));
            this.tlStrpbtnballastFailure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpbtnballastFailure.Name = "tlStrpbtnballastFailure";
            this.tlStrpbtnballastFailure.Size = new System.Drawing.Size(61, 20);
            this.tlStrpbtnballastFailure.Text = "Ballast";
            this.tlStrpbtnballastFailure.ToolTipText = "Ballast Failure";
            // 
            // tlStrpBtnDeviceFailure
            // 
            this.tlStrpBtnDeviceFailure.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnDeviceFailure.Image")));
            this.tlStrpBtnDeviceFailure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnDeviceFailure.Name = "tlStrpBtnDeviceFailure";
            this.tlStrpBtnDeviceFailure.Size = new System.Drawing.Size(62, 20);
            this.tlStrpBtnDeviceFailure.Text = "Device";
            this.tlStrpBtnDeviceFailure.ToolTipText = "Show offline devices or routers";
            // 
            // tlStrpBtnLocalControlFailure
            // 
            this.tlStrpBtnLocalControlFailure.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnLocalControlFailure.Image")));
            this.tlStrpBtnLocalControlFailure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnLocalControlFailure.Name = "tlStrpBtnLocalControlFailure";
            this.tlStrpBtnLocalControlFailure.Size = new System.Drawing.Size(98, 20);
            this.tlStrpBtnLocalControlFailure.Text = "Local Control";
            this.tlStrpBtnLocalControlFailure.ToolTipText = "Show failed local control devices";
            // 
            // tlbtnUser
            // 
            this.tlbtnUser.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnUser.Image")));
            this.tlbtnUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnUser.Name = "tlbtnUser";
            this.tlbtnUser.Size = new System.Drawing.Size(50, 20);
            this.tlbtnUser.Text = "User";
            this.tlbtnUser.ToolTipText = "Login";
            // 
            // tlbtnTouchPanel
            // 
            this.tlbtnTouchPanel.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnTouchPanel.Image")));
            this.tlbtnTouchPanel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnTouchPanel.Name = "tlbtnTouchPanel";
            this.tlbtnTouchPanel.Size = new System.Drawing.Size(91, 20);
            this.tlbtnTouchPanel.Text = "Touch Panel";
            this.tlbtnTouchPanel.Visible = false;
            // 
            // ManualToolStripButton
            // 
            this.ManualToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ManualToolStripButton.Image")));
            this.ManualToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ManualToolStripButton.Name = "ManualToolStripButton";
            this.ManualToolStripButton.Size = new System.Drawing.Size(67, 20);
            this.ManualToolStripButton.Text = "Manual";
            this.ManualToolStripButton.ToolTipText = "Manual";
            // 
            // tlStrpRuntimeLamps
            // 
            this.tlStrpRuntimeLamps.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpRuntimeLamps.Image")));
            this.tlStrpRuntimeLamps.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpRuntimeLamps.Name = "tlStrpRuntimeLamps";
            this.tlStrpRuntimeLamps.Size = new System.Drawing.Size(104, 20);
            this.tlStrpRuntimeLamps.Text = "Runtime Panel";
            this.tlStrpRuntimeLamps.Visible = false;
            // 
            // tlStrpRuntimeDashboard
            // 
            this.tlStrpRuntimeDashboard.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpRuntimeDashboard.Image")));
            this.tlStrpRuntimeDashboard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpRuntimeDashboard.Name = "tlStrpRuntimeDashboard";
            this.tlStrpRuntimeDashboard.Size = new System.Drawing.Size(132, 20);
            this.tlStrpRuntimeDashboard.Text = "Runtime Dashboard";
            this.tlStrpRuntimeDashboard.Visible = false;
            this.tlStrpRuntimeDashboard.Click += new System.EventHandler(this.tlStrpRuntimeDashboard_Click);
            // 
            // tlbtnHeatmap
            // 
            this.tlbtnHeatmap.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnHeatmap.Image")));
            this.tlbtnHeatmap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnHeatmap.Name = "tlbtnHeatmap";
            this.tlbtnHeatmap.Size = new System.Drawing.Size(76, 20);
            this.tlbtnHeatmap.Text = "Heatmap";
            this.tlbtnHeatmap.Visible = false;
            this.tlbtnHeatmap.Click += new System.EventHandler(this.tlbtnHeatmap_Click);
            // 
            // tlStrpBtnTestEmail
            // 
            this.tlStrpBtnTestEmail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlStrpBtnTestEmail.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnTestEmail.Image")));
            this.tlStrpBtnTestEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnTestEmail.Name = "tlStrpBtnTestEmail";
            this.tlStrpBtnTestEmail.Size = new System.Drawing.Size(63, 19);
            this.tlStrpBtnTestEmail.Text = "Test Email";
            this.tlStrpBtnTestEmail.Click += new System.EventHandler(this.tlStrpBtnTestEmail_Click);
            // 
            // tlStrpBtnFailuresSummary
            // 
            this.tlStrpBtnFailuresSummary.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnFailuresSummary.Image")));
            this.tlStrpBtnFailuresSummary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnFailuresSummary.Name = "tlStrpBtnFailuresSummary";
            this.tlStrpBtnFailuresSummary.Size = new System.Drawing.Size(121, 20);
            this.tlStrpBtnFailuresSummary.Text = "Failures Summary";
            // 
            // tsbEnergyStats
            // 
            this.tsbEnergyStats.Image = ((System.Drawing.Image)(resources.GetObject("tsbEnergyStats.Image")));
            this.tsbEnergyStats.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEnergyStats.Name = "tsbEnergyStats";
            this.tsbEnergyStats.Size = new System.Drawing.Size(91, 20);
            this.tsbEnergyStats.Text = "Energy Stats";
            this.tsbEnergyStats.Click += new System.EventHandler(this.tsbEnergyStats_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlbtnZoomOverview,
            this.tlbtnZoomSelect,
            this.tlbtnZoomExtents,
            this.tlbtnZoom100,
            this.tlbtnPan,
            this.tlbtnZoomPlus,
            this.tlbtnZoomMinus,
            this.tlbtnZoomPrevious,
            this.Seperator1,
            this.tlbtnStateSelect,
            this.tlbtnUnselect,
            this.tlbtnWindowSelect,
            this.toolStripSeparator2,
            this.tlbtnEditMode,
            this.tlbtnTempFill,
            this.Seperator2,
            this.tlbtnLampShapeRect,
            this.tlbtnLampShapeSq,
            this.tlbtnLampShapeRd,
            this.tlbtnLampShapeEmergSensor,
            this.tlStrpDropDownBtnShapes,
            this.Seperator3,
            this.tlbtnDropLampMode,
            this.tlbtnCreateGroup,
            this.tlbtnRegime,
            this.tlbtnProperties,
            this.tlbtnType,
            this.tlbtnLayers,
            this.tlbtnBlockText,
            this.tlbtnRuntime,
            this.Separator5,
            this.tlbtnWebPublish,
            this.tlbtntelephoneGroup,
            this.
            Seperator4,
            this.tlbtnFixCorHold,
            this.tlStrpBtnDetailText,
            this.tlStrpBtnHighlightGroups,
            this.tlStrpDropDownPortings,
            this.tlstrpbtnPrint,
            this.tlStrpBtnSaveToPdf,
            this.tlStrpBtnLegend,
            this.tlStrpBtnRotatePDF,
            this.toolStripSeparator1,
            this.tlStrplblRule,
            this.tlStrpcmbRules,
            this.toolStripSeparator9,
            this.tlStrpbtnAutoSetRule,
            this.tlStrpBtnCropPDF,
            this.tlStrpBtnExport,
            this.tlStrpBtnExportOptionsPDF,
            this.
            tlStrpBtnExportXmlFloorInfo});
            this.toolStrip1.Location = new System.Drawing.Point(0, 49);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(930, 25);
            this.toolStrip1.TabIndex = 15;
            this.toolStrip1.Text = "toolStrip2";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // tlbtnZoomOverview
            // 
            this.tlbtnZoomOverview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnZoomOverview.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnZoomOverview.Image")));
            this.tlbtnZoomOverview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnZoomOverview.Name = "tlbtnZoomOverview";
            this.tlbtnZoomOverview.Size = new System.Drawing.Size(23, 22);
            this.tlbtnZoomOverview.Text = "Displays overview window";
            // 
            // tlbtnZoomSelect
            // 
            this.tlbtnZoomSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnZoomSelect.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnZoomSelect.Image")));
            this.tlbtnZoomSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnZoomSelect.Name = "tlbtnZoomSelect";
            this.tlbtnZoomSelect.Size = new System.Drawing.Size(23, 22);
            this.tlbtnZoomSelect.Text = "Select zoom area";
            // 
            // tlbtnZoomExtents
            // 
            this.tlbtnZoomExtents.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnZoomExtents.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnZoomExtents.Image")));
            this.tlbtnZoomExtents.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnZoomExtents.Name = "tlbtnZoomExtents";
            this.tlbtnZoomExtents.Size = new System.Drawing.Size(23, 24);
            this.tlbtnZoomExtents.Text = "Zoom to extens";
            this.tlbtnZoomExtents.Visible = false;
            // 
            // tlbtnZoom100
            // 
            this.tlbtnZoom100.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnZoom100.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnZoom100.Image")));
            this.tlbtnZoom100.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnZoom100.Name = "tlbtnZoom100";
            this.tlbtnZoom100.Size = new System.Drawing.Size(23, 22);
            this.tlbtnZoom100.Text = "Zoom 100";
            // 
            // tlbtnPan
            // 
            this.tlbtnPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnPan.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnPan.Image")));
            this.tlbtnPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnPan.Name = "tlbtnPan";
            this.tlbtnPan.Size = new System.Drawing.Size(23, 22);
            this.tlbtnPan.Text = "Pan";
            // 
            // tlbtnZoomPlus
            // 
            this.tlbtnZoomPlus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tlbtnZoomPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnZoomPlus.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnZoomPlus.Image")));
            this.tlbtnZoomPlus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnZoomPlus.Name = "tlbtnZoomPlus";
            this.tlbtnZoomPlus.Size = new System.Drawing.Size(23, 22);
            this.tlbtnZoomPlus.Text = "Zoom Plus";
            this.tlbtnZoomPlus.ToolTipText = "Zoom In";
            // 
            // tlbtnZoomMinus
            // 
            this.tlbtnZoomMinus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnZoomMinus.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnZoomMinus.Image")));
            this.tlbtnZoomMinus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnZoomMinus.Name = "tlbtnZoomMinus";
            this.tlbtnZoomMinus.Size = new System.Drawing.Size(23, 22);
            this.tlbtnZoomMinus.Text = "Zoom Minus";
            this.tlbtnZoomMinus.ToolTipText = "Zoom Out";
            // 
            // tlbtnZoomPrevious
            // 
            this.tlbtnZoomPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnZoomPrevious.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnZoomPrevious.Image")));
            this.tlbtnZoomPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnZoomPrevious.Name = "tlbtnZoomPrevious";
            this.tlbtnZoomPrevious.Size = new System.Drawing.Size(23, 22);
            this.tlbtnZoomPrevious.Text = "Zoom Previous";
            this.tlbtnZoomPrevious.ToolTipText = "Previous Zoom ";
            // 
            // Seperator1
            // 
            this.Seperator1.Name = "Seperator1";
            this.Seperator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tlbtnStateSelect
            // 
            this.tlbtnStateSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnStateSelect.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnStateSelect.Image")));
            this.tlbtnStateSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnStateSelect.Name = "tlbtnStateSelect";
            this.tlbtnStateSelect.Size = new System.Drawing.Size(23, 22);
            this.tlbtnStateSelect.Text = "Pointer";
            // 
            // tlbtnUnselect
            // 
            this.tlbtnUnselect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnUnselect.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnUnselect.Image")));
            this.tlbtnUnselect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnUnselect.Name = "tlbtnUnselect";
            this.tlbtnUnselect.Size = new System.Drawing.Size(23, 22);
            this.tlbtnUnselect.Text = "Unselect all";
            this.tlbtnUnselect.ToolTipText = "Unselect all";
            // 
            // tlbtnWindowSelect
            // 
            this.tlbtnWindowSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnWindowSelect.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnWindowSelect.Image")));
            this.tlbtnWindowSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnWindowSelect.Name = "tlbtnWindowSelect";
            this.tlbtnWindowSelect.Size = new System.Drawing.Size(23, 22);
            this.tlbtnWindowSelect.Text = "Window Select";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tlbtnEditMode
            // 
            this.tlbtnEditMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnEditMode.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnEditMode.Image")));
            this.tlbtnEditMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnEditMode.Name = "tlbtnEditMode";
            this.tlbtnEditMode.Size = new System.Drawing.Size(23, 24);
            this.tlbtnEditMode.Text = "Edit Mode";
            this.tlbtnEditMode.Visible = false;
            // 
            // tlbtnTempFill
            // 
            this.tlbtnTempFill.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnTempFill.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnTempFill.Image")));
            this.tlbtnTempFill.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnTempFill.Name = "tlbtnTempFill";
            this.tlbtnTempFill.Size = new System.Drawing.Size(23, 24);
            this.tlbtnTempFill.Text = "TempFill";
            this.tlbtnTempFill.ToolTipText = "TempFill";
            this.tlbtnTempFill.Visible = false;
            // 
            // Seperator2
            // 
            this.Seperator2.Name = "Seperator2";
            this.Seperator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tlbtnLampShapeRect
            // 
            this.tlbtnLampShapeRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnLampShapeRect.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnLampShapeRect.Image")));
            this.tlbtnLampShapeRect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnLampShapeRect.Name = "tlbtnLampShapeRect";
            this.tlbtnLampShapeRect.Size = new System.Drawing.Size(23, 22);
            this.tlbtnLampShapeRect.Text = "Rectangle Lamp";
            // 
            // tlbtnLampShapeSq
            // 
            this.tlbtnLampShapeSq.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnLampShapeSq.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnLampShapeSq.Image")));
            this.tlbtnLampShapeSq.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnLampShapeSq.Name = "tlbtnLampShapeSq";
            this.tlbtnLampShapeSq.Size = new System.Drawing.Size(23, 22);
            this.tlbtnLampShapeSq.Text = "Square Lamp";
            // 
            // tlbtnLampShapeRd
            // 
            this.tlbtnLampShapeRd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnLampShapeRd.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnLampShapeRd.Image")));
            this.tlbtnLampShapeRd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnLampShapeRd.Name = "tlbtnLampShapeRd";
            this.tlbtnLampShapeRd.Size = new System.Drawing.Size(23, 22);
            this.tlbtnLampShapeRd.Text = "Round Lamp";
            // 
            // tlbtnLampShapeEmergSensor
            // 
            this.tlbtnLampShapeEmergSensor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnLampShapeEmergSensor.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnLampShapeEmergSensor.Image")));
            this.tlbtnLampShapeEmergSensor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnLampShapeEmergSensor.Name = "tlbtnLampShapeEmergSensor";
            this.tlbtnLampShapeEmergSensor.Size = new System.Drawing.Size(23, 22);
            this.tlbtnLampShapeEmergSensor.Text = "toolStripButton1";
            this.tlbtnLampShapeEmergSensor.ToolTipText = "Drop Lamp as Emergency Sensor";
            // 
            // tlStrpDropDownBtnShapes
            // 
            this.tlStrpDropDownBtnShapes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpDropDownBtnShapes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpDropDownBtnShapes.Name = "tlStrpDropDownBtnShapes";
            this.tlStrpDropDownBtnShapes.Size = new System.Drawing.Size(13, 24);
            this.tlStrpDropDownBtnShapes.Text = "Select a shape";
            this.tlStrpDropDownBtnShapes.Visible = false;
            // 
            // Seperator3
            // 
            this.Seperator3.Name = "Seperator3";
            this.Seperator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tlbtnDropLampMode
            // 
            this.tlbtnDropLampMode.CheckOnClick = true;
            this.tlbtnDropLampMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnDropLampMode.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnDropLampMode.Image")));
            this.tlbtnDropLampMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnDropLampMode.Name = "tlbtnDropLampMode";
            this.tlbtnDropLampMode.Size = new System.Drawing.Size(23, 24);
            this.tlbtnDropLampMode.Text = "Drop Lamp Mode";
            this.tlbtnDropLampMode.ToolTipText = "Single click lamp drop mode";
            this.tlbtnDropLampMode.Visible = false;
            // 
            // tlbtnCreateGroup
            // 
            this.tlbtnCreateGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnCreateGroup.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnCreateGroup.Image")));
            this.tlbtnCreateGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnCreateGroup.Name = "tlbtnCreateGroup";
            this.tlbtnCreateGroup.Size = new System.Drawing.Size(23, 24);
            this.tlbtnCreateGroup.Text = "Create Group";
            this.tlbtnCreateGroup.Visible = false;
            // 
            // tlbtnRegime
            // 
            this.tlbtnRegime.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnRegime.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnRegime.Image")));
            this.tlbtnRegime.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnRegime.Name = "tlbtnRegime";
            this.tlbtnRegime.Size = new System.Drawing.Size(23, 22);
            this.tlbtnRegime.Text = "Regime";
            this.tlbtnRegime.ToolTipText = "Change Regime";
            // 
            // tlbtnProperties
            // 
            this.tlbtnProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnProperties.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnProperties.Image")));
            this.tlbtnProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnProperties.Name = "tlbtnProperties";
            this.tlbtnProperties.Size = new System.Drawing.Size(23, 22);
            this.tlbtnProperties.Text = "Properties";
            // 
            // tlbtnType
            // 
            this.tlbtnType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnType.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnType.Image")));
            this.tlbtnType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnType.Name = "tlbtnType";
            this.tlbtnType.Size = new System.Drawing.Size(23, 22);
            this.tlbtnType.Text = "Type";
            this.tlbtnType.TextImageRelation = System.Windows.Forms.TextImageRelation.
																	 TextBeforeImage;
            this.tlbtnType.ToolTipText = "Change Lamp type";
            // 
            // tlbtnLayers
            // 
            this.tlbtnLayers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnLayers.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnLayers.Image")));
            this.tlbtnLayers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnLayers.Name = "tlbtnLayers";
            this.tlbtnLayers.Size = new System.Drawing.Size(23, 22);
            this.tlbtnLayers.Text = "Layers";
            // 
            // tlbtnBlockText
            // 
            this.tlbtnBlockText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnBlockText.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnBlockText.Image")));
            this.tlbtnBlockText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnBlockText.Name = "tlbtnBlockText";
            this.tlbtnBlockText.Size = new System.Drawing.Size(23, 22);
            this.tlbtnBlockText.Text = "Block Text";
            this.tlbtnBlockText.ToolTipText = "Text";
            // 
            // tlbtnRuntime
            // 
            this.tlbtnRuntime.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnRuntime.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnRuntime.Image")));
            this.tlbtnRuntime.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnRuntime.Name = "tlbtnRuntime";
            this.tlbtnRuntime.Size = new System.Drawing.Size(23, 22);
            this.tlbtnRuntime.Text = "Lamp panel";
            // 
            // Separator5
            // 
            this.Separator5.Name = "Separator5";
            this.Separator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tlbtnWebPublish
            // 
            this.tlbtnWebPublish.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnWebPublish.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnWebPublish.Image")));
            this.tlbtnWebPublish.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnWebPublish.Name = "tlbtnWebPublish";
            this.tlbtnWebPublish.Size = new System.Drawing.Size(23, 22);
            this.tlbtnWebPublish.Text = "Web publish";
            // 
            // tlbtntelephoneGroup
            // 
            this.tlbtntelephoneGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtntelephoneGroup.Image = ((System.Drawing.Image)(resources.GetObject("tlbtntelephoneGroup.Image")));
            this.tlbtntelephoneGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtntelephoneGroup.Name = "tlbtntelephoneGroup";
            this.tlbtntelephoneGroup.Size = new System.Drawing.Size(23, 22);
            this.tlbtntelephoneGroup.Text = "Telephone Group";
            this.tlbtntelephoneGroup.ToolTipText = "Telephone Group Assign";
            // 
            // Seperator4
            // 
            this.Seperator4.Name = "Seperator4";
            this.Seperator4.Size = new System.Drawing.Size(6, 27);
            this.Seperator4.Visible = false;
            // 
            // tlbtnFixCorHold
            // 
            this.tlbtnFixCorHold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlbtnFixCorHold.Image = ((System.Drawing.Image)(resources.GetObject("tlbtnFixCorHold.Image")));
            this.tlbtnFixCorHold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlbtnFixCorHold.Name = "tlbtnFixCorHold";
            this.tlbtnFixCorHold.Size = new System.Drawing.Size(23, 22);
            this.tlbtnFixCorHold.Text = "Fix Corridor Hold";
            // 
            // tlStrpBtnDetailText
            // 
            this.tlStrpBtnDetailText.Checked = true;
            this.tlStrpBtnDetailText.CheckOnClick = true;
            this.tlStrpBtnDetailText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tlStrpBtnDetailText.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnDetailText.Image")));
            this.tlStrpBtnDetailText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnDetailText.Name = "tlStrpBtnDetailText";
            this.tlStrpBtnDetailText.Size = new System.Drawing.Size(80, 22);
            this.tlStrpBtnDetailText.Text = "Show Text";
            this.tlStrpBtnDetailText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tlStrpBtnDetailText.ToolTipText = "Shows/Hides the  Detail Text";
            this.tlStrpBtnDetailText.Click += new System.EventHandler(this.tlStrpBtnDetailText_Click);
            // 
            // tlStrpBtnHighlightGroups
            // 
            this.tlStrpBtnHighlightGroups.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tlStrpBtnHighlightGroups.CheckOnClick = true;
            this.tlStrpBtnHighlightGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnHighlightGroups.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnHighlightGroups.Image")));
            this.tlStrpBtnHighlightGroups.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnHighlightGroups.Name = "tlStrpBtnHighlightGroups";
            this.tlStrpBtnHighlightGroups.Size = new System.Drawing.Size(23, 22);
            this.tlStrpBtnHighlightGroups.Text = "Groups Pattern";
            this.tlStrpBtnHighlightGroups.ToolTipText = "Highlight Groups";
            this.tlStrpBtnHighlightGroups.Click += new System.EventHandler(this.tlStrpBtnHighlightGroups_Click);
            this.tlStrpBtnHighlightGroups.MouseHover += new System.EventHandler(this.tlStrpBtnHighlightGroups_MouseHover);
            // 
            // tlStrpDropDownPortings
            // 
            this.tlStrpDropDownPortings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpDropDownPortings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpBtnPortingDrawings,
            this.tlStrpBtnShortAddresses,
            this.tlStrpBtnNormalView});
            this.tlStrpDropDownPortings.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpDropDownPortings.Image")));
            this.tlStrpDropDownPortings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpDropDownPortings.Name = "tlStrpDropDownPortings";
            this.tlStrpDropDownPortings.Size = new System.Drawing.Size(29, 22);
            this.tlStrpDropDownPortings.Text = "Please select";
            // 
            // tlStrpBtnPortingDrawings
            // 
            this.tlStrpBtnPortingDrawings.Name = "tlStrpBtnPortingDrawings";
            this.tlStrpBtnPortingDrawings.Size = new System.Drawing.Size(165, 22);
            this.tlStrpBtnPortingDrawings.Text = "Porting Drawings";
            this.tlStrpBtnPortingDrawings.Click += new System.EventHandler(this.tlStrpBtnPortingDrawings_Click);
            // 
            // tlStrpBtnShortAddresses
            // 
            this.tlStrpBtnShortAddresses.Name = "tlStrpBtnShortAddresses";
            this.tlStrpBtnShortAddresses.Size = new System.Drawing.Size(165, 22);
            this.tlStrpBtnShortAddresses.Text = "Short Addresses";
            this.tlStrpBtnShortAddresses.Click += new System.EventHandler(this.tlStrpBtnShortAddresses_Click);
            // 
            // tlStrpBtnNormalView
            // 
            this.tlStrpBtnNormalView.Name = "tlStrpBtnNormalView";
            this.tlStrpBtnNormalView.Size = new System.Drawing.Size(165, 22);
            this.tlStrpBtnNormalView.Text = "Normal View";
            this.tlStrpBtnNormalView.Click += new System.EventHandler(this.tlStrpBtnNormalView_Click);
            // 
            // tlstrpbtnPrint
            // 
            this.tlstrpbtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlstrpbtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("tlstrpbtnPrint.Image")));
            this.tlstrpbtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlstrpbtnPrint.Name = "tlstrpbtnPrint";
            this.tlstrpbtnPrint.Size = new System.Drawing.Size(23, 22);
            this.tlstrpbtnPrint.Text = "Print";
            // 
            // tlStrpBtnSaveToPdf
            // 
            this.tlStrpBtnSaveToPdf.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnSaveToPdf.Image")));
            this.tlStrpBtnSaveToPdf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnSaveToPdf.Name = "tlStrpBtnSaveToPdf";
            this.tlStrpBtnSaveToPdf.Size = new System.Drawing.Size(86, 24);
            this.tlStrpBtnSaveToPdf.Text = "Save to Pdf";
            this.tlStrpBtnSaveToPdf.Visible = false;
            // 
            // tlStrpBtnLegend
            // 
            this.tlStrpBtnLegend.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnLegend.Image")));
            this.tlStrpBtnLegend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnLegend.Name = "tlStrpBtnLegend";
            this.tlStrpBtnLegend.Size = new System.Drawing.Size(66, 24);
            this.tlStrpBtnLegend.Text = "Legend";
            this.tlStrpBtnLegend.ToolTipText = "Legend (For estimation items only)";
            this.tlStrpBtnLegend.Visible = false;
            // 
            // tlStrpBtnRotatePDF
            // 
            this.tlStrpBtnRotatePDF.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnRotatePDF.Image")));
            this.tlStrpBtnRotatePDF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnRotatePDF.Name = "tlStrpBtnRotatePDF";
            this.tlStrpBtnRotatePDF.Size = new System.Drawing.Size(85, 24);
            this.tlStrpBtnRotatePDF.Text = "Rotate PDF";
            this.tlStrpBtnRotatePDF.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrplblRule
            // 
            this.tlStrplblRule.Name = "tlStrplblRule";
            this.tlStrplblRule.Size = new System.Drawing.Size(36, 22);
            this.tlStrplblRule.Text = "Rule: ";
            // 
            // tlStrpcmbRules
            // 
            this.tlStrpcmbRules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.
															  DropDownList;
            this.tlStrpcmbRules.Name = "tlStrpcmbRules";
            this.tlStrpcmbRules.Size = new System.Drawing.Size(121, 25);
            this.tlStrpcmbRules.DropDown += new System.EventHandler(this.tlStrpcmbRules_DropDown);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpbtnAutoSetRule
            // 
            this.tlStrpbtnAutoSetRule.CheckOnClick = true;
            this.tlStrpbtnAutoSetRule.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpbtnAutoSetRule.Image")));
            this.tlStrpbtnAutoSetRule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpbtnAutoSetRule.Name = "tlStrpbtnAutoSetRule";
            this.tlStrpbtnAutoSetRule.Size = new System.Drawing.Size(98, 20);
            this.tlStrpbtnAutoSetRule.Text = "Auto Set Rule";
            this.tlStrpbtnAutoSetRule.Click += new System.EventHandler(this.tlStrpbtnAutoSetRule_Click);
            // 
            // tlStrpBtnCropPDF
            // 
            this.tlStrpBtnCropPDF.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnCropPDF.Image")));
            this.tlStrpBtnCropPDF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnCropPDF.Name = "tlStrpBtnCropPDF";
            this.tlStrpBtnCropPDF.Size = new System.Drawing.Size(77, 20);
            this.tlStrpBtnCropPDF.Text = str_CROP_PDF;
            this.tlStrpBtnCropPDF.Visible = false;
            // 
            // tlStrpBtnExport
            // 
            this.tlStrpBtnExport.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnExport.Image")));
            this.tlStrpBtnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnExport.Name = "tlStrpBtnExport";
            this.tlStrpBtnExport.Size = new System.Drawing.Size(105, 20);
            this.tlStrpBtnExport.Text = "Export to Excel";
            this.tlStrpBtnExport.Visible = false;
            // 
            // tlStrpBtnExportOptionsPDF
            // 
            this.tlStrpBtnExportOptionsPDF.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnExportOptionsPDF.Image")));
            this.tlStrpBtnExportOptionsPDF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnExportOptionsPDF.Name = "tlStrpBtnExportOptionsPDF";
            this.tlStrpBtnExportOptionsPDF.Size = new System.Drawing.Size(93, 20);
            this.tlStrpBtnExportOptionsPDF.Text = "PDF Exp Opt";
            this.tlStrpBtnExportOptionsPDF.Visible = false;
            this.tlStrpBtnExportOptionsPDF.Click += new System.EventHandler(this.tlStrpBtnExportOptionsPDF_Click);
            // 
            // tlStrpBtnExportXmlFloorInfo
            // 
            this.tlStrpBtnExportXmlFloorInfo.Image = ((System.Drawing.Image)(resources.GetObject("tlStrpBtnExportXmlFloorInfo.Image")));
            this.tlStrpBtnExportXmlFloorInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpBtnExportXmlFloorInfo.Name = "tlStrpBtnExportXmlFloorInfo";
            this.tlStrpBtnExportXmlFloorInfo.Size = new System.Drawing.Size(137, 20);
            this.tlStrpBtnExportXmlFloorInfo.Text = "Export All Floors Info";
            this.tlStrpBtnExportXmlFloorInfo.Visible = false;
            this.tlStrpBtnExportXmlFloorInfo.Click += new System.EventHandler(this.tlStrpBtnExportLampInfo_Click);
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(
			177)))), ((int)(((byte)(177)))), ((int)(((byte)(177)))));
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuAction,
            this.mnuEdit,
            this.viewToolStripMenuItem,
            this.mnuUsers,
            this.mnuTools,
            this.mnuOptions,
            this.mnuHelp});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.
															  Professional;
            this.mainMenuStrip.Size = new System.Drawing.Size(930, 24);
            this.mainMenuStrip.TabIndex = 17;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFiProjectInfo,
            this.toolStripSeparator3,
            this.mnuFiBackupProjectData,
            this.mnuFiExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Alt;
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuFiProjectInfo
            // 
            this.mnuFiProjectInfo.Name = "mnuFiProjectInfo";
            this.mnuFiProjectInfo.Size = new System.Drawing.Size(204, 22);
            this.mnuFiProjectInfo.Text = "&Project Information";
            this.mnuFiProjectInfo.Click += new System.EventHandler(this.mnuFiProjectInfo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(201, 6);
            // 
            // mnuFiBackupProjectData
            // 
            this.mnuFiBackupProjectData.Name = "mnuFiBackupProjectData";
            this.mnuFiBackupProjectData.Size = new System.Drawing.Size(204, 22);
            this.mnuFiBackupProjectData.Text = "&Backup Project Database";
            this.mnuFiBackupProjectData.Click += new System.EventHandler(this.mnuFiBackupProjectData_Click);
            // 
            // mnuFiExit
            // 
            this.mnuFiExit.Name = "mnuFiExit";
            this.mnuFiExit.Size = new System.Drawing.Size(204, 22);
            this.mnuFiExit.Text = "&Exit";
            this.mnuFiExit.Click += new System.EventHandler(this.mnuFiExit_Click);
            // 
            // mnuAction
            // 
            this.mnuAction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuACManualCntrl,
            this.mnuACGraphicCtrl,
            this.mnuAcEmerTest,
            this.mnuACTime,
            this.mnuACTelephone,
            this.mnuACLocalPC});
            this.mnuAction.Name = "mnuAction";
            this.mnuAction.Size = new System.Drawing.Size(54, 20);
            this.mnuAction.Text = "&Action";
            // 
            // mnuACManualCntrl
            // 
            this.mnuACManualCntrl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAcMaOn,
            this.mnuACMaOff,
            this.mnuAcManDim});
            this.mnuACManualCntrl.Name = "mnuACManualCntrl";
            this.mnuACManualCntrl.Size = new System.Drawing.Size(158, 22);
            this.mnuACManualCntrl.Text = "Manual Control";
            // 
            // mnuAcMaOn
            // 
            this.mnuAcMaOn.Name = "mnuAcMaOn";
            this.mnuAcMaOn.Size = new System.Drawing.Size(96, 22);
            this.mnuAcMaOn.Text = "On";
            this.mnuAcMaOn.Click += new System.EventHandler(this.mnuAcMaOn_Click);
            // 
            // mnuACMaOff
            // 
            this.mnuACMaOff.Name = "mnuACMaOff";
            this.mnuACMaOff.Size = new System.Drawing.Size(96, 22);
            this.mnuACMaOff.Text = "Off";
            this.mnuACMaOff.Click += new System.EventHandler(this.mnuACMaOff_Click);
            // 
            // mnuAcManDim
            // 
            this.mnuAcManDim.Name = "mnuAcManDim";
            this.mnuAcManDim.Size = new System.Drawing.Size(96, 22);
            this.mnuAcManDim.Text = "Dim";
            this.mnuAcManDim.Click += new System.EventHandler(this.mnuAcManDim_Click);
            // 
            // mnuACGraphicCtrl
            // 
            this.mnuACGraphicCtrl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAcGraZoom,
            this.mnuAcGraPan,
            this.mnuAcGraStateSelect,
            this.mnuAcGraUnSelect,
            this.mnuAcGraEditMode,
            this.mnuAcGraTempFill,
            this.mnuAcGraShape,
            this.mnuAcGraSingleLampMode,
            this.mnuAcGraCreateGroup,
            this.mnuAcGraRegime,
            this.mnuAcGraProperties,
            this.mnuAcGraType});
            this.mnuACGraphicCtrl.Name = "mnuACGraphicCtrl";
            this.mnuACGraphicCtrl.Size = new System.Drawing.Size(158, 22);
            this.mnuACGraphicCtrl.Text = "Graphic Control";
            // 
            // mnuAcGraZoom
            // 
            this.mnuAcGraZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAcGraZoomOverview,
            this.mnuAcGraZoomSelect,
            this.mnuAcGraZoomExtens,
            this.mnuAcGraZoom100,
            this.mnuAcGraZoomPlus,
            this.mnuAcGraZoomMinus,
            this.
            minusPrevious});
            this.mnuAcGraZoom.Name = "mnuAcGraZoom";
            this.mnuAcGraZoom.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraZoom.Text = "Zoom";
            // 
            // mnuAcGraZoomOverview
            // 
            this.mnuAcGraZoomOverview.Name = "mnuAcGraZoomOverview";
            this.mnuAcGraZoomOverview.Size = new System.Drawing.Size(123, 22);
            this.mnuAcGraZoomOverview.Text = "&Overview";
            this.mnuAcGraZoomOverview.Visible = false;
            this.mnuAcGraZoomOverview.Click += new System.EventHandler(this.mnuAcGraZoomOverview_Click);
            // 
            // mnuAcGraZoomSelect
            // 
            this.mnuAcGraZoomSelect.Name = "mnuAcGraZoomSelect";
            this.mnuAcGraZoomSelect.Size = new System.Drawing.Size(123, 22);
            this.mnuAcGraZoomSelect.Text = "&Select";
            this.mnuAcGraZoomSelect.Click += new System.EventHandler(this.mnuAcGraZoomSelect_Click);
            // 
            // mnuAcGraZoomExtens
            // 
            this.mnuAcGraZoomExtens.Name = "mnuAcGraZoomExtens";
            this.mnuAcGraZoomExtens.Size = new System.Drawing.Size(123, 22);
            this.mnuAcGraZoomExtens.Text = "&Extens";
            this.mnuAcGraZoomExtens.Click += new System.EventHandler(this.mnuAcGraZoomExtens_Click);
            // 
            // mnuAcGraZoom100
            // 
            this.mnuAcGraZoom100.Name = "mnuAcGraZoom100";
            this.mnuAcGraZoom100.Size = new System.Drawing.Size(123, 22);
            this.mnuAcGraZoom100.Text = "&100";
            this.mnuAcGraZoom100.Click += new System.EventHandler(this.mnuAcGraZoom100_Click);
            // 
            // mnuAcGraZoomPlus
            // 
            this.mnuAcGraZoomPlus.Name = "mnuAcGraZoomPlus";
            this.mnuAcGraZoomPlus.Size = new System.Drawing.Size(123, 22);
            this.mnuAcGraZoomPlus.Text = "&Plus";
            this.mnuAcGraZoomPlus.Click += new System.EventHandler(this.mnuAcGraZoomPlus_Click);
            // 
            // mnuAcGraZoomMinus
            // 
            this.mnuAcGraZoomMinus.Name = "mnuAcGraZoomMinus";
            this.mnuAcGraZoomMinus.Size = new System.Drawing.Size(123, 22);
            this.mnuAcGraZoomMinus.Text = "&Minus";
            this.mnuAcGraZoomMinus.Click += new System.EventHandler(this.mnuAcGraZoomMinus_Click);
            // 
            // minusPrevious
            // 
            this.minusPrevious.Name = "minusPrevious";
            this.minusPrevious.Size = new System.Drawing.Size(123, 22);
            this.minusPrevious.Text = "P&revious";
            this.minusPrevious.Click += new System.EventHandler(this.minusPrevious_Click);
            // 
            // mnuAcGraPan
            // 
            this.mnuAcGraPan.Name = "mnuAcGraPan";
            this.mnuAcGraPan.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraPan.Text = "&Pan";
            this.mnuAcGraPan.Click += new System.EventHandler(this.mnuAcGraPan_Click);
            // 
            // mnuAcGraStateSelect
            // 
            this.mnuAcGraStateSelect.Name = "mnuAcGraStateSelect";
            this.mnuAcGraStateSelect.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraStateSelect.Text = "S&tate Select";
            this.mnuAcGraStateSelect.Click += new System.EventHandler(this.mnuAcGraStateSelect_Click);
            // 
            // mnuAcGraUnSelect
            // 
            this.mnuAcGraUnSelect.Name = "mnuAcGraUnSelect";
            this.mnuAcGraUnSelect.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraUnSelect.Text = "&Un Select";
            this.mnuAcGraUnSelect.Click += new System.EventHandler(this.mnuAcGraUnSelect_Click);
            // 
            // mnuAcGraEditMode
            // 
            this.mnuAcGraEditMode.Name = "mnuAcGraEditMode";
            this.mnuAcGraEditMode.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraEditMode.Text = "&Edit Mode";
            this.mnuAcGraEditMode.Click += new System.EventHandler(this.mnuAcGraEditMode_Click);
            // 
            // mnuAcGraTempFill
            // 
            this.mnuAcGraTempFill.Name = "mnuAcGraTempFill";
            this.mnuAcGraTempFill.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraTempFill.Text = "&Temp Fill";
            this.mnuAcGraTempFill.Click += new System.EventHandler(this.mnuAcGraTempFill_Click);
            // 
            // mnuAcGraShape
            // 
            this.mnuAcGraShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAcShpModule,
            this.mnuAcShapeLamp});
            this.mnuAcGraShape.Name = "mnuAcGraShape";
            this.mnuAcGraShape.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraShape.Text = "&Shape";
            // 
            // mnuAcShpModule
            // 
            this.mnuAcShpModule.Name = "mnuAcShpModule";
            this.mnuAcShpModule.Size = new System.Drawing.Size(115, 22);
            this.mnuAcShpModule.Text = "M&odule";
            this.mnuAcShpModule.Click += new System.EventHandler(this.mnuAcShpModule_Click);
            // 
            // mnuAcShapeLamp
            // 
            this.mnuAcShapeLamp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAcShpRound,
            this.mnuAcShpRectangle,
            this.mnuAcShpSquare,
            this.mnuAcShpEmergSensor});
            this.mnuAcShapeLamp.Name = "mnuAcShapeLamp";
            this.mnuAcShapeLamp.Size = new System.Drawing.Size(115, 22);
            this.mnuAcShapeLamp.Text = "Lamp";
            // 
            // mnuAcShpRound
            // 
            this.mnuAcShpRound.Name = "mnuAcShpRound";
            this.mnuAcShpRound.Size = new System.Drawing.Size(206, 22);
            this.mnuAcShpRound.Text = "R&ound";
            this.mnuAcShpRound.Click += new System.EventHandler(this.mnuAcShpRound_Click);
            // 
            // mnuAcShpRectangle
            // 
            this.mnuAcShpRectangle.Name = "mnuAcShpRectangle";
            this.mnuAcShpRectangle.Size = new System.Drawing.Size(206, 22);
            this.mnuAcShpRectangle.Text = "Re&ctangle";
            this.mnuAcShpRectangle.Click += new System.EventHandler(this.mnuAcShpRectangle_Click);
            // 
            // mnuAcShpSquare
            // 
            this.mnuAcShpSquare.Name = "mnuAcShpSquare";
            this.mnuAcShpSquare.Size = new System.Drawing.Size(206, 22);
            this.mnuAcShpSquare.Text = "&Square";
            this.mnuAcShpSquare.Click += new System.EventHandler(this.mnuAcShpSquare_Click);
            // 
            // mnuAcShpEmergSensor
            // 
            this.mnuAcShpEmergSensor.Name = "mnuAcShpEmergSensor";
            this.mnuAcShpEmergSensor.Size = new System.Drawing.Size(206, 22);
            this.mnuAcShpEmergSensor.Text = "&Emergency Sensor Shape";
            this.mnuAcShpEmergSensor.Click += new System.EventHandler(this.mnuAcShpEmergSensor_Click);
            // 
            // mnuAcGraSingleLampMode
            // 
            this.mnuAcGraSingleLampMode.Name = "mnuAcGraSingleLampMode";
            this.mnuAcGraSingleLampMode.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraSingleLampMode.Text = "Single &Lamp Mode";
            this.mnuAcGraSingleLampMode.Click += new System.EventHandler(this.mnuAcGraSingleLampMode_Click);
            // 
            // mnuAcGraCreateGroup
            // 
            this.mnuAcGraCreateGroup.Name = "mnuAcGraCreateGroup";
            this.mnuAcGraCreateGroup.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraCreateGroup.Text = "Create &Group";
            this.mnuAcGraCreateGroup.Click += new System.EventHandler(this.mnuAcGraCreateGroup_Click);
            // 
            // mnuAcGraRegime
            // 
            this.mnuAcGraRegime.Name = "mnuAcGraRegime";
            this.mnuAcGraRegime.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraRegime.Text = "&Regime";
            this.mnuAcGraRegime.Click += new System.EventHandler(this.mnuAcGraRegime_Click);
            // 
            // mnuAcGraProperties
            // 
            this.mnuAcGraProperties.Name = "mnuAcGraProperties";
            this.mnuAcGraProperties.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraProperties.Text = "Pr&operties";
            this.mnuAcGraProperties.Click += new System.EventHandler(this.mnuAcGraProperties_Click);
            // 
            // mnuAcGraType
            // 
            this.mnuAcGraType.Name = "mnuAcGraType";
            this.mnuAcGraType.Size = new System.Drawing.Size(173, 22);
            this.mnuAcGraType.Text = "T&ype";
            this.mnuAcGraType.Click += new System.EventHandler(this.mnuAcGraType_Click);
            // 
            // mnuAcEmerTest
            // 
            this.mnuAcEmerTest.Name = "mnuAcEmerTest";
            this.mnuAcEmerTest.Size = new System.Drawing.Size(158, 22);
            this.mnuAcEmerTest.Text = "Emergency Test";
            this.mnuAcEmerTest.Click += new System.EventHandler(this.mnuEmerTest_Click);
            // 
            // mnuACTime
            // 
            this.mnuACTime.Name = "mnuACTime";
            this.mnuACTime.Size = new System.Drawing.Size(158, 22);
            this.mnuACTime.Text = "Time";
            this.mnuACTime.Click += new System.EventHandler(this.mnuACTime_Click);
            // 
            // mnuACTelephone
            // 
            this.mnuACTelephone.Name = "mnuACTelephone";
            this.mnuACTelephone.Size = new System.Drawing.Size(158, 22);
            this.mnuACTelephone.Text = "Telephone";
            this.mnuACTelephone.Click += new System.EventHandler(this.mnuACTelephone_Click);
            // 
            // mnuACLocalPC
            // 
            this.mnuACLocalPC.Name = "mnuACLocalPC";
            this.mnuACLocalPC.Size = new System.Drawing.Size(158, 22);
            this.mnuACLocalPC.Text = "Local PC";
            this.mnuACLocalPC.Click += new System.EventHandler(this.mnuACLocalPC_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEdUndo,
            this.toolStripSeparator4,
            this.mnuEdCopy,
            this.mnuEdPaste,
            this.mnuEdCut,
            this.toolStripSeparator5,
            this.mnuEdGoto,
            this.mnuEdProjectNotes});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(39, 20);
            this.mnuEdit.Text = "&Edit";
            this.mnuEdit.Visible = false;
            // 
            // mnuEdUndo
            // 
            this.mnuEdUndo.Name = "mnuEdUndo";
            this.mnuEdUndo.Size = new System.Drawing.Size(145, 22);
            this.mnuEdUndo.Text = "&Undo";
            this.mnuEdUndo.Click += new System.EventHandler(this.mnuEdUndo_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(142, 6);
            // 
            // mnuEdCopy
            // 
            this.mnuEdCopy.Name = "mnuEdCopy";
            this.mnuEdCopy.Size = new System.Drawing.Size(145, 22);
            this.mnuEdCopy.Text = "&Copy";
            this.mnuEdCopy.Click += new System.EventHandler(this.mnuEdCopy_Click);
            // 
            // mnuEdPaste
            // 
            this.mnuEdPaste.Name = "mnuEdPaste";
            this.mnuEdPaste.Size = new System.Drawing.Size(145, 22);
            this.mnuEdPaste.Text = "&Paste";
            this.mnuEdPaste.Click += new System.EventHandler(this.mnuEdPaste_Click);
            // 
            // mnuEdCut
            // 
            this.mnuEdCut.Name = "mnuEdCut";
            this.mnuEdCut.Size = new System.Drawing.Size(145, 22);
            this.mnuEdCut.Text = "Cu&t";
            this.mnuEdCut.Click += new System.EventHandler(this.mnuEdCut_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(142, 6);
            // 
            // mnuEdGoto
            // 
            this.mnuEdGoto.Name = "mnuEdGoto";
            this.mnuEdGoto.Size = new System.Drawing.Size(145, 22);
            this.mnuEdGoto.Text = "Goto ...";
            this.mnuEdGoto.Click += new System.EventHandler(this.mnuEdGoto_Click);
            // 
            // mnuEdProjectNotes
            // 
            this.mnuEdProjectNotes.Name = "mnuEdProjectNotes";
            this.mnuEdProjectNotes.Size = new System.Drawing.Size(145, 22);
            this.mnuEdProjectNotes.Text = "Project Notes";
            this.mnuEdProjectNotes.Click += new System.EventHandler(this.mnuEdProjectNotes_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomToolStripMenuItem,
            this.panToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            this.viewToolStripMenuItem.Visible = false;
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.zoomToolStripMenuItem.Text = "&Zoom";
            // 
            // panToolStripMenuItem
            // 
            this.panToolStripMenuItem.Name = "panToolStripMenuItem";
            this.panToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.panToolStripMenuItem.Text = "&Pan";
            // 
            // mnuUsers
            // 
            this.mnuUsers.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuUsrLogin,
            this.mnuUsrLogout,
            this.toolStripSeparator6,
            this.mnuUsrConfigureUsers});
            this.mnuUsers.Name = "mnuUsers";
            this.mnuUsers.Size = new System.Drawing.Size(47, 20);
            this.mnuUsers.Text = "&Users";
            // 
            // mnuUsrLogin
            // 
            this.mnuUsrLogin.Name = "mnuUsrLogin";
            this.mnuUsrLogin.Size = new System.Drawing.Size(158, 22);
            this.mnuUsrLogin.Text = "Log&in";
            this.mnuUsrLogin.Click += new System.EventHandler(this.mnuUsrLogin_Click);
            // 
            // mnuUsrLogout
            // 
            this.mnuUsrLogout.Name = "mnuUsrLogout";
            this.mnuUsrLogout.Size = new System.Drawing.Size(158, 22);
            this.mnuUsrLogout.Text = "Log&out";
            this.mnuUsrLogout.Click += new System.EventHandler(this.mnuUsrLogout_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(155, 6);
            // 
            // mnuUsrConfigureUsers
            // 
            this.mnuUsrConfigureUsers.Name = "mnuUsrConfigureUsers";
            this.mnuUsrConfigureUsers.Size = new System.Drawing.Size(158, 22);
            this.mnuUsrConfigureUsers.Text = "&Configure Users";
            this.mnuUsrConfigureUsers.Click += new System.EventHandler(this.mnuUsrConfigureUsers_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToNetworkExplorer,
            this.mnuToBuildingExplorer,
            this.mnuToMonitorExplorer,
            this.mnuToEstimationExplorer,
            this.mnuToToolBar,
            this.mnuToGraphicToolBar,
            this.mnuToConsoleDebugger,
            this.mnuToTaskList,
            this.mnuToColorOptions,
            this.mnuToCreateGroup,
            this.mnuToErrorWizard,
            this.mnuToVisualBuilder,
            this.mnuToEventLog,
            this.mnuToResourceManager,
            this.mnuToBackupSchedule,
            this.templatedBindToolStripMenuItem,
            this.mnuMergeRoot,
            this.mnuMigrateEmTestLog,
            this.mnuAlarms,
            this.mnuDeviceReport,
            this.mnuAddressingReport,
            this.mnuRuleEditor,
            this.mnuOpenBinding,
            this.mnuProjectManagement,
            this.mnuCreateModulesFromSpreadsheet,
            this.autogenerateEmergencyLampZoneToolStripMenuItem,
            this.autogenerateZonesFromFloorToolStripMenuItem,
            this.mnuAddressingMerge,
            this.mnuBACnetPointReport,
            this.mnuInitLEDCompensation,
            this.mnuFindReference,
            this.mnuLuxSensorTypes});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(46, 20);
            this.mnuTools.Text = "&Tools";
            // 
            // mnuToNetworkExplorer
            // 
            this.mnuToNetworkExplorer.Name = "mnuToNetworkExplorer";
            this.mnuToNetworkExplorer.Size = new System.Drawing.Size(271, 22);
            this.mnuToNetworkExplorer.Text = "&Network Explorer";
            this.mnuToNetworkExplorer.Click += new System.EventHandler(this.mnuToNetworkExplorer_Click);
            // 
            // mnuToBuildingExplorer
            // 
            this.mnuToBuildingExplorer.Name = "mnuToBuildingExplorer";
            this.mnuToBuildingExplorer.Size = new System.Drawing.Size(271, 22);
            this.mnuToBuildingExplorer.Text = "&Building Explorer";
            this.mnuToBuildingExplorer.Click += new System.EventHandler(this.mnuToBuildingExplorer_Click);
            // 
            // mnuToMonitorExplorer
            // 
            this.mnuToMonitorExplorer.Name = "mnuToMonitorExplorer";
            this.mnuToMonitorExplorer.Size = new System.Drawing.Size(271, 22);
            this.mnuToMonitorExplorer.Text = "&Monitor Explorer";
            this.mnuToMonitorExplorer.Click += new System.EventHandler(this.mnuToMonitorExplorer_Click);
            // 
            // mnuToEstimationExplorer
            // 
            this.mnuToEstimationExplorer.Enabled = false;
            this.mnuToEstimationExplorer.Name = "mnuToEstimationExplorer";
            this.mnuToEstimationExplorer.Size = new System.Drawing.Size(271, 22);
            this.mnuToEstimationExplorer.Text = "&Estimation Explorer";
            this.mnuToEstimationExplorer.Click += new System.EventHandler(this.mnuToEstimationExplorer_Click);
            // 
            // mnuToToolBar
            // 
            this.mnuToToolBar.Name = "mnuToToolBar";
            this.mnuToToolBar.Size = new System.Drawing.Size(271, 22);
            this.mnuToToolBar.Text = "Tool Bar";
            this.mnuToToolBar.Visible = false;
            this.mnuToToolBar.Click += new System.EventHandler(this.mnuToToolBar_Click);
            // 
            // mnuToGraphicToolBar
            // 
            this.mnuToGraphicToolBar.Name = "mnuToGraphicToolBar";
            this.mnuToGraphicToolBar.Size = new System.Drawing.Size(271, 22);
            this.mnuToGraphicToolBar.Text = "GraphicTool Bar";
            this.mnuToGraphicToolBar.Visible = false;
            this.mnuToGraphicToolBar.Click += new System.EventHandler(this.mnuToGraphicToolBar_Click);
            // 
            // mnuToConsoleDebugger
            // 
            this.mnuToConsoleDebugger.Name = "mnuToConsoleDebugger";
            this.mnuToConsoleDebugger.Size = new System.Drawing.Size(271, 22);
            this.mnuToConsoleDebugger.Text = "&Console/Debugger";
            this.mnuToConsoleDebugger.Click += new System.EventHandler(this.mnuToConsoleDebugger_Click);
            // 
            // mnuToTaskList
            // 
            this.mnuToTaskList.Name = "mnuToTaskList";
            this.mnuToTaskList.Size = new System.Drawing.Size(271, 22);
            this.mnuToTaskList.Text = "Task List";
            this.mnuToTaskList.Click += new System.EventHandler(this.mnuToTaskList_Click);
            // 
            // mnuToColorOptions
            // 
            this.mnuToColorOptions.Name = "mnuToColorOptions";
            this.mnuToColorOptions.Size = new System.Drawing.Size(271, 22);
            this.mnuToColorOptions.Text = "Color options";
            this.mnuToColorOptions.Visible = false;
            this.mnuToColorOptions.Click += new System.EventHandler(this.mnuToColorOptions_Click);
            // 
            // mnuToCreateGroup
            // 
            this.mnuToCreateGroup.Name = "mnuToCreateGroup";
            this.mnuToCreateGroup.Size = new System.Drawing.Size(271, 22);
            this.mnuToCreateGroup.Text = "Create &Group";
            this.mnuToCreateGroup.Click += new System.EventHandler(this.mnuToCreateGroup_Click);
            // 
            // mnuToErrorWizard
            // 
            this.mnuToErrorWizard.Name = "mnuToErrorWizard";
            this.mnuToErrorWizard.Size = new System.Drawing.Size(271, 22);
            this.mnuToErrorWizard.Text = "Error &Wizard";
            this.mnuToErrorWizard.Click += new System.EventHandler(this.mnuToErrorWizard_Click);
            // 
            // mnuToVisualBuilder
            // 
            this.mnuToVisualBuilder.Name = "mnuToVisualBuilder";
            this.mnuToVisualBuilder.Size = new System.Drawing.Size(271, 22);
            this.mnuToVisualBuilder.Text = "&Visual Builder";
            this.mnuToVisualBuilder.Click += new System.EventHandler(this.mnuToVisualBuilder_Click);
            // 
            // mnuToEventLog
            // 
            this.mnuToEventLog.Name = "mnuToEventLog";
            this.mnuToEventLog.Size = new System.Drawing.Size(271, 22);
            this.mnuToEventLog.Text = "Event Log";
            this.mnuToEventLog.Click += new System.EventHandler(this.mnuToEventLog_Click);
            // 
            // mnuToResourceManager
            // 
            this.mnuToResourceManager.Name = "mnuToResourceManager";
            this.mnuToResourceManager.Size = new System.Drawing.Size(271, 22);
            this.mnuToResourceManager.Text = "Resource Manager";
            this.mnuToResourceManager.Click += new System.EventHandler(this.mnuToResourceManager_Click);
            // 
            // mnuToBackupSchedule
            // 
            this.mnuToBackupSchedule.Name = "mnuToBackupSchedule";
            this.mnuToBackupSchedule.Size = new System.Drawing.Size(271, 22);
            this.mnuToBackupSchedule.Text = "Backup Schedule";
            this.mnuToBackupSchedule.Click += new System.EventHandler(this.mnuToBackupSchedule_Click);
            // 
            // templatedBindToolStripMenuItem
            // 
            this.templatedBindToolStripMenuItem.Name = "templatedBindToolStripMenuItem";
            this.templatedBindToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.templatedBindToolStripMenuItem.Text = "Templated Bind";
            this.templatedBindToolStripMenuItem.Click += new System.EventHandler(this.templatedBindToolStripMenuItem_Click);
            // 
            // mnuMergeRoot
            // 
            this.mnuMergeRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMergeApplyMergeFile,
            this.mnuMergeReconcile,
            this.mnuMergeGenereateMergeFile,
            this.mnuMergeGenerateReferenceFile,
            this.mnuMergeReviewAlerts});
            this.mnuMergeRoot.Name = "mnuMergeRoot";
            this.mnuMergeRoot.Size = new System.Drawing.Size(271, 22);
            this.mnuMergeRoot.Text = "Merge";
            // 
            // mnuMergeApplyMergeFile
            // 
            this.mnuMergeApplyMergeFile.Name = "mnuMergeApplyMergeFile";
            this.mnuMergeApplyMergeFile.Size = new System.Drawing.Size(209, 22);
            this.mnuMergeApplyMergeFile.Text = "Apply Merge File ...";
            this.mnuMergeApplyMergeFile.Click += new System.EventHandler(this.mnuMergeApplyMergeFile_Click);
            // 
            // mnuMergeReconcile
            // 
            this.mnuMergeReconcile.Name = "mnuMergeReconcile";
            this.mnuMergeReconcile.Size = new System.Drawing.Size(209, 22);
            this.mnuMergeReconcile.Text = "Reconcile ...";
            this.mnuMergeReconcile.Click += new System.EventHandler(this.mnuMergeReconcile_Click);
            // 
            // mnuMergeGenereateMergeFile
            // 
            this.mnuMergeGenereateMergeFile.Name = "mnuMergeGenereateMergeFile";
            this.mnuMergeGenereateMergeFile.Size = new System.Drawing.Size(209, 22);
            this.mnuMergeGenereateMergeFile.Text = "Generate Merge File ...";
            this.mnuMergeGenereateMergeFile.Click += new System.EventHandler(this.mnuMergeGenereateMergeFile_Click);
            // 
            // mnuMergeGenerateReferenceFile
            // 
            this.mnuMergeGenerateReferenceFile.Name = "mnuMergeGenerateReferenceFile";
            this.mnuMergeGenerateReferenceFile.Size = new System.Drawing.Size(209, 22);
            this.mnuMergeGenerateReferenceFile.Text = "Generate Reference File ...";
            this.mnuMergeGenerateReferenceFile.Click += new System.EventHandler(this.mnuMergeGenerateReferenceFile_Click);
            // 
            // mnuMergeReviewAlerts
            // 
            this.mnuMergeReviewAlerts.Name = "mnuMergeReviewAlerts";
            this.mnuMergeReviewAlerts.Size = new System.Drawing.Size(209, 22);
            this.mnuMergeReviewAlerts.Text = "Review Alerts ...";
            this.mnuMergeReviewAlerts.Click += new System.EventHandler(this.mnuMergeReviewAlerts_Click);
            // 
            // mnuMigrateEmTestLog
            // 
            this.mnuMigrateEmTestLog.Name = "mnuMigrateEmTestLog";
            this.mnuMigrateEmTestLog.Size = new System.Drawing.Size(271, 22);
            this.mnuMigrateEmTestLog.Text = "Migrate Em. Test Log";
            this.mnuMigrateEmTestLog.Click += new System.EventHandler(this.mnuMigrateEmTestLog_Click);
            // 
            // mnuAlarms
            // 
            this.mnuAlarms.Name = "mnuAlarms";
            this.mnuAlarms.Size = new System.Drawing.Size(271, 22);
            this.mnuAlarms.Text = "Alarms...";
            this.mnuAlarms.Click += new System.EventHandler(this.mnuAlarms_Click);
            // 
            // mnuDeviceReport
            // 
            this.mnuDeviceReport.Name = "mnuDeviceReport";
            this.mnuDeviceReport.Size = new System.Drawing.Size(271, 22);
            this.mnuDeviceReport.Text = "Device Report...";
            this.mnuDeviceReport.Click += new System.EventHandler(this.mnuDeviceReport_Click);
            // 
            // mnuAddressingReport
            // 
            this.mnuAddressingReport.Name = "mnuAddressingReport";
            this.mnuAddressingReport.Size = new System.Drawing.Size(271, 22);
            this.mnuAddressingReport.Text = "Addressing Report ...";
            this.mnuAddressingReport.Click += new System.EventHandler(this.mnuAddressingReport_Click);
            // 
            // mnuRuleEditor
            // 
            this.mnuRuleEditor.Name = "mnuRuleEditor";
            this.mnuRuleEditor.Size = new System.Drawing.Size(271, 22);
            this.mnuRuleEditor.Text = "Rule Editor...";
            this.mnuRuleEditor.Click += new System.EventHandler(this.mnuRuleEditor_Click);
            // 
            // mnuOpenBinding
            // 
            this.mnuOpenBinding.Name = "mnuOpenBinding";
            this.mnuOpenBinding.Size = new System.Drawing.Size(271, 22);
            this.mnuOpenBinding.Text = "Open Logged Binding ...";
            this.mnuOpenBinding.Click += new System.EventHandler(this.mnuOpenBinding_Click);
            // 
            // mnuProjectManagement
            // 
            this.mnuProjectManagement.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMileStones,
            this.mnuSnagging});
            this.mnuProjectManagement.Name = "mnuProjectManagement";
            this.mnuProjectManagement.Size = new System.Drawing.Size(271, 22);
            this.mnuProjectManagement.Text = "Project Management";
            this.mnuProjectManagement.Visible = false;
            // 
            // mnuMileStones
            // 
            this.mnuMileStones.Name = "mnuMileStones";
            this.mnuMileStones.Size = new System.Drawing.Size(180, 22);
            this.mnuMileStones.Text = "Mile Stones";
            this.mnuMileStones.Click += new System.EventHandler(this.mnuMileStones_Click);
            // 
            // mnuSnagging
            // 
            this.mnuSnagging.Name = "mnuSnagging";
            this.mnuSnagging.Size = new System.Drawing.Size(180, 22);
            this.mnuSnagging.Text = "Snagging";
            this.mnuSnagging.Click += new System.EventHandler(this.mnuSnagging_Click);
            // 
            // mnuCreateModulesFromSpreadsheet
            // 
            this.mnuCreateModulesFromSpreadsheet.Name = "mnuCreateModulesFromSpreadsheet";
            this.mnuCreateModulesFromSpreadsheet.Size = new System.Drawing.Size(271, 22);
            this.mnuCreateModulesFromSpreadsheet.Text = "Create Modules from Spreadsheet";
            this.mnuCreateModulesFromSpreadsheet.Click += new System.EventHandler(this.mnuCreateModulesFromSpreadsheet_Click);
            // 
            // autogenerateEmergencyLampZoneToolStripMenuItem
            // 
            this.autogenerateEmergencyLampZoneToolStripMenuItem.Name = "autogenerateEmergencyLampZoneToolStripMenuItem";
            this.autogenerateEmergencyLampZoneToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.autogenerateEmergencyLampZoneToolStripMenuItem.Text = "Autogenerate Emergency Lamp Zone";
            this.autogenerateEmergencyLampZoneToolStripMenuItem.Click += new System.EventHandler(this.autogenerateEmergencyLampZoneToolStripMenuItem_Click);
            // 
            // autogenerateZonesFromFloorToolStripMenuItem
            // 
            this.autogenerateZonesFromFloorToolStripMenuItem.Name = "autogenerateZonesFromFloorToolStripMenuItem";
            this.autogenerateZonesFromFloorToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.autogenerateZonesFromFloorToolStripMenuItem.Text = "Autogenerate Zones from floor";
            this.autogenerateZonesFromFloorToolStripMenuItem.Click += new System.EventHandler(this.AutogenerateZonesFromFloorToolStripMenuItem_Click);
            // 
            // mnuAddressingMerge
            // 
            this.mnuAddressingMerge.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCreateAddressingDelta,
            this.mnuApplyAddressingDelta});
            this.mnuAddressingMerge.Name = "mnuAddressingMerge";
            this.mnuAddressingMerge.Size = new System.Drawing.Size(271, 22);
            this.mnuAddressingMerge.Text = "Addressing Merge";
            // 
            // mnuCreateAddressingDelta
            // 
            this.mnuCreateAddressingDelta.Name = "mnuCreateAddressingDelta";
            this.mnuCreateAddressingDelta.Size = new System.Drawing.Size(186, 22);
            this.mnuCreateAddressingDelta.Text = "Create changes file ...";
            this.mnuCreateAddressingDelta.Click += new System.EventHandler(this.mnuCreateAddressingDelta_Click);
            // 
            // mnuApplyAddressingDelta
            // 
            this.mnuApplyAddressingDelta.Name = "mnuApplyAddressingDelta";
            this.mnuApplyAddressingDelta.Size = new System.Drawing.Size(186, 22);
            this.mnuApplyAddressingDelta.Text = "Apply changes file ...";
            this.mnuApplyAddressingDelta.Click += new System.EventHandler(this.mnuApplyAddressingDelta_Click);
            // 
            // mnuBACnetPointReport
            // 
            this.mnuBACnetPointReport.Name = "mnuBACnetPointReport";
            this.mnuBACnetPointReport.Size = new System.Drawing.Size(271, 22);
            this.mnuBACnetPointReport.Text = "Regenerate Control Point Report ...";
            this.mnuBACnetPointReport.Click += new System.EventHandler(this.mnuBACnetPointReport_Click);
            // 
            // mnuInitLEDCompensation
            // 
            this.mnuInitLEDCompensation.Name = "mnuInitLEDCompensation";
            this.mnuInitLEDCompensation.Size = new System.Drawing.Size(271, 22);
            this.mnuInitLEDCompensation.Text = "Initialise LED Compensation ...";
            this.mnuInitLEDCompensation.Click += new System.EventHandler(this.mnuInitLEDCompensation_Click);
            // 
            // mnuFindReference
            // 
            this.mnuFindReference.Name = "mnuFindReference";
            this.mnuFindReference.Size = new System.Drawing.Size(271, 22);
            this.mnuFindReference.Text = "Find Reference ...";
            this.mnuFindReference.Click += new System.EventHandler(this.mnuFindReference_Click);
            // 
            // mnuLuxSensorTypes
            // 
            this.mnuLuxSensorTypes.Name = "mnuLuxSensorTypes";
            this.mnuLuxSensorTypes.Size = new System.Drawing.Size(271, 22);
            this.mnuLuxSensorTypes.Text = "Lux Conversion Types ...";
            this.mnuLuxSensorTypes.Visible = false;
            this.mnuLuxSensorTypes.Click += new System.EventHandler(this.mnuLuxSensorTypes_Click);
            // 
            // mnuOptions
            // 
            this.mnuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpDropInputDevice,
            this.mnuOpMonitoring,
            this.mnuOpSetupAutoBindSession,
            this.mnuOpEndAutoBindSession,
            this.settingsToolStripMenuItem,
            this.bacnetConfigToolStripMenuItem});
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Size = new System.Drawing.Size(61, 20);
            this.mnuOptions.Text = "Options";
            // 
            // mnuOpDropInputDevice
            // 
            this.mnuOpDropInputDevice.Name = "mnuOpDropInputDevice";
            this.mnuOpDropInputDevice.Size = new System.Drawing.Size(340, 22);
            this.mnuOpDropInputDevice.Text = "Drop Input Device Icons On graphic When Binding";
            this.mnuOpDropInputDevice.Click += new System.EventHandler(this.mnuOpDropInputDevice_Click);
            // 
            // mnuOpMonitoring
            // 
            this.mnuOpMonitoring.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpMoMonitoringRules,
            this.mnuOpMoConfigureAlways});
            this.mnuOpMonitoring.Enabled = false;
            this.mnuOpMonitoring.Name = "mnuOpMonitoring";
            this.mnuOpMonitoring.Size = new System.Drawing.Size(340, 22);
            this.mnuOpMonitoring.Text = "Monitoring";
            // 
            // mnuOpMoMonitoringRules
            // 
            this.mnuOpMoMonitoringRules.Name = "mnuOpMoMonitoringRules";
            this.mnuOpMoMonitoringRules.Size = new System.Drawing.Size(266, 22);
            this.mnuOpMoMonitoringRules.Text = "Monitoring Rules";
            this.mnuOpMoMonitoringRules.Click += new System.EventHandler(this.mnuOpMoMonitoringRules_Click);
            // 
            // mnuOpMoConfigureAlways
            // 
            this.mnuOpMoConfigureAlways.Name = "mnuOpMoConfigureAlways";
            this.mnuOpMoConfigureAlways.Size = new System.Drawing.Size(266, 22);
            this.mnuOpMoConfigureAlways.Text = "Configure Always Open MonitorSets";
            this.mnuOpMoConfigureAlways.Click += new System.EventHandler(this.mnuOpMoConfigureAlways_Click);
            // 
            // mnuOpSetupAutoBindSession
            // 
            this.mnuOpSetupAutoBindSession.Enabled = false;
            this.mnuOpSetupAutoBindSession.Name = "mnuOpSetupAutoBindSession";
            this.mnuOpSetupAutoBindSession.Size = new System.Drawing.Size(340, 22);
            this.mnuOpSetupAutoBindSession.Text = "Setup Auto Bind Session...";
            this.mnuOpSetupAutoBindSession.Click += new System.EventHandler(this.mnuOpSetupAutoBindSession_Click);
            // 
            // mnuOpEndAutoBindSession
            // 
            this.mnuOpEndAutoBindSession.Enabled = false;
            this.mnuOpEndAutoBindSession.Name = "mnuOpEndAutoBindSession";
            this.mnuOpEndAutoBindSession.Size = new System.Drawing.Size(340, 22);
            this.mnuOpEndAutoBindSession.Text = "End Auto Bind Session";
            this.mnuOpEndAutoBindSession.Click += new System.EventHandler(this.mnuOpEndAutoBindSession_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Enabled = false;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this.settingsToolStripMenuItem.Text = "&Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // bacnetConfigToolStripMenuItem
            // 
            this.bacnetConfigToolStripMenuItem.Name = "bacnetConfigToolStripMenuItem";
            this.bacnetConfigToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this.bacnetConfigToolStripMenuItem.Text = "Bacnet Config";
            this.bacnetConfigToolStripMenuItem.Visible = false;
            this.bacnetConfigToolStripMenuItem.Click += new System.EventHandler(this.bacnetConfigToolStripMenuItem_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHeContents,
            this.mnuHeSearch,
            this.mnuHeIndex,
            this.toolStripSeparator7,
            this.mnuHeShowHomePage,
            this.mnuHeRequestTechnicalSupport,
            this.mnuHeConfigureOnlineSupport,
            this.toolStripSeparator8,
            this.mnuHeAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // mnuHeContents
            // 
            this.mnuHeContents.Enabled = false;
            this.mnuHeContents.Name = "mnuHeContents";
            this.mnuHeContents.Size = new System.Drawing.Size(213, 22);
            this.mnuHeContents.Text = "&Contents";
            this.mnuHeContents.Click += new System.EventHandler(this.mnuHeContents_Click);
            // 
            // mnuHeSearch
            // 
            this.mnuHeSearch.Enabled = false;
            this.mnuHeSearch.Name = "mnuHeSearch";
            this.mnuHeSearch.Size = new System.Drawing.Size(213, 22);
            this.mnuHeSearch.Text = "&Search";
            this.mnuHeSearch.Click += new System.EventHandler(this.mnuHeSearch_Click);
            // 
            // mnuHeIndex
            // 
            this.mnuHeIndex.Enabled = false;
            this.mnuHeIndex.Name = "mnuHeIndex";
            this.mnuHeIndex.Size = new System.Drawing.Size(213, 22);
            this.mnuHeIndex.Text = "&Index";
            this.mnuHeIndex.Click += new System.EventHandler(this.mnuHeIndex_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(210, 6);
            // 
            // mnuHeShowHomePage
            // 
            this.mnuHeShowHomePage.Name = "mnuHeShowHomePage";
            this.mnuHeShowHomePage.Size = new System.Drawing.Size(213, 22);
            this.mnuHeShowHomePage.Text = "Sh&ow Home Page";
            this.mnuHeShowHomePage.Click += new System.EventHandler(this.mnuHeShowHomePage_Click);
            // 
            // mnuHeRequestTechnicalSupport
            // 
            this.mnuHeRequestTechnicalSupport.Name = "mnuHeRequestTechnicalSupport";
            this.mnuHeRequestTechnicalSupport.Size = new System.Drawing.Size(213, 22);
            this.mnuHeRequestTechnicalSupport.Text = "&Request Technical Support";
            this.mnuHeRequestTechnicalSupport.Click += new System.EventHandler(this.mnuHeRequestTechnicalSupport_Click);
            // 
            // mnuHeConfigureOnlineSupport
            // 
            this.mnuHeConfigureOnlineSupport.Name = "mnuHeConfigureOnlineSupport";
            this.mnuHeConfigureOnlineSupport.Size = new System.Drawing.Size(213, 22);
            this.mnuHeConfigureOnlineSupport.Text = "Configure Online Support";
            this.mnuHeConfigureOnlineSupport.Click += new System.EventHandler(this.mnuHeConfigureOnlineSupport_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(210, 6);
            // 
            // mnuHeAbout
            // 
            this.mnuHeAbout.Name = "mnuHeAbout";
            this.mnuHeAbout.Size = new System.Drawing.Size(213, 22);
            this.mnuHeAbout.Text = "&About";
            this.mnuHeAbout.Click += new System.EventHandler(this.mnuHeAbout_Click);
            // 
            // MainStatusStrip
            // 
            this.MainStatusStrip.BackColor = System.Drawing.SystemColors.Control;
            this.MainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StaStrpAppStatus,
            this.stastrpNetwork,
            this.stastrpPanel1,
            this.stastrpChannel,
            this.stastrpTimingOverride,
            this.stastrpInterfaceStatus,
            this.
            staStrpNetStatus,
            this.staStrpUserStatus,
            this.staStrpLicense,
            this.staStrpLampFailureCount});
            this.MainStatusStrip.Location = new System.Drawing.Point(0, 627);
            this.MainStatusStrip.Name = "MainStatusStrip";
            this.MainStatusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.
															  Professional;
            this.MainStatusStrip.Size = new System.Drawing.Size(930, 25);
            this.MainStatusStrip.TabIndex = 19;
            this.MainStatusStrip.Text = "statusStrip1";
            this.MainStatusStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MainStatusStrip_ItemClicked);
            // 
            // StaStrpAppStatus
            // 
            this.StaStrpAppStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															 All;
            this.StaStrpAppStatus.BorderStyle = System.Windows.Forms.Border3DStyle.
															SunkenInner;
            this.StaStrpAppStatus.Name = "StaStrpAppStatus";
            this.StaStrpAppStatus.Size = new System.Drawing.Size(43, 20);
            this.StaStrpAppStatus.Text = "Ready";
            // 
            // stastrpNetwork
            // 
            this.stastrpNetwork.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															  All;
            this.stastrpNetwork.BorderStyle = System.Windows.Forms.Border3DStyle.
															 SunkenInner;
            this.stastrpNetwork.Name = "stastrpNetwork";
            this.stastrpNetwork.Size = new System.Drawing.Size(59, 20);
            this.stastrpNetwork.Text = "Network:";
            // 
            // stastrpPanel1
            // 
            this.stastrpPanel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															 All;
            this.stastrpPanel1.BorderStyle = System.Windows.Forms.Border3DStyle.
															SunkenInner;
            this.stastrpPanel1.Name = "stastrpPanel1";
            this.stastrpPanel1.Size = new System.Drawing.Size(4, 20);
            // 
            // stastrpChannel
            // 
            this.stastrpChannel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															  All;
            this.stastrpChannel.BorderStyle = System.Windows.Forms.Border3DStyle.
															 SunkenInner;
            this.stastrpChannel.Name = "stastrpChannel";
            this.stastrpChannel.Size = new System.Drawing.Size(55, 20);
            this.stastrpChannel.Text = "Channel";
            // 
            // stastrpTimingOverride
            // 
            this.stastrpTimingOverride.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															  All;
            this.stastrpTimingOverride.BorderStyle = System.Windows.Forms.Border3DStyle.
															 SunkenInner;
            this.stastrpTimingOverride.Name = "stastrpTimingOverride";
            this.stastrpTimingOverride.Size = new System.Drawing.Size(56, 20);
            this.stastrpTimingOverride.Text = "Override";
            // 
            // stastrpInterfaceStatus
            // 
            this.stastrpInterfaceStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															  All;
            this.stastrpInterfaceStatus.BorderStyle = System.Windows.Forms.Border3DStyle.
															 SunkenInner;
            this.stastrpInterfaceStatus.Name = "stastrpInterfaceStatus";
            this.stastrpInterfaceStatus.Size = new System.Drawing.Size(4, 20);
            // 
            // staStrpNetStatus
            // 
            this.staStrpNetStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															 All;
            this.staStrpNetStatus.BorderStyle = System.Windows.Forms.Border3DStyle.
															SunkenInner;
            this.staStrpNetStatus.Name = "staStrpNetStatus";
            this.staStrpNetStatus.Size = new System.Drawing.Size(4, 20);
            // 
            // staStrpUserStatus
            // 
            this.staStrpUserStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															 All;
            this.staStrpUserStatus.BorderStyle = System.Windows.Forms.Border3DStyle.
															SunkenInner;
            this.staStrpUserStatus.Image = ((System.Drawing.Image)(resources.GetObject("staStrpUserStatus.Image")));
            this.staStrpUserStatus.Name = "staStrpUserStatus";
            this.staStrpUserStatus.Size = new System.Drawing.Size(127, 20);
            this.staStrpUserStatus.Text = "Curr. User:<None>";
            // 
            // staStrpLicense
            // 
            this.staStrpLicense.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.
															Left;
            this.staStrpLicense.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.staStrpLicense.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.
															   Text;
            this.staStrpLicense.DoubleClickEnabled = true;
            this.staStrpLicense.Name = "staStrpLicense";
            this.staStrpLicense.Size = new System.Drawing.Size(563, 20);
            this.staStrpLicense.Spring = true;
            this.staStrpLicense.Text = "Credits:";
            this.staStrpLicense.VisibleChanged += new System.EventHandler(this.staStrpLicense_VisibleChanged);
            // 
            // staStrpLampFailureCount
            // 
            this.staStrpLampFailureCount.Name = "staStrpLampFailureCount";
            this.staStrpLampFailureCount.Size = new System.Drawing.Size(0, 20);
            // 
            // ShapesImageList
            // 
            this.ShapesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ShapesImageList.ImageStream")));
            this.ShapesImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ShapesImageList.Images.SetKeyName(0, "semicircle.png");
            this.ShapesImageList.Images.SetKeyName(1, "striplight.png");
            this.ShapesImageList.Images.SetKeyName(2, "exit.png");
            this.ShapesImageList.Images.SetKeyName(3, "2wayexit.png");
            this.ShapesImageList.Images.SetKeyName(4, "polelamp.png");
            this.ShapesImageList.Images.SetKeyName(5, "smallrect.png");
            this.ShapesImageList.Images.SetKeyName(6, "mediumrect.png");
            this.ShapesImageList.Images.SetKeyName(7, "raftlight.png");
            // 
            // tmrStartProject
            // 
            this.tmrStartProject.Interval = 1000;
            this.tmrStartProject.Tick += new System.EventHandler(this.tmrStartProject_Tick);
            // 
            // debugConsole
            // 
            this.debugConsole.Location = new System.Drawing.Point(216, 160);
            this.debugConsole.Name = "debugConsole";
            this.debugConsole.Size = new System.Drawing.Size(272, 112);
            this.debugConsole.TabIndex = 12;
            // 
            // NetworkView1
            // 
            this.NetworkView1.AccumulatedLampErrors = null;
            this.NetworkView1.CheckNoFloorplansOpen = ((ZMCNetworkView.CheckNoFloorplansOpenService)(null));
            this.NetworkView1.DaliGpEditService = null;
            this.NetworkView1.EmergencyModulePattern = null;
            this.NetworkView1.IsAddressingModeActive = false;
            this.NetworkView1.IsEmergencyFitting = null;
            this.NetworkView1.Location = new System.Drawing.Point(40, 280);
            this.NetworkView1.LockTimeout = null;
            this.NetworkView1.Name = "NetworkView1";
            this.NetworkView1.ObjectOnDrawingsService = null;
            this.NetworkView1.ProjectServer = null;
            this.NetworkView1.ShowEmergencySensors = true;
            this.NetworkView1.ShowLNSNetworkInterface = false;
            this.NetworkView1.ShowModulesInSubsystem1 = false;
            this.NetworkView1.ShowNetworkVariables = true;
            this.NetworkView1.Size = new System.Drawing.Size(136, 144);
            this.NetworkView1.TabIndex = 10;
            this.NetworkView1.UnlockTimeout = null;
            this.NetworkView1.VisualBuilder = null;
            // 
            // MonitorSetView1
            // 
            this.MonitorSetView1.AllowMultipleSelect = false;
            this.MonitorSetView1.CurrentNetwork = null;
            this.MonitorSetView1.HideContextMenu = false;
            this.MonitorSetView1.Location = new System.Drawing.Point(104, 112);
            this.MonitorSetView1.Name = "MonitorSetView1";
            this.MonitorSetView1.Size = new System.Drawing.Size(128, 144);
            this.MonitorSetView1.TabIndex = 9;
            // 
            // taskList1
            // 
            this.taskList1.Location = new System.Drawing.Point(88, 80);
            this.taskList1.Name = "taskList1";
            this.taskList1.Size = new System.Drawing.Size(352, 104);
            this.taskList1.TabIndex = 10;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 16);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(930, 652);
            this.Controls.Add(this.MainStatusStrip);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tlStripLighting);
            this.Controls.Add(this.mainMenuStrip);
            this.Font = new System.Drawing.Font("Comic Sans MS", 8.25F, System.Drawing.
												FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
												((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zalvanix Lighting Management Software";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.AppStatusPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stsNetwork)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimingOverridePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceStatusPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NetStatusPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserStausPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpLicense)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DockMan)).EndInit();
            this.tlStripLighting.ResumeLayout(false);
            this.tlStripLighting.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.MainStatusStrip.ResumeLayout(false);
            this.MainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
