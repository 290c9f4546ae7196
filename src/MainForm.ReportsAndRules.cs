/*
 * Handles several main-window commands: copying emergency test results from the event log into the
 * test log, gathering floor drawing data for a device report, assigning an output rule to lamps
 * selected on a floor drawing, and colouring lighting groups on the open floor. The two background
 * jobs share the _waitForm field. DoWork reports a status text and an item position,
 * ProgressChanged writes them to that form while it is set, and RunWorkerCompleted closes it
 * before showing the outcome. Group colouring instead starts its own thread and polls it from the
 * UI thread until it finishes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.UIStudio.Dock;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;
using LightscapeDbAggregator.Aggregator;
using System.Collections.Generic;

namespace Zalvanix.ZMC.Client
{
    public partial class MainForm : Form, IDaliGpEditService, IObjectOnDrawingsService
    {
        #region class methods

        #region emergency test logs migration...

        #region migrating...

        private void miEmTestLogBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (sender as BackgroundWorker);
            // Progress 0 only changes the status text; the progress bar appears once the first
            // real item position (1 or more) is reported.
            worker.ReportProgress(0, "Getting devices...");

            var allDevices = net.GetAllAppDeviceNames();
            worker.ReportProgress(0, "Getting event logs...");
            // Reads two tables: test results found in the event log, and rows already stored in
            // the test log. The query below compares them by event log id, device and function
            // block.
            var emergencyTestResults = dataServer.GetEmTestLogDetailFrmEventLog("");
            var tbEmTestLogs = dataServer.GetEmTestLogDetail("", "");
            worker.ReportProgress(0, "Filtering...");

            // Each realDevice must hold a module and a function block separated by a dot. For
            // example, "M1.Emergency Battery 2" gives module "M1" and function block "Emergency
            // Sensor 2". Rows are kept only when the module is a device the network knows.
            var testResults = from row in emergencyTestResults.AsEnumerable()
                              let id = row.Field<int>("eventlog_id")
                              let realDevice = row.Field<string>("realDevice")
                              let parts = realDevice.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries)
                              let realModule = parts[0]
                              let realFuncBlock = parts[1].Replace("Emergency Battery", "Emergency Sensor")
                              let result = new EmergencyTestResult(dataServer, row.Field<string>("action"))
                              where allDevices.Contains(realModule) && (
                                  !tbEmTestLogs.AsEnumerable().Any(log => log.Field<int>("EventLogID") == id && log.Field<string>("Device").Equals(realModule) && log.Field<string>("FuncBlock").Equals(realFuncBlock))     // log result not exist;
                              )
                              select new { Id = id, Device = realModule, FuncBlock = realFuncBlock, Result = result.TestResult };

            // The progress bar maximum is the number of results, and each import reports its
            // 1-based position, so the bar fills as the last item is written.
            if (testResults.Any())
            {
                _waitForm.ProgressBarMax = testResults.Count();
                int i = 1;

                foreach (var testResult in testResults)
                {
                    worker.ReportProgress(i++, string.Format("Importing {0}.{1} ...", testResult.Device, testResult.FuncBlock));
                    dataServer.UpdateEmergencyTestLogDetail(testResult.Id, testResult.Device, testResult.FuncBlock, testResult.Result);
                }
            }
            else
            {
                // A non-null Result tells the completed handler that nothing was found. When
                // results were imported, Result stays null and the handler shows the completion
                // message instead.
                e.Result = 0;
            }
        }

        private void miEmTestLogBgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (_waitForm != null)
            {
                // The progress value here is an item position, not a percentage, and it is
                // measured against ProgressBarMax set in DoWork.
                _waitForm.Message = e.UserState.ToString();
                if (e.ProgressPercentage > 0)
                {
                    _waitForm.SetProgressBarVisible();
                    _waitForm.ProgressValue = e.ProgressPercentage;
                }
            }
        }

        private void miEmTestLogBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_waitForm != null)
            {
                // Clearing the field makes any later progress callback skip the form instead of
                // using a hidden one.
                _waitForm.Hide();
                _waitForm = null;
            }

            // An exception thrown in DoWork arrives here as e.Error and is rethrown on the UI
            // thread, wrapped with its message; no result message is shown then.
            if (e.Error != null) throw new Exception("Error occured: " + e.Error.Message, e.Error);

            if (e.Result != null) MessageBox.Show("No emergency test logs needed to be migrated.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else MessageBox.Show("Migrating emergency test log completed.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        #endregion

        #endregion

        private void mnuAlarms_Click(object sender, System.EventArgs e)
        {
            // Opens the alarms dialog modally and disposes it once it closes.
            using (frmAlarms frm = new frmAlarms(net, projectServer, dataServer, NetworkView1.Tree.ImageList, Client.Properties.Settings.Default.ClientDefaultDrive))
            {
                frm.ShowDialog();
            }
        }

        public static bool HeatMapping { get; private set; }

        #endregion

        #region device report

        /// <summary>
        /// A new worker is built on each click, so its handlers are attached only once per run.
        /// </summary>
        private void mnuDeviceReport_Click(object sender, EventArgs e)
        {
            deviceReportWorker = new BackgroundWorker();
            deviceReportWorker.WorkerReportsProgress = true;
            deviceReportWorker.DoWork += deviceReportWorker_DoWork;
            deviceReportWorker.ProgressChanged += deviceReportWorker_ProgressChanged;
            deviceReportWorker.RunWorkerCompleted += deviceReportWorker_RunWorkerCompleted;
            _waitForm = new WaitFormEx(null) { Text = "Device Report" };
            // Hiding the close button stops the user from dismissing the wait form while the
            // worker still writes to it.
            _waitForm.SetCloseButtonInvisible();
            // The worker must be started before ShowDialog, because ShowDialog blocks this handler
            // until the completed handler disposes the form.
            deviceReportWorker.RunWorkerAsync();

            _waitForm.ShowDialog();
        }

        /// <summary>
        /// Fetches the latest lamp database for each given floor. It then refreshes every open
        /// floor drawing from its XML file in the client resource folder for this project.
        /// </summary>
        private void GetLatestDrawingFiles(IEnumerable<DisplayFloorArgs> floorArgs)
        {
            using (ResourceInterface resource = new ResourceInterface(projectServer))
            {
                resource.GetDetailsFromServer();

                foreach (var floorArg in floorArgs)
                    resource.GetLatestVersion(floorArg.LampDb);

                // Only document windows tagged with a floor and hosting a GraphicWindow as their
                // first control are touched.
                foreach (var window in DockMan.DocumentWindows.Cast<DocumentWindow>()
                            .Where(d => d.Tag is DisplayFloorArgs
                                && d.Controls.Count > 0
                                && d.Controls[0] is GraphicWindow))
                {
                    try
                    {
                        var floorArg = (DisplayFloorArgs)window.Tag;
                        var graphicWindow = (GraphicWindow)window.Controls[0];

                        string path = ResourceInterface.DefaultDrive + @"Zalvanix\Resources\Client\" + projectServer.GetProjectName() + @"\";
                        // The XML name comes from the lamp database name, for example "Floor1.dbf"
                        // becomes "Floor1.xml". Windows whose XML file is absent are left as they
                        // are.
                        if (File.Exists(path + floorArg.LampDb.Replace(".dbf", ".xml")))
                        {
                            resource.GetDetailsFromServer();
                            graphicWindow.SaveNewgraphicsDataset(path + floorArg.LampDb.Replace(".dbf", ".xml"), false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged per window, so one failing drawing does not stop the
                        // others from being refreshed.
                        ExceptionLog.Write(ex);
                    }
                }
            }
        }

        private void deviceReportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (sender as BackgroundWorker);
            worker.ReportProgress(0, "Getting latest floor files...");

            // Only floors that have a lamp database take part; the same filtered set is used for
            // refreshing, counting and reading.
            var floorArgs = BuildingView1.AllNodes.Cast<DisplayFloorArgs>()
                .Where(arg => !string.IsNullOrEmpty(arg.LampDb));
            GetLatestDrawingFiles(floorArgs);

            _waitForm.ProgressBarMax = floorArgs.Count();
            Dictionary<DisplayFloorArgs, DataSetEntities> dataset = new Dictionary<DisplayFloorArgs, DataSetEntities>();

            int i = 1;
            foreach (DisplayFloorArgs arg in floorArgs)
            {
                worker.ReportProgress(i++, "Getting floor data: " + arg.FloorName);
                string xmlFilePath = Path.Combine(arg.Path, arg.LampDb.Replace(".dbf", ".xml"));
                // A floor whose XML file is missing is skipped, so the result holds only floors
                // that were read, and it may be empty.
                if (File.Exists(xmlFilePath))
                {
                    DataSetEntities dsLamp = new DataSetEntities();
                    dsLamp.ReadXml(xmlFilePath);

                    // Rewrites each named insert's layer so the report can group by it. Estimation
                    // items use their module name, and device inserts use the device template name
                    // from the network. Other inserts keep their layer.
                    foreach (var drInsert in dsLamp.dtInsert.Rows.Cast<DataSetEntities.dtInsertRow>())
                        if (!drInsert.IsModNameNull() && !string.IsNullOrEmpty(drInsert.ModName))
                        {
                            if (!drInsert.IsEstimationTypeNull()) drInsert.layer = drInsert.ModName;
                            else if (drInsert.layer == "DEVICES")
                            {
                                // When either LCA or LNS reports no such device, the layer becomes
                                // "Module Missing". Any other error passes on to the worker and
                                // reaches the completed handler.
                                try { drInsert.layer = net.GetDeviceTemplateName(drInsert.ModName); }
                                catch (System.Exception el) when (LnsError.IsLnsError(el, "LCA", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice))
                                {
                                    drInsert.layer = "Module Missing";
                                }
                                catch (System.Exception el) when (LnsError.IsLnsError(el, "LNS", (int)LnsError.LnsErrorValues.kLnsNoSuchDevice))
                                {
                                    drInsert.layer = "Module Missing";
                                }
                            }
                        }
                    
                    dataset.Add(arg, dsLamp);
                }
            }

            e.Result = dataset;
        }

        private void deviceReportWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (_waitForm != null)
            {
                // A position of 0 hides the bar, which is the state during the first "Getting
                // latest floor files..." step.
                if (e.ProgressPercentage > 0) {  _waitForm.SetProgressBarVisible(); _waitForm.ProgressValue = e.ProgressPercentage; }
                else _waitForm.SetProgressBarInvisible();
                _waitForm.Message = e.UserState as string;
            }
        }

        private void deviceReportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_waitForm != null) _waitForm.Dispose();

            if (e.Error != null) throw new Exception(e.Error.Message, e.Error);

            // Estimation items are passed to the report only when the access-point-based licence
            // is valid; otherwise the report gets null for them.
            var pcb = ProjectServer.IsLicenseValid(LicenseTypes.AccessPointBased);

            // Any result that is not the expected dictionary is treated as no data, so the warning
            // below is shown.
            var dataset = (e.Result != null && e.Result is Dictionary<DisplayFloorArgs, DataSetEntities>)
                        ? e.Result as Dictionary<DisplayFloorArgs, DataSetEntities>
                        : null;

            if (dataset != null && dataset.Count > 0)
                using (frmDeviceReport frm = new frmDeviceReport(dataset, dbAggregator, pcb ? _estimationView.AllEstimItems : null, dataServer, _estimationView))
                {
                    frm.ShowDialog();
                }
            else MessageBox.Show("No floor data found.", "Device Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region Output rules feature

        private void outputRules_RuleSelected(object sender, outputRuleList.RuleSelectedArgs e)
        {
            // Rule changes apply only while a floor drawing is the selected document.
            if (!(DockMan.SelectedDocument?.Tag is DisplayFloorArgs)
                || !(DockMan.SelectedDocument.Controls[0] is GraphicWindow)) return;

            // Only selected objects of the Gear status type count as lamps.
            var allSelectedLamps = currentGraphicView.SelectedObjects.Cast<clsSelectedObject>()
                .Where(so => so.statustype == GraphicWindow.StatusTypes.Gear);

            if (!allSelectedLamps.Any()) return;

            // Current rules are keyed "module.function" without regard to case; a lamp with no
            // entry is shown as "<No Rule>".
            var allRules = dataServer.GetOutputRulesByModules(allSelectedLamps.Select(l => l.modulename).Distinct().ToList())
                .ToDictionary(r => r.Item1, r => r.Item2, StringComparer.InvariantCultureIgnoreCase);

            Func<string, string, string> getRule = (m, f) => { string r; return allRules.TryGetValue(m + "." + f, out r) ? r : "<No Rule>"; };

            // Duplicate selections of the same lamp are merged, and lamps already on the chosen
            // rule are dropped. For example, with A.L1 on "Dim" (selected twice) and B.L2 with no
            // rule, choosing "Dim" leaves one change: B.L2 from "<No Rule>" to "Dim".
            var changes = allSelectedLamps.Distinct(clsSelectedObject.GetEqualityByLamp())
                .Select(l => new { l, r = getRule(l.modulename, l.funcname) })
                .Where(a => !string.Equals(a.r, e.SelectedRule ?? "<No Rule>", StringComparison.InvariantCultureIgnoreCase))
                .OrderBy(a => a.l.modulename).ThenBy(a => a.l.funcname)
                .Select(a => new OutputRuleFBChange
                {
                    Device = a.l.modulename,
                    FB = a.l.funcname,
                    CurrentRule = a.r,
                    NewRule = e.SelectedRule ?? "<No Rule>"
                }).ToList();

            // When every selected lamp already has the chosen rule, nothing is asked or written.
            if (!changes.Any()) return;

            string message = string.Format("Are you sure you want to update {0} {1} to rule {2}?", 
                changes.Count, changes.Count == 1 ? "lamp" : "lamps", changes.First().NewRule);

            using (var frmRep = new frmOutputRuleFBChangedReport(changes, message))
            {
                // Any answer other than Yes sets AbortChange, so the caller can tell that the
                // selection was refused.
                if (frmRep.ShowDialog() != DialogResult.Yes)
                {
                    e.AbortChange = true;
                    return;
                }
            }

            var allRuleIds = dataServer.GetAllOutputRules()
                .ToDictionary(r => r.Name, r => r.Id, StringComparer.InvariantCultureIgnoreCase);
            // "<No Rule>" maps to id -1, so clearing a rule goes through the same insert-or-update
            // call as setting one.
            allRuleIds.Add("<No Rule>", -1);

            foreach (var change in changes)
                dataServer.InsertOrUpdateOutputRuleFB(change.Device, change.FB, allRuleIds[change.NewRule]);

            var ruleTree = new RuleTree(dataServer);

            // The previous rule's attribute values are passed to the network view so it can work
            // from them; when there was no previous rule, an empty set is passed.
            var prevAttrs = e.PreviousRule == "<No Rule>" ? new Dictionary<string, string>()
                : ruleTree.GetRuleNode(allRuleIds[e.PreviousRule]).GetAttributeValues().ToDictionary(a => a.Name, a => a.Value);

            // The menu item only carries the changed lamps as a semicolon-separated
            // "device.function" list in its Tag.
            NetworkView1.ApplyOrCheckOutputRule(
                new System.Windows.Forms.MenuItem() { Tag = string.Join(";", changes.Select(x => x.Device + "." + x.FB)) },
                prevAttrs, applyChanges: true);
        }

        #endregion

        #region rule picker
        private void tlStrpbtnAutoSetRule_Click(object sender, EventArgs e)
        {
            // Auto-set can stay checked only while a rule is selected in the combo box.
            if (tlStrpbtnAutoSetRule.Checked && tlStrpcmbRules.SelectedItem == null)
            {
                tlStrpbtnAutoSetRule.Checked = false;
                MessageBox.Show(this, "Please select a rule first.", "Output Rules", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region rule editor

        private void mnuRuleEditor_Click(object sender, EventArgs e)
        {
            // Users without the design options read right get no editor.
            if (!currentUser.HasAccessTo(AccessRights.Features.DesignOptionsRead)) return;

            using (var frmEditor = new frmOutputRuleEditor(dataServer, projectServer, NetworkEngine))
            {
                frmEditor.ShowDialog();
            }

            // Reloads the rule list after the editor closes, so rules added or renamed there
            // appear in the picker.
            outputRules.RefreshOutputRules(dataServer.GetAllOutputRules());
        }

        #endregion
        void tlStrpcmbRules_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        void tlStrpcmbRules_DropDown(object sender, System.EventArgs e)
        {
            ToolStripComboBox cb = (ToolStripComboBox)sender;
            // Starts from the current drop-down width, so the list can widen to fit its items but
            // never gets narrower.
            int maxWidth = cb.DropDownWidth;
            System.Drawing.Graphics g = cb.ComboBox.CreateGraphics();
            Font font = cb.Font;

            // Scrollbar width is added only when the list has more items than it can show at once.
            // For example, with a 120-pixel width, a 150-pixel longest item, 20 items, a limit of
            // 8 and a 17-pixel scrollbar, the width becomes 167.
            int vertScrollBarWidth = (cb.Items.Count > cb.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

            int itemWidth;

            foreach (string s in cb.Items)
            {
                itemWidth = (int)g.MeasureString(s, font).Width + vertScrollBarWidth;

                if (maxWidth < itemWidth)
                {
                    maxWidth = itemWidth;
                }
            }
            g.Dispose();

            cb.DropDownWidth = maxWidth;
        }

        private void tlStrpBtnHighlightGroups_Click(object sender, System.EventArgs e)
        {
            // With no floor drawing open there is nothing to colour, so the button is reset to
            // unchecked.
            if (currentGraphicView == null)
            {
                if(tlStrpBtnHighlightGroups.Checked)
                    tlStrpBtnHighlightGroups.Checked = false;

            }
            else
            {
                // Colouring needs exactly one open floor; with none the handler just returns, and
                // with more than one a check is refused.
                listOfFloors = closeActiveFloors(false);
                if (listOfFloors.Count == 0) return;

                if (listOfFloors.Count > 1)
                {
                    if (tlStrpBtnHighlightGroups.Checked)
                    {
                        MessageBox.Show("Only one floor should be opened for Groups Pattern", "Warning");
                        tlStrpBtnHighlightGroups.Checked = false;
                        return;
                    }
                }
                var waitForm = new WaitForm("Refreshing the view...");
                // If Groups Highlighting gets Checked
                if (tlStrpBtnHighlightGroups.Checked)
                {
                    if (currentGraphicView != null)
                    {
                        // A group-property thread still running from an earlier request blocks a
                        // new one.
                        if (GraphicWindow.IsThreadActive)
                        {
                            MessageBox.Show("Operation is still pending. Please try later", "Warning");
                            tlStrpBtnHighlightGroups.Checked = false;
                            return;
                        }
                        currentGraphicView.UnSelectEverything();
                    }
                    bool success = true;

                    try

                    {
                        // Reopens the floor with highlighting enabled and shows it before group
                        // properties are fetched for it.
                        listOfFloors = closeActiveFloors(true);
                        ShowView(sender, listOfFloors[0]);
                        if (!GraphicWindow.IsThreadActive)
                        {
                            // Mre is reset before the thread starts, so the wait loop below runs
                            // on the one-second timeout until the thread signals it.
                            GraphicWindow.Mre.Reset();
                            new Thread(() => { currentGraphicView.GetGroupProperties(); }).Start();
                            waitForm.Show();
                            waitForm.Refresh();
                            waitForm.Reason = "Getting group properties..";
                            Cursor.Current = Cursors.WaitCursor;
                            waitForm.Refresh();
                            // Polls once a second, copying the thread's status text into the wait
                            // form. The loop exits only when no graphic thread is active.
                            while (true)
                            {
                                GraphicWindow.Mre.WaitOne(1000);
                                waitForm.Reason = GraphicWindow.StatusMsg;
                                waitForm.Refresh();
                                if (!GraphicWindow.IsThreadActive)
                                {
                                    break;
                                }
                            }
                            waitForm.Reason = "Processing..";
                            waitForm.Refresh();
                            currentGraphicView.GetInsertedItems();
                            waitForm.Reason = "Applying colors..";
                            waitForm.Refresh();
                            // ApplyColors returns false when the colours could not all be kept
                            // distinct; the warning is shown after the wait form is hidden.
                            success = currentGraphicView.ApplyColors();
                            currentGraphicView.RefreshDisplay();
                            waitForm.Close();
                        }
                    }
                    finally
                    {
                        // Runs even if reopening or colouring throws, so the cursor and wait form
                        // never stay stuck.
                        Cursor.Current = Cursors.Default;
                        waitForm.Hide();
                    }

                    if (!success) showGraphicColorCompromisedWarning();
                }
                else //If Groups Highlighting gets Unchecked
                {
                    try
                    {
                        // Turning highlighting off clears the colours first, then reopens the
                        // floor without them.
                        if (currentGraphicView != null)
                            currentGraphicView.HighlightGroups(false);

                        listOfFloors = closeActiveFloors(true);
                        Cursor.Current = Cursors.WaitCursor;
                        waitForm = new WaitForm("Refreshing the view...");
                        waitForm.Show();
                        waitForm.Refresh();
                        ShowView(sender, listOfFloors[0]);
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        waitForm.Hide();
                    }
                    
                    
                }
                
            }
        }

        private void showGraphicColorCompromisedWarning()
        {
            // Shown after group colouring when ApplyColors reported that it could not give each
            // group an easily distinguishable colour.
            MessageBox.Show(
                "The system was not able to use easily distinguishable colors for each group" +
                "\r\n\r\n" +
                "Retrying the operation by hovering over the color groups toolbutton may resolve the issue."
                , "Please Note"
                , MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }
    }
}
