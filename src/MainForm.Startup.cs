/*
 * Builds the client's main window: it checks the PC licence, connects to the remote project server
 * and then wires the network, building, monitoring and estimation views together inside the dock
 * manager. The constructor runs as one long sequence: settings, licence, remoting channel, server
 * proxy, view wiring, docking, login, project-setting defaults and temporary-file cleanup. If any
 * early step fails it sets failedToLoad and returns, leaving the form unbuilt. The later methods
 * serve the network view through delegates: they highlight modules, lamps, switches and sensors on
 * the current floor graphic, report accumulated lamp failures, dock a heatmap panel and pad stored
 * user security levels.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

using ActiproSoftware.UIStudio;
using ActiproSoftware.UIStudio.Dock;
using ActiproSoftware.UIStudio.TabStrip;

using Timer = System.Timers.Timer;
using System.Collections.Generic;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;
using TextBox = System.Windows.Forms.TextBox;
using System.Linq;
using ActiproSoftware.ComponentModel;
using Zalvanix.ZMC.Client.Properties;
using Zalvanix.ZMC.Global;
using Zalvanix.Log;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>

    public partial class MainForm : System.Windows.Forms.Form, IDaliGpEditService, IObjectOnDrawingsService
    {
        #region CONSTRUCTOR / DISPOSE / INITIALISE
        private string currLampSel = "Square Lamp";
        private RuntimePanel runtimePanel = null;
        private short accessDuration = 0;
        /// <summary>
        /// Holds graphic windows in an untyped list, so anything read back from it must be cast.
        /// </summary>
        private ArrayList arrayGraphicWindows = new ArrayList();
        private string webPath = "";
        /// <summary>
        /// Set by every early exit in the constructor; when it is true, no views, handlers or
        /// timers are created.
        /// </summary>
        private bool failedToLoad = false;
        private bool isUserLoggedIn = false;
        private bool UserLoggedIn => isUserLoggedIn;
        public bool demoMode = false;
        private BuildingView BuildingView1 = new BuildingView();
        /// <summary>
        /// A default AccessRights with no access string; it is replaced later in the constructor,
        /// before the login dialog runs.
        /// </summary>
        private AccessRights currentUser = new AccessRights();
        private int version = 2;
        private List<DisplayFloorArgs> listOfFloors = new List<DisplayFloorArgs>();
        public bool IsFormClosed = false;
        internal bool ErrorinAggregator = false;
        private ComponentResourceManager ImageResources = new ComponentResourceManager(typeof(MainForm));
        /// <summary>
        /// Keys are compared without regard to case, so the same name in different casing shares
        /// one cached flag.
        /// </summary>
        private Dictionary<string, bool> isRunning1616ProgramCache = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);
        private int timeoutLockCount = 0;
        /// <summary>
        /// Starts at 60, but the constructor always overwrites it with the project's close-down
        /// setting.
        /// </summary>
        private int timeoutValue = 60;
        private int timeoutCounter = 0;
        private ArrayList bindingArray = new ArrayList();
        private bool logGraphicLightingCommands = false;
        private BackgroundWorker deviceReportWorker = null;
        private string defaultPageName = "@AutoLaunch";
        private int openProjectCounter = 10;

        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // On the first run after an upgrade the flag reads false, so Upgrade copies values
            // from the previous settings version. If the flag is still false after that, this is a
            // fresh install: the flag is set and saved so the path is not taken again.
            Settings settings = new Settings();
            if (!settings.SettingsAvail)
            {
                settings.Upgrade();
                if (!settings.SettingsAvail)
                {
                    settings.SettingsAvail = true;
                    settings.Save();
                }
            }
            // Saved in every case, so settings migrated by Upgrade are persisted even when the
            // flag was already set.
            settings.Save();

            // show splash at load
            splash = frmSplash.GetSplashOnOwnThread(splash_EscapeKeyPressed);

            // check license
            try
            {
                splash.Message("Finding License...");
                // check whether pc has been validated
                string pckeyInitial = settings.PCKey;
                Licensing licensingObj = new Licensing();
                // An empty stored key means this PC was never validated, so the user must enter
                // one. A stored key is instead checked against a key generated from the current
                // machine.
                if (pckeyInitial == "")
                {
                    PCKeyLicense pckeyForLicensing = new PCKeyLicense();
                    if (DialogResult.OK == pckeyForLicensing.ShowDialog())
                    {
                        settings.PCKey = pckeyForLicensing.PCKeyValidation;
                        settings.Save();
                    }
                    else
                    {
                        // Cancelling the licence dialog ends the constructor here, so the form is
                        // left without a server connection or views.
                        failedToLoad=true;
                        splash.Hide();
                        return;
                    }
                }
                else
                {

                    // The key is regenerated from the running PC on each start, so moving the
                    // stored settings to another machine makes the check fail and asks for a new
                    // key.
                    string runtimePCKey = licensingObj.GeneratePCKey();
                    if (licensingObj.CheckPCKey(runtimePCKey, pckeyInitial))
                    {
                        // pckey is vaild
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("The PC Key stored has become invaild");
                        PCKeyLicense tmpPCKeyForLicensing = new PCKeyLicense();
                        if (DialogResult.OK == tmpPCKeyForLicensing.ShowDialog())
                        {
                            settings.PCKey = tmpPCKeyForLicensing.PCKeyValidation;
                            settings.Save();
                        }
                        else
                        {
                            failedToLoad = true;
                            splash.Hide();
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any licence error aborts loading in the same way as a cancelled dialog.
                MessageBox.Show(ex.Message);
                failedToLoad = true;
                splash.Hide();
                return;
            }
            // end of check big blocks
            startBehindLicence(settings);
        }

        /// <summary>
        /// For tests only: builds the form as the public constructor does from the point right
        /// after its licence block.
        /// </summary>
        internal MainForm(bool behindLicence)
        {
            InitializeComponent();
            splash = frmSplash.GetSplashOnOwnThread(splash_EscapeKeyPressed);
            startBehindLicence(new Settings());
        }

        private void startBehindLicence(Settings settings)
        {
            // Initialisation
            splash.Message("Connecting to Remote Server...");
            serverURL = settings.ServerURL;

            // A server URL on the command line takes precedence over the one saved in settings.
            string urlFromCommandLine = getCommandLineServerURL();
            if (urlFromCommandLine != null) serverURL = urlFromCommandLine;

            projectServer = null;

            try
            {
                try
                {
                    splash.Message("Opening Channel...");
                    // Port 0 lets the system pick a free local port; the channel is only needed
                    // for this client's outgoing remoting calls.
                    TcpChan = new System.Runtime.Remoting.Channels.Tcp.TcpChannel(0);
                    ChannelServices.RegisterChannel(TcpChan, false);
                }
                catch (Exception ex)
                {
                    ExceptionLog.Write(ex);
                    MessageBox.Show(ex.Message);
                    failedToLoad = true;
                    IsFormClosed = true;
                    splash.Hide();
                    return;
                }

                // Loops until every server call succeeds or the user gives up. Each Retry from the
                // Connect dialog tries again with whatever URL the user typed in.
                while (true)
                {
                    try
                    {
                        // Activator.GetObject only builds a proxy and makes no network call. The
                        // calls that follow are what actually reach the server, so a bad URL or an
                        // unreachable server shows up as an exception in one of them.
                        projectServer = (IProjectServer)Activator.GetObject(typeof(IProjectServer), serverURL + "/Project");
                        dbAggregator = projectServer.GetDbAggregator;
                        dataServer = projectServer.GetDataServer();
                        dataServer.GetProjectRoot();
                        ShowRecentFilesExtension.ProjectName = projectServer.GetProjectName();
                        // The loop is left only after the proxy, aggregator, data server, project
                        // root and project name have all been fetched without an exception.
                        break;
                    }
                    catch (Exception ex)
                    {
                        Connect childDlg = new Connect();

                        childDlg.Server = serverURL;
                        childDlg.Exception = ex;

                        if (childDlg.ShowDialog() == DialogResult.Retry)
                        {
                            serverURL = childDlg.Server;
                        }
                        else
                        {
                            failedToLoad = true;
                            splash.Hide();
                            break;
                        }
                    }
                }
                // End of Remote Connection
            }
            catch (Exception ex)
            {
                ExceptionLog.Write(ex);
                MessageBox.Show(ex.Message);
            }
            // All view setup below runs only when the licence and connection steps succeeded.
            if (failedToLoad)
            {
                IsFormClosed = true;
            }
            else
            {
                //Start of Initialising Views
                splash.Message("Initializing View...");
                // The handlers and service delegates are attached before InitialiseView runs
                // further down, so any event the views raise while they initialise already reaches
                // this form.
                ShowHandler = new BuildingView.ShowViewHandler(ShowView);
                this.BuildingView1.OnShowView += ShowHandler;
                BuildingView1.ItemUpdated += new EventHandler(buildingViewItemUpdate);
                BuildingView1.FloorOpen += new BuildingView.BuildingViewEventHandler(floorStatusRequested);

                NetworkHandler = new ZMCNetworkView.NetworkEventHandler(this.OnNetworkChange);
                this.NetworkView1.OnNetworkEvent += NetworkHandler;
                StatusHandler = new ZMCNetworkView.LampStatusEventHandler(this.OnLampStatusChanged);
                this.NetworkView1.OnLampStatusEvent += StatusHandler;
                FailureHandler = new ZMCNetworkView.LampFailureEventHandler(this.OnLampFailureChanged);
                this.NetworkView1.OnLampFailureEvent += FailureHandler;
                LicenseHandler = new ZMCNetworkView.NELicenseHandler(this.OnNetworkEngine_LicenseEvent);
                this.NetworkView1.OnNELicense += LicenseHandler;
                BallastFailureHandler = new ZMCNetworkView.BallastFailureEventHandler(this.OnBallastFailureChanged);
                this.NetworkView1.OnBallastFailureEvent += BallastFailureHandler;
                this.NetworkView1.CheckNoFloorplansOpen = new ZMCNetworkView.CheckNoFloorplansOpenService(CheckNoFloorPlansOpen);
                // The network view holds lambdas back into this form, so it can pause and resume
                // the idle timeout while its own dialogs are running.
                this.NetworkView1.LockTimeout = () => this.LockTimeout();
                this.NetworkView1.UnlockTimeout = () => this.UnlockTimeout();
                this.NetworkView1.OnFindOnDrawingEvent += this.OnFindOnDrawing;
                this.NetworkView1.OnFindGroupsOnDrawingEvent += this.OnFindGroupsOnDrawing;
                this.NetworkView1.OnPRJTimingOverride += this.TimingOverrideEvent;
                NetworkView1.OnChannelChangedEvent += this.OnChannelChanged;
                this.NetworkView1.IsEmergencyFitting = this.IsEmergencyFitting;
                this.NetworkView1.AccumulatedLampErrors = () => this.AccumulatedLampErrors();
                // The pattern is read once from the project settings here, so changing the setting
                // later does not reach the network view until the client restarts.
                this.NetworkView1.EmergencyModulePattern = ProjectServer.GetKeyValue(ProjectSettings.CONST_EmergencyModuleNamePattern); 
                NetworkView1.HighlightLampsModule = x => OnHighlightLampsModule(x);
                NetworkView1.HighlightFuncNames = (x, y) => OnHighlightFuncNames(x, y);
                NetworkView1.ObjectOnDrawingsService = this;
                NetworkView1.HighlightModules = x => OnHighLightModules(x);
                NetworkView1.DaliGpEditService = this;

                InterfaceStatusPanel.Text = "Lamp failure";
                stastrpInterfaceStatus.Text = "Lamp failure";
                statusBarPanel1.Text = "Floor : <None>";
                stastrpPanel1.Text = "Floor : <None>";

                SetRuntimeVersion();

                //Logging start
                Zalvanix.Log.NLogManager.Init(dataServer);
                // At this point currentUser is still the default from the field initialiser, so
                // the start-up trace is written before any login has happened.
                NLogManager.UserName = currentUser.UserName;
                NLogManager.TraceMessage($"LightScape Client with Version {Application.ProductVersion} has started");

                //End of Initialisation
                // Creation of Views for Each Tab
                // initialise the button visibility manager
                buttonVisibilityManager = new buttonVisibilityManagerHelper(this);

                // if there is a valid frontpage then hide the form
                if (this.defaultPageExists())
                {
                    this.Hide();
                    this.splash.EnableEscape();
                    tmrStartProject.Enabled = true;
                }
                else
                {
                    this.splash.DisableEscape();
                }
                showFrontPage();

                // Hides one toolbar item by its position; if items are reordered in the designer,
                // a different button is hidden.
                tlStripLighting.Items[10].Visible = false;

                #region Estimation Item Path Handling

                // When no estimation path is saved, a default share path is used, and it is
                // written back by the Save below.
                if (string.IsNullOrEmpty(settings.EstimationItemPath))
                    settings.EstimationItemPath = @"S:\Zalvanix\EstimationItems";

                // Shared estimation items are used only when the project setting is non-blank and
                // parses as true. Any other non-blank text makes Convert.ToBoolean throw.
                var useSharedEstimationItems = !string.IsNullOrWhiteSpace(projectServer.GetKeyValue(ProjectSettings.CONST_UseShared_EstimationItemsFolder))
                                               && Convert.ToBoolean(projectServer
                                                   .GetKeyValue(ProjectSettings.CONST_UseShared_EstimationItemsFolder));

                // These static settings are assigned before the EstimationView instance below is
                // created.
                EstimationView.Use_Shared_EstimationFolder = useSharedEstimationItems;
                EstimationView.Estimation_Item_Folder_Path = settings.EstimationItemPath;


                settings.Save();

                #endregion

                _estimationView = new EstimationView
                {
                    DrawPolygonClickEvent = estimationView_DrawPolygonClickEvent,
                    DrawArrowClickEvent = estimationView_DrawArrowClickEvent
                };
                // Keeps the polygon text the estimation view starts with as the default
                // module-usage text.
                defaultModuleUsageText = _estimationView.PolygonText;

                if (!this.DesignMode)
                {
                    try
                    {
                        // Both views initialise against the same project server and default drive.
                        // The network view's engine is then handed to the monitor and building
                        // views, so all three work on one shared NetEngine instance.
                        NetworkView1.InitialiseView(projectServer, dataServer, Settings.Default.ClientDefaultDrive);
                        BuildingView1.InitialiseView(projectServer, Settings.Default.ClientDefaultDrive);

                        NetworkEngine = NetworkView1.NetEngine;
                        MonitorSetView1.NetEngine = NetworkView1.NetEngine;
                        BuildingView1.NetEngine = NetworkView1.NetEngine;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.Write(ex);
                        MessageBox.Show(ex.Message);
                    }
                }

                if (dbAggregator != null)
                {
                    // Any duplicates reported by the aggregator stop the client. The dialog lists
                    // them, ErrorinAggregator is set and the form closes before any docking or
                    // login happens.
                    var duplicates = dbAggregator.CheckForDuplicates();
                    if (duplicates.Count > 0)
                    {
                        var dlg = new MessageDialog(duplicates);
                        // Minimising and then restoring the window before the modal dialog is
                        // shown changes its window state twice in a row.
                        WindowState = FormWindowState.Minimized;
                        WindowState = FormWindowState.Normal;
                        dlg.ShowDialog();
                        ErrorinAggregator = true;
                        Close();
                        return;
                    }
                }
                // The network view can ask to exit while it initialises; the form then closes
                // before docking and login.
                if (NetworkView1.ExitForm)
                {
                    IsFormClosed = true;
                    this.Close();
                    return;
                }

                loadEmergencyFittings();
                Zalvanix.ZMC.Server.ApbFeature.Default.Init(this.dataServer, this.net);

                // The advanced-emergency flag is read once at start-up from the project licence.
                this.advancedEmergency = ProjectServer.IsLicenseValid(LicenseTypes.AdvancedEmergency);

                // set all the contained views
                this.twMonitor = new ToolWindow(DockMan, "dtMonitor", "Monitoring", 0, MonitorSetView1);
                this.twNetwork = new ToolWindow(DockMan, "dtNetwork", "Network", 1, NetworkView1);
                this.twBuilding = new ToolWindow(DockMan, "dtBuilding", "Building", 2, BuildingView1);

                this.twEstimation = new ToolWindow(DockMan, "dtEstimation", "Estimation", 2, _estimationView);

                twMonitor.DockTo(DockMan, DockOperationType.Document);
                twBuilding.DockTo(twMonitor, DockOperationType.DockInside);
                twNetwork.DockTo(twMonitor, DockOperationType.DockInside);
                twEstimation.DockTo(twMonitor, DockOperationType.DockInside);

                twNetwork.Activate();  // to make the NetworkView on the tabbed mdimewindowpage.

                this.twDebugConsole = new ToolWindow(DockMan, "dtConsole", "Console", 3 /* no icon */, debugConsole);
                twDebugConsole.Size = new Size(100, 20);
                twDebugConsole.DockTo(DockMan, DockOperationType.DockBottom);
                twDebugConsole.ToolWindowContainer.Height = 100;
                SetToolWindowsVisible(false, true);

                // The front page document cannot be closed by the user.
                var frontPageWindow = new DocumentWindow(DockMan, "Key1", "Frontpage", 1, this.frontPage);
                frontPageWindow.CanClose = DefaultableBoolean.False;
                frontPageWindow.Activate();

                DockMan.ToolWindowsCanBecomeDocuments = false;
                DockMan.TabbedMdiDragDropEnabled = false;

                // Access rights are built from a fresh access string and given to both views
                // before login, so the UI is first set up for an anonymous user.
                currentUser = new AccessRights(AccessRights.CreateAccessString());
                this.setUI();
                NetworkView1.Access = currentUser;
                BuildingView1.Access = currentUser;

                Login loginDlg = new Login(projectServer);

                loginDlg.UserLogged += new LogStatusEventHandler(loginDlg_userLogged);
                loginDlg.SpecialAccess += new LogStatusEventHandler(loginDlg_specialAccess);

                // Logout stays disabled until the loginDlg_userLogged handler reacts to a
                // successful login.
                mnuUsrLogout.Enabled = false;

                loginDlg.ValidateUser(true);

                // Runs after the first login, so stored security strings are padded before the
                // authenticated-only check below.
                changeSecurityLevel();
                var val = projectServer.GetKeyValue(ProjectSettings.CONST_AllowOnlyAuthenticatedUsers);
                if (!string.IsNullOrWhiteSpace(val))
                {
                    // When only authenticated users are allowed, a second login dialog is shown
                    // modally on the splash thread through Invoke. Its events are captured into
                    // locals, then replayed to this form's handlers after Invoke returns, so those
                    // handlers run on this thread and not on the splash thread.
                    if (Convert.ToBoolean(val))
                    {
                        var ok = false;
                        var userLoggedCalled = false;
                        UserLogEventArgs userloggedArgs = null;
                        var specialAccessCalled = false;
                        UserLogEventArgs specialAccessArgs = null;
                        splash.Invoke(new Action(
                            () =>
                            {
                                using (var loginDialog = new Login(projectServer))
                                {
                                    loginDialog.UserLogged += delegate(object _, UserLogEventArgs e)
                                                        {
                                                            userLoggedCalled = true;
                                                            userloggedArgs = e;
                                                        };
                                    loginDialog.SpecialAccess += delegate(object _, UserLogEventArgs e)
                                                           {
                                                               specialAccessCalled = true;
                                                               specialAccessArgs = e;
                                                           };
                                    ok = loginDialog.ShowDialog(splash) == DialogResult.OK;
                                }
                            })
                        );
                        if (userLoggedCalled) loginDlg_userLogged(loginDlg, userloggedArgs);
                        if (specialAccessCalled) loginDlg_specialAccess(loginDlg, specialAccessArgs);
                        if (ok)
                        {
                            tlbtnUser.Visible = false;
                            mnuUsrLogin.Visible = false;
                            mnuUsrLogout.Visible = false;
                            frontPage.Reset();
                        }
                        else
                            throw new Exception("Anonymous login is not allowed. Please try logging in");
                    }
                }

                // A missing close-down setting is stored as 60 first, so the Convert.ToInt32 below
                // always has a value to read.
                if (projectServer.GetKeyValue(ProjectSettings.CONST_ASCloseDown) == null)
                {
                    projectServer.SetKeyValue(ProjectSettings.CONST_ASCloseDown, "60");
                }
                timeoutValue = Convert.ToInt32(projectServer.GetKeyValue(ProjectSettings.CONST_ASCloseDown));
                // A value of zero or less turns the idle timeout off.
                if (timeoutValue > 0)
                {
                    try
                    {
                        // When any of the listed licences is valid, the timeout timer is turned
                        // off and the setting is stored as 0, so later starts take the branch that
                        // skips this check. Errors from the licence query are ignored and leave
                        // the timer as it is.
                        if (projectServer.IsLicenseValid(LicenseTypes.DemoROMode | LicenseTypes.Lighting2008 | LicenseTypes.ProTools
                                                     | LicenseTypes.MultiFloor | LicenseTypes.ROMode | LicenseTypes.Lighting2008
                                                     | LicenseTypes.IO8 | LicenseTypes.IO32))
                        {
                            //Z1 Active license can not timeout because of this, so disable the counter
                            tmrTimeout.Enabled = false;
                            //Z2 Disable close down functionality from settings table too
                            projectServer.SetKeyValue(ProjectSettings.CONST_ASCloseDown, "0");
                        }
                    }
                    catch { }

                }
                else
                {
                    tmrTimeout.Enabled = false;
                }

                // Only the exact text "True" ticks the menu item; any other value, including a
                // missing one, leaves it unticked.
                if (projectServer.GetKeyValue(ProjectSettings.DropInputs) == "True")
                {
                    this.mnuOpDropInputDevice.Checked = true;
                }
                else
                {
                    this.mnuOpDropInputDevice.Checked = false;
                }

                // A missing demo-mode setting is stored as false before it is parsed.
                if (projectServer.GetKeyValue(ProjectSettings.CONST_ASDemoMode) == null)
                {
                    projectServer.SetKeyValue(ProjectSettings.CONST_ASDemoMode, "false");
                }
                demoMode = Convert.ToBoolean(projectServer.GetKeyValue(ProjectSettings.CONST_ASDemoMode));
                if (demoMode == true)
                {
                    // Demo mode marks the title and turns off management mode on the network. The
                    // demo button is hidden in both branches.
                    this.Text = this.Text + " [DEMO MODE]";
                    net.ManagementModeOnNet = false;
                    tlStrpBtnDemo.Visible = false;
                }
                else
                {
                    tlStrpBtnDemo.Visible = false;
                }

                if (projectServer.GetKeyValue(ProjectSettings.CONST_ASWebPath) == null)
                {
                    projectServer.SetKeyValue(ProjectSettings.CONST_ASWebPath, "");
                }
                // Stored as an empty string when missing, so webPath is never null after this
                // point.
                webPath = projectServer.GetKeyValue(ProjectSettings.CONST_ASWebPath);

                UpdateCreditInfo(true);
                // Applies the server's current timing override at start-up, with no sender,
                // through the same handler the network view raises.
                this.TimingOverrideEvent(null,
                    projectServer.TimingOverride.Enabled,
                    projectServer.TimingOverride.OverrideFrom,
                    projectServer.TimingOverride.OverrideTo);

                // A one-minute System.Timers timer that starts stopped; its Elapsed handler runs
                // on a thread-pool thread, not the UI thread.
                statusTimer = new Timer();
                statusTimer.Interval = 60000;
                statusTimer.Elapsed += new System.Timers.ElapsedEventHandler(StatusTimer_Elapsed);
                statusTimer.Stop();
                // End of Creation of Views

                // delete temporary output device files
                splash.Message("Removing temporary files...");
                // Creating the temp directory does nothing if it already exists, and it makes sure
                // GetFiles below cannot fail on a missing folder.
                Directory.CreateDirectory(Path.GetTempPath());
                // Files that cannot be deleted, for example because they are still open, are
                // reported on the console and skipped, so start-up carries on.
                foreach (string tempFile in Directory.GetFiles(Path.GetTempPath(), "DBC*"))
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
                // End of delete temporary output device files

                // delete temporary demand files
                splash.Message("Removing temporary files...");
                foreach (string tempFile in Directory.GetFiles(Path.GetTempPath(), "~DF*"))
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
                // End of delete temporary demand files


                if (!defaultPageExists())
                {
                    splash.Message("Ready...");
                    splash.Hide();
                }

                MonitorSetView1.AllowMultipleSelect = false;
                NetworkView1.ShowDescriptionPanel = true;

                // A missing export-tool setting is stored as false. When it is true, the export
                // form opens without blocking, next to the main window.
                if (projectServer.GetKeyValue(ProjectSettings.CONST_ASExportTool) == null)
                {
                    projectServer.SetKeyValue(ProjectSettings.CONST_ASExportTool, "false");
                }

                bool exportTool = Convert.ToBoolean(projectServer.GetKeyValue(ProjectSettings.CONST_ASExportTool));
                if (exportTool == true)
                {
                    frmExportDatabase exportTable = new frmExportDatabase(net);
                    exportTable.Show();
                }

                // Any value other than "COMPLETE" runs the upgrade dialog, then the options dialog
                // in upgrade mode. The estimation items are reloaded only when that dialog changed
                // estimation settings.
                if (!"COMPLETE".Equals(dataServer.GetKeyValue(ProjectSettings.CONST_ASUPGRADETOXML)))
                {
                    frmUpgrade pfrmUpgrade = new frmUpgrade(projectServer);
                    pfrmUpgrade.ShowDialog();

                    using (frmOptions ofrmOptions = new frmOptions())
                    {
                        ofrmOptions.LoadSettings(projectServer, this.dataServer, true, true);
                        ofrmOptions.ShowDialog();

                        // to refresh the estimation panel with the setting underwent change as a part of the upgrade..
                        if (ofrmOptions.IsEstimationSettingDirty && _estimationView != null)
                            _estimationView.ReloadEstimationItems();

                    }

                }


                // The local resource folder is the default drive plus a fixed subpath and the
                // project name, ending in a backslash so file names can be appended directly.
                this.localPath = ResourceInterface.DefaultDrive + @"Zalvanix\Resources\Client\" + projectServer.GetProjectName() + @"\";
                shapeCreator = new ShapeCreator();


                // The update manager is only built the first time its Value is read, so start-up
                // does not pay for it.
                _updateMgr = new Lazy<updateManager>(() => { return new updateManager(this); });

            }


        }

        /// <summary>
        /// Docks the heatmap controller panel at the bottom and returns an action that closes it again.
        /// </summary>
        public System.Action AddHeatmappingPanel(pnlHeatmapDetails heatmapControllerPanel)
        {
            // The tool-window key includes the selected document's key, so each floor document
            // gets its own heatmap window.
            int PrevHeight = heatmapControllerPanel.Height;
            ToolWindow twHeatmapController = new ToolWindow(DockMan, "dtHeatmapController_" + DockMan.SelectedDocument.Key, "Heatmap", 3, heatmapControllerPanel /* no icon */);
            twHeatmapController.DockTo(DockMan, DockOperationType.DockBottom);
            twHeatmapController.FloatingSize = new Size(twHeatmapController.Size.Width, twHeatmapController.Size.Height);

            // Closing is disabled so the user cannot remove the panel. Only the returned action
            // turns closing back on before it closes the window.
            twHeatmapController.CanClose = DefaultableBoolean.False;
            twHeatmapController.Activate();

            Control heatMapParentForm = twHeatmapController.Parent;
            // The dock container is sized from the panel's height before docking plus 47; a
            // 200-pixel panel gives a 247-pixel container.
            heatMapParentForm.Height = PrevHeight + 47;
            // The returned action also refreshes the current graphic view, if there is one, so
            // heatmap drawing is cleared once the panel is gone.
            return () => { twHeatmapController.CanClose = DefaultableBoolean.True; twHeatmapController.Close(); (currentGraphicView)?.Refresh(); };
        }

        /// <summary>
        /// Called by the network view through a delegate. It shows the failure count on the status
        /// strip, or an empty label when the count is zero, and passes the same list to the message
        /// pop-up if one is open.
        /// </summary>
        private void AccumulatedLampErrors()
        {
            if (NetworkView1.LampFailuresAccumulated.Count > 0)
            {
                staStrpLampFailureCount.Text = NetworkView1.LampFailuresAccumulated.Count.ToString();
                if (messagePopUp != null)
                    messagePopUp.Messages = NetworkView1.LampFailuresAccumulated;
            }
            else
                staStrpLampFailureCount.Text = "";
        }


        /// <summary>
        /// Makes each user's stored security string at least as long as the number of
        /// AccessRights.Features names by adding leading zeros. With 8 features, "10110" becomes
        /// "00010110". Blank entries and strings that are already long enough are left alone. The
        /// user table is written back only if a row changed, and errors are logged, not thrown.
        /// </summary>
        private void changeSecurityLevel()
        {
            try
            {
                bool updateRequired = false;
                Int32 accessRightsLength = Enum.GetNames(typeof(AccessRights.Features)).Length;
                string paddedSecurityLevel;
                DataSet dsUser = dataServer.GetUserData();
                dsUser.Tables[0].PrimaryKey = new DataColumn[] { dsUser.Tables[0].Columns["user_id"] };
                if (dsUser.Tables[0] != null)
                {
                    for (int i = 0; i < dsUser.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = dsUser.Tables[0].Rows[i];
                        string securityLevel = dr["securitylevel"] == DBNull.Value ? null : dr["securitylevel"].ToString();
                        if (String.IsNullOrWhiteSpace(securityLevel))
                            continue;
                        else if (securityLevel.Length < accessRightsLength)
                        {
                            paddedSecurityLevel = securityLevel.PadLeft(securityLevel.Length + (accessRightsLength - securityLevel.Length), '0');
                            dr["securitylevel"] = paddedSecurityLevel;
                            updateRequired = true;
                        }
                        else
                            continue;
                    }
                    if (updateRequired)
                    {
                        dataServer.SetUserData(dsUser);
                    }
                }
            }
            catch (Exception ex)
            {
                NLogManager.LogException(ex, false);
            }
        }

        #region IDaliGpEditService Members
        /// <summary>
        /// Each pair maps a lamp database (Key) to a module name (Value). The floor whose LampDb
        /// matches the key is opened through ShowView, and the highlighting then works on whatever
        /// graphic view is current after that. Selection is cleared only when a single module is
        /// requested, so that several modules can stay highlighted together.
        /// </summary>
        private void OnHighLightModules(List<KeyValuePair<string, string>> moduleFileNames)
        {
            foreach (var item in moduleFileNames)
            {
                var floor = BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Where(x => x.LampDb == item.Key).FirstOrDefault();
                if (floor == null)
                    continue;
                else
                    ShowView(null, floor);
                if (currentGraphicView != null)
                {
                    if (moduleFileNames.Count == 1)
                        currentGraphicView.UnSelectEverything();
                    // Turns the DEVICES layer on so that the selected devices are visible.
                    if (!currentGraphicView.Layers["DEVICES"].State)
                        currentGraphicView.LayerOn("DEVICES");
                    var objects = currentGraphicView.GetAllInsertedObjectWithIds();
                    // Object ids have the form name.function.object. The prefix "name.." matches
                    // only ids with an empty function part, so "M1..L3" splits into "M1", "" and
                    // "L3", and L3 is selected.
                    var mod = new HashSet<string>(objects.Where(x => x.StartsWith(item.Value + "..")));

                    if (mod.Count == 0)
                    {
                        // A module that is missing from the graphic produces its own message and
                        // is skipped; the other modules are still processed.
                        MessageBox.Show($"Module {item.Value} not found on the graphic", "Informational");
                        continue;
                    }

                    foreach (var x in mod)
                    {
                        var lights = x.Split('.');
                        var obj = lights[2];
                        currentGraphicView.SelectObject(obj);
                    }
                    currentGraphicView.RefreshDisplay();
                }
            }
        }


        /// <summary>
        /// Selects every object on the current graphic whose id starts with deviceName and whose
        /// function part is empty or starts with "DaliGp" or "lamp". With deviceName "M1", the ids
        /// "M1.lamp2.A" and "M1..B" select A and B, while "M1.SW1.C" is skipped. Any exception is
        /// ignored, and the cursor is always restored.
        /// </summary>
        private void OnHighlightLampsModule(string deviceName)
        {

            if (currentGraphicView == null)
            {
                MessageBox.Show("Please open the graphic to highlight the lamps", "Warning");
                return;
            }
            try
            {
                Cursor = Cursors.WaitCursor;
                currentGraphicView.UnSelectEverything();
                var objects = new HashSet<string>(currentGraphicView.GetAllInsertedObjectWithIds());
                if (objects.Count == 0)
                {
                    MessageBox.Show("No lamps found for this module", "Informational");
                    return;
                }
                var isExisting = false;
                foreach (var x in objects)
                {
                    var lights = x.Split('.');
                    var module = lights[0];
                    var func = lights[1];
                    var obj = lights[2];
                    if (module == deviceName)
                    {
                        if (func == "" || func.StartsWith("DaliGp") || func.StartsWith("lamp", StringComparison.OrdinalIgnoreCase))
                        {
                            currentGraphicView.SelectObject(obj);
                            isExisting = true;
                        }
                    }
                }
                if (isExisting)
                    currentGraphicView.RefreshDisplay();
                else
                    MessageBox.Show("No lamps found for this module", "Informational");
            }
            catch
            {
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Like the lamp highlight, but source chooses which objects count, and device names are
        /// compared with spaces trimmed and case ignored. EMSENSORS matches functions starting with
        /// "Emergency Sensor ", SWITCHES those starting with "SW", and PRESENCE those starting with
        /// "OC". Each case first turns on its own layer.
        /// </summary>
        private void OnHighlightFuncNames(string source, string deviceName)
        {
            if (currentGraphicView == null)
            {
                MessageBox.Show("Please open the graphic to highlight", "Warning");
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                currentGraphicView.UnSelectEverything();
                var objects = new HashSet<string>(currentGraphicView.GetAllInsertedObjectWithIds());
                var isExisting = false;
                foreach (var x in objects)
                {
                    var lights = x.Split('.');
                    var module = lights[0];
                    var func = lights[1];
                    var obj = lights[2];
                    if (module.Trim().Equals(deviceName.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        // Source is upper-cased, so "switches" and "Switches" both select the
                        // SWITCHES case.
                        switch (source.ToUpper())
                        {
                            case "EMSENSORS":
                                if (!currentGraphicView.Layers["EMERGENCYSENSOR"].State)
                                    currentGraphicView.LayerOn("EMERGENCYSENSOR");
                                if (string.IsNullOrWhiteSpace(func) != true && func.StartsWith("Emergency Sensor ", StringComparison.OrdinalIgnoreCase))
                                {
                                    currentGraphicView.SelectObject(obj);
                                    isExisting = true;
                                }
                                break;

                            case "SWITCHES":
                                if (!currentGraphicView.Layers["SWITCHES"].State)
                                    currentGraphicView.LayerOn("SWITCHES");
                                if (string.IsNullOrWhiteSpace(func) != true && func.StartsWith("SW", StringComparison.OrdinalIgnoreCase))
                                {
                                    currentGraphicView.SelectObject(obj);
                                    isExisting = true;
                                }
                                break;

                            case "PRESENCE":
                                if (!currentGraphicView.Layers["PRESENCE"].State)
                                    currentGraphicView.LayerOn("PRESENCE");
                                if (string.IsNullOrWhiteSpace(func) != true && func.StartsWith("OC", StringComparison.OrdinalIgnoreCase))
                                {
                                    currentGraphicView.SelectObject(obj);
                                    isExisting = true;
                                }
                                break;
                            default:
                                // Reached once for every object that matches the device name when
                                // the source is not recognised.
                                MessageBox.Show("Unknown selection for items to be Highlighted", "Warning");
                                break;
                        }
                    }
                }
                if (isExisting)
                    currentGraphicView.RefreshDisplay();
                else
                    MessageBox.Show("Unable to find selected items for this module", "Informational");
            }
            catch (Exception ex)
            {
                // Errors are logged without being rethrown, and the cursor is restored in the
                // finally block.
                NLogManager.LogException(ex, false);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion
        #endregion




    }


}
