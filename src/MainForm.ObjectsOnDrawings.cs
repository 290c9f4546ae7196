/*
 * MainForm handles the main window's menu and status-bar commands and answers calls from other
 * views that need to look up or edit objects on floor drawings. Status-bar clicks are routed by
 * which label was hit. The lamp-failure pop-up is kept in a single field, and its closing handler
 * stores the snooze time and clears that field. The settings handler re-reads project keys to
 * reset the timeout timer and to start or stop auto-commissioning. Each drawing lookup opens its
 * own ResourceInterface over every floor's LampDb. Deleting an emergency device first checks both
 * open drawings and server drawings, and only deletes it from the database when neither still
 * holds it.
 */
using ActiproSoftware.UIStudio.Dock;
using Zalvanix.Log;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.Properties;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;
using LightscapeDbAggregator.Aggregator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client {
    public partial class MainForm:Form, IDaliGpEditService, IObjectOnDrawingsService {

        #region Handle events

        /// <summary>
        /// Picks a branch by comparing the clicked item's reference with each status label; any
        /// other item is ignored.
        /// </summary>
        private void MainStatusStrip_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == this.staStrpLicense)
            {
                using (frmCredits frm = new frmCredits(this.net))
                    frm.ShowDialog();
            }
            else if (e.ClickedItem == this.stastrpTimingOverride)
            {
                ShowTimingOverride();
            }
            else if (e.ClickedItem == this.stastrpChannel)
            {
                if (NetworkView1.Visible == true)
                {
                    // Only navigates when the network view is visible; otherwise the click has no
                    // effect.
                    NetworkView1.NavigateTo("", "LNS Network Interface", "", "");
                }
            } 
            else if (e.ClickedItem == this.staStrpLampFailureCount)
            {
                // The sleep key holds a date-time; an empty or whitespace value clears the label
                // and no pop-up is shown.
                string strSleep = this.projectServer.GetKeyValue(ProjectSettings.CONST_Sleep);
                if (string.IsNullOrWhiteSpace(strSleep))
                {
                    this.staStrpLampFailureCount.Text = "";
                }
                else if (!this.projectServer.IsLicenseValid(LicenseTypes.DisplayLED) &&
                            !this.projectServer.IsLicenseValid(LicenseTypes.Lightscape) &&
                            !this.projectServer.IsLicenseValid(LicenseTypes.ALCLITE) &&
                            !this.projectServer.IsLicenseValid(LicenseTypes.ALC) &&
                            !this.projectServer.IsLicenseValid(LicenseTypes.CPD))
                {
                    this.staStrpLampFailureCount.Text = "";
                } 
                else
                {
                    // Parsed with the current culture, which matches how MessagePopUp_FormClosing
                    // writes the value with DateTime.ToString; a value that does not parse throws
                    // FormatException.
                    var sleepUntil = Convert.ToDateTime(strSleep);

                    // Example: a stored time 10 minutes ahead gives about 600 seconds and the code
                    // goes on to the pop-up; a stored time in the past gives a negative value,
                    // which clears the label and returns.
                    var secondsToWake = (sleepUntil - DateTime.Now).TotalSeconds;
                    if (secondsToWake <= 0)
                    {
                        this.staStrpLampFailureCount.Text = "";
                        return;
                    }


                    // Stays false unless the key is set; Convert.ToBoolean accepts only "True" or
                    // "False", ignoring case, and throws for anything else.
                    var highlightEmergencyLamps = false;
                    // Copies the accumulated failures into a new list, so the pop-up receives a
                    // snapshot rather than the live collection.
                    var values = new List<(string, int, int)>();

                    if (this.NetworkView1.LampFailuresAccumulated.Count > 0)
                    {
                        var strOn = this.projectServer.GetKeyValue(ProjectSettings.CONST_HighlightEmergencyLamps);
                        if (!string.IsNullOrWhiteSpace(strOn))
                            highlightEmergencyLamps = Convert.ToBoolean(strOn);
                        if (this.NetworkView1.LampFailuresAccumulated.Count > 0)
                            values.AddRange(this.NetworkView1.LampFailuresAccumulated);
                        // Only one pop-up exists at a time; if one is already open, its messages
                        // are replaced instead of opening a second one.
                        if (messagePopUp == null)
                        {
                            this.messagePopUp = new MessageBoxPopup(highlightEmergencyLamps, this.projectServer);
                            // The handler is attached before Show, so every close, however it
                            // happens, saves any snooze time and frees the field.
                            messagePopUp.FormClosing += MessagePopUp_FormClosing;
                            this.messagePopUp.Messages = values;
                            this.messagePopUp.Show();
                        }
                        else
                            messagePopUp.Messages = values;
                    }
                }
            }
        }

        private void MessagePopUp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // DateTime.MinValue means no snooze was chosen, and then the stored sleep key is left
            // as it was.
            if (messagePopUp.SleepDateTime != DateTime.MinValue) // set sleep key
            {
                this.projectServer.SetKeyValue(ProjectSettings.CONST_Sleep, messagePopUp.SleepDateTime.ToString());
            }
            // Clearing the field lets the next status-bar click create a new pop-up.
            messagePopUp = null;
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e) {
            using(frmOptions frm = new frmOptions()) {
                frm.LoadSettings(projectServer, dataServer, true, false);
                if(frm.ShowDialog() == DialogResult.OK) {
                    // The shape creator, timer and commissioning state are only updated when the
                    // dialog returns OK.
                    this.shapeCreator = getShapeCreator(frm.GraphicStyle);

                    // Convert.ToInt32 returns 0 for a null key, which disables the timer; a
                    // non-numeric value throws.
                    timeoutValue = Convert.ToInt32(this.projectServer.GetKeyValue(ProjectSettings.CONST_ASCloseDown));
                    if(this.timeoutValue <= 0) this.tmrTimeout.Enabled = false;
                    else this.tmrTimeout.Enabled = true;
                    // A valid LightplanLcms licence keeps the timer off even when the timeout is
                    // positive.
                    if(this.tmrTimeout.Enabled == true && this.projectServer.IsLicenseValid(LicenseTypes.LightplanLcms)) this.tmrTimeout.Enabled = false;

                    // The comparison is exact and case-sensitive, so only "TRUE" enables
                    // auto-commissioning and a value such as "true" counts as off.
                    bool autoCommissioning = this.projectServer.GetKeyValue(ProjectSettings.CONST_EnableAutoCommissioning) == "TRUE";

                    if(autoCommissioning) {
                        // With management mode on the network, discovery is started and the client
                        // closes and exits straight away; otherwise the user is only told it will
                        // start after a server restart.
                        if(net.ManagementModeOnNet) {
                            net.InitiateAutomaticDiscovery(false);
                            NLogManager.TraceMessage("auto commissioning is set to true by user");
                            MessageBox.Show("auto commissioning is active. client will be closed now", "Warning");
                            this.Close();
                            System.Windows.Forms.Application.Exit();
                        } else {
                            MessageBox.Show("auto commissioning will start when server is restarted with network attached", "Warning");
                            NLogManager.TraceMessage("auto commissioning will start when server is restarted with network attached");
                        }
                    } else {
                        // Discovery is told to stop only when no dbAggregator is present; with one
                        // present, turning the setting off does nothing here.
                        if(dbAggregator == null) {
                            net.InitiateAutomaticDiscovery(true);
                            NLogManager.TraceMessage("Auto commissioning will stop if it is running");
                        }
                    }
                }
                // Graphic colours and estimation items are refreshed whether the dialog was
                // accepted or cancelled, because this block sits outside the OK check.
                if(currentGraphicView != null) {
                    this.currentGraphicView.propGraphicsFixedForeColour = this.projectServer.GetKeyValue(ProjectSettings.CONST_ASGRAPHICSFIXEDFORECOLOUR);
                    this.currentGraphicView.propGraphicsBackColour = this.projectServer.GetKeyValue(ProjectSettings.CONST_ASGRAPHICSBACKCOLOUR);
                    this.currentGraphicView.RefreshDisplay();
                }
                if(frm.IsEstimationSettingDirty && this._estimationView != null) this._estimationView.ReloadEstimationItems();
            }
        }
        #region IDaliGpEditService Members

        /// <summary>
        /// EditDaliGroup uses currentGraphicView without a null check, so callers are expected to
        /// check Available first.
        /// </summary>
        bool IDaliGpEditService.Available() {
            return currentGraphicView != null && currentGraphicView.GraphicMode == GraphicWindow.GraphicModes.Edit;
        }

        void IDaliGpEditService.EditDaliGroup(string module, string fb) {
            currentGraphicView.StartEditDaliGp(module, fb);
        }

        #endregion
        private void templatedBindToolStripMenuItem_Click(object sender, EventArgs e) {
            // Missing rights raise an exception instead of showing a message.
            if(!this.currentUser.HasAccessTo(AccessRights.Features.ConfigureNetworkAdvanced))
                throw new Exception("Required rights not present (ConfigureNetworkAdvanced)");
            frmTemplatedBind.Execute(this.net);
        }

        #region // Mux Merge Module

        private void mnuMergeGenerateReferenceFile_Click(object sender, System.EventArgs e) {
            MergePreProcess.GenerateReferenceFile(net, Zalvanix.ZMC.Client.Properties.Settings.Default.ClientDefaultDrive);
        }

        private void mnuMergeGenereateMergeFile_Click(object sender, System.EventArgs e) {
            MergePreProcess.GenerateMergeFile(net, Zalvanix.ZMC.Client.Properties.Settings.Default.ClientDefaultDrive);
        }

        private void mnuMergeApplyMergeFile_Click(object sender, System.EventArgs e) {
            using(frmApplyMergeOptions frm = new frmApplyMergeOptions()) {
                // The merge options dialog appears only when Ctrl alone is held, because
                // ModifierKeys must equal Keys.Control exactly; otherwise the dialog's default
                // option values are used and cancelling is not possible.
                if(Control.ModifierKeys == Keys.Control)
                    if(frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                using(System.Windows.Forms.OpenFileDialog dlgOpenFile = new System.Windows.Forms.OpenFileDialog()) {
                    dlgOpenFile.Filter = "Merge files (*.Merge)|*.Merge|All files (*.*)|*.*";
                    dlgOpenFile.Multiselect = true;
                    dlgOpenFile.Title = "Select Merge File(s)";
                    if(dlgOpenFile.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        // All selected files go to a single Merge run, tagged with the current
                        // user's name.
                        Merge merge = new Merge(net, dataServer, NetworkView1, dlgOpenFile.FileNames, currentUser.UserName, frm.AllowProcessed, frm.AllowCommissioned, Settings.Default.ClientDefaultDrive);
                        merge.Start();
                    }
                }
            }
        }

        private void mnuMergeReconcile_Click(object sender, System.EventArgs e) {
            frmMergeReconcile.Execute(this.dataServer, this.net);
        }

        private void mnuMergeReviewAlerts_Click(object sender, System.EventArgs e) {
            List<MergeAlert> alerts = MergeAlertList.GetAllMergeAlerts(this.dataServer);
            frmMergeFileResult.Execute(alerts, -1);
        }
        #endregion
        #region // Client - Server Methods
        /// <summary>
        /// This method and the next two reject an empty module name with ArgumentNullException
        /// naming "module", and search the LampDb of every floor node. Cast throws if a node is not
        /// a DisplayFloorArgs.
        /// </summary>
        public Dictionary<string, List<int>> FindEmSensorInDrawingsFromServer(string moduleName, string funcBlockName) {
            if(string.IsNullOrEmpty(moduleName)) throw new ArgumentNullException("module");
            using(var resIntf = new ResourceInterface(this.projectServer)) {
                return resIntf.FindDrawingsForEmDevice(BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Select(x => x.LampDb),
                    moduleName, funcBlockName);
            }
        }
        public Dictionary<string, string> FindLampsInDrawingsFromServer(string moduleName, int lampIndexOrSA) {
            if(string.IsNullOrEmpty(moduleName)) throw new ArgumentNullException("module");
            using(var resIntf = new ResourceInterface(this.projectServer)) {

                return resIntf.FindDrawingsForLamp(BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Select(x => x.LampDb), moduleName, lampIndexOrSA);
            }
        }
        public Dictionary<string, string> FindSwitchesOrSensorsInDrawingsFromServer(string moduleName, int lampIndexOrSA, bool isSwitch = false) {
            if(string.IsNullOrEmpty(moduleName)) throw new ArgumentNullException("module");
            using(var resIntf = new ResourceInterface(this.projectServer)) {
                return resIntf.FindDrawingsForSwitchesOrSensors(BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Select(x => x.LampDb),
                    moduleName, lampIndexOrSA, isSwitch);
            }
        }
        /// <summary>
        /// Unlike the single-device lookups, this one does not check its argument before searching.
        /// </summary>
        public List<KeyValuePair<string, string>> FindDevicesInDrawingsFromServer(List<string> moduleNames) {
            using(var resIntf = new ResourceInterface(this.projectServer)) {
                return resIntf.FindDrawingsForDevices(BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Select(x => x.LampDb), moduleNames);
            }
        }
        public Dictionary<string, List<(string, string, string, string)>> GetFloorXmlInfo(List<string> fileNames) {
            using(var resIntf = new ResourceInterface(this.projectServer)) {
                return resIntf.GetFloorXmlInfo(fileNames);
            }
        }

        /// <summary>
        /// Remoev sensor/em device associated with a drawing from XML
        /// </summary>
        /// <param name="floorsWithObj"></param>
        public void DeleteObjectFromDrawings(Dictionary<string, List<int>> floorsWithObj) {
            using(var resIntf = new ResourceInterface(this.projectServer)) {
                var checkedInList = new List<string>();

                // Server details are fetched before check-out and refreshed after each check-out
                // so that the next one works from current state.
                resIntf.GetDetailsFromServer();
                try {
                    // Each floor is added to checkedInList only after its check-out succeeds, so
                    // the finally block checks in exactly the files that were checked out, even if
                    // a later check-out or an edit throws.
                    foreach(var file in floorsWithObj) {
                        resIntf.ResourceCheckOutEx(file.Key, System.Environment.MachineName);
                        resIntf.GetDetailsFromServer();
                        checkedInList.Add(file.Key);
                    }
                    foreach(var file in floorsWithObj) {
                        using(var ds = new DataSetEntities()) {
                            // Edits the local copy of the checked-out drawing XML.
                            var filePath = this.localPath + file.Key;
                            ds.ReadXml(filePath);
                            foreach(var obj in file.Value)
                                ds.dtInsert.RemovedtInsertRow((DataSetEntities.dtInsertRow)ds.dtInsert.Select("ID = " + obj).First());
                            // The whole dtGroup table is cleared, not just the rows tied to the
                            // removed objects.
                            ds.Tables[ds.dtGroup.TableName].Clear(); //update device association in em devices
                            // The schema is written with the data so the file can be read back
                            // with the same table structure.
                            ds.WriteXml(filePath, XmlWriteMode.WriteSchema);
                        }
                    }
                } finally {
                    foreach(var file in checkedInList)
                        resIntf.ResourceCheckInEx(file, System.Environment.MachineName);
                }
            }
        }

        public void DeleteEmDevicesFromDB(IEnumerable<string> objectsTobeDeleted) {
            foreach(var obj in objectsTobeDeleted) {
                // Expects "module.fb"; a name without a dot makes temp[1] throw, and with more
                // dots only the first two parts are used, so "M1.FB2.x" gives M1 and FB2.
                var parts = obj.Split('.');
                var modName = parts[0];
                var fbName = parts[1];
                var existsInDrawings = ObjectExistsInDrawings(modName, fbName);  //exists as bi-directional, AddressAllocator or Capacity Cluster
                // A device still found in any drawing is only reported and is not deleted.
                if(existsInDrawings.Any()) {
                    System.Windows.Forms.MessageBox.Show(string.Format("The device [{0}.{1}] still exists in the following drawing(s), which means it will still be available in emergency test:\r\n\r\n{2}", modName, fbName, string.Join("\r\n", existsInDrawings)),
                                                                                                            "Delete Emergency Device From Drawing",
                                                                                                            System.Windows.Forms.MessageBoxButtons.OK,
                                                                                                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                } else {
                    //actually delete the EmDevice from client and server DB
                    var emDevice = new EmergencyDevice(this.dataServer, modName, fbName);
                    // An id of zero or less means no matching device record was found, so nothing
                    // is deleted.
                    if(emDevice.EmDeviceId > 0) {
                        EmergencyDevice.DeleteFromDB(this.dataServer, emDevice.EmDeviceId);
                        RemoveEmergencyFitting(emDevice.AssociatedLampModule, emDevice.AssociatedLampName);
                    }
                }
            }
        }

        IEnumerable<string> ObjectExistsInDrawings(string moduleName, string funcBlock) {
            var result = new List<string>();
            //check in open drawings
            foreach(var graphic in DockMan.DocumentWindows.Cast<DocumentWindow>().Where(x => x.Controls != null && x.Controls.Count > 0 && x.Controls[0] is GraphicWindow)
                                .Select(x => x.Controls[0] as GraphicWindow)) {
                if(graphic.EmDeviceExists(moduleName, funcBlock))
                    result.Add(graphic.FloorName);
            }
            // Server matches are keyed by drawing; each key is joined to floors whose Dwg is not
            // open, so floors already checked above are not added a second time, and the floor
            // names of the matches are added to the result.
            result.AddRange(FindEmSensorInDrawingsFromServer(moduleName, funcBlock)
                          .GroupJoin(BuildingView1.AllNodes
                          .Cast<DisplayFloorArgs>()
                          .Where(x => !arrayGraphicWindows
                          .Cast<GraphicWindow>().Select(y => y.FileDwg).Contains(x.Dwg))
                          , match => match.Key
                          , floor => floor.LampDb
                          , (match, filtered) => new { match, filtered }).SelectMany(a => a.filtered).Select(f => f.FloorName)
                          );
            return result;
        }

        /// <summary>
        /// Client server call
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public List<(object, string, string, string, string)> FindMatchingGraphicsObjects(Func<(string, string, string, string), bool> predicate) {
            using(var resIntf = new ResourceInterface(this.projectServer)) {
                // ToDictionary throws ArgumentException if two floors share a LampDb; the
                // dictionary maps each result key back to its floor args.
                Dictionary<string, DisplayFloorArgs> floorArgs = BuildingView1.AllNodes.Cast<DisplayFloorArgs>().ToDictionary(fa => fa.LampDb);
                return resIntf.GetFloorXmlInfo(floorArgs.Keys.ToList())
                    .SelectMany(fi => fi.Value, (fi, di) => new { fi, di })
                    .Where(a => predicate(a.di))
                    .Select(a => ((object)floorArgs[a.fi.Key], a.di.Item1, a.di.Item2, a.di.Item3, a.di.Item4))
                    .ToList();
            }
        }

        #endregion // Client Server Methods
        #endregion

        private void mnuMigrateEmTestLog_Click(object sender, System.EventArgs e) {
            // A new worker is created on every click, with progress reporting turned on for the
            // wait form.
            var miEmTestLogBgWorker = new System.ComponentModel.BackgroundWorker();
            miEmTestLogBgWorker.WorkerReportsProgress = true;
            miEmTestLogBgWorker.DoWork += miEmTestLogBgWorker_DoWork;
            miEmTestLogBgWorker.ProgressChanged += miEmTestLogBgWorker_ProgressChanged;
            miEmTestLogBgWorker.RunWorkerCompleted += miEmTestLogBgWorker_RunWorkerCompleted;

            this._waitForm = new WaitFormEx(null);
            // Hiding the close button keeps the user from dismissing the wait form while the
            // migration runs.
            this._waitForm.SetCloseButtonInvisible();
            this._waitForm.Text = "Migrate Emergency Test Log";
            // The worker must start before ShowDialog, because ShowDialog blocks this handler
            // until the wait form closes.
            miEmTestLogBgWorker.RunWorkerAsync();
            this._waitForm.ShowDialog();
        }
    }
}
