/*
 * The form's own event handlers that the designer wires (load, close, timers, docking, menus and the
 * graphic toolbar), opening a floor plan as a document (ShowView), login and rights, the network
 * view's live-status handlers and the small helpers the lighting commands call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ActiproSoftware.ComponentModel;
using ActiproSoftware.UIStudio.Dock;
using Zalvanix.Log;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.Properties;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

[assembly: InternalsVisibleTo("Zalvanix.ZMC.Client.Tests")]

namespace Zalvanix.ZMC.Client
{
    public partial class MainForm : Form, IDaliGpEditService, IObjectOnDrawingsService
    {
        private IEnumerable<DataRow> results;
        private IEnumerable<DataRow> legacyResults;

        /// <summary>
        /// Gives code that can see this assembly's internals, such as the test assembly named in
        /// the InternalsVisibleTo attribute above, read and replace the network engine held in net.
        /// </summary>
        internal INetworkEngine NetworkEngine { get => net; set => net = value; }

        /// <summary>
        /// The project node id of the floor in the selected document, or 0 when it is not a floor.
        /// </summary>
        private int CurrentFloorID => (DockMan.SelectedDocument == null ? null : getCurrDisplayFloorArg())?.ProjectNodeID ?? 0;

        /// <summary>
        /// The designer's components are disposed only on an explicit dispose, not from a
        /// finaliser; the base form is disposed in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Form, timers, docking

        /// <summary>
        /// When the form was closed before it finished loading, it closes again and skips all
        /// setup, so no rule list, licence check or lamp shapes are built for a form that is going
        /// away.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if (IsFormClosed)
            {
                Close();
                return;
            }
            // The rule list is filled from every output rule on the server and shown in the rules
            // combo box; its RuleSelected event is the form's way of hearing which rule the user
            // picked.
            outputRules = new outputRuleList(this, dataServer.GetAllOutputRules(), tlStrpcmbRules);
            outputRules.RuleSelected += outputRules_RuleSelected;
            // The comparison with true turns the project setting into a plain flag that the
            // lighting command helpers read.
            logGraphicLightingCommands = getBoolParam(ProjectSettings.CONST_LogGraphicLightingCommands) == true;
            HeatMapping = projectServer.IsLicenseValid(LicenseTypes.HeatMapping);
            InitNewLampShapes(true);
        }

        /// <summary>
        /// IsFormClosed is set first so a later MainForm_Load sees it and closes at once.
        /// </summary>
        private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IsFormClosed = true;
            // Timers are stopped before anything is torn down, so no idle or start-up tick can run
            // against a closing form.
            tmrTimeout.Enabled = false;
            tmrStartProject.Enabled = false;
            statusTimer?.Stop();
            // A null ShowHandler means the view handlers were never subscribed, so there is
            // nothing to unsubscribe and no floor document to close.
            if (ShowHandler == null) return;
            BuildingView1.OnShowView -= ShowHandler;
            NetworkView1.OnNetworkEvent -= NetworkHandler;
            NetworkView1.OnLampStatusEvent -= StatusHandler;
            NetworkView1.OnLampFailureEvent -= FailureHandler;
            NetworkView1.OnNELicense -= LicenseHandler;
            NetworkView1.OnBallastFailureEvent -= BallastFailureHandler;
            // Floor documents are closed as Home closes them, so their files are checked in.
            for (int i = DockMan.DocumentWindows.Count - 1; i >= 0; i--)
            {
                if (DockMan.DocumentWindows[i].Tag is DisplayFloorArgs)
                {
                    DockMan.DocumentWindows[i].Activate();
                    DockMan.DocumentWindows[i].Close(TabbedMdiWindowCloseReason.User);
                }
            }
        }

        /// <summary>
        /// Any key press counts as activity and restarts the idle count that timer1_Tick keeps.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            timeoutCounter = 0;
        }

        /// <summary>
        /// Counts idle minutes while no dialog holds the timeout; at the close-down setting the
        /// client closes.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // While LockTimeout has been called more often than UnlockTimeout, idle time is not
            // counted at all.
            if (timeoutLockCount > 0) return;
            // One tick adds one to the count, so with timeoutValue 30 the 30th tick without a key
            // press or unlock closes the client.
            timeoutCounter++;
            if (timeoutCounter < timeoutValue) return;
            // The timer is disabled before Close so no further tick can call Close a second time
            // while the form shuts down.
            tmrTimeout.Enabled = false;
            NLogManager.TraceMessage("Client closed down after " + timeoutValue + " idle minutes");
            Close();
        }

        /// <summary>
        /// Locks nest: two calls need two UnlockTimeout calls before idle counting resumes.
        /// </summary>
        private void LockTimeout()
        {
            timeoutLockCount++;
        }

        private void UnlockTimeout()
        {
            // The count never drops below zero, and the idle counter restarts so time spent in the
            // locked dialog is not charged as idle time.
            if (timeoutLockCount > 0) timeoutLockCount--;
            timeoutCounter = 0;
        }

        /// <summary>
        /// True when a direct child of the project root has a name equal to defaultPageName,
        /// compared case-sensitively; a null name reads as an empty string through ToString.
        /// </summary>
        private bool defaultPageExists()
        {
            DataTable root = dataServer.GetProjectRoot();
            return dataServer.GetProjectNodeChildren(root).AsEnumerable().Any(r => r["name"].ToString() == defaultPageName);
        }

        /// <summary>
        /// Counts down on the splash screen, then shows the form and opens the auto-launch page.
        /// </summary>
        private void tmrStartProject_Tick(object sender, EventArgs e)
        {
            // The counter drops before the message is shown, so starting at 5 the user sees 4, 3,
            // 2, 1 and 0 before the page opens.
            openProjectCounter--;
            splash.Message("Opening " + defaultPageName + " in " + openProjectCounter + " s (Esc to cancel)");
            // Until the counter reaches zero each tick only updates the splash text; at zero the
            // timer stops, Escape is turned off and the splash hides before the form is shown.
            if (openProjectCounter > 0) return;
            tmrStartProject.Enabled = false;
            splash.DisableEscape();
            splash.Hide();
            Show();
            // The page is found by its floor name among the building view's nodes; when no node
            // carries defaultPageName nothing is opened and the form is just shown.
            var page = BuildingView1.AllNodes.Cast<DisplayFloorArgs>().FirstOrDefault(a => a.FloorName == defaultPageName);
            if (page != null) ShowView(this, page);
        }

        private void DockMan_SelectedDocumentChanged(object sender, TabbedMdiWindowEventArgs e)
        {
            // Selections that are not floor documents, such as the visual builder, leave the
            // current graphic view and status bars as they are.
            if (DockMan.SelectedDocument == null) return;
            var args = getCurrDisplayFloorArg();
            if (args == null) return;
            // A floor document holds its GraphicWindow as its first control, as ShowView builds
            // it.
            currentGraphicView = (GraphicWindow)DockMan.SelectedDocument.Controls[0];
            statusBarPanel1.Text = "Floor : " + args.FloorName;
            stastrpPanel1.Text = "Floor : " + args.FloorName;
            buttonVisibilityManager.Update(args);
            GraphicStatusChanged(currentGraphicView);
        }

        /// <summary>
        /// Every docked window closing goes through the graphic closing handler.
        /// </summary>
        private void DockMan_WindowClosing(object sender, TabbedMdiWindowClosingEventArgs e)
        {
            docGraphics_Closing(sender, e);
        }

        private void DockMan_ToolWindowDragged(object sender, EventArgs e) { }

        private void DockMan_ToolWindowDragging(object sender, System.ComponentModel.CancelEventArgs e) { }

        private void DockMan_ToolWindowLayoutLoaded(object sender, EventArgs e) { }

        private void tlStripLighting_MouseDown(object sender, MouseEventArgs e) { }

        /// <summary>
        /// Credits are refreshed only when the panel becomes visible; passing true sets Visible to
        /// the value it already has, so this handler is not raised again.
        /// </summary>
        private void staStrpLicense_VisibleChanged(object sender, EventArgs e)
        {
            if (staStrpLicense.Visible) UpdateCreditInfo(true);
        }

        /// <summary>
        /// With no network engine the text ends after "Credits: " with no number.
        /// </summary>
        private void UpdateCreditInfo(bool visible)
        {
            string text = "Credits: " + (net == null ? "" : net.GetCredits().ToString());
            sbpLicense.Text = text;
            staStrpLicense.Text = text;
            staStrpLicense.Visible = visible;
        }

        /// <summary>
        /// Shows the server's timing override on both status bars.
        /// </summary>
        private void TimingOverrideEvent(object sender, bool enabled, DateTime from, DateTime to)
        {
            // The text is built from the arguments with the general short date and time format of
            // the current culture, e.g. "Override 01/02/2024 08:00 - 01/02/2024 18:00"; when
            // disabled the dates are left out.
            string text = enabled ? "Override " + from.ToString("g") + " - " + to.ToString("g") : "Override";
            // The server raises this event off the UI thread, so the call reposts itself onto the
            // form's thread with the same arguments before touching the status bars.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => TimingOverrideEvent(sender, enabled, from, to)));
                return;
            }
            TimingOverridePanel.Text = text;
            stastrpTimingOverride.Text = text;
        }

        /// <summary>
        /// Lets the user view and set the server's timing override.
        /// </summary>
        private void ShowTimingOverride()
        {
            // The whole override is read once, edited in the dialog and written back only when the
            // user presses OK; Cancel or closing the dialog leaves the server untouched.
            var timingOverride = projectServer.TimingOverride;
            using (var form = new Form { Text = "Timing Override", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 130), MaximizeBox = false, MinimizeBox = false })
            {
                var chk = new CheckBox { Text = "Override enabled", Checked = timingOverride.Enabled, Location = new Point(12, 12), AutoSize = true };
                // A stored date earlier than DateTimePicker.MinimumDateTime, such as an unset
                // DateTime.MinValue, cannot be assigned to a picker, so the picker starts at the
                // current time instead.
                var dtFrom = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy HH:mm", Value = timingOverride.OverrideFrom < DateTimePicker.MinimumDateTime ? DateTime.Now : timingOverride.OverrideFrom, Location = new Point(12, 40), Width = 270 };
                var dtTo = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy HH:mm", Value = timingOverride.OverrideTo < DateTimePicker.MinimumDateTime ? DateTime.Now : timingOverride.OverrideTo, Location = new Point(12, 68), Width = 270 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(126, 98) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(207, 98) };
                form.Controls.AddRange(new Control[] { chk, dtFrom, dtTo, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(this) != DialogResult.OK) return;
                timingOverride.Enabled = chk.Checked;
                timingOverride.OverrideFrom = dtFrom.Value;
                timingOverride.OverrideTo = dtTo.Value;
                // The edited value is assigned back through the TimingOverride property before the
                // status bars are updated, so they show what was sent rather than what was read.
                projectServer.TimingOverride = timingOverride;
                TimingOverrideEvent(this, timingOverride.Enabled, timingOverride.OverrideFrom, timingOverride.OverrideTo);
            }
        }

        private void processHeatmapPanels()
        {
            // Entries are kept per document key; keys whose document is no longer open are
            // removed, and the keys are copied to a list first so the collection is not changed
            // while it is being enumerated.
            if (heatmapPanels == null) return;
            var openKeys = DockMan.ActiveDocuments.Cast<TabbedMdiWindow>().Select(x => x.Key).ToList();
            foreach (var key in heatmapPanels.Keys.Where(k => !openKeys.Contains(k)).ToList())
                heatmapPanels.Remove(key);
            // Heatmap controller tool windows are keyed "dtHeatmapController_" plus their
            // document's key; only the one for the selected document is shown, and all are hidden
            // when no document is selected.
            foreach (ToolWindow tw in DockMan.ToolWindows.Cast<ToolWindow>().Where(t => t.Key.StartsWith("dtHeatmapController_")))
                tw.Visible = DockMan.SelectedDocument != null && tw.Key == "dtHeatmapController_" + DockMan.SelectedDocument.Key;
        }

        #endregion

        #region Floors

        /// <summary>
        /// Opens a floor plan as a document tagged with its floor args, or activates it when it is
        /// already open. The drawing files are fetched from the server into the local resource
        /// folder first.
        /// </summary>
        private void ShowView(object sender, DisplayFloorArgs args)
        {
            // A floor that is already open as a graphic document is activated and made current
            // instead of being opened a second time.
            if (args == null) return;
            foreach (DocumentWindow doc in DockMan.DocumentWindows.Cast<DocumentWindow>())
            {
                if (doc.Tag is DisplayFloorArgs open && open.ProjectNodeID == args.ProjectNodeID && doc.Controls.Count > 0 && doc.Controls[0] is GraphicWindow)
                {
                    doc.Activate();
                    currentGraphicView = (GraphicWindow)doc.Controls[0];
                    return;
                }
            }
            // Every drawing for the project is read from the local resource folder for the project
            // name on ResourceInterface's default drive.
            string rootpath = ResourceInterface.DefaultDrive + "Zalvanix\\Resources\\Client\\" + projectServer.GetProjectName() + "\\";
            // The lamp and group files are the database names with ".dbf" replaced by ".xml", e.g.
            // "floor1.dbf" becomes "floor1.xml"; Replace changes every occurrence in the name.
            string lampXml = args.LampDb.Replace(".dbf", ".xml");
            string groupXml = args.GroupDb.Replace(".dbf", ".xml");
            // Server details are fetched before the three files are requested, and the resource
            // object is disposed once the files are local, before the drawing is opened from them.
            using (ResourceInterface objResource = new ResourceInterface(projectServer))
            {
                objResource.GetDetailsFromServer();
                objResource.GetLatestVersion(args.Dwg);
                objResource.GetLatestVersion(lampXml);
                objResource.GetLatestVersion(groupXml);
            }
            var graphic = new GraphicWindow();
            graphic.Dock = DockStyle.Fill;
            graphic.ShapeCreator = shapeCreator;
            // The window starts with the block for the lamp type chosen in the toolbar when that
            // text has a block code; otherwise its default block stays.
            if (GraphicWindow.LampTextToCodeLookup.TryGetValue(currLampSel, out string block)) graphic.SetCurrentBlock = block;
            graphic.FloorName = args.FloorName;
            graphic.OpenDrawing(rootpath + args.Dwg, rootpath + lampXml, rootpath + groupXml);
            if (!string.IsNullOrEmpty(args.CadLayers)) graphic.VisibleCadLayers = args.CadLayers;
            if (!string.IsNullOrEmpty(args.GraphicLayers)) graphic.VisibleGraphicalLayers = args.GraphicLayers;
            DataRow row = args.DataRow;
            // A saved clip rectangle is applied only when the row has the first corner column and
            // it is not null; the other three corner values are then read as doubles in the order
            // x1, y1, x2, y2.
            if (row != null && row.Table.Columns.Contains("cliprectangle_x1") && row["cliprectangle_x1"] != DBNull.Value)
                graphic.ClipRectangle = new[] { Convert.ToDouble(row["cliprectangle_x1"]), Convert.ToDouble(row["cliprectangle_y1"]), Convert.ToDouble(row["cliprectangle_x2"]), Convert.ToDouble(row["cliprectangle_y2"]) };

            graphic.DragDropEvent += OnGraphicDrop;
            graphic.DeviceAdded += OnGraphicDeviceAdded;
            graphic.RequestSelected += OnGraphicRequestSelected;
            graphic.BlindControl += OnGraphicWindow_BlindControl;
            graphic.AutoBind += OnAutoBindGraphic;
            graphic.LampDeletedEvent += currentGraphicView_LampDeletedEvent;
            // On every status change the toolbar state is refreshed and the output rule list is
            // told which rules fit the selection, given as "module.function" for each selected
            // object that has a function name.
            graphic.StatusChanged += (s, e) =>
            {
                GraphicStatusChanged(graphic);
                outputRules?.SetOutputRuleViaSelectedLamps(graphic.SelectedObjects.Cast<clsSelectedObject>().Where(o => !string.IsNullOrEmpty(o.funcname)).Select(o => o.modulename + "." + o.funcname).ToList());
            };
            graphic.UpdateDescription += graphic_UpdateDescription;
            graphic.EmSensorMenuItemEvent += graphic_EmSensorMenuItemEvent;
            graphic.FunctionalBlockCheck += graphic_FunctionalBlockCheck;
            // These are delegates rather than events, so the graphic window calls back into the
            // form to answer its questions and to run module commands.
            graphic.isEnhacedEmergencies = graphic_isEnhacedEmergencies;
            graphic.ExecuteModuleCommand = graphic_ExecuteModuleCommand;
            graphic.NetworkOnlineEvent = graphic_NetworkOnlineEvent;
            graphic.addressingModeActive = graphic_addressingModeActive;
            graphic.addressingModeAddressDevice = graphic_addressingModeAddressDevice;
            graphic.TryGetEstimationItem = graphic_TryGetEstimationItem;
            graphic.GetAllEstimationItems = graphic_GetAllEstimationItems;
            graphic.ChangeModuleText = graphic_ChangeModuleText;
            graphic.GetSelectedEstimObject = graphic_GetSelectedEstimObject;

            MakeGraphicWindowMenus(graphic);
            graphic.Access = currentUser;
            // Emergency test results are loaded only when the lamp file arrived locally; a floor
            // without one opens with none.
            if (File.Exists(rootpath + lampXml))
                graphic.EmTestResults = GetInsertedObjectState(rootpath + lampXml);

            // The key is "Floor" plus the node id, and the tag holds the floor args, which the
            // reuse check above and IsFloorOpen look for.
            var docWin = new DocumentWindow(DockMan, "Floor" + args.ProjectNodeID, args.FloorName, 1, graphic);
            docWin.Tag = args;
            // Every opened graphic is added to arrayGraphicWindows, which the lamp status handler
            // walks to repaint lamps on all open floors.
            arrayGraphicWindows.Add(graphic);
            currentGraphicView = graphic;
            Utility.IsGraphicOpened = true;
            tlStrpBtnExport.Visible = true;
            tlStrpBtnExportXmlFloorInfo.Visible = false;
            SetToolWindowsVisible(true, false);
            docWin.Activate();
            statusBarPanel1.Text = "Floor : " + args.FloorName;
            stastrpPanel1.Text = "Floor : " + args.FloorName;
            buttonVisibilityManager.Update(args);
            // Live status is started only when the lamp file exists, using the status timer
            // interval from the project settings.
            if (File.Exists(rootpath + lampXml))
                EnableStatus(args, getAllLampModules(rootpath + lampXml), getIntParam(ProjectSettings.CONST_ASStatusTimer), graphic);
        }

        /// <summary>
        /// Unlike the reuse check in ShowView, this counts any document tagged with the floor's
        /// args, whether or not it holds a graphic window.
        /// </summary>
        private bool IsFloorOpen(int id)
        {
            return DockMan.DocumentWindows.Cast<DocumentWindow>().Any(w => w.Tag is DisplayFloorArgs a && a.ProjectNodeID == id);
        }

        private void ClearEstimaItemSelection()
        {
            _estimationView.SelectedEstimItem = null;
        }

        /// <summary>
        /// Invoke waits until the line is written, so a caller on another thread is held until the
        /// UI thread has handled it.
        /// </summary>
        private void ConsoleWrite(string text)
        {
            if (debugConsole.InvokeRequired)
                debugConsole.Invoke(new Action(() => debugConsole.WriteLine(text)));
            else
                debugConsole.WriteLine(text);
        }

        private void OnFindOnDrawing(string module, string funcName)
        {
            // Only floors with a lamp database are searched for lamps; the group search below
            // looks only at floors with a group database.
            findOnDrawing(module, funcName, BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Where(a => !string.IsNullOrEmpty(a.LampDb)));
        }

        private void OnFindGroupsOnDrawing(string module, string funcName)
        {
            findOnDrawing(module, funcName, BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Where(a => !string.IsNullOrEmpty(a.GroupDb)));
        }

        /// <summary>
        /// Opens the first floor whose drawing holds the module (and block, when given) and selects it.
        /// </summary>
        private void findOnDrawing(string module, string funcName, IEnumerable<DisplayFloorArgs> floors)
        {
            foreach (var floor in floors)
            {
                // For each candidate floor the drawings holding the object are asked for again,
                // and the floor is used only when its name is among them.
                if (!ObjectExistsInDrawings(module, funcName).Contains(floor.FloorName)) continue;
                ShowView(this, floor);
                // ShowView makes the opened or activated floor the current view, so the selection
                // is cleared and set on that floor; a null or empty function name selects the
                // module alone.
                currentGraphicView.UnSelectEverything();
                if (string.IsNullOrEmpty(funcName))
                    currentGraphicView.SelectObject(module, "");
                else
                    currentGraphicView.SelectObject(module, funcName);
                currentGraphicView.PanToSelected("");
                return;
            }
            // Reached only when no floor in the list holds the object.
            MessageBox.Show("Module " + module + " not found on the graphic");
        }

        #endregion

        #region Users and rights

        /// <summary>
        /// Applies the current user's rights and the project's licences to the menus and toolbars.
        /// </summary>
        private void setUI()
        {
            // Login and logout menu items are always in opposite states.
            mnuUsrLogin.Enabled = !isUserLoggedIn;
            mnuUsrLogout.Enabled = isUserLoggedIn;
            mnuRuleEditor.Enabled = currentUser.HasAccessTo(AccessRights.Features.DesignOptionsRead);
            // Energy statistics need both a valid licence and the user's right; either one missing
            // hides and disables the button.
            bool energy = GetAllowed(LicenseTypes.EnergyReporting, AccessRights.Features.EnergyTracking);
            tsbEnergyStats.Visible = energy;
            tsbEnergyStats.Enabled = energy;
        }

        private void loginDlg_userLogged(object sender, UserLogEventArgs e)
        {
            // The new rights reach the log, both explorer views and the status bars before the
            // menus and graphic window menus are rebuilt from them.
            currentUser = e.Rights;
            isUserLoggedIn = true;
            NLogManager.UserName = currentUser.UserName;
            NetworkView1.Access = currentUser;
            BuildingView1.Access = currentUser;
            UserStausPanel.Text = "Current user: " + currentUser.UserName;
            staStrpUserStatus.Text = "Curr. User:" + currentUser.UserName;
            setUI();
            MakeGraphicWindowMenus();
        }

        /// <summary>
        /// Special access works as a login that ends by itself after the granted minutes.
        /// </summary>
        private void loginDlg_specialAccess(object sender, UserLogEventArgs e)
        {
            // The login is applied first, then a one-shot timer is started that logs the user out
            // when the granted minutes end.
            loginDlg_userLogged(sender, e);
            accessDuration = e.AccessDuration;
            timeRemaining = DateTime.Now.AddMinutes(accessDuration);
            // Any timer from an earlier special access is disposed so it cannot log out this
            // session early.
            accessTimer?.Dispose();
            // Minutes become milliseconds, e.g. 15 minutes gives 900000; SynchronizingObject makes
            // the Elapsed handler run on the form's thread, where the logout touches controls.
            accessTimer = new System.Timers.Timer(accessDuration * 60000.0) { AutoReset = false, SynchronizingObject = this };
            accessTimer.Elapsed += (s, a) => mnuUsrLogout_Click(this, EventArgs.Empty);
            accessTimer.Start();
        }

        private void mnuUsrLogin_Click(object sender, EventArgs e)
        {
            using (var loginDlg = new Login(projectServer))
            {
                // Both handlers are attached before the dialog is shown, since the dialog raises
                // them while it is open.
                loginDlg.UserLogged += new LogStatusEventHandler(loginDlg_userLogged);
                loginDlg.SpecialAccess += new LogStatusEventHandler(loginDlg_specialAccess);
                loginDlg.ShowDialog();
            }
            // The form is shown here when login happened while it was still hidden.
            if (!Visible) Show();
        }

        private void mnuUsrLogout_Click(object sender, EventArgs e)
        {
            // Stopping the timer keeps a special access timer from running a second logout after a
            // manual one.
            accessTimer?.Stop();
            // After logout the user gets the rights built from the default access string, and
            // every view and menu is refreshed from them just as at login.
            currentUser = new AccessRights(AccessRights.CreateAccessString());
            isUserLoggedIn = false;
            NLogManager.UserName = currentUser.UserName;
            NetworkView1.Access = currentUser;
            BuildingView1.Access = currentUser;
            UserStausPanel.Text = "Current user: <None>";
            staStrpUserStatus.Text = "Curr. User:<None>";
            setUI();
            MakeGraphicWindowMenus();
        }

        private bool GetAllowed(LicenseTypes license, AccessRights.Features feature)
        {
            return projectServer.IsLicenseValid(license) && currentUser.HasAccessTo(feature);
        }

        #endregion

        #region Network view events

        private void OnNetworkChange(object sender, string networkName)
        {
            // Network events arrive off the UI thread, so the handler reposts itself with
            // BeginInvoke before setting the status text.
            if (InvokeRequired) { BeginInvoke(new Action(() => OnNetworkChange(sender, networkName))); return; }
            stsNetwork.Text = "Network: " + networkName;
            stastrpNetwork.Text = "Network: " + networkName;
        }

        /// <summary>
        /// Stores a module's lamp status and repaints its lamps on every open floor.
        /// </summary>
        private void OnLampStatusChanged(object sender, string module, string lampStatus)
        {
            if (InvokeRequired) { BeginInvoke(new Action(() => OnLampStatusChanged(sender, module, lampStatus))); return; }
            foreach (GraphicWindow graphic in arrayGraphicWindows)
            {
                // A floor whose status devices lack the module does not show it and is skipped.
                if (graphic.StatusDevices[module] == null) continue;
                graphic.StatusDevices[module].LampStatus = lampStatus;
                graphic.Status(module, lampStatus, GraphicWindow.StatusTypes.Lights);
            }
            // The update manager is told only when its lazy value has already been created, so a
            // status event never creates it.
            if (_updateMgr != null && _updateMgr.IsValueCreated) updateMgr.UpdateReceived(module);
        }

        private void OnLampFailureChanged(object sender, string module, string lamp, bool failed)
        {
            if (InvokeRequired) { BeginInvoke(new Action(() => OnLampFailureChanged(sender, module, lamp, failed))); return; }
            // A failure change recounts the accumulated lamp errors rather than changing one lamp.
            AccumulatedLampErrors();
            if (_updateMgr != null && _updateMgr.IsValueCreated) updateMgr.UpdateReceived(module);
        }

        private void OnBallastFailureChanged(object sender, string module, string lamp, bool failed)
        {
            // No thread check is needed here because ConsoleWrite marshals to the console's thread
            // itself.
            ConsoleWrite("Ballast " + (failed ? "failure" : "restored") + ": " + module + "." + lamp);
        }

        private void OnNetworkEngine_LicenseEvent(object sender, string licenseMessage)
        {
            if (InvokeRequired) { BeginInvoke(new Action(() => OnNetworkEngine_LicenseEvent(sender, licenseMessage))); return; }
            ConsoleWrite(licenseMessage);
            // The credit count is refreshed without changing whether the licence panel is shown.
            UpdateCreditInfo(staStrpLicense.Visible);
        }

        #endregion

        #region Lighting command helpers

        /// <summary>
        /// Buswire lamps hang off an interface 1616 module and are named lamp&lt;N&gt;.
        /// </summary>
        private bool isBuswireLamp(string programmeID, string funcname)
        {
            return (programmeID == ProgrammeIDs.Metro1616 || programmeID == ProgrammeIDs.Metro1616FT5000) && isLamp(funcname);
        }

        private bool isValidDevice(string module, string func)
        {
            // The function name must start with one of the known lamp types, ignoring case, and
            // also be a functional block of the module; both must hold.
            return knownLampTypes.Any(t => func.StartsWith(t, StringComparison.InvariantCultureIgnoreCase)) && isFunctionalBlock(module, func);
        }

        private void logLightingCommand(int code, string module, string func, string level)
        {
            // The code picks a pair of strings: the first is the log title and the second a format
            // whose {0} takes the level, logged as "module.function: " plus the formatted text.
            string[] msg = lightCommandMsgs[code];
            dataServer.AddEventLogEntry((int)Zalvanix.ZMC.Server.DataServer.EventLogItemCategory.Other, 0, msg[0], module + "." + func + ": " + string.Format(msg[1], level), 0, false);
        }

        /// <summary>
        /// "75.0 1" gives "75": the level before the decimal point.
        /// </summary>
        private string formatSwitchValueAsNumber(string value)
        {
            // Only the text before the first space and then before the first dot is kept; "100"
            // stays "100" and an empty string stays empty.
            return value.Split(' ')[0].Split('.')[0];
        }

        #endregion

        #region Graphic toolbar

        /// <summary>
        /// The graphic toolbar dispatcher: switches on the item name and skips disabled items.
        /// Items with handlers of their own fall to the default case.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Menu items reach here through clickGraphicItem as well, so a disabled toolbar button
            // also blocks its menu item, and nothing happens while no floor is open.
            if (!e.ClickedItem.Enabled || currentGraphicView == null) return;
            switch (e.ClickedItem.Name)
            {
                case "tlbtnZoomOverview":
                    // The overview form is created once for the current view and reused until it
                    // is disposed.
                    if (overviewControl == null || overviewControl.IsDisposed) overviewControl = new FrmOverview(currentGraphicView);
                    overviewControl.Show(this);
                    break;
                case "tlbtnZoomSelect": currentGraphicView.State = GraphicWindow.States.ZoomWindow; break;
                case "tlbtnZoomExtents": currentGraphicView.ZoomExtents(); break;
                case "tlbtnZoom100": currentGraphicView.Zoom100(); break;
                case "tlbtnPan": currentGraphicView.State = GraphicWindow.States.Pan; break;
                case "tlbtnZoomPlus": currentGraphicView.ZoomIn(); break;
                case "tlbtnZoomMinus": currentGraphicView.ZoomOut(); break;
                case "tlbtnZoomPrevious": currentGraphicView.ZoomPrevious(); break;
                case "tlbtnStateSelect": currentGraphicView.State = GraphicWindow.States.Start; break;
                case "tlbtnUnselect": currentGraphicView.UnSelectEverything(); break;
                case "tlbtnWindowSelect": currentGraphicView.State = GraphicWindow.States.WindowSelect; break;
                case "tlbtnEditMode": currentGraphicView.SwitchToEditMode(); break;
                case "tlbtnTempFill": currentGraphicView.TempFill = !currentGraphicView.TempFill; break;
                case "tlbtnLampShapeRect":
                case "tlbtnLampShapeSq":
                case "tlbtnLampShapeRd":
                    lampClicked(e.ClickedItem, EventArgs.Empty);
                    break;
                case "tlbtnLampShapeEmergSensor":
                    // The emergency sensor is passed as a new button titled "Emergency Lamp" with
                    // the clicked item's image, so lampClicked sees that text instead of the
                    // toolbar item.
                    lampClicked(new ToolStripButton("Emergency Lamp", e.ClickedItem.Image), EventArgs.Empty);
                    break;
                case "tlbtnDropLampMode": currentGraphicView.SingleLampMode = !currentGraphicView.SingleLampMode; break;
                case "tlbtnCreateGroup":
                    // The previous group is kept in OldGroup before the new selection replaces it;
                    // an empty selection creates no group.
                    OldGroup = NewGroup;
                    NewGroup = currentGraphicView.GetUniqueSelectedObjects();
                    if (NewGroup.Count > 0) currentGraphicView.CreateGroup(NewGroup);
                    break;
                case "tlbtnRegime": currentGraphicView.State = GraphicWindow.States.StateSelect; break;
                case "tlbtnProperties": currentGraphicView.ShowProperties(); break;
                case "tlbtnType":
                    // The selected objects change to the block of the lamp type currently chosen,
                    // and only when that type has a block code.
                    if (currLampSel != null && GraphicWindow.LampTextToCodeLookup.TryGetValue(currLampSel, out string block))
                        currentGraphicView.ChangeSelectedBlock(block);
                    break;
                case "tlbtnLayers": currentGraphicView.ShowLayersDialog(); break;
                case "tlbtnBlockText": currentGraphicView.ShowBlockText = !currentGraphicView.ShowBlockText; break;
                case "tlbtnRuntime":
                    // The runtime panel is built for the current floor id and docked on the right
                    // only when none exists; while one is open a click does nothing.
                    if (runtimePanel == null || runtimePanel.IsDisposed)
                    {
                        runtimePanel = new RuntimePanel(dataServer, net, CurrentFloorID);
                        new ToolWindow(DockMan, "dtRuntimePanel", "Lamp panel", 3, runtimePanel).DockTo(DockMan, DockOperationType.DockRight);
                    }
                    break;
                case "tlbtnWebPublish":
                    // With no web path set the publish stops with a message; otherwise the folder
                    // is created if needed and the view is saved as "<floor name>.png" at its
                    // current on-screen size.
                    if (string.IsNullOrEmpty(webPath))
                    {
                        MessageBox.Show("No web path is set for this project.", "Web publish");
                        break;
                    }
                    Directory.CreateDirectory(webPath);
                    using (var bmp = new Bitmap(currentGraphicView.Width, currentGraphicView.Height))
                    {
                        currentGraphicView.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                        bmp.Save(Path.Combine(webPath, getCurrDisplayFloorArg().FloorName + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                    }
                    break;
                case "tlbtntelephoneGroup": ShowClientDialog(1); break;
                case "tlbtnFixCorHold":
                    if (!currentGraphicView.IsSelected(true)) break;
                    // Each corridor controller bound to a selected lamp sends the value it holds
                    // down its binding again.
                    foreach (string hub in currentGraphicView.SelectedObjects.Cast<clsSelectedObject>().SelectMany(o => net.ReturnRelatedHubs(o.modulename, o.funcname, "")).Distinct().ToList())
                    {
                        string[] parts = hub.Split('.');
                        // Only hub names of exactly three dot-separated parts whose middle part
                        // starts with "CorridorCntr" are set again, each to the value read from it
                        // just before.
                        if (parts.Length == 3 && parts[1].StartsWith("CorridorCntr"))
                            net.SetNetworkVariable(parts[0], parts[1], parts[2], net.GetNVValue(parts[0], parts[1], parts[2]));
                    }
                    break;
                case "tlstrpbtnPrint": currentGraphicView.Print(); break;
                case "tlStrpBtnCropPDF":
                    // The button toggles: a cropped view loses its clip rectangle, an uncropped
                    // one is clipped to what is on screen.
                    currentGraphicView.ClipRectangle = currentGraphicView.IsGraphicCropped() ? null : currentGraphicView.ViewRectangle;
                    GraphicStatusChanged(currentGraphicView);
                    break;
                case "tlStrpBtnExport":
                    // The export holds one "Id" column with a row per inserted object, and the
                    // suggested file name is the trimmed project name, an underscore and the floor
                    // name.
                    var ds = new DataSet();
                    var objects = ds.Tables.Add("Objects");
                    objects.Columns.Add("Id");
                    foreach (string id in currentGraphicView.GetAllInsertedObjectWithIds()) objects.Rows.Add(id);
                    exportToExcel(ds, projectServer.GetProjectName().Trim() + "_" + getCurrDisplayFloorArg().FloorName);
                    break;
            }
        }

        private void tlStrpBtnDetailText_Click(object sender, EventArgs e)
        {
            if (currentGraphicView == null) return;
            // The DETAILTEXT layer follows the button's checked state, then the view is redrawn to
            // show it.
            if (tlStrpBtnDetailText.Checked)
                currentGraphicView.LayerOn("DETAILTEXT");
            else
                currentGraphicView.LayerOff("DETAILTEXT");
            currentGraphicView.RefreshDisplay();
        }

        /// <summary>
        /// Menu items go through the toolbar dispatcher with the toolbar's own item, so the
        /// dispatcher's name switch and its enabled and open-floor checks apply to menus too.
        /// </summary>
        private void clickGraphicItem(ToolStripItem item)
        {
            toolStrip1_ItemClicked(toolStrip1, new ToolStripItemClickedEventArgs(item));
        }

        private void mnuAcGraZoomOverview_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnZoomOverview);
        private void mnuAcGraZoomSelect_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnZoomSelect);
        private void mnuAcGraZoomExtens_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnZoomExtents);
        private void mnuAcGraZoom100_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnZoom100);
        private void mnuAcGraZoomPlus_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnZoomPlus);
        private void mnuAcGraZoomMinus_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnZoomMinus);
        private void minusPrevious_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnZoomPrevious);
        private void mnuAcGraPan_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnPan);
        private void mnuAcGraStateSelect_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnStateSelect);
        private void mnuAcGraUnSelect_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnUnselect);
        private void mnuAcGraEditMode_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnEditMode);
        private void mnuAcGraTempFill_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnTempFill);
        private void mnuAcGraSingleLampMode_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnDropLampMode);
        private void mnuAcGraCreateGroup_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnCreateGroup);
        private void mnuToCreateGroup_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnCreateGroup);
        private void mnuAcGraRegime_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnRegime);
        private void mnuAcGraProperties_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnProperties);
        private void mnuAcGraType_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnType);
        private void mnuAcShpRound_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnLampShapeRd);
        private void mnuAcShpRectangle_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnLampShapeRect);
        private void mnuAcShpSquare_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnLampShapeSq);
        private void mnuAcShpEmergSensor_Click(object sender, EventArgs e) => clickGraphicItem(tlbtnLampShapeEmergSensor);
        /// <summary>
        /// The module shape goes straight to lampClicked with a new "Module" button, bypassing the
        /// dispatcher and its enabled check.
        /// </summary>
        private void mnuAcShpModule_Click(object sender, EventArgs e) => lampClicked(new ToolStripButton("Module", mnuAcShpModule.Image), EventArgs.Empty);

        #endregion

        #region Action menu

        /// <summary>
        /// Action menu items run the lighting toolbar's handler with the toolbar's own items, so
        /// both paths behave the same.
        /// </summary>
        private void clickLightingItem(ToolStripItem item)
        {
            tlStripLighting_ItemClicked(tlStripLighting, new ToolStripItemClickedEventArgs(item));
        }

        private void mnuAcMaOn_Click(object sender, EventArgs e) => clickLightingItem(tlStrpBtnOn);
        private void mnuACMaOff_Click(object sender, EventArgs e) => clickLightingItem(tlStrpBtnOff);
        private void mnuAcManDim_Click(object sender, EventArgs e) => clickLightingItem(tlStrpBtnDim);
        private void mnuEmerTest_Click(object sender, EventArgs e) => clickLightingItem(tlStrpBtnEtest);
        private void mnuACTime_Click(object sender, EventArgs e) => clickLightingItem(tlStrpTiming);
        private void mnuACTelephone_Click(object sender, EventArgs e) => clickLightingItem(tlStrpBtnTelephone);
        private void mnuACLocalPC_Click(object sender, EventArgs e) => clickLightingItem(tlStrpBtnInternet);

        #endregion

        #region File, Edit, Tools, Options, Help

        private void mnuFiProjectInfo_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Project: " + projectServer.GetProjectName() + "\nProject key: " + dataServer.GetProjectKey() + "\nProject GUID: " + projectServer.ProjectGUID + "\nServer: " + serverURL, "Project Information");
        }

        /// <summary>
        /// Asks the server for a backup of the project database into a chosen folder.
        /// </summary>
        private void mnuFiBackupProjectData_Click(object sender, EventArgs e)
        {
            using (var fbd = new FolderBrowserDialog { Description = "Backup folder" })
            {
                if (fbd.ShowDialog(this) != DialogResult.OK) return;
                // The backup is made by the server into the chosen path, and the string it returns
                // is shown as the result.
                MessageBox.Show(projectServer.BackupProjectDatabase(fbd.SelectedPath), "Backup Project Database");
            }
        }

        private void mnuFiExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Edit commands are sent as keystrokes, so they act on whichever control has the keyboard
        /// focus.
        /// </summary>
        private void mnuEdUndo_Click(object sender, EventArgs e) => SendKeys.Send("^z");
        private void mnuEdCut_Click(object sender, EventArgs e) => SendKeys.Send("^x");
        private void mnuEdCopy_Click(object sender, EventArgs e) => SendKeys.Send("^c");
        private void mnuEdPaste_Click(object sender, EventArgs e) => SendKeys.Send("^v");

        private void mnuEdGoto_Click(object sender, EventArgs e)
        {
            string id = inputBox("Object id (module.block):", "Goto");
            if (string.IsNullOrEmpty(id) || currentGraphicView == null) return;
            // The id is split at its last dot, so "M1.lamp2" selects function lamp2 of module M1,
            // "A.B.C" selects C of "A.B", and an id without a dot selects the module alone.
            int dot = id.LastIndexOf('.');
            currentGraphicView.UnSelectEverything();
            currentGraphicView.SelectObject(dot < 0 ? id : id.Substring(0, dot), dot < 0 ? "" : id.Substring(dot + 1));
            currentGraphicView.PanToSelected();
        }

        private void mnuEdProjectNotes_Click(object sender, EventArgs e)
        {
            // Project notes are a single window reused until disposed.
            if (projNotes == null || projNotes.IsDisposed) projNotes = new ProjectNotes(projectServer);
            projNotes.Show(this);
        }

        private void mnuUsrConfigureUsers_Click(object sender, EventArgs e)
        {
            DataSet users = dataServer.GetUserData();
            using (var form = new Form { Text = "Configure Users", Size = new Size(600, 400), StartPosition = FormStartPosition.CenterParent })
            {
                // The grid edits the user DataSet in place; only the Save button sends it back to
                // the server, and closing the form any other way sends nothing.
                var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = users.Tables[0] };
                var save = new Button { Text = "Save", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(grid);
                form.Controls.Add(save);
                if (form.ShowDialog(this) == DialogResult.OK) dataServer.SetUserData(users);
            }
        }

        private void showToolWindow(ToolWindow tw)
        {
            // Show alone can leave a hidden or docked window behind others, so it is also
            // activated.
            tw.Show();
            tw.Activate();
        }

        private void mnuToNetworkExplorer_Click(object sender, EventArgs e) => showToolWindow(twNetwork);
        private void mnuToBuildingExplorer_Click(object sender, EventArgs e) => showToolWindow(twBuilding);
        private void mnuToMonitorExplorer_Click(object sender, EventArgs e) => showToolWindow(twMonitor);
        private void mnuToEstimationExplorer_Click(object sender, EventArgs e) => showToolWindow(twEstimation);
        private void mnuToConsoleDebugger_Click(object sender, EventArgs e) => showToolWindow(twDebugConsole);

        private void mnuToToolBar_Click(object sender, EventArgs e)
        {
            tlStripLighting.Visible = !tlStripLighting.Visible;
        }

        private void mnuToGraphicToolBar_Click(object sender, EventArgs e)
        {
            toolStrip1.Visible = !toolStrip1.Visible;
        }

        private void mnuToTaskList_Click(object sender, EventArgs e)
        {
            // The task list window is found by its key or created once, then docked at the bottom
            // on every call.
            var tw = DockMan.ToolWindows.Cast<ToolWindow>().FirstOrDefault(t => t.Key == "dtTaskList")
                     ?? new ToolWindow(DockMan, "dtTaskList", "Task List", 3, taskList1);
            tw.DockTo(DockMan, DockOperationType.DockBottom);
            showToolWindow(tw);
        }

        private void mnuToColorOptions_Click(object sender, EventArgs e)
        {
            using (var colorOptions = new ColorOptions(frontPage))
                colorOptions.ShowDialog(this);
        }

        private void mnuToVisualBuilder_Click(object sender, EventArgs e)
        {
            // The visual builder is created once and found again through the document tagged with
            // the same instance.
            if (graphica == null || graphica.IsDisposed)
                graphica = new Zalvanix.ZMC.Client.Visual.Graphica(projectServer, net);
            var doc = DockMan.DocumentWindows.Cast<DocumentWindow>().FirstOrDefault(d => d.Tag == graphica)
                      ?? new DocumentWindow(DockMan, "dtVisualBuilder", "Visual Builder", 1, graphica) { Tag = graphica };
            doc.Activate();
        }

        private void mnuToEventLog_Click(object sender, EventArgs e)
        {
            showGrid("Event Log", dataServer.GetEventLog());
        }

        private void mnuToErrorWizard_Click(object sender, EventArgs e)
        {
            // Only event log rows whose title is exactly "Error" are shown.
            showGrid("Error Wizard", new DataView(dataServer.GetEventLog(), "title = 'Error'", "", DataViewRowState.CurrentRows).ToTable());
        }

        private void mnuToResourceManager_Click(object sender, EventArgs e)
        {
            var files = new DataTable();
            files.Columns.Add("File");
            files.Columns.Add("Modified", typeof(DateTime));
            // The list is empty when the local folder does not exist.
            if (Directory.Exists(localPath))
                foreach (var file in new DirectoryInfo(localPath).GetFiles())
                    files.Rows.Add(file.Name, file.LastWriteTime);
            showGrid("Resource Manager", files);
        }

        private void mnuToBackupSchedule_Click(object sender, EventArgs e)
        {
            // The current time-out is offered as the default; cancelling or clearing the text
            // leaves the setting unchanged.
            string value = inputBox("Backup command time-out (seconds):", "Backup Schedule", projectServer.GetKeyValue(ProjectSettings.CONST_BackupCommandTimeOut));
            if (!string.IsNullOrEmpty(value)) projectServer.SetKeyValue(ProjectSettings.CONST_BackupCommandTimeOut, value);
        }

        private void mnuOpenBinding_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog { Filter = "Binding log|*.txt;*.log|All Files|*.*", Title = "Open Logged Binding" })
            {
                if (ofd.ShowDialog(this) != DialogResult.OK) return;
                // Every line of the chosen file is kept in bindingArray and echoed to the debug
                // console, which is then brought forward.
                bindingArray = new System.Collections.ArrayList(File.ReadAllLines(ofd.FileName));
                foreach (string line in bindingArray) debugConsole.WriteLine(line);
                showToolWindow(twDebugConsole);
            }
        }

        /// <summary>
        /// Returns null on cancel, so callers treat cancel and an empty answer alike.
        /// </summary>
        private static string inputBox(string prompt, string title, string defaultText = "")
        {
            using (var box = new InputBox(prompt, title, defaultText))
                return box.ShowDialog() == DialogResult.OK ? box.Result : null;
        }

        /// <summary>
        /// The table is shown read-only in a modal form, so any change has to go through its own
        /// command.
        /// </summary>
        private void showGrid(string title, DataTable table)
        {
            using (var form = new Form { Text = title, Size = new Size(700, 450), StartPosition = FormStartPosition.CenterParent })
            {
                form.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true });
                form.ShowDialog(this);
            }
        }

        private void mnuOpDropInputDevice_Click(object sender, EventArgs e)
        {
            // The menu check is toggled first and then stored as "True" or "False".
            mnuOpDropInputDevice.Checked = !mnuOpDropInputDevice.Checked;
            projectServer.SetKeyValue(ProjectSettings.DropInputs, mnuOpDropInputDevice.Checked ? "True" : "False");
        }

        private void mnuOpMoMonitoringRules_Click(object sender, EventArgs e) => showToolWindow(twMonitor);
        private void mnuOpMoConfigureAlways_Click(object sender, EventArgs e) => showToolWindow(twMonitor);
        private void mnuOpSetupAutoBindSession_Click(object sender, EventArgs e) => OnAutoBindGraphic(this, EventArgs.Empty);
        private void mnuOpEndAutoBindSession_Click(object sender, EventArgs e) => currentGraphicView?.UnSelectEverything();

        private void mnuHeContents_Click(object sender, EventArgs e) => mnuHeShowHomePage_Click(sender, e);
        private void mnuHeSearch_Click(object sender, EventArgs e) => mnuHeShowHomePage_Click(sender, e);
        private void mnuHeIndex_Click(object sender, EventArgs e) => mnuHeShowHomePage_Click(sender, e);

        private void mnuHeShowHomePage_Click(object sender, EventArgs e)
        {
            // The configured address is opened with the system's default handler; with none set
            // the user is told where to configure it.
            string address = projectServer.NSSWebsiteAddress;
            if (string.IsNullOrEmpty(address))
                MessageBox.Show("No home page is configured. Use Help > Configure Online Support.", "Home Page");
            else
                Process.Start(address);
        }

        private void mnuHeRequestTechnicalSupport_Click(object sender, EventArgs e)
        {
            // The ping is sent whatever the address setting; only the message shown depends on
            // whether an address is configured.
            projectServer.SendNSSSystemPing(true);
            if (string.IsNullOrEmpty(projectServer.NSSWebsiteAddress))
                MessageBox.Show("No online support address is configured. Use Help > Configure Online Support.", "Technical Support");
            else
                MessageBox.Show("A support request was sent to the online support service.", "Technical Support");
        }

        private void mnuHeConfigureOnlineSupport_Click(object sender, EventArgs e)
        {
            using (var options = new frmOptions(projectServer, dataServer))
                options.ShowDialog(this);
        }

        private void mnuHeAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Text + "\nVersion " + Application.ProductVersion + "\nServer: " + serverURL, "About");
        }

        #endregion

        #region Failure screens and client screens

        private void showLampFailures() => showFailures("LampFailures", "Lamp Failures");
        private void showBallastFailures() => showFailures("BallastFailures", "Ballast Failures");
        private void showLocalControlFailures() => showFailures("LocalControlFailures", "Local Control Failures");
        private void showDeviceFailures() => showFailures("DeviceFailures", "Device Failures");
        private void showLowBatteryAlerts() => showFailures("LowBatteryAlerts", "Low Battery Alerts");
        private void showTempAlerts() => showFailures("TempAlerts", "Temperature Alerts");

        /// <summary>
        /// Lists the server's failures of one type. "Open Floor" opens the floor of the picked row
        /// and selects its object, as the battery-failure screen does on Abort.
        /// </summary>
        private void showFailures(string failureType, string title)
        {
            // Each screen asks the server for one failure type and lists it in a read-only,
            // single-row grid.
            DataTable failures = dataServer.GetFailures(failureType);
            using (var form = new Form { Text = title, Size = new Size(700, 450), StartPosition = FormStartPosition.CenterParent })
            {
                var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = failures, ReadOnly = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
                // The button closes the form with Abort, which is how "Open Floor" is told apart
                // from closing the form, which gives Cancel.
                var open = new Button { Text = "Open Floor", Dock = DockStyle.Bottom, DialogResult = DialogResult.Abort };
                form.Controls.Add(grid);
                form.Controls.Add(open);
                if (form.ShowDialog(this) != DialogResult.Abort || grid.CurrentRow == null) return;
                var row = ((DataRowView)grid.CurrentRow.DataBoundItem).Row;
                // The floor is found by matching the row's lampdb value with a floor's lamp
                // database name.
                var floor = BuildingView1.AllNodes.Cast<DisplayFloorArgs>().FirstOrDefault(x => x.LampDb == row["lampdb"].ToString());
                if (floor == null)
                {
                    MessageBox.Show("The object is on no floor plan", title);
                    return;
                }
                ShowView(this, floor);
                currentGraphicView.UnSelectEverything();
                currentGraphicView.SelectObject(row["module"].ToString(), row["device"].ToString());
                // The view pans only when the module and device were found and selected on the
                // floor.
                if (currentGraphicView.SelectedObjects.Count > 0) currentGraphicView.PanToSelected("");
            }
        }

        /// <summary>
        /// Shows how the telephone (1) or local PC (2) client reaches this project's server.
        /// </summary>
        private void ShowClientDialog(int clientType)
        {
            // Any value other than 1 is treated as the local PC client.
            string client = clientType == 1 ? "Telephone client, version " + projectServer.GetKeyValue(ProjectSettings.CONST_ASTelephoneVersion) : "Local PC client";
            MessageBox.Show(client + "\nProject: " + projectServer.GetProjectName() + "\nServer: " + serverURL, clientType == 1 ? "Telephone" : "Local PC");
        }

        private void ShowInternetClientDialog()
        {
            ShowClientDialog(2);
        }

        private IEnumerable<string> selectedHDBModules()
        {
            if (currentGraphicView == null) return Enumerable.Empty<string>();
            // Module names are made distinct before the programme id check, and the list is built
            // once so the network engine is not asked again on each enumeration.
            return currentGraphicView.GetUniqueSelectedObjects().Cast<clsSelectedObject>().Select(o => o.modulename).Distinct()
                .Where(m => net.GetAppDeviceProgrammeID(m) == ProgrammeIDs.DELiHDB).ToList();
        }

        /// <summary>
        /// Starts DALI-group editing for each selected lamp of a DELiHDB module.
        /// </summary>
        private void AssignHDBDeliGroups()
        {
            var modules = selectedHDBModules();
            // Only selected objects on DELiHDB modules start DALI-group editing; with no open
            // floor nothing happens.
            foreach (clsSelectedObject so in currentGraphicView?.GetUniqueSelectedObjects().Cast<clsSelectedObject>().Where(o => modules.Contains(o.modulename)) ?? Enumerable.Empty<clsSelectedObject>())
                currentGraphicView.StartEditDaliGp(so.modulename, so.funcname);
        }

        /// <summary>
        /// Stores the 50 levels each selected DELiHDB module holds as its ceiling levels.
        /// </summary>
        private void UpdateHDBValues()
        {
            foreach (string module in selectedHDBModules())
            {
                // Dim levels 1 to 25 and 26 to 50 are read as two values and joined with a comma
                // before being stored for the module.
                string levels = net.GetNVValue(module, "", ZMCConstants.constNciDaliDim1to25) + "," + net.GetNVValue(module, "", ZMCConstants.constNciDaliDim26to50);
                dataServer.UpdateCeilingLevels(module, levels);
                NLogManager.TraceMessage("Update ceiling levels", "Module,CeilingLevels", string.Join(",", module, levels));
            }
        }

        /// <summary>
        /// Switches whether lamp commands bypass the photocell group controllers.
        /// </summary>
        private void LannerixWaterPhotocell()
        {
            // A missing setting counts as "true", meaning photocell controllers are bypassed;
            // answering Yes stores the opposite as lower-case "true" or "false".
            bool bypass = Convert.ToBoolean(projectServer.GetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff) ?? "true");
            if (MessageBox.Show("Photocell group controllers are " + (bypass ? "bypassed" : "used") + " by lamp commands. Change this?", "Photocells", MessageBoxButtons.YesNo) == DialogResult.Yes)
                projectServer.SetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff, (!bypass).ToString().ToLower());
        }

        private void exportToExcel(DataSet ds, string name)
        {
            // The suggested file name is the given name with ".xlsx"; cancelling writes nothing.
            using (var sfd = new SaveFileDialog { Filter = "Excel Workbook|*.xlsx", FileName = name + ".xlsx" })
            {
                if (sfd.ShowDialog(this) != DialogResult.OK) return;
                Zalvanix.ZMC.Client.Actions.ImportExportHelper.ExportToExcel(ds, sfd.FileName);
            }
        }

        #endregion
    }
}
