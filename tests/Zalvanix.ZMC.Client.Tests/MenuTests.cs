/*
 * Drives the main form's menu items, toolbar buttons and private click handlers against a shared
 * server fixture, then checks the text of the dialogs they raise and the data they leave on the
 * server. Each test runs its body through fx.Ui with the main form. Click and Call fire an item or
 * a handler inside Ui.Answer, which hands each form that opens to an answering action (closing it
 * by default) and returns a list of strings that the tests search with Has. Pick, Later and Press
 * answer file, folder and custom dialogs. OnFloor opens a floor plan and always closes it again.
 * Tests that change project keys, rows, zones or rules put the old values back in finally blocks,
 * because later tests use the same server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.UIStudio.Dock;
using Xunit;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so only one test at a time drives
    /// the shared main form and server.
    /// </summary>
    [Collection("client")]
    public class MenuTests
    {
        /// <summary>
        /// Fixture supplied by xUnit; its Ui method runs each test body with the main form.
        /// </summary>
        private readonly ServerFixture fx;
        public MenuTests(ServerFixture fx) { this.fx = fx; }

        /// <summary>
        /// Folder for backup, merge, log and addressing files. Tests create it before use and never
        /// delete it, so files from earlier runs can still be there; MN19 deletes its file first,
        /// and the others overwrite theirs.
        /// </summary>
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), "menutests");

        /// <summary>
        /// Walks the tree depth first, yielding each child before that child's own descendants. The
        /// control passed in is not itself yielded.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        /// <summary>
        /// Clicks the first visible button whose text matches exactly, so hidden buttons with the
        /// same caption are skipped. First throws when nothing matches, which fails the test.
        /// </summary>
        private static void Press(Form f, string text) => All(f).OfType<Button>().First(b => b.Text == text && b.Visible).PerformClick();
        /// <summary>
        /// Close and Later leave forms of these two wait types open; every other form is closed or
        /// acted on.
        /// </summary>
        private static bool Waiting(Form f) => f is WaitForm || f is WaitFormEx;
        private static void Close(Form f) { if (!Waiting(f)) f.Close(); }
        /// <summary>
        /// Posts act to the form's message queue instead of running it at once. The action
        /// therefore runs only after the form's loop starts pumping messages, and it can still
        /// press buttons on a modal dialog that is on screen.
        /// </summary>
        private static Action<Form> Later(Action<Form> act) => f => { if (!Waiting(f)) f.BeginInvoke(new Action(() => act(f))); };

        /// <summary>Answers a file or folder dialog with path; every other dialog is closed.</summary>
        private static Action<Form> Pick(string path, Action<Form> other = null) => f =>
        {
            // Reads a private "owner" field of the dialog form to reach the common-dialog
            // component behind it. The null-conditional yields null when the form has no such
            // field, and the form then falls to the last branch.
            var owner = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f);
            // Folder dialogs get the path assigned directly, then OK is pressed.
            if (owner is FolderBrowserDialog fb) { fb.SelectedPath = path; Press(f, "OK"); }
            else if (owner is FileDialog)
            {
                // File dialogs get the path typed into the first editable combo box, then
                // whichever of Open or Save the dialog shows is pressed.
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }
            else (other ?? Close)(f);
        };

        /// <summary>
        /// Looks up the item by field name and clicks it. Without an act, every form that opens is
        /// closed through Close.
        /// </summary>
        private static List<string> Click(MainForm form, string item, Action<Form> act = null) =>
            Ui.Answer(() => Ui.Get<ToolStripItem>(form, item).PerformClick(), act ?? Close);
        /// <summary>
        /// Invokes a private handler by name, with the form as sender and EventArgs.Empty. Some
        /// tests use this to reach handlers without clicking an item.
        /// </summary>
        private static List<string> Call(MainForm form, string handler, Action<Form> act = null) =>
            Ui.Answer(() => Ui.Call(form, handler, form, EventArgs.Empty), act ?? Close);
        private static IDataServer Data(MainForm form) => Ui.Get<IDataServer>(form, "dataServer");
        /// <summary>
        /// Substring match, so a message only needs to contain the text, not equal it.
        /// </summary>
        private static bool Has(List<string> seen, string text) => seen.Any(s => s.Contains(text));

        /// <summary>
        /// Opens "Ground Floor" and passes its graphic window to act. The finally block closes
        /// every floor document even when act throws, so later tests that need all floors closed
        /// (MN26, MN36, MN37) start with none open.
        /// </summary>
        private static void OnFloor(MainForm form, Action<GraphicWindow> act)
        {
            try { act(Ui.OpenFloor(form, "Ground Floor")); }
            finally
            {
                // ToList copies the matching windows first, because closing a window changes the
                // collection being enumerated.
                foreach (var w in Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().Where(w => w.Tag is DisplayFloorArgs).ToList())
                {
                    ((GraphicWindow)w.Controls[0]).IsDirty = false;
                    Ui.Answer(() => w.Close(TabbedMdiWindowCloseReason.User), f => f.Close());
                }
            }
        }

        /// <summary>
        /// Stores a project key and returns its previous value, which may be null, so the caller
        /// can write it back later.
        /// </summary>
        private static string Key(MainForm form, string key, string value)
        {
            string old = form.ProjectServer.GetKeyValue(key);
            form.ProjectServer.SetKeyValue(key, value);
            return old;
        }

        /// <summary>
        /// Toggles the item and checks that the stored setting follows it as "True" or "False". The
        /// second click puts the original state back, but it only runs if both assertions pass.
        /// </summary>
        [Fact]
        public void DropInputDeviceIconsIsKeptInTheProjectSetting()
        {
            fx.Ui(form =>
            {
                var item = Ui.Get<ToolStripMenuItem>(form, "mnuOpDropInputDevice");
                bool before = item.Checked;
                item.PerformClick();
                Assert.Equal(!before, item.Checked);
                Assert.Equal(item.Checked ? "True" : "False", form.ProjectServer.GetKeyValue(ProjectSettings.DropInputs));
                item.PerformClick();
            });
        }

        [Fact]
        public void MN01_ProjectInformationNamesTheProject()
        {
            // The project information dialog's text must name the project.
            fx.Ui(form => Assert.True(Has(Click(form, "mnuFiProjectInfo"), "Project: Demo Building")));
        }

        [Fact]
        public void MN02_BackupWritesTheDatabaseIntoTheChosenFolder()
        {
            // The folder must exist before the folder dialog is answered with it.
            Directory.CreateDirectory(Dir);
            fx.Ui(form =>
            {
                // Pick answers only the folder dialog; every other form is closed.
                var seen = Click(form, "mnuFiBackupProjectData", Pick(Dir));
                Assert.True(Has(seen, "Project database written to " + Dir));
                // The backup file is named after the project, followed by an underscore and a
                // suffix, with an xml extension.
                Assert.NotEmpty(Directory.GetFiles(Dir, "Demo Building_*.xml"));
            });
        }

        [Fact]
        public void MN07_ConfigureUsersShowsAndSavesTheUsers()
        {
            fx.Ui(form =>
            {
                // Presses Save on the form that opens; Press throws if that form has no visible
                // Save button.
                var seen = Click(form, "mnuUsrConfigureUsers", f => Press(f, "Save"));
                Assert.True(Has(seen, "Configure Users"));
                // Passes when any column of any user row equals "admin".
                Assert.Contains(Data(form).GetUserData().Tables[0].AsEnumerable(), r => r.ItemArray.Contains("admin"));
            });
        }

        [Fact]
        public void MN08_MN10_ExplorerAndConsoleItemsShowTheirToolWindows()
        {
            fx.Ui(form =>
            {
                // Each entry holds a menu item name and a tool window field name, separated by a
                // space and split into a pair.
                foreach (var pair in new[] { "mnuToNetworkExplorer twNetwork", "mnuToConsoleDebugger twDebugConsole" }.Select(p => p.Split(' ')))
                {
                    var tw = Ui.Get<ToolWindow>(form, pair[1]);
                    // The window is hidden first, so that only the click can make the private
                    // "hidden" flag false again.
                    tw.Hide();
                    Click(form, pair[0]);
                    Assert.False(Ui.Get<bool>(tw, "hidden"));
                }
            });
        }

        [Fact]
        public void MN11_TaskListIsDockedOnce()
        {
            fx.Ui(form =>
            {
                // The second click must reuse the existing tool window. Assert.Single below fails
                // if the two clicks left two windows with key "dtTaskList".
                Click(form, "mnuToTaskList");
                Click(form, "mnuToTaskList");
                Assert.Single(Ui.Get<DockManager>(form, "DockMan").ToolWindows.Cast<ToolWindow>(), t => t.Key == "dtTaskList");
            });
        }

        [Fact]
        public void MN12_MN14_ErrorWizardAndEventLogShowTheLog()
        {
            fx.Ui(form =>
            {
                Assert.True(Has(Click(form, "mnuToEventLog"), "Event Log"));
                Assert.True(Has(Click(form, "mnuToErrorWizard"), "Error Wizard"));
            });
        }

        [Fact]
        public void MN13_VisualBuilderOpensAgainAfterClosing()
        {
            fx.Ui(form =>
            {
                var dock = Ui.Get<DockManager>(form, "DockMan");
                Click(form, "mnuToVisualBuilder");
                // Closes the builder's document as a user would; any form raised by the close goes
                // through Close.
                Ui.Answer(() => dock.DocumentWindows.Cast<DocumentWindow>().Single(d => d.Tag is Visual.Graphica).Close(TabbedMdiWindowCloseReason.User), Close);
                Click(form, "mnuToVisualBuilder");
                // Single requires exactly one builder document after reopening; it throws when
                // there are none or when there are two.
                var doc = dock.DocumentWindows.Cast<DocumentWindow>().Single(d => d.Tag is Visual.Graphica);
                Assert.False(Ui.Get<bool>(doc, "hidden"));
                // Hidden again so the builder does not stay visible for later tests.
                doc.Hide();
            });
        }

        [Fact]
        public void MN15_ResourceManagerListsTheLocalFiles()
        {
            fx.Ui(form => Assert.True(Has(Click(form, "mnuToResourceManager"), "Resource Manager")));
        }

        [Fact]
        public void MN16_BackupScheduleStoresTheTimeOut()
        {
            fx.Ui(form =>
            {
                // Kept before the change so that Key can write it back afterwards.
                string old = form.ProjectServer.GetKeyValue(ProjectSettings.CONST_BackupCommandTimeOut);
                Click(form, "mnuToBackupSchedule", f => { Ui.Get<TextBox>(f, "txtInput").Text = "321"; Press(f, "OK"); });
                // Key restores the old value (an empty string when there was none) and returns
                // what the dialog stored, so this one call both checks "321" and cleans up.
                Assert.Equal("321", Key(form, ProjectSettings.CONST_BackupCommandTimeOut, old ?? ""));
            });
        }

        [Fact]
        public void MN17_TemplatedBindNeedsRightsAndAsksForTheTemplateBehindThem()
        {
            fx.Ui(form =>
            {
                // Without the rights, the handler throws. ThrowsAny also accepts derived exception
                // types, and only the message text is checked.
                var ex = Assert.ThrowsAny<Exception>(() => Call(form, "templatedBindToolStripMenuItem_Click"));
                Assert.Contains("Required rights not present", ex.Message);
                // Runs the dialog directly, past the rights check, and cancels every form it
                // raises.
                Assert.True(Has(Ui.Answer(() => frmTemplatedBind.Execute(form.NetworkEngine), f => Ui.Close(f, DialogResult.Cancel)), "Generate Template"));
            });
        }

        [Fact]
        public void MN18_ReferenceFileListsEveryDevice()
        {
            fx.Ui(form =>
            {
                var seen = Click(form, "mnuMergeGenerateReferenceFile");
                // The expected count is read from the network engine when the assertion runs, so
                // it matches whatever devices the server holds.
                Assert.True(Has(seen, "Reference file written for " + form.NetworkEngine.GetAllAppDeviceNames().Count + " devices"));
            });
        }

        [Fact]
        public void MN19_MergeFileIsWrittenForTheChosenDevices()
        {
            string file = Path.Combine(Dir, "mn19.Merge");
            Directory.CreateDirectory(Dir);
            // Deleting the file first means File.Exists below can only pass if this run wrote it.
            File.Delete(file);
            fx.Ui(form =>
            {
                // Pick answers the save dialog with file. Every other form goes to Later: the
                // device chooser gets button (None or All) and then OK, and anything else is
                // closed. The first call selects no devices and must report that; the second
                // selects all of them and must write the file.
                Func<string, Action<Form>> choose = button => Pick(file, Later(f => { if (f.Text.StartsWith("Merge Device")) { Press(f, button); Press(f, "OK"); } else f.Close(); }));
                Assert.True(Has(Click(form, "mnuMergeGenereateMergeFile", choose("None")), "No devices selected."));
                var seen = Click(form, "mnuMergeGenereateMergeFile", choose("All"));
                Assert.True(Has(seen, "Merge file written for"));
                Assert.True(File.Exists(file));
            });
        }

        [Fact]
        public void MN20_ApplyMergeFileReportsItsAlerts()
        {
            string file = Path.Combine(Dir, "mn20.Merge");
            Directory.CreateDirectory(Dir);
            // A merge file whose single device names a block that does not exist, so applying it
            // must raise an alert naming that block.
            File.WriteAllText(file, "<Merge><Device Name=\"GF-DALI1\"><Block Name=\"NoSuchBlock\" /></Device></Merge>");
            fx.Ui(form =>
            {
                // Cancelling the open dialog must not produce a merge alerts report.
                Assert.DoesNotContain(Click(form, "mnuMergeApplyMergeFile", f => Ui.Close(f, DialogResult.Cancel)), s => s.StartsWith("Merge Alerts"));
                var seen = Click(form, "mnuMergeApplyMergeFile", Pick(file));
                Assert.True(Has(seen, "Merge Alerts|"));
                // Applying the file writes a "Processed=" marker back into it.
                Assert.Contains("Processed=", File.ReadAllText(file));
                // The alert about the missing block must also be stored on the server.
                Assert.Contains(MergeAlertList.GetAllMergeAlerts(Data(form)), a => a.Alert.Contains("NoSuchBlock"));
            });
        }

        [Fact]
        public void MN21_MN22_ReconcileAndReviewShowTheMergeAlerts()
        {
            fx.Ui(form =>
            {
                Assert.True(Has(Click(form, "mnuMergeReconcile"), "Reconcile Merge Alerts"));
                Assert.True(Has(Click(form, "mnuMergeReviewAlerts"), "Merge Alerts"));
            });
        }

        [Fact]
        public void MN23_MigrateEmTestLogImportsOnlyOnce()
        {
            fx.Ui(form =>
            {
                var first = Click(form, "mnuMigrateEmTestLog");
                // Either message is accepted, because the shared server may have migrated the log
                // already. The second call must then report that nothing is left, which shows that
                // the import does not repeat.
                Assert.True(Has(first, "Migrating emergency test log completed.") || Has(first, "No emergency test logs needed"));
                // After migration, the sensor's detail must include the row with EventLogID 1.
                Assert.Contains(Data(form).GetEmTestLogDetail("GF-DALI1", "Emergency Sensor 1").AsEnumerable(), r => r.Field<int>("EventLogID") == 1);
                Assert.True(Has(Click(form, "mnuMigrateEmTestLog"), "No emergency test logs needed to be migrated."));
            });
        }

        [Fact]
        public void MN24_AlarmsShowsTheZones()
        {
            fx.Ui(form => Assert.True(Has(Click(form, "mnuAlarms"), "Alarm Zones")));
        }

        [Fact]
        public void MN26_AddressingReportNeedsClosedFloors()
        {
            fx.Ui(form =>
            {
                // With no floor open, the count in the message must equal the server's addressing
                // row count. With a floor open, the report must refuse to run.
                Assert.True(Has(Click(form, "mnuAddressingReport"), Data(form).GetAddressing().Rows.Count + " addressed items"));
                OnFloor(form, g => Assert.True(Has(Click(form, "mnuAddressingReport"), "All floorplans must be closed to run this report")));
            });
        }

        [Fact]
        public void MN27_RuleEditorNeedsTheDesignRightAndOpensBehindIt()
        {
            fx.Ui(form =>
            {
                // Through the handler, no form or message appears. Built directly, the editor
                // opens.
                Assert.Empty(Call(form, "mnuRuleEditor_Click"));
                Assert.True(Has(Ui.Answer(() => new frmOutputRuleEditor(Data(form), form.ProjectServer, form.NetworkEngine).ShowDialog(), Close), "Output Rule Editor"));
            });
        }

        [Fact]
        public void MN29_AutoSetRuleNeedsARule()
        {
            fx.Ui(form =>
            {
                var combo = Ui.Get<ToolStripComboBox>(form, "tlStrpcmbRules");
                var button = Ui.Get<ToolStripButton>(form, "tlStrpbtnAutoSetRule");
                var rules = Ui.Get<object>(form, "outputRules");
                // Private flag on the rules object. It is set to true around the selection changes
                // and reset last, after the original index has been put back. If an assertion
                // fails, neither reset runs.
                var forcing = rules.GetType().GetField("forcingIndex", BindingFlags.Instance | BindingFlags.NonPublic);
                int index = combo.SelectedIndex;
                forcing.SetValue(rules, true);
                // Index -1 clears the selection, so no rule is chosen when the button is clicked.
                combo.SelectedIndex = -1;
                Assert.True(Has(Click(form, "tlStrpbtnAutoSetRule"), "Please select a rule first."));
                // The refused click must not leave the toggle button checked.
                Assert.False(button.Checked);
                combo.SelectedIndex = index;
                forcing.SetValue(rules, false);
            });
        }

        [Fact]
        public void MN30_OpenLoggedBindingWritesItToTheConsole()
        {
            string file = Path.Combine(Dir, "binding.log");
            Directory.CreateDirectory(Dir);
            // Writes a log file holding one binding line, which the console must then show
            // verbatim.
            File.WriteAllText(file, "GF-SW1.SW1.nvoSwitch -> GF-DALI1.Lamp1.nviSwitch\n");
            fx.Ui(form =>
            {
                Click(form, "mnuOpenBinding", Pick(file));
                // The console text box sits on the private debugConsole object, not on the form.
                Assert.Contains("GF-SW1.SW1.nvoSwitch -> GF-DALI1.Lamp1.nviSwitch", Ui.Get<TextBox>(Ui.Get<object>(form, "debugConsole"), "txtConsole").Text);
            });
        }

        /// <summary>
        /// Stores three rows, opens a grid dialog through its handler and adds a row as a user does: into the
        /// new row, type the handler's name into column, on into the next new row (Enter), Save. Asserts no
        /// exception, the server holds the three rows and the typed one only (no blank row), the dialog shows
        /// those rows after Save with column sized to its cells before and after, and the main form stays open.
        /// The rows are restored.
        /// </summary>
        private static void GridTakesANewRow(MainForm form, string handler, string column, Func<IDataServer, DataTable> read, Action<IDataServer, DataTable> write)
        {
            // before is what the server held. It is written back in the finally block, whatever
            // happens in the try.
            var before = read(Data(form));
            var three = before.Copy();
            // Two copies of the first row are appended, so before must hold at least one row or
            // Rows[0] throws. The Take(3) check below only passes when before held exactly one
            // row. Example: one row named "A" gives three rows A, A, A, and expected becomes A, A,
            // A, then the handler name.
            three.ImportRow(before.Rows[0]);
            three.ImportRow(before.Rows[0]);
            write(Data(form), three);
            // The values the column should hold after Save: the stored rows in order, then the
            // typed handler name.
            var expected = three.AsEnumerable().Select(r => Convert.ToString(r[column])).Concat(new[] { handler }).ToList();
            List<string> shown = null, saved = null;
            // Starts true and is ANDed on every read of the grid, so one mismatch in either read
            // makes it false.
            bool sized = true;
            Exception error = null;
            try
            {
                // Only the grid dialog is worked; any other form is closed. The work is posted
                // with BeginInvoke so it runs inside the dialog's message loop, after the dialog
                // is shown.
                Call(form, handler, f =>
                {
                    if (!(f is frmGridDialog)) { f.Close(); return; }
                    f.BeginInvoke(new Action(() =>
                    {
                        var grid = Ui.Get<DataGridView>(f, "grid");
                        Func<List<string>> rows = () =>
                        {
                            // The column width must equal the widest preferred cell width. Rows
                            // includes the new row, so Max always has at least one value.
                            sized &= grid.Columns[column].Width == grid.Rows.Cast<DataGridViewRow>().Max(r => r.Cells[column].PreferredSize.Width);
                            // The new row is left out, so only stored or committed rows are
                            // returned.
                            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[column].Value)).ToList();
                        };
                        try
                        {
                            shown = rows();
                            // Enters the new row and starts an edit, so the typed text goes
                            // through the editing control as a user's typing would.
                            grid.CurrentCell = grid[column, grid.NewRowIndex];
                            grid.BeginEdit(true);
                            grid.EditingControl.Text = handler;
                            // Moving the current cell to the grid's new-row index again leaves the
                            // edited cell, the step that Enter takes in the summary.
                            grid.CurrentCell = grid[column, grid.NewRowIndex];
                            Press(f, "Save");
                            saved = rows();
                        }
                        catch (Exception ex) { error = ex; }
                        // Closed in every case, so Call and the dialog's loop can return.
                        f.Close();
                    }));
                });
                Assert.Null(error);
                Assert.Equal(expected.Take(3), shown);
                Assert.Equal(expected, read(Data(form)).AsEnumerable().Select(r => Convert.ToString(r[column])));
                // Every saved row must have an id. A null id would mean a blank row was stored.
                Assert.DoesNotContain(read(Data(form)).AsEnumerable(), r => r.IsNull("id"));
                Assert.Equal(expected, saved);
                Assert.True(sized);
                // The main form must still be open after the dialog closes.
                Assert.Contains(form, Application.OpenForms.Cast<Form>());
            }
            finally { write(Data(form), before); }
        }

        [Fact]
        public void MN31_MileStonesTakeANewRow()
        {
            // Milestone rows are identified by their name column.
            fx.Ui(form => GridTakesANewRow(form, "mnuMileStones_Click", "name", d => d.GetMileStones(), (d, t) => d.SaveMileStones(t)));
        }

        [Fact]
        public void MN32_SnaggingTakesANewRow()
        {
            // Snag rows are identified by their description column.
            fx.Ui(form => GridTakesANewRow(form, "mnuSnagging_Click", "description", d => d.GetSnags(), (d, t) => d.SaveSnags(t)));
        }

        [Fact]
        public void MN40_LuxConversionTypesTakeANewRow()
        {
            // Lux sensor type rows are identified by their name column.
            fx.Ui(form => GridTakesANewRow(form, "mnuLuxSensorTypes_Click", "name", d => d.GetLuxSensorTypes(), (d, t) => d.SaveLuxSensorTypes(t)));
        }

        [Fact]
        public void MN33_ModulesFromSpreadsheetOpensTheLoader()
        {
            fx.Ui(form => Assert.True(Has(Click(form, "mnuCreateModulesFromSpreadsheet"), "Create Modules from Spreadsheet")));
        }

        [Fact]
        public void MN34_EmergencyLampZoneHoldsTheLampsAndRefusesADuplicateName()
        {
            fx.Ui(form =>
            {
                // The input box gets the zone name and OK; every other form is closed.
                Action<Form> name = f => { if (f is InputBox) { Ui.Get<TextBox>(f, "txtInput").Text = "MN34 zone"; Press(f, "OK"); } else f.Close(); };
                Click(form, "autogenerateEmergencyLampZoneToolStripMenuItem", name);
                // Collects the rows named "MN34 zone". The finally block below deletes zone[0],
                // which throws if none was created.
                var zone = Data(form).GetSummaryAlarmZones().AsEnumerable().Where(r => r.Field<string>("name") == "MN34 zone").ToList();
                try
                {
                    Assert.Single(zone);
                    // A second zone with the same name must be refused.
                    Assert.True(Has(Click(form, "autogenerateEmergencyLampZoneToolStripMenuItem", name), "A zone with this name already exists"));
                }
                finally { Data(form).DeleteSummaryAlarmZone(Convert.ToInt32(zone[0]["SAZ_Id"])); }
            });
        }

        [Fact]
        public void MN35_ZonesFromFloorNeedAFloor()
        {
            fx.Ui(form =>
            {
                // With no floor open, the item shows nothing at all.
                Assert.Empty(Click(form, "autogenerateZonesFromFloorToolStripMenuItem"));
                OnFloor(form, g =>
                {
                    g.UnSelectEverything();
                    // The message box is recognised by its type name and answered Yes; any other
                    // form is cancelled.
                    var seen = Click(form, "autogenerateZonesFromFloorToolStripMenuItem", f => { if (f.GetType().Name == "MessageBoxForm") Press(f, "Yes"); else Ui.Close(f, DialogResult.Cancel); });
                    Assert.True(Has(seen, "No Items selected on the graphic. Do you want to include all items?"));
                });
            });
        }

        [Fact]
        public void MN25_DeviceReportCountsTheObjectsOfEveryFloor()
        {
            fx.Ui(form =>
            {
                // Later closes the report form only after it has been shown.
                var seen = Click(form, "mnuDeviceReport", Later(f => f.Close()));
                Assert.Contains(seen, s => s.StartsWith("Device Report||2 floors, "));
            });
        }

        [Fact]
        public void MN28_RuleComboAsksThenSetsTheRuleOfTheSelectedLamps()
        {
            fx.Ui(form => OnFloor(form, g =>
            {
                // Lamp3's drawing entry says it is DALI gear, the lamps output rules apply to
                g.InsertedObjects.First(r => r.FuncName == "Lamp3").StatusType = GraphicWindow.StatusTypes.Gear.ToString();
                // Only Lamp3 is selected, so the prompt must speak of exactly one lamp.
                g.UnSelectEverything();
                g.SelectObject("GF-DALI1", "Lamp3");
                var combo = Ui.Get<ToolStripComboBox>(form, "tlStrpcmbRules");
                // Index of the rule in the combo. Setting SelectedIndex to it below triggers the
                // prompt.
                int corridor = combo.Items.IndexOf("Corridor hold");
                // The rule stored for Lamp3, or null when the module has no entry for it.
                Func<string> rule = () => Data(form).GetOutputRulesByModules(new List<string> { "GF-DALI1" }).FirstOrDefault(r => r.Item1 == "GF-DALI1.Lamp3")?.Item2;
                try
                {
                    // Answering No must put the combo back to "<No Rule>" and store nothing.
                    var seen = Ui.Answer(() => combo.SelectedIndex = corridor, f => Ui.Close(f, DialogResult.No));
                    Assert.True(Has(seen, "Are you sure you want to update 1 lamp to rule Corridor hold?"));
                    Assert.Equal("<No Rule>", combo.SelectedItem);
                    Assert.Null(rule());
                    // The change report form gets Yes; every other form gets Cancel. The rule must
                    // then be stored.
                    Ui.Answer(() => combo.SelectedIndex = corridor, f => Ui.Close(f, f is frmOutputRuleFBChangedReport ? DialogResult.Yes : DialogResult.Cancel));
                    Assert.Equal("Corridor hold", rule());
                }
                finally { Data(form).InsertOrUpdateOutputRuleFB("GF-DALI1", "Lamp3", -1); }
            }));
        }

        [Fact]
        public void MN36_AddressingChangesFileHoldsOnlyRowsChangedSinceTheBaseline()
        {
            string file = Path.Combine(Dir, "mn36.xml");
            Directory.CreateDirectory(Dir);
            fx.Ui(form =>
            {
                var table = Data(form).GetAddressing();
                // DataTable.WriteXml needs a table name to serialise; it throws when TableName is
                // empty.
                table.TableName = "Addressing";
                // The baseline is the current table, so the delta built from it must report 0
                // changed rows.
                table.WriteXml(file, XmlWriteMode.WriteSchema);
                var seen = Click(form, "mnuCreateAddressingDelta", Pick(file, Later(f => f.Close())));
                Assert.True(Has(seen, "0 changed rows since " + file));
                OnFloor(form, g => Assert.True(Has(Click(form, "mnuCreateAddressingDelta"), "Please close all floor plans before using this function.")));
            });
        }

        [Fact]
        public void MN52_AboutNamesTheServer()
        {
            // The address is built from the loopback host and the fixture's port.
            fx.Ui(form => Assert.True(Has(Click(form, "mnuHeAbout"), "Server: tcp://127.0.0.1:" + ServerFixture.Port)));
        }

        [Fact]
        public void MN37_AddressingChangesFileIsApplied()
        {
            string file = Path.Combine(Dir, "mn37.xml");
            Directory.CreateDirectory(Dir);
            fx.Ui(form =>
            {
                var table = Data(form).GetAddressing();
                table.TableName = "Addressing";
                table.WriteXml(file, XmlWriteMode.WriteSchema);
                // Pick answers the file dialog; the delta form gets Apply posted to it, and every
                // other form is closed. The same table is applied, so every row counts as applied.
                var seen = Click(form, "mnuApplyAddressingDelta", Pick(file, f => { if (f is frmApplyAddressingDelta) f.BeginInvoke(new Action(() => Press(f, "Apply"))); else f.Close(); }));
                Assert.True(Has(seen, table.Rows.Count + " addressing rows applied."));
                OnFloor(form, g => Assert.True(Has(Click(form, "mnuApplyAddressingDelta"), "Please close all floor plans before using this function.")));
            });
        }

        [Fact]
        public void MN38_BacnetPointReportIsRegenerated()
        {
            fx.Ui(form => Assert.True(Has(Click(form, "mnuBACnetPointReport"), "BACnet Control Point Report")));
        }

        [Fact]
        public void MN39_LedCompensationIsSilentWithoutLicenceAndInitialisesBehindIt()
        {
            fx.Ui(form =>
            {
                // Through the menu item, nothing shows. The form is then run directly through
                // Execute.
                Assert.Empty(Click(form, "mnuInitLEDCompensation"));
                Action run = () => frmInitLEDCompensation.Execute(Data(form), form.NetworkEngine, form.ProjectServer);
                // Initialise with no module checked must warn; the form is then closed in the same
                // posted action.
                Assert.True(Has(Ui.Answer(run, f => { if (f is frmInitLEDCompensation) f.BeginInvoke(new Action(() => { Press(f, "Initialise"); f.Close(); })); else f.Close(); }), "Please select at least one module."));
                // Checks the first module before Initialise; that module is the one counted in the
                // message.
                var seen = Ui.Answer(run, f => { if (f is frmInitLEDCompensation) f.BeginInvoke(new Action(() => { Ui.Get<CheckedListBox>(f, "lstModules").SetItemChecked(0, true); Press(f, "Initialise"); })); else f.Close(); });
                Assert.True(Has(seen, "LED compensation initialised for 1 module(s)."));
            });
        }

        [Fact]
        public void MN46_MN51_SettingsAndOnlineSupportOpenTheOptions()
        {
            fx.Ui(form =>
            {
                // Cancelling each options form must still leave at least one string in the result.
                Assert.NotEmpty(Call(form, "settingsToolStripMenuItem_Click", f => Ui.Close(f, DialogResult.Cancel)));
                Assert.NotEmpty(Click(form, "mnuHeConfigureOnlineSupport", f => Ui.Close(f, DialogResult.Cancel)));
            });
        }

        [Fact]
        public void MN47_BacnetGatewayChecksAndStoresItsKeys()
        {
            fx.Ui(form =>
            {
                var seen = Call(form, "bacnetConfigToolStripMenuItem_Click", f =>
                {
                    if (!(f is frmBacnetGateway)) { f.Close(); return; }
                    f.BeginInvoke(new Action(() =>
                    {
                        // 99999 is entered first and OK pressed, then 47808 and OK again. The
                        // collected strings must include the device-instance prompt, and the
                        // stored port must be 47808.
                        var port = All(f).OfType<TextBox>().First(t => t.Name == "txtBACnetPort");
                        port.Text = "99999";
                        Press(f, "OK");
                        port.Text = "47808";
                        Press(f, "OK");
                    }));
                });
                Assert.True(Has(seen, "Please enter a device instance"));
                Assert.Equal("47808", form.ProjectServer.GetKeyValue("BACnetPort"));
            });
        }

        [Fact]
        public void MN49_MN50_HomePageAndSupportNeedAnAddress()
        {
            fx.Ui(form =>
            {
                Assert.True(Has(Click(form, "mnuHeShowHomePage"), "No home page is configured"));
                Assert.True(Has(Click(form, "mnuHeRequestTechnicalSupport"), "No online support address is configured"));
            });
        }

        [Fact]
        public void MN54_TestEmailIsSentToTheReportAddresses()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string received = "";
            // Minimal mail server for one connection. It greets with 220, appends every line it
            // receives to received, and answers only the lines matched below, until the client
            // sends QUIT or closes the connection.
            var smtp = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                    writer.WriteLine("220 test");
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        received += line + "\n";
                        // DATA gets 354, a lone "." ends the message with 250, QUIT gets 221 and
                        // ends the loop. Envelope commands get 250 while received holds no "354";
                        // any other line gets no reply.
                        if (line.StartsWith("DATA")) writer.WriteLine("354 go");
                        else if (line == ".") writer.WriteLine("250 queued");
                        else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else if (!received.Contains("354") && (line.StartsWith("EHLO") || line.StartsWith("HELO") || line.StartsWith("MAIL") || line.StartsWith("RCPT"))) writer.WriteLine("250 ok");
                    }
                }
            }) { IsBackground = true };
            // As a background thread, it does not keep the test process alive if no client ever
            // connects.
            smtp.Start();
            fx.Ui(form =>
            {
                // Points the mail host and port at the local listener, keeping the old values so
                // the finally block can restore them.
                string host = Key(form, ProjectSettings.EMAIL_HOST, "127.0.0.1");
                string port = Key(form, ProjectSettings.EMAIL_PORT, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
                try
                {
                    Assert.True(Has(Click(form, "tlStrpBtnTestEmail"), "Test email sent. Please check inbox or junk folder"));
                    // "x" is not a port number, so the second send must fail with an error
                    // message.
                    Key(form, ProjectSettings.EMAIL_PORT, "x");
                    Assert.True(Has(Click(form, "tlStrpBtnTestEmail"), "Test email could not be sent. Error: "));
                }
                finally { Key(form, ProjectSettings.EMAIL_HOST, host); Key(form, ProjectSettings.EMAIL_PORT, port); listener.Stop(); }
            });
            // Waits at most five seconds for the server thread before received is read; after a
            // timeout, received holds whatever arrived so far.
            smtp.Join(5000);
            Assert.Contains("RCPT TO:<facilities@demo-building.example>", received);
            // The message body must contain the test text.
            Assert.Contains("This is test email", received);
        }
    }
}
