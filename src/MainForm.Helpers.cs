/*
 * Runs the main lighting control window's helpers, which share the form's data server, network
 * link and debug console. The update manager sends two network variable commands to every
 * controller on a floor. It repeats them on a one-shot timer until each expected module has
 * reported back or the retry count runs out. The output rule wrapper keeps a toolbar combo box in
 * line with the lamp selection, using placeholder rows at index 0. Other helpers work out a user's
 * allowed floors and emergency test results, build the portings layer, and set toolbar button
 * visibility from licence and user rights.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.UIStudio;
using ActiproSoftware.UIStudio.Dock;
using Zalvanix;
using Zalvanix.Log;
using Zalvanix.ZMC.Client.Properties;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;
using Application = System.Windows.Forms.Application;
using Environment = System.Environment;
using MessageBox = System.Windows.Forms.MessageBox;
using StringComparison = System.StringComparison;

namespace Zalvanix.ZMC.Client {
    public partial class MainForm : Form, IDaliGpEditService, IObjectOnDrawingsService {
        public IProjectServer ProjectServer { get => projectServer; set => projectServer = value; }
        /// <summary>
        /// Read-only view of the private field, which the nested helpers also use directly through
        /// their owner reference.
        /// </summary>
        public IDataServer DataServer => dataServer;

        private void mnuFindReference_Click(object sender, EventArgs e) {
            // Passes delegates that add and remove a handler on this form's FormClosed event, so
            // the finder can follow the main form's lifetime without holding a subscription
            // itself.
            frmFindReference.Show((onClosed) => this.FormClosed += onClosed, (onClosed) => this.FormClosed -= onClosed, this, showItem);
        }

        private void mnuLuxSensorTypes_Click(object sender, EventArgs e) {
            // The using block disposes the dialog once the modal ShowDialog call returns.
            using(var frm = new frmLuxSensorTypes(DataServer, ProjectServer))
                frm.ShowDialog();
        }

        /// <summary>
        /// Tracks floors whose status update is still outstanding; the pending list is touched by
        /// the UI thread, thread-pool work items and timer callbacks, so every access locks it.
        /// </summary>
        private class updateManager {
            /// <summary>
            /// One outstanding floor update: the modules still awaited, the modules already heard
            /// from, and a timer that re-sends commands to silent controllers.
            /// </summary>
            private class floor : IDisposable {
                /// <summary>
                /// Number of send rounds left; each ProcessUpdate call uses one.
                /// </summary>
                int retries;
                /// <summary>
                /// Modules still awaited; null when no module list was given, in which case the
                /// floor can only end by running out of retries or by RemoveFloor.
                /// </summary>
                HashSet<string> expectedModules;
                /// <summary>
                /// Read by ProcessUpdate on worker threads, so reads and writes take a lock on this
                /// set.
                /// </summary>
                HashSet<string> receivedModules;
                System.Threading.Timer tmr;
                updateManager um;
                Controllers floorControllers;
                readonly int periodMs;
                public string FloorName { get; private set; }
                public floor(updateManager um, string floorName, List<string> modulesOnGraphic, Controllers floorControllers, int periodMs, int retries) {
                    this.retries = retries;
                    this.um = um;
                    this.FloorName = floorName;
                    if(modulesOnGraphic != null)
                        this.expectedModules = new HashSet<string>(modulesOnGraphic);
                    this.receivedModules = new HashSet<string>();
                    this.floorControllers = floorControllers;
                    this.periodMs = periodMs;
                    // Created stopped, because the first round is started by StartUpdate; each
                    // later round re-arms the timer as a one-shot.
                    this.tmr = new System.Threading.Timer(tmr_Tick, null, Timeout.Infinite, Timeout.Infinite);
                }
                /// <returns>true if the floor is complete</returns>
                public bool ModuleReceived(string moduleName) {
                    // Modules from other floors and repeat reports of a module already removed
                    // both return false, so a floor is reported complete at most once.
                    if(expectedModules == null || !expectedModules.Contains(moduleName))
                        return false;
                    expectedModules.Remove(moduleName);
                    lock(receivedModules) {
                        receivedModules.Add(moduleName);
                    }
                    // For example, with A and B expected, A returns false and B then returns true.
                    return !expectedModules.Any();
                }
                void tmr_Tick(object state) {
                    ProcessUpdate();
                }
                public void ProcessUpdate() {
                    // Controllers are matched by AppDevice against reported module names, so a
                    // controller whose module has already answered gets no more commands.
                    foreach(Controller controller in floorControllers) {
                        lock(receivedModules) {
                            if(receivedModules.Contains(controller.AppDevice))
                                continue;
                        }
                        um.SendCmd(controller, "1/18");
                        NLogManager.TraceMessage("Sending Nv", "Appdevice,Command", $"{controller.AppDevice},1/18", null);
                        um.SendCmd(controller, "0/8");
                        NLogManager.TraceMessage("Sending Nv", "Appdevice,Command", $"{controller.AppDevice},0/8", null);
                    }
                    // StartUpdate sets retries to 3 or 1, so this reaches zero after three rounds
                    // or after the single round.
                    if(--retries == 0) {
                        // The floor removes itself under the same lock that UpdateReceived and
                        // RemoveFloor use.
                        this.Dispose();
                        lock(um.pendingFloors)
                            um.pendingFloors.Remove(this);
                    } else {
                        try {
                            // The value is multiplied by 1000 before being used as the due time in
                            // milliseconds, so 5 gives 5000 ms until the next round.
                            tmr.Change(periodMs * 1000, Timeout.Infinite);
                        } catch(Exception ex) {
                            NLogManager.TraceMessage("Exception", "ErrorMessage", ex.Message, null);
                        }
                    }
                }
                bool disposed = false;
                public void Dispose() {
                    this.disposed = true;
                    this.tmr.Dispose();
                }
                /// <summary>
                /// Finalizer that still releases the timer if Dispose was never called.
                /// </summary>
                ~floor() {
                    if(!disposed) Dispose();
                }
            }
            MainForm frm;
            List<floor> pendingFloors = new List<floor>();
            public updateManager(MainForm frm) {
                this.frm = frm;
            }
            /// <summary>
            /// With a period the floor gets three rounds spaced by that period; without one it gets
            /// a single round and the period is 0.
            /// </summary>
            public void StartUpdate(string floorName, Controllers floorControllers, List<string> modulesOnGraphic, int? periodMs) {
                int retries = periodMs.HasValue ? 3 : 1;
                floor flr = new floor(this, floorName, modulesOnGraphic, floorControllers, periodMs.GetValueOrDefault(), retries);
                lock(pendingFloors)
                    pendingFloors.Add(flr);
                // The first round runs on the thread pool so the UI thread is not held up while
                // commands are sent.
                ThreadPool.QueueUserWorkItem(o=>flr.ProcessUpdate());
            }
            public void SendCmd(Controller controller, string cmd) {
                // Invoke marshals the console write onto the UI thread and waits for it, because
                // SendCmd is called from worker threads. The network variable is then set on the
                // calling thread.
                frm.Invoke(new Action(()=>frm.debugConsole.WriteLine("Sending NV: "+controller.AppDevice+" "+controller.LonMarkObject+" "+controller.NetworkVariable+cmd)));
                frm.net.SetNetworkVariable(controller.AppDevice, controller.LonMarkObject, controller.NetworkVariable, cmd);
            }

            /// <summary>
            /// A module has been told to update, see if it is complete
            /// </summary>
            public void UpdateReceived(string moduleName) {
                lock(pendingFloors) {
                    // Completed floors are gathered first because removing from pendingFloors
                    // inside its own foreach would throw.
                    List<floor> completedFloors = new List<floor>();
                    foreach(var floor in pendingFloors)
                        if(floor.ModuleReceived(moduleName))
                            completedFloors.Add(floor);
                    foreach(var floor in completedFloors) {
                        floor.Dispose();
                        pendingFloors.Remove(floor);
                    }
                }
            }


            /// <summary>
            /// Cancels only the first pending update whose name matches exactly; an unknown name is
            /// ignored.
            /// </summary>
            public void RemoveFloor(string floorName) {
                lock(pendingFloors) {
                    var floor = pendingFloors.FirstOrDefault(x => x.FloorName==floorName);
                    if(floor == null)
                        return;
                    floor.Dispose();
                    pendingFloors.Remove(floor);
                }
            }
        }

        /// <summary>
        /// Wraps the rule combo box, where index 0 is NO_RULE unless one placeholder row (several
        /// rules, or a missing rule) has been inserted above it. multipleSelected and missingRule
        /// record which placeholder, if any, is present, and rows are recognised as placeholders by
        /// a leading "&lt;".
        /// </summary>
        private class outputRuleList {
            public const string NO_RULE = "<No Rule>";
            /// <summary>
            /// A RuleSelected handler sets AbortChange to make the combo box go back to the
            /// previous entry.
            /// </summary>
            public class RuleSelectedArgs : EventArgs {
                public RuleSelectedArgs(string selectedRule, string previousRule) {
                    SelectedRule = selectedRule;
                    PreviousRule = previousRule;
                    AbortChange = false;
                }
                public string SelectedRule { get; private set; }
                public string PreviousRule { get; set; }
                public bool AbortChange { get; set; }
            }

            List<OutputRule_Rule> outputRules;
            ToolStripComboBox cbx;
            MainForm owner;
            /// <summary>
            /// One-entry cache of the last name-to-id lookup in GetSelectedId.
            /// </summary>
            string lastGetIdStr;
            int lastGetIdVal;
            /// <summary>
            /// Number of distinct rules shown by the multiple-selection placeholder, or null when
            /// that row is absent.
            /// </summary>
            int? multipleSelected = null;
            /// <summary>
            /// Name of the rule shown by the missing-rule placeholder, or null when that row is
            /// absent.
            /// </summary>
            string missingRule = null;
            /// <summary>
            /// Set while the code changes the index itself, so the change handler does not treat it
            /// as a user choice.
            /// </summary>
            bool forcingIndex = false;
            /// <summary>
            /// Index the combo box returns to when a change is aborted.
            /// </summary>
            int lastIndex = 0;
            public outputRuleList(MainForm owner, List<OutputRule_Rule> rules, ToolStripComboBox cbx) {
                this.owner = owner;
                this.cbx = cbx;
                this.cbx.SelectedIndexChanged += cbx_SelectedIndexChanged;
                setOutputRules(rules);
            }

            void cbx_SelectedIndexChanged(object sender, EventArgs e) {
                if(forcingIndex) return;
                string selected = (string)cbx.Items[cbx.SelectedIndex];
                // NO_RULE is passed on as a null rule, while choosing any other placeholder row is
                // ignored, with no event raised and lastIndex left unchanged.
                if(selected.StartsWith("<")) {
                    if(selected == NO_RULE) selected = null;
                    else return;
                }
                // Index 0 or a placeholder row counts as NO_RULE for the previous value.
                string prev = lastIndex <= 0 ? NO_RULE : (string)cbx.Items[lastIndex];
                if(prev.StartsWith("<")) prev = NO_RULE;
                if(!doRuleSelected(selected, prev))
                    forceIndex(lastIndex);
                else
                    lastIndex = cbx.SelectedIndex;
            }

            bool doRuleSelected(string selected, string previous) {
                // With no subscribers every change is accepted.
                if(RuleSelected == null) return true;
                RuleSelectedArgs args = new RuleSelectedArgs(selected, previous);
                RuleSelected(this, args);
                return !args.AbortChange;
            }

            public event EventHandler<RuleSelectedArgs> RuleSelected;
            public void RefreshOutputRules(List<OutputRule_Rule> rules) {
                // The current selection and any placeholder are captured first, because rebuilding
                // the list clears all rows.
                string selected = cbx.SelectedIndex < 0 ? null : (string)cbx.Items[cbx.SelectedIndex];
                if(selected != null && selected.StartsWith("<"))
                    selected = null;
                int? prevMultipleSelected = multipleSelected;
                string prevMissingRule = missingRule;
                // Both markers are reset before the rebuild, since the placeholder rows are gone.
                // Otherwise the clear methods would look at NO_RULE at index 0 and throw.
                multipleSelected = null;
                missingRule = null;
                setOutputRules(rules);
                // Restores whichever placeholder was showing; for example, "<2 Rules in
                // selection>" is shown again with the new list.
                if(prevMultipleSelected != null)
                    setMultipleSelected(prevMultipleSelected.Value);
                else if(prevMissingRule != null)
                    SetSelected(prevMissingRule);
                else
                    SetSelected(selected);
            }

            void setOutputRules(List<OutputRule_Rule> rules) {
                this.outputRules = rules;
                rebuildList();
            }

            void rebuildList() {
                List<string> ruleList = new List<string>();
                ruleList.Add(NO_RULE);
                // Names are sorted by their lower-case form with NO_RULE kept first, so the sort
                // does not depend on case.
                ruleList.AddRange(outputRules.Select(r => r.Name).OrderBy(s => s.ToLower()));
                cbx.Items.Clear();
                cbx.Items.AddRange(ruleList.ToArray());
            }

            /// <summary>
            /// Replaces a missing-rule placeholder, and inserts or updates the multiple-selection
            /// row so that at most one placeholder sits at index 0.
            /// </summary>
            public void setMultipleSelected(int distinctRules) {
                clearMissingRule();
                if(multipleSelected == null)
                    cbx.Items.Insert(0, getMultipleString(distinctRules));
                else
                    cbx.Items[0] = getMultipleString(distinctRules);
                forceIndex(0);
                multipleSelected = distinctRules;
            }

            void forceIndex(int idx) {
                // The flag is cleared in finally so that an exception while setting the index
                // cannot leave user changes ignored.
                forcingIndex = true;
                try {
                    cbx.SelectedIndex = idx;
                    // Recording the index here makes later aborted changes return to this
                    // programmatic choice.
                    lastIndex = idx;
                } finally {
                    forcingIndex = false;
                }
            }

            void clearMissingRule() {
                if(missingRule != null) {
                    // Throws if index 0 is not the missing-rule row, showing that the marker and
                    // the list have got out of step.
                    if(!((string)cbx.Items[0]).StartsWith("<Missing Rule"))
                        throw new Exception("Internal Error: Unexpected rule found when clearing missing rule");
                    cbx.Items.RemoveAt(0);
                    missingRule = null;
                }
            }

            /// <summary>
            /// For example, 3 gives "&lt;3 Rules in selection&gt;".
            /// </summary>
            string getMultipleString(int distinctRules) => $"<{distinctRules} Rules in selection>";

            public void SetSelected(string ruleName) {
                clearMultiSelected();
                clearMissingRule();
                // After the placeholders are cleared, index 0 is NO_RULE again.
                if(ruleName == null) {
                    forceIndex(0);
                    return;
                }
                int selIdx = -1;
                // Match is case-insensitive, and the first match wins.
                for(int i = 0; i < cbx.Items.Count; i++)
                    if(string.Equals(ruleName, (string)cbx.Items[i], StringComparison.InvariantCultureIgnoreCase)) {
                        selIdx = i;
                        break;
                    }
                // Index 0 is NO_RULE, so only a hit above it counts as a real rule.
                if(selIdx > 0)
                    forceIndex(selIdx);
                else {
                    // An unknown name is shown as a placeholder; for example, "Corridor" gives
                    // "<Missing Rule: Corridor>" at index 0.
                    cbx.Items.Insert(0, $"<Missing Rule: {ruleName}>");
                    forceIndex(0);
                    missingRule = ruleName;
                }
            }

            void clearMultiSelected() {
                if(multipleSelected != null) {
                    if(!((string)cbx.Items[0]).EndsWith("Rules in selection>"))
                        throw new Exception("Internal Error: Unexpected rule found when clearing Multiple Selected");
                    cbx.Items.RemoveAt(0);
                    multipleSelected = null;
                }
            }

            public void SetSelected(IEnumerable<string> ruleNames) {
                // Uses the default ordinal comparer, so names differing only in case count as
                // distinct. The sequence is enumerated more than once.
                int distinct = ruleNames.Distinct().Count();
                if(distinct == 0)
                    SetSelected((string)null);
                else if(distinct==1)
                    SetSelected(ruleNames.First());
                else
                    setMultipleSelected(distinct);
            }
            public void SetOutputRuleViaSelectedLamps(IEnumerable<string> selectedLamps) {
                // A null selection leaves the combo box unchanged, while an empty one shows No
                // Rule.
                if(selectedLamps == null)
                    return;
                if(!selectedLamps.Any()) {
                    SetSelected((string)null);
                    return;
                }
                // The module is the text before the first '.', so "M12.L3" gives "M12".
                IEnumerable<string> selectedModules = selectedLamps.Select(l => l.Split('.')).Select(a => a[0]);
                var ruleResults = owner.dataServer.GetOutputRulesByModules(selectedModules.Distinct().ToList());
                // Joins each lamp name to the Item1 of the returned rows and yields that row's
                // Item2 rule name. Lamps with no row contribute nothing, so if none match, No Rule
                // is shown.
                IEnumerable<string> lampRuleNames = selectedLamps.Join(
                    ruleResults,
                    l => l,
                    r => r.Item1,
                    (l, r) => r.Item2);
                SetSelected(lampRuleNames);
            }

            public int? GetSelectedId() {
                // Placeholders and NO_RULE have no id.
                if(multipleSelected!=null || missingRule != null || cbx.SelectedIndex == 0)
                    return null;
                string selectedStr = (string)cbx.Items[cbx.SelectedIndex];
                // Repeating a lookup for the same name reuses the cached id instead of fetching
                // all rules again.
                if(selectedStr == lastGetIdStr) return lastGetIdVal;
                var rule = owner.dataServer.GetAllOutputRules().FirstOrDefault(r => r.Name.Equals(selectedStr, StringComparison.InvariantCultureIgnoreCase));
                // A name not found on the server returns null and is not cached.
                if(rule == null) return null;
                lastGetIdVal = rule.Id;
                lastGetIdStr = selectedStr;
                return lastGetIdVal;
            }
        }

        private static readonly List<string> knownLampTypes = new List<string> { "lamp", "daligp", "group" };
        /// <summary>
        /// Maps each command to a title and a description; the Dim description takes the dim level
        /// as format argument {0}.
        /// </summary>
        private static readonly Dictionary<int, string[]> lightCommandMsgs = new Dictionary<int, string[]> {
            { (int)LightCommand.On , new[] { "Output On", "An output has been turned on in response to a user command" } },
            { (int)LightCommand.Off , new[] { "Output Off", "An output has been turned off in response to a user command" } },
            { (int)LightCommand.Dim , new[] { "Output Dimmed", "An output has been dimmed to {0}% in response to a user command" } },
        };
        /// <summary>
        /// Returns an empty list when the table is empty or has no row for the user, and null when
        /// the user's row lists no floors. The user name is matched case-insensitively, and only
        /// the first matching row is used.
        /// </summary>
        List<string> getFloorNames() {
            List<string> floorNames = new List<string>();
            DataTable dtAllowedFloors = dataServer.GetAllowedFloors();
            if(dtAllowedFloors != null && dtAllowedFloors.Rows.Count > 0) {
                var userAllowedFloors = dtAllowedFloors.Rows.Cast<DataRow>().Where(x => x["username"] != DBNull.Value && x["username"].ToString().Equals(currentUser.UserName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                if(userAllowedFloors != null) {
                    // Floors are separated by ';', so "L1;L2" gives two names.
                    floorNames = userAllowedFloors["allowedfloors"].ToString().Split(';').ToList();
                    if(floorNames.Count() == 1 && floorNames[0] == "")
                        floorNames = null;
                }
            }
            return floorNames;
        }

        private static ObjectEmTestResult getObjectEmTestResult(string module, string device, IEnumerable<DataRow> results, IEnumerable<DataRow> legacyResults) {
            // SingleOrDefault throws if more than one row matches the module and device.
            DataRow result = results.SingleOrDefault(r => r.Field<string>("MODULE") == module && r.Field<string>("DEVICE_NAME") == device);
            if(result != null) {
                bool? functionalPass = result.Field<bool?>("LAST_FUNCTIONAL_PASS");
                bool? durationPass = result.Field<bool?>("LAST_DURATION_PASS");
                // A missing result counts as a pass, so functional true with no duration result is
                // Passed and any false is Failed. When both are missing, the legacy table is used.
                if(functionalPass.HasValue || durationPass.HasValue)
                    return (functionalPass ?? true) && (durationPass ?? true) ? ObjectEmTestResult.Passed : ObjectEmTestResult.Failed;
            }
            DataRow legacyResult = legacyResults.SingleOrDefault(r => r.Field<string>("MODULE") == module && r.Field<string>("DEVICE_NAME") == device);
            if(legacyResult == null)
                return ObjectEmTestResult.Unknown;
            // The legacy short status value is cast straight to the result enum.
            return (ObjectEmTestResult)legacyResult.Field<short>("test_status");
        }

        /// <summary>
        /// The detail string is passed by reference, so the dialog helper can replace it; its
        /// return value is passed back unchanged.
        /// </summary>
        private bool editEmergencyDetail(ref string detail) => frmEmergencyTestScheduleItem.AddEditEmergencyDetail(ProjectServer, dataServer, Settings.Default.ClientDefaultDrive, ref detail);

        private void insertPortingsLayers(Control waitdlg, bool showLinesBelowDevices = false) {
            // Lamps and sensors always go into PORTINGS, while switches, PDs and sceneset switches
            // are added only when the view's flags allow.
            currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Lamps, "PORTINGS");
            if(currentGraphicView.IncludeSwitchesInPortingsLayer)
                currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Switches, "PORTINGS");
            if(currentGraphicView.IncludePdsInPortingsLayer)
                currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Pds, "PORTINGS");
            if(currentGraphicView.IncludeScenesetSwitchesInPortingsLayer)
                currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.ScenesetSwitches, "PORTINGS");
            currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Sensors, "PORTINGS");
            // Lines are left out of this layer when showLinesBelowDevices is true.
            if(!showLinesBelowDevices)
                currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Lines, "PORTINGS");
            // Repaints the wait dialog so it stays drawn while the form is busy.
            waitdlg.Refresh();
        }

        private class buttonVisibilityManagerHelper {         // holder class for holding the button visibility manager code(to protect encapsulation of the MainForm)
            private readonly MainForm mainForm;               // a reference to our mainform
            /// <summary>
            /// Each button is paired with a function that returns its (visible, enabled) state for
            /// a floor.
            /// </summary>
            private readonly List<(ToolStripButton, Func<DisplayFloorArgs, (bool, bool)>)> managedButtons;

            public buttonVisibilityManagerHelper(MainForm mainForm) {
                this.mainForm = mainForm;
                managedButtons = new List<(ToolStripButton, Func<DisplayFloorArgs, (bool, bool)>)> {
                    (mainForm.tlbtnHeatmap, getHeatmapState),
                    (mainForm.tsbEnergyStats, getEnergyStatsState),
                    (mainForm.tlbtnFixCorHold, getCorridorFixState)
                };
            }

            internal void Update(DisplayFloorArgs args = null) {
                // With no argument, the selected dock document must exist, since its Tag is cast
                // to the floor arguments.
                args = args ?? (DisplayFloorArgs)mainForm.DockMan.SelectedDocument.Tag;         //default our parameter to be the active floor
                forEachManagedButton(applyState);                                                           //for each button perform our state update

                void forEachManagedButton(Action<ToolStripButton, (bool, bool)> act) {          //declared function for performing a state update per button
                    foreach(var b in managedButtons) {                                                          //for each button:
                        var (btn, stateFunc) = b;                                                   //break apart our struct referring to the button in context
                        act(btn, stateFunc(args));                                                  //run our action with the button and the state of the button
                    }
                }
            }


            private void applyState(ToolStripButton btn, (bool visible, bool enabled) state) {   // expects visible to be assigned to 1 and enabled to be assigned to 2
                btn.Visible = state.visible;                                                        // would probably be better to use an enum but for now would introduce too much complexity for what its doing
                btn.Enabled = state.enabled;
            }

            /// <summary>
            /// Shown only when the HeatMapping flag is set, the heat mapping licence is valid and
            /// the floor has a lamp database. Otherwise it is hidden and disabled together.
            /// </summary>
            private (bool visible, bool enabled) getHeatmapState(DisplayFloorArgs args) {
                bool mayAccessHeatMap = mainForm.projectServer.IsLicenseValid(LicenseTypes.HeatMapping);
                bool lampDbIsSet = args != null && !string.IsNullOrWhiteSpace(args.LampDb);

                if(!(HeatMapping && mayAccessHeatMap && lampDbIsSet))           
                    return (false, false);

                return (true, true);                            
            }

            /// <summary>
            /// Shown only when the Options dialog's Engineer tab has set "Show Corridoor Fix" to true.
            /// </summary>
            private (bool visible, bool enabled) getCorridorFixState(DisplayFloorArgs args) {
                bool show = mainForm.projectServer.GetKeyValue(ProjectSettings.CONST_ASShowCorridoorFixButton) == "true";
                return (show, show);
            }

            private (bool visible, bool enabled) getEnergyStatsState(DisplayFloorArgs args) {
                // The licence and the user's energy tracking right must both hold; the button is
                // then shown and enabled together.
                bool enabled = mainForm.projectServer.IsLicenseValid(LicenseTypes.EnergyReporting) && mainForm.currentUser.HasAccessTo(AccessRights.Features.EnergyTracking);
                return (enabled, enabled);
            }

        }
    }
}
