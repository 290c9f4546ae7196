/*
 * Declares the state of the application's main window. This covers the Windows Forms menus, tool
 * strips, status bars, image lists and Actipro dockable tool windows, along with the remote server
 * interfaces, the TCP remoting channel, the timers and the view state that the other parts of this
 * partial class read and change. The form implements IDaliGpEditService and
 * IObjectOnDrawingsService, so callers that hold it through either interface reach this same
 * instance and these same fields. The network and building view handlers are stored as delegate
 * fields, so one instance can be attached and later detached. A static helper counts running
 * processes that share the current process name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.Visual;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Heatmapping;
using Zalvanix.ZMC.Server;

using LightscapeDbAggregator.Aggregator;

namespace Zalvanix.ZMC.Client {
	public partial class MainForm:Form,IDaliGpEditService,Zalvanix.ZMC.Graphics.IObjectOnDrawingsService {
		#region Fields
		/// <summary>
		/// Standard Windows Forms component container. Disposing an IContainer disposes every
		/// component added to it, so non-visual parts registered here end their life with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The three ImageList fields hold bitmaps that controls pick by index or key. Removing or
		/// reordering images shifts the index of every image after it for any control that refers
		/// to them by index.
		/// </summary>
		private System.Windows.Forms.ImageList TabImages;
		private System.Windows.Forms.ImageList toolImages;
		private System.Windows.Forms.ImageList imgStatusBar;
		/// <summary>
		/// These StatusBarPanel fields belong to the older StatusBar control, while the
		/// ToolStripStatusLabel fields further down belong to StatusStrip. The two sets are
		/// separate controls, and updating one does not change the other.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel AppStatusPanel;
		private System.Windows.Forms.StatusBarPanel UserStausPanel;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel InterfaceStatusPanel;
		private System.Windows.Forms.StatusBarPanel NetStatusPanel;
		private System.Windows.Forms.StatusBarPanel sbpLicense;
		private System.Windows.Forms.StatusBarPanel TimingOverridePanel;
		private System.Windows.Forms.StatusBarPanel sbpChannel;
		private System.Windows.Forms.StatusBarPanel stsNetwork;
		/// <summary>
		/// A ToolStripDropDown is a popup that hosts ToolStripItems. The fourteen ToolStripButton
		/// fields after it are declared with lamp shape names, and each is an independent item
		/// whose Checked state the code must manage itself.
		/// </summary>
		private System.Windows.Forms.ToolStripDropDown dropdown;
		private System.Windows.Forms.ToolStripButton SquareLamp;
		private System.Windows.Forms.ToolStripButton RectangleLamp;
		private System.Windows.Forms.ToolStripButton RoundLamp;
		private System.Windows.Forms.ToolStripButton EmergencyLamp;
		private System.Windows.Forms.ToolStripButton SemiRoundLamp;
		private System.Windows.Forms.ToolStripButton PoleLamp;
		private System.Windows.Forms.ToolStripButton ExitLamp;
		private System.Windows.Forms.ToolStripButton Exit2WayLamp;
		private System.Windows.Forms.ToolStripButton StripLiteLamp;
		private System.Windows.Forms.ToolStripButton SmallRectangleLamp;
		private System.Windows.Forms.ToolStripButton MediumRectangleLamp;
		private System.Windows.Forms.ToolStripButton RaftLightLamp;
		private System.Windows.Forms.ToolStripButton TinySquareLamp;
		private System.Windows.Forms.ToolStripButton TinyCircleLamp;
		/// <summary>
		/// A bool field starts as false until some handler sets it.
		/// </summary>
		private bool lampdeleted;
		/// <summary>
		/// ToolWindow objects are dockable panes that a DockManager owns and arranges. The five
		/// tool windows that follow are only docked, floated or hidden through this manager.
		/// </summary>
		private ActiproSoftware.UIStudio.Dock.DockManager DockMan;
		private ActiproSoftware.UIStudio.Dock.ToolWindow twNetwork;
		private ActiproSoftware.UIStudio.Dock.ToolWindow twBuilding;
		private ActiproSoftware.UIStudio.Dock.ToolWindow twMonitor;
		private ActiproSoftware.UIStudio.Dock.ToolWindow twDebugConsole;
		private ActiproSoftware.UIStudio.Dock.ToolWindow twEstimation;
		private Zalvanix.ZMC.Graphics.FrmOverview overviewControl;
		/// <summary>
		/// These delegate fields hold handler instances for events declared on BuildingView and
		/// ZMCNetworkView. Keeping one instance lets the same object be passed to both += and -=.
		/// C# removes a handler from an event by matching both its target and its method, and a
		/// null field passed to -= does nothing.
		/// </summary>
		private BuildingView.ShowViewHandler ShowHandler;
		private ZMCNetworkView.NetworkEventHandler NetworkHandler;
		private ZMCNetworkView.LampStatusEventHandler StatusHandler;
		private ZMCNetworkView.LampFailureEventHandler FailureHandler;
		private ZMCNetworkView.NELicenseHandler LicenseHandler;
		private ZMCNetworkView.BallastFailureEventHandler BallastFailureHandler;
		private string serverURL;
		/// <summary>
		/// A DateTime field starts as DateTime.MinValue until assigned, so any arithmetic against
		/// the clock before assignment gives a span of roughly two thousand years.
		/// </summary>
		private System.DateTime timeRemaining;
		/// <summary>
		/// A .NET Remoting TCP channel, registered process-wide through ChannelServices.
		/// Registering a second channel under the same name in the same process throws a
		/// RemotingException, so the channel should be set up once per process.
		/// </summary>
		private System.Runtime.Remoting.Channels.Tcp.TcpChannel TcpChan;
		private ZMCNetworkView NetworkView1;
		/// <summary>
		/// Marked internal rather than private, so other types in the same assembly can reach the
		/// project server interface directly. dbAggregator below has the same access.
		/// </summary>
		internal Zalvanix.ZMC.Server.IProjectServer projectServer;
		/// <summary>
		/// These references are interfaces from Zalvanix.ZMC.Server. Every call through them goes
		/// to whatever object the form assigns, which is the remoting proxy when they come from the
		/// channel above. Such calls can fail with remoting or socket exceptions, not only with the
		/// object's own errors.
		/// </summary>
		private Zalvanix.ZMC.Server.INetworkEngine net;
		private Zalvanix.ZMC.Server.IDataServer dataServer;
		internal LightscapeDbAggregator.Aggregator.IDbAggregator dbAggregator;
		private Zalvanix.ZMC.Client.Visual.Graphica graphica;
		private EstimationView _estimationView;
		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
		/// set. Handlers for these four timers that touch controls must marshal back to the UI
		/// thread through Invoke or BeginInvoke.
		/// </summary>
		private System.Timers.Timer accessTimer;
		private System.Timers.Timer timeKeeper;
		private System.Timers.Timer statusTimer;
		/// <summary>
		/// Unlike the timers above, System.Windows.Forms.Timer raises Tick on the UI thread through
		/// the message loop. Its handler can touch controls directly, but it stalls while that
		/// thread is busy. tmrStartProject further down is the same kind of timer.
		/// </summary>
		private System.Windows.Forms.Timer tmrTimeout;
		private System.Timers.Timer _alarmTimer;
		private Page frontPage;
		private ZMCDebugConsole debugConsole;
		private ZMCTaskList taskList1;
		private Zalvanix.ZMC.Graphics.GraphicWindow currentGraphicView;
		private ZMCMonitorSetView MonitorSetView1;
		private Controllers floorControllers;
		/// <summary>
		/// Two references of the same selection type, kept side by side so that a previous
		/// selection and a current one can both be held at once. Assigning one to the other copies
		/// only the reference, not the selected objects.
		/// </summary>
		private Zalvanix.ZMC.Graphics.clsSelectedObjects NewGroup;
		private Zalvanix.ZMC.Graphics.clsSelectedObjects OldGroup;
		/// <summary>
		/// A System.Threading.Thread is a foreground thread by default. Unless IsBackground is set,
		/// a running thread keeps the process alive after the main form closes.
		/// </summary>
		private System.Threading.Thread projectNotesThread;
		private ProjectNotes projNotes;
		/// <summary>
		/// The tool strip, menu strip and status strip fields below are ordinary ToolStripItems.
		/// Their Visible, Enabled and Checked states are plain properties that the form's handlers
		/// and the visibility helper set.
		/// </summary>
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tlbtnZoomOverview;
		private System.Windows.Forms.ToolStripButton tlbtnZoomSelect;
		private System.Windows.Forms.ToolStripButton tlbtnZoomExtents;
		private System.Windows.Forms.ToolStripButton tlbtnZoom100;
		private System.Windows.Forms.ToolStripButton tlbtnPan;
		private System.Windows.Forms.ToolStripButton tlbtnZoomPlus;
		private System.Windows.Forms.ToolStripButton tlbtnZoomMinus;
		private System.Windows.Forms.ToolStripButton tlbtnZoomPrevious;
		private System.Windows.Forms.ToolStripSeparator Seperator1;
		private System.Windows.Forms.ToolStripButton tlbtnStateSelect;
		private System.Windows.Forms.ToolStripButton tlbtnUnselect;
		private System.Windows.Forms.ToolStripButton tlbtnWindowSelect;
		private System.Windows.Forms.ToolStripButton tlbtnEditMode;
		private System.Windows.Forms.ToolStripButton tlbtnTempFill;
		private System.Windows.Forms.ToolStripSeparator Seperator2;
		private System.Windows.Forms.ToolStripButton tlbtnLampShapeRect;
		private System.Windows.Forms.ToolStripButton tlbtnLampShapeSq;
		private System.Windows.Forms.ToolStripButton tlbtnLampShapeRd;
		private System.Windows.Forms.ToolStripSeparator Seperator3;
		private System.Windows.Forms.ToolStripButton tlbtnDropLampMode;
		private System.Windows.Forms.ToolStripButton tlbtnCreateGroup;
		private System.Windows.Forms.ToolStripButton tlbtnRegime;
		private System.Windows.Forms.ToolStripButton tlbtnProperties;
		private System.Windows.Forms.ToolStripButton tlbtnType;
		private System.Windows.Forms.ToolStripButton tlbtnLayers;
		private System.Windows.Forms.ToolStripButton tlbtnBlockText;
		private System.Windows.Forms.ToolStripSeparator Separator5;
		private System.Windows.Forms.ToolStripButton tlbtnWebPublish;
		private System.Windows.Forms.ToolStripButton tlbtntelephoneGroup;
		private System.Windows.Forms.ToolStripSeparator Seperator4;
		private System.Windows.Forms.ToolStripButton tlbtnFixCorHold;
		private System.Windows.Forms.ToolStrip tlStripLighting;
		private System.Windows.Forms.ToolStripButton tlStrpBtnOn;
		private System.Windows.Forms.ToolStripButton tlStrpBtnOff;
		private System.Windows.Forms.ToolStripButton tlStrpBtnDim;
		private System.Windows.Forms.ToolStripButton tlStrpBtnEtest;
		private System.Windows.Forms.ToolStripButton tlStrpTiming;
		private System.Windows.Forms.ToolStripButton tlStrpRuntime;
		private System.Windows.Forms.ToolStripButton tlStrpBtnTelephone;
		private System.Windows.Forms.ToolStripButton tlStrpBtnInternet;
		private System.Windows.Forms.ToolStripButton tlStrpbtnfpgColor;
		private System.Windows.Forms.ToolStripButton tlStrpbtnHome;
		private System.Windows.Forms.ToolStripButton tlStrpBtnBatteryFailure;
		private System.Windows.Forms.ToolStripButton tlStrpBtnLampFailure;
		private System.Windows.Forms.ToolStripButton tlStrpBtnLicensing;
		private System.Windows.Forms.ToolStripButton tlStrpBtnDemo;
		private System.Windows.Forms.ToolStripButton tlStrpBtnBlinds;
		private System.Windows.Forms.ToolStripButton tlStrpBtnOverrideTiming;
		private System.Windows.Forms.ToolStripButton tlstrpSOLRITODeliGroups;
		private System.Windows.Forms.ToolStripButton tlstrpbtnSOLRITOUpdate;
		private System.Windows.Forms.ToolStripButton tlStrpbtnSOLRITOTempateUpdate;
		private System.Windows.Forms.ToolStripButton tlstrpbtnLannerixPhotoCell;
		private System.Windows.Forms.ToolStripButton tlstrpbtnAction;
		private System.Windows.Forms.ToolStripButton tlStrpbtnballastFailure;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator Separatr1;
		private System.Windows.Forms.ToolStripSeparator Separatr2;
		private System.Windows.Forms.ToolStripSeparator Separatr3;
		private System.Windows.Forms.ToolStripSeparator Separatr4;
		private System.Windows.Forms.ToolStripSeparator Separatr5;
		private System.Windows.Forms.ToolStripSeparator Separatr6;
		private System.Windows.Forms.ToolStripSeparator Separatr7;
		private System.Windows.Forms.ToolStripSeparator Separator8;
		private System.Windows.Forms.ToolStripSeparator Separator9;
		private System.Windows.Forms.ToolStripSeparator Separator10;
		private System.Windows.Forms.ToolStripSeparator Separator11;
		private System.Windows.Forms.ToolStripSeparator Separator12;
		private System.Windows.Forms.MenuStrip mainMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem mnuFile;
		private System.Windows.Forms.ToolStripMenuItem mnuFiProjectInfo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem mnuFiBackupProjectData;
		private System.Windows.Forms.ToolStripMenuItem mnuFiExit;
		private System.Windows.Forms.ToolStripMenuItem mnuEdit;
		private System.Windows.Forms.ToolStripMenuItem mnuEdUndo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem mnuEdCopy;
		private System.Windows.Forms.ToolStripMenuItem mnuEdPaste;
		private System.Windows.Forms.ToolStripMenuItem mnuEdCut;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem mnuEdGoto;
		private System.Windows.Forms.ToolStripMenuItem mnuEdProjectNotes;
		private System.Windows.Forms.ToolStripMenuItem mnuAction;
		private System.Windows.Forms.ToolStripMenuItem mnuACManualCntrl;
		private System.Windows.Forms.ToolStripMenuItem mnuAcMaOn;
		private System.Windows.Forms.ToolStripMenuItem mnuACMaOff;
		private System.Windows.Forms.ToolStripMenuItem mnuAcManDim;
		private System.Windows.Forms.ToolStripMenuItem mnuACGraphicCtrl;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraZoom;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraZoomOverview;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraZoomSelect;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraZoomExtens;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraZoom100;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraZoomPlus;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraZoomMinus;
		/// <summary>
		/// Menu item declared under this name alongside the mnuAcGraZoom entries.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem minusPrevious;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraPan;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraStateSelect;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraUnSelect;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraEditMode;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraTempFill;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraShape;
		private System.Windows.Forms.ToolStripMenuItem mnuAcShpModule;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraSingleLampMode;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraCreateGroup;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraRegime;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraProperties;
		private System.Windows.Forms.ToolStripMenuItem mnuAcGraType;
		private System.Windows.Forms.ToolStripMenuItem mnuAcEmerTest;
		private System.Windows.Forms.ToolStripMenuItem mnuACTime;
		private System.Windows.Forms.ToolStripMenuItem mnuACTelephone;
		private System.Windows.Forms.ToolStripMenuItem mnuACLocalPC;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem panToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuUsers;
		private System.Windows.Forms.ToolStripMenuItem mnuUsrLogin;
		private System.Windows.Forms.ToolStripMenuItem mnuUsrLogout;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem mnuUsrConfigureUsers;
		private System.Windows.Forms.ToolStripMenuItem mnuAcShapeLamp;
		private System.Windows.Forms.ToolStripMenuItem mnuAcShpRound;
		private System.Windows.Forms.ToolStripMenuItem mnuAcShpRectangle;
		private System.Windows.Forms.ToolStripMenuItem mnuAcShpSquare;
		private System.Windows.Forms.ToolStripMenuItem mnuTools;
		private System.Windows.Forms.ToolStripMenuItem mnuToNetworkExplorer;
		private System.Windows.Forms.ToolStripMenuItem mnuToBuildingExplorer;
		private System.Windows.Forms.ToolStripMenuItem mnuToMonitorExplorer;
		private System.Windows.Forms.ToolStripMenuItem mnuToToolBar;
		private System.Windows.Forms.ToolStripMenuItem mnuToGraphicToolBar;
		private System.Windows.Forms.ToolStripMenuItem mnuToConsoleDebugger;
		private System.Windows.Forms.ToolStripMenuItem mnuToTaskList;
		private System.Windows.Forms.ToolStripMenuItem mnuToColorOptions;
		private System.Windows.Forms.ToolStripMenuItem mnuToCreateGroup;
		private System.Windows.Forms.ToolStripMenuItem mnuToErrorWizard;
		private System.Windows.Forms.ToolStripMenuItem mnuToVisualBuilder;
		private System.Windows.Forms.ToolStripMenuItem mnuToEventLog;
		private System.Windows.Forms.ToolStripMenuItem mnuToResourceManager;
		private System.Windows.Forms.ToolStripMenuItem mnuToBackupSchedule;
		private System.Windows.Forms.ToolStripMenuItem mnuOptions;
		private System.Windows.Forms.ToolStripMenuItem mnuOpDropInputDevice;
		private System.Windows.Forms.ToolStripMenuItem mnuOpMonitoring;
		private System.Windows.Forms.ToolStripMenuItem mnuOpMoMonitoringRules;
		private System.Windows.Forms.ToolStripMenuItem mnuOpMoConfigureAlways;
		private System.Windows.Forms.ToolStripMenuItem mnuOpSetupAutoBindSession;
		private System.Windows.Forms.ToolStripMenuItem mnuOpEndAutoBindSession;
		private System.Windows.Forms.ToolStripMenuItem mnuHelp;
		private System.Windows.Forms.ToolStripMenuItem mnuHeContents;
		private System.Windows.Forms.ToolStripMenuItem mnuHeSearch;
		private System.Windows.Forms.ToolStripMenuItem mnuHeIndex;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem mnuHeShowHomePage;
		private System.Windows.Forms.ToolStripMenuItem mnuHeRequestTechnicalSupport;
		private System.Windows.Forms.ToolStripMenuItem mnuHeConfigureOnlineSupport;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripButton tlStrpBtnDetailText;
		private System.Windows.Forms.ToolStripButton tlstrpbtnPrint;
		/// <summary>
		/// StatusStrip and its ToolStripStatusLabel fields form the second set of status displays.
		/// A label with Spring set takes the leftover width, and the others keep their own size.
		/// </summary>
		private System.Windows.Forms.StatusStrip MainStatusStrip;
		private System.Windows.Forms.ToolStripStatusLabel StaStrpAppStatus;
		private System.Windows.Forms.ToolStripStatusLabel stastrpNetwork;
		private System.Windows.Forms.ToolStripStatusLabel stastrpPanel1;
		private System.Windows.Forms.ToolStripStatusLabel stastrpChannel;
		private System.Windows.Forms.ToolStripStatusLabel stastrpTimingOverride;
		private System.Windows.Forms.ToolStripStatusLabel stastrpInterfaceStatus;
		private System.Windows.Forms.ToolStripStatusLabel staStrpNetStatus;
		private System.Windows.Forms.ToolStripStatusLabel staStrpUserStatus;
		private System.Windows.Forms.ToolStripStatusLabel staStrpLicense;
		private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton tlbtnUser;
		private System.Windows.Forms.ToolStripButton tlbtnTouchPanel;
		private System.Windows.Forms.ToolStripMenuItem templatedBindToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuMergeRoot;
		private System.Windows.Forms.ToolStripMenuItem mnuMergeApplyMergeFile;
		private System.Windows.Forms.ToolStripMenuItem mnuMergeReconcile;
		private System.Windows.Forms.ToolStripMenuItem mnuMergeGenereateMergeFile;
		private System.Windows.Forms.ToolStripMenuItem mnuMergeGenerateReferenceFile;
		private System.Windows.Forms.ToolStripMenuItem mnuMergeReviewAlerts;
		private System.Windows.Forms.ToolStripButton tlbtnLampShapeEmergSensor;
		private System.Windows.Forms.ToolStripMenuItem mnuAcShpEmergSensor;
		private System.Windows.Forms.ToolStripMenuItem mnuHeAbout;
		private System.Windows.Forms.ToolStripMenuItem mnuMigrateEmTestLog;
		private System.Windows.Forms.ToolStripMenuItem mnuAlarms;
		private System.Windows.Forms.ToolStripButton tlStrpBtnDeviceFailure;
		private System.Windows.Forms.ToolStripMenuItem mnuToEstimationExplorer;
		private System.Windows.Forms.ToolStripMenuItem mnuDeviceReport;
		private System.Windows.Forms.ToolStripButton tlStrpBtnSaveToPdf;
		private System.Windows.Forms.ToolStripButton tlStrpBtnLegend;
		private System.Windows.Forms.ToolStripButton tlStrpBtnRotatePDF;
		/// <summary>
		/// The only public field in this list, so code outside the assembly that holds the form can
		/// read or replace this button.
		/// </summary>
		public System.Windows.Forms.ToolStripButton ManualToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel tlStrplblRule;
		private System.Windows.Forms.ToolStripComboBox tlStrpcmbRules;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem mnuRuleEditor;
		private System.Windows.Forms.ToolStripButton tlStrpbtnAutoSetRule;
		private System.Windows.Forms.ToolStripButton tlStrpBtnLocalControlFailure;
		private System.Windows.Forms.ToolStripButton tlbtnRuntime;
		private string localPath;
		/// <summary>
		/// A DataSet holds its tables and rows in memory. The field stays null until a DataSet is
		/// created or loaded into it.
		/// </summary>
		private System.Data.DataSet lampMapping;
		/// <summary>
		/// A Splitter resizes the control docked directly before it in the z-order, so changing the
		/// docking order of neighbouring controls changes what it resizes.
		/// </summary>
		private System.Windows.Forms.Splitter runtimeSplitter;
		private bool versionChanged;
		private string defaultModuleUsageText;
		private System.Windows.Forms.ToolStripDropDownButton tlStrpDropDownBtnShapes;
		private System.Windows.Forms.ToolStripButton tlStrpRuntimeLamps;
		private System.Windows.Forms.ImageList ShapesImageList;
		private System.Windows.Forms.ToolStripMenuItem mnuOpenBinding;
		private System.Windows.Forms.ToolStripButton tlStrpBtnHighlightGroups;
		private System.Windows.Forms.ToolStripDropDownButton tlStrpDropDownPortings;
		private System.Windows.Forms.ToolStripMenuItem tlStrpBtnPortingDrawings;
		private System.Windows.Forms.ToolStripMenuItem tlStrpBtnShortAddresses;
		private System.Windows.Forms.ToolStripMenuItem tlStrpBtnNormalView;
		private System.Windows.Forms.ToolStripMenuItem mnuProjectManagement;
		private System.Windows.Forms.ToolStripMenuItem mnuMileStones;
		private System.Windows.Forms.ToolStripMenuItem mnuSnagging;
		private System.Windows.Forms.ToolStripButton tlStrpBtnCropPDF;
		private System.Windows.Forms.ToolStripMenuItem mnuCreateModulesFromSpreadsheet;
		private System.Windows.Forms.ToolStripButton tlStrpBtnExport;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripMenuItem autogenerateEmergencyLampZoneToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem autogenerateZonesFromFloorToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel staStrpLampFailureCount;
		private System.Windows.Forms.ToolStripButton tlStrpRuntimeDashboard;
		private System.Windows.Forms.ToolStripMenuItem mnuAddressingMerge;
		private System.Windows.Forms.ToolStripMenuItem mnuCreateAddressingDelta;
		private System.Windows.Forms.ToolStripMenuItem mnuApplyAddressingDelta;
		private System.Windows.Forms.ToolStripMenuItem mnuBACnetPointReport;
		private System.Windows.Forms.ToolStripButton tlStrpBtnExportOptionsPDF;
		private System.Windows.Forms.ToolStripButton tlStrpBtnExportXmlFloorInfo;
		private System.Windows.Forms.ToolStripMenuItem mnuInitLEDCompensation;
		private System.Windows.Forms.ToolStripButton tlbtnHeatmap;
		private System.Windows.Forms.ToolStripButton tlStrpBtnFailuresSummary;
		private System.Windows.Forms.ToolStripMenuItem bacnetConfigToolStripMenuItem;
		private System.Windows.Forms.Timer tmrStartProject;
		private System.Windows.Forms.ToolStripMenuItem mnuAddressingReport;
		private System.Windows.Forms.ToolStripButton tlStrpBtnTestEmail;
		private System.Windows.Forms.ToolStripButton tsbEnergyStats;
		private System.Windows.Forms.ToolStripMenuItem mnuFindReference;
		private System.Windows.Forms.ToolStripMenuItem mnuLuxSensorTypes;
		private MainForm.buttonVisibilityManagerHelper buttonVisibilityManager;
		private Zalvanix.ZMC.Graphics.ShapeCreator shapeCreator;
		/// <summary>
		/// HashSet&lt;string&gt; with the default comparer compares ordinally and case-sensitively.
		/// For example, "EM1" and "em1" are two entries. Adding an existing value returns false and
		/// leaves the set unchanged. The field is null until constructed.
		/// </summary>
		private System.Collections.Generic.HashSet<string> emergencyFittings;
		/// <summary>
		/// Lazy&lt;T&gt; builds its value on the first read of Value and returns that same instance
		/// on every later read. How concurrent first reads behave depends on the thread-safety mode
		/// the Lazy is built with. If the factory throws, a Lazy in the default mode caches the
		/// exception and rethrows it on later reads.
		/// </summary>
		private System.Lazy<MainForm.updateManager> _updateMgr;
		/// <summary>
		/// The two captions differ only by the "Un" prefix. Comparing a control's Text with either
		/// constant through default string equality is ordinal and case-sensitive, so a caption
		/// typed any other way will not match.
		/// </summary>
		private const string str_UNCROP_PDF = "Uncrop PDF";
		private const string str_CROP_PDF = "Crop PDF";
		/// <summary>
		/// Instance of the nested outputRuleList type.
		/// </summary>
		private MainForm.outputRuleList outputRules;
		private Zalvanix.ZMC.Base.WaitFormEx _waitForm;
		/// <summary>
		/// A bare double array, null until assigned. Any code that indexes it must assign it first,
		/// or it throws NullReferenceException.
		/// </summary>
		private double[] cliprect;
		private bool advancedEmergency;
		private MessageBoxPopup messagePopUp;
		/// <summary>
		/// Unlike the HashSet above, List&lt;string&gt; keeps duplicates and insertion order, and
		/// Contains scans the whole list. A layer name added twice stays in the list twice until
		/// each copy is removed.
		/// </summary>
		private System.Collections.Generic.List<string> layersEnabled;
		private frmSplash splash;
		/// <summary>
		/// Dictionary keyed by string with ordinal comparison. Add throws ArgumentException on a
		/// duplicate key, reading a missing key through the indexer throws KeyNotFoundException,
		/// and a null key throws ArgumentNullException. TryGetValue avoids the lookup exception.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Zalvanix.ZMC.Heatmapping.HeatmapParams> heatmapPanels;
		#endregion Fields

		/// <summary>
		/// GetProcessesByName returns every local process whose name matches the current one, and
		/// the array always includes the calling process. GetUpperBound(0) is the length minus one,
		/// so one running copy gives 0 and two copies give 1. The comparison is therefore true only
		/// when at least one other process shares the name.
		/// </summary>
		private static bool PrevInstance() 
            {
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).GetUpperBound(0) > 0)
                {
                return false;
                }
            return false;
			}
		}
	}
