/*
 * Drives the lighting toolbar, status strip and menu commands of the running main form against the
 * fixture's network engine. The tests check both the network variable values each command writes
 * and the dialogs it shows. Most tests open Ground Floor through Open, select lamps on module
 * GF-DALI1, trigger a command with Click, answer its dialog with a callback such as Level, and
 * then read the result back with Nv or NvOrNull. The same form, settings and network stay in place
 * between tests, so tests put back the settings, schedules, licences and some of the values they
 * change, and close the floor windows they open.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.UIStudio.Dock;
using Xunit;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    [Collection("client")]
    public class LightingTests
    {
        /// <summary>
        /// The module on Ground Floor that holds Lamp1 to Lamp4, the lamps these tests switch.
        /// </summary>
        private const string Dali = "GF-DALI1";
        private readonly ServerFixture fx;
        public LightingTests(ServerFixture fx) { this.fx = fx; }

        private static void Show(MainForm form, string floorName)
        {
            // First throws when BuildingView1 has no floor with that name.
            var floor = Ui.Get<BuildingView>(form, "BuildingView1").AllNodes.Cast<DisplayFloorArgs>().First(a => a.FloorName == floorName);
            // Opens the floor through the same ShowView handler the form itself uses, closing any
            // dialog that appears.
            Ui.Answer(() => Ui.Call(form, "ShowView", form, floor), f => f.Close());
        }

        private static GraphicWindow Open(MainForm form, params string[] lamps)
        {
            Show(form, "Ground Floor");
            var g = Ui.Get<GraphicWindow>(form, "currentGraphicView");
            // Clears the selection first so nothing left selected by an earlier test carries over;
            // calling Open with no lamp names leaves nothing selected.
            g.UnSelectEverything();
            foreach (string lamp in lamps) g.SelectObject(Dali, lamp);
            return g;
        }

        private static void CloseFloors(MainForm form)
        {
            // The snapshot is needed because closing a window removes it from DocumentWindows
            // during the loop.
            foreach (var w in Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().Where(w => w.Tag is DisplayFloorArgs).ToList())
            {
                w.Activate();
                ((GraphicWindow)w.Controls[0]).IsDirty = false;
                Ui.Answer(() => w.Close(TabbedMdiWindowCloseReason.User), f => f.Close());
            }
        }

        private static System.Collections.Generic.List<string> Click(MainForm form, string item, Action<Form> answer = null)
        {
            // The item's owning strip picks the handler: items on a StatusStrip go through
            // MainStatusStrip_ItemClicked, and all others through tlStripLighting_ItemClicked.
            var strip = Ui.Get<ToolStripItem>(form, item).Owner;
            // The default answer closes every form; the returned list holds the texts the tests
            // match against dialog titles and messages.
            return Ui.Answer(() => Ui.Call(form, strip is StatusStrip ? "MainStatusStrip_ItemClicked" : "tlStripLighting_ItemClicked", strip,
                new ToolStripItemClickedEventArgs(Ui.Get<ToolStripItem>(form, item))), answer ?? (f => f.Close()));
        }

        /// <summary>
        /// Values read this way have the form "level state", for example "100.0 1" for fully on and
        /// "0.0 0" for off.
        /// </summary>
        private static string Nv(MainForm form, string lamp, string nv = "") => form.NetworkEngine.GetNVValue(Dali, lamp, nv);

        private static string NvOrNull(MainForm form, string module, string obj, string nv = "")
        {
            // Returns null instead of throwing when the engine raises LnsException, so a value can
            // be saved and compared even when the read fails.
            try { return form.NetworkEngine.GetNVValue(module, obj, nv); }
            catch (LnsException) { return null; }
        }

        /// <summary>
        /// Only a Dimming dialog receives the level and the permanent flag; setting DialogResult to
        /// OK closes that modal dialog, and any other form is just closed.
        /// </summary>
        private static Action<Form> Level(int level, bool permanent = false) => f =>
        {
            if (f is Dimming dim)
            {
                dim.DimLevel = level;
                dim.Permanent = permanent;
                f.DialogResult = DialogResult.OK;
            }
            else f.Close();
        };

        [Fact]
        public void LT01_LT02_LT03_OnOffDimSwitchTheSelectedLamps()
        {
            fx.Ui(form =>
            {
                // Both dim levels are saved so Lamp1's can be put back at the end.
                string level1 = NvOrNull(form, Dali, "Lamp1", ZMCConstants.constLampDimLevel), level2 = NvOrNull(form, Dali, "Lamp2", ZMCConstants.constLampDimLevel);
                var g = Open(form);
                // Lamp1's drawing entry says it is a Lamp object, so a permanent level is kept for it
                g.InsertedObjects.First(r => r.FuncName == "Lamp1").StatusType = GraphicWindow.StatusTypes.Lamp.ToString();
                g.SelectObject(Dali, "Lamp1");
                g.SelectObject(Dali, "Lamp2");
                // On reaches both selected lamps, and the Off menu item writes the same values as
                // the toolbar button would.
                Click(form, "tlStrpBtnOn");
                Assert.Equal("100.0 1", Nv(form, "Lamp1"));
                Assert.Equal("100.0 1", Nv(form, "Lamp2"));
                Ui.Get<ToolStripMenuItem>(form, "mnuACMaOff").PerformClick();
                Assert.Equal("0.0 0", Nv(form, "Lamp1"));
                Assert.Equal("0.0 0", Nv(form, "Lamp2"));
                Click(form, "tlStrpBtnDim", Level(60));
                Assert.Equal("60.0 1", Nv(form, "Lamp2"));
                // A permanent 40 on the Lamp object Lamp1 is stored in its dim level variable
                // while its value stays "100.0 1"; Lamp2 keeps its old dim level and is simply set
                // to "40.0 1".
                Ui.Answer(() => Ui.Get<ToolStripMenuItem>(form, "mnuAcManDim").PerformClick(), Level(40, true));
                Assert.Equal("40.0 1", Nv(form, "Lamp1", ZMCConstants.constLampDimLevel));
                Assert.Equal("100.0 1", Nv(form, "Lamp1"));
                Assert.Equal(level2, NvOrNull(form, Dali, "Lamp2", ZMCConstants.constLampDimLevel));
                Assert.Equal("40.0 1", Nv(form, "Lamp2"));
                // The level is restored only when the first read succeeded.
                if (level1 != null) form.NetworkEngine.SetConfigProperty(Dali, "Lamp1", ZMCConstants.constLampDimLevel, level1);
                CloseFloors(form);
            });
        }

        [Fact]
        public void GroupControllerTakesTheFirstLampWhenNotBypassed()
        {
            fx.Ui(form =>
            {
                var ps = form.ProjectServer;
                string lamp4 = NvOrNull(form, Dali, "Lamp4");
                // With the key at "false", switching Lamp3 and Lamp4 is expected to change the
                // group controller CorridorCntr1's "#4" variable while Lamp4's own value stays as
                // it was.
                ps.SetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff, "false");
                Open(form, "Lamp3", "Lamp4");
                Click(form, "tlStrpBtnOn");
                Assert.Equal("100.0 1", form.NetworkEngine.GetNVValue("GF-CTRL1", "CorridorCntr1", "#4"));
                Click(form, "tlStrpBtnOff");
                Assert.Equal("0.0 0", form.NetworkEngine.GetNVValue("GF-CTRL1", "CorridorCntr1", "#4"));
                Assert.Equal(lamp4, NvOrNull(form, Dali, "Lamp4"));
                // Puts back "true", the value the other tests run with.
                ps.SetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff, "true");
                CloseFloors(form);
            });
        }

        [Fact]
        public void LT01_LT03_DemoModeOnlyChangesTheDrawing()
        {
            fx.Ui(form =>
            {
                var g = Open(form, "Lamp2");
                string before = NvOrNull(form, Dali, "Lamp2");
                // In demo mode, commands change only the drawing's status string, where index 1
                // stands for Lamp2; the network value must stay unchanged.
                form.demoMode = true;
                try
                {
                    Click(form, "tlStrpBtnOn");
                    Assert.Equal('1', g.StatusDevices[Dali].LampStatus[1]);
                    Click(form, "tlStrpBtnDim", Level(0));
                    Assert.Equal('0', g.StatusDevices[Dali].LampStatus[1]);
                    Assert.Equal(before, NvOrNull(form, Dali, "Lamp2"));
                }
                finally { form.demoMode = false; }
                CloseFloors(form);
            });
        }

        [Fact]
        public void LT01_LT02_LT03_LT19_CommandsWithoutSelectionSendNothing()
        {
            fx.Ui(form =>
            {
                // With no floor open, a command shows nothing at all; once a floor is open with
                // nothing selected, each command shows exactly one message asking for a selection.
                Assert.Empty(Click(form, "tlStrpBtnOn"));
                Open(form);
                string before = NvOrNull(form, Dali, "Lamp1");
                foreach (string item in new[] { "tlStrpBtnOn", "tlStrpBtnOff", "tlStrpBtnDim", "tlStrpBtnBlinds" })
                    Assert.Contains("select one or more objects", Assert.Single(Click(form, item)));
                Assert.Equal(before, NvOrNull(form, Dali, "Lamp1"));
                CloseFloors(form);
            });
        }

        [Fact]
        public void LT19_BlindsSendThePosition()
        {
            fx.Ui(form =>
            {
                Open(form, "Lamp1");
                // DialogResult is set for any form, so an unexpected dialog also closes; only
                // frmBlinds receives the position 30, which is read back as "30.0 1".
                Click(form, "tlStrpBtnBlinds", f => { if (f is frmBlinds b) b.Value = 30; f.DialogResult = DialogResult.OK; });
                Assert.Equal("30.0 1", Nv(form, "Lamp1"));
                CloseFloors(form);
            });
        }

        [Fact]
        public void LT04_EmergencyTestShowOnFloorSelectsItsObjects()
        {
            fx.Ui(form =>
            {
                var g = Open(form);
                var seen = Click(form, "tlStrpBtnEtest", f =>
                {
                    var grid = Ui.Get<DataGridView>(f, "grdDevices");
                    // The first device is shown on the floor only when the grid has rows; the
                    // dialog is closed by hand only if that click did not already set a result.
                    if (grid.Rows.Count > 0) { grid.Rows[0].Selected = true; Ui.Get<Button>(f, "btnShowOnFloor").PerformClick(); }
                    if (f.DialogResult == DialogResult.None) f.Close();
                });
                Assert.StartsWith("Emergency Test", seen[0]);
                Assert.Contains(g.SelectedObjects, o => o.modulename == Dali && o.funcname == "Lamp1");
                CloseFloors(form);
            });
        }

        [Fact]
        public void LT05_LT06_TimingAndOverrideDialogs()
        {
            fx.Ui(form =>
            {
                // A schedule row typed into the new row as a user does is saved alone, with no blank row.
                var data = Ui.Get<IDataServer>(form, "dataServer");
                // The schedule is saved so it can be restored before any assertion runs.
                var before = data.GetTimingSchedule();
                Exception error = null;
                Assert.StartsWith("Timing Schedule", Assert.Single(Click(form, "tlStrpTiming", f => f.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        var grid = Ui.Get<DataGridView>(f, "grdSchedule");
                        // The text goes into the grid's editing control the way typing would, not
                        // into the bound data directly.
                        grid.CurrentCell = grid["name", grid.NewRowIndex];
                        grid.BeginEdit(true);
                        grid.EditingControl.Text = "Night off";
                        grid.CurrentCell = grid["name", grid.NewRowIndex];
                        Ui.Get<Button>(f, "btnSave").PerformClick();
                    }
                    catch (Exception ex) { error = ex; }
                    // The dialog is closed on success and on failure alike, so the modal call
                    // always returns.
                    f.Close();
                })))));
                var saved = data.GetTimingSchedule().AsEnumerable().Select(r => r["name"].ToString()).ToList();
                // Restoring before asserting keeps the schedule unchanged even when the checks
                // below fail.
                data.SetTimingSchedule(before);
                Assert.Null(error);
                // The saved names must equal the old names followed by exactly one "Night off",
                // which rules out an extra blank row.
                Assert.Equal(before.AsEnumerable().Select(r => r["name"].ToString()).Concat(new[] { "Night off" }), saved);
                var ps = form.ProjectServer;
                var old = ps.TimingOverride;
                Click(form, "stastrpTimingOverride", f =>
                {
                    // Ticking every check box and confirming turns the override on and sets the
                    // status label to start with "Override ".
                    foreach (var c in f.Controls.OfType<CheckBox>()) c.Checked = true;
                    f.DialogResult = DialogResult.OK;
                });
                Assert.True(ps.TimingOverride.Enabled);
                Assert.StartsWith("Override ", Ui.Get<ToolStripStatusLabel>(form, "stastrpTimingOverride").Text);
                ps.TimingOverride = old;
                Assert.StartsWith("Timing Override", Assert.Single(Click(form, "tlStrpBtnOverrideTiming")));
            });
        }

        [Fact]
        public void LT07_RuntimeIsGatedAndNeedsAnOpenFloor()
        {
            fx.Ui(form =>
            {
                var item = Ui.Get<ToolStripItem>(form, "tlStrpRuntime");
                bool enabled = item.Enabled;
                item.Enabled = false;
                // A disabled item shows nothing; an enabled item with no floor open also shows
                // nothing.
                Assert.Empty(Click(form, "tlStrpRuntime"));
                item.Enabled = true;
                try
                {
                    Assert.Empty(Click(form, "tlStrpRuntime"));
                    // A lamp deleted by an earlier floor test asks for the floors to be reopened.
                    typeof(MainForm).GetField("lampdeleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, false);
                    Open(form);
                    Assert.StartsWith("Lamp Run Hours", Assert.Single(Click(form, "tlStrpRuntime")));
                }
                finally { item.Enabled = enabled; }
                CloseFloors(form);
            });
        }

        [Fact]
        public void LT08_LT09_TelephoneAndLocalPcShowHowTheClientReachesTheServer()
        {
            fx.Ui(form =>
            {
                Assert.Contains("Telephone client", Assert.Single(Click(form, "tlStrpBtnTelephone")));
                // This menu item is clicked directly, because Click handles only strip items.
                Assert.Contains("Local PC client", Assert.Single(Ui.Answer(() => Ui.Get<ToolStripMenuItem>(form, "mnuACLocalPC").PerformClick(), f => f.Close())));
            });
        }

        [Fact]
        public void LT10_HomeClosesTheFloorsAndKeepsTheFrontPage()
        {
            fx.Ui(form =>
            {
                // The hidden start page the other tests share is kept: Home would close it too
                var start = Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().First(w => w.Tag is Page && w.Text == "");
                // Marking the window as not closable keeps it open while Home closes the floor
                // windows.
                start.CanClose = ActiproSoftware.ComponentModel.DefaultableBoolean.False;
                try
                {
                    Open(form);
                    Show(form, "First Floor");
                    Click(form, "tlStrpbtnHome");
                    var docs = Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().ToList();
                    Assert.DoesNotContain(docs, w => w.Tag is DisplayFloorArgs);
                    Assert.Contains(docs, w => w.Text == "Frontpage");
                }
                finally
                {
                    CloseFloors(form);
                    // Puts back the default close rule and hides the start page again, as the
                    // other tests expect.
                    start.CanClose = ActiproSoftware.ComponentModel.DefaultableBoolean.Default;
                    start.Hide();
                }
            });
        }

        [Fact]
        public void LT12_LT13_LT14_LT15_LT16_FailureListsOpenTheFloorOfTheFailedLamp()
        {
            fx.Ui(form =>
            {
                // In the Lamp Failures list the first button is pressed, which should open the
                // failed lamp's floor and select Lamp2 on it.
                Click(form, "tlStrpBtnLampFailure", f => { if (f.Text == "Lamp Failures") f.Controls.OfType<Button>().First().PerformClick(); else f.Close(); });
                var g = Ui.Get<GraphicWindow>(form, "currentGraphicView");
                Assert.Contains(g.SelectedObjects, o => o.modulename == Dali && o.funcname == "Lamp2");
                CloseFloors(form);
                Assert.StartsWith("Ballast Failures", Assert.Single(Click(form, "tlStrpbtnballastFailure")));
                Assert.StartsWith("Local Control Failures", Assert.Single(Click(form, "tlStrpBtnLocalControlFailure")));
                Assert.StartsWith("Device Failures", Assert.Single(Click(form, "tlStrpBtnDeviceFailure")));
                var seen = Click(form, "tlStrpBtnFailuresSummary", f =>
                {
                    // Show opens the list over the summary, which stays open until closed here
                    if (f.Text == "Failures Summary") f.BeginInvoke(new Action(() => { try { Ui.Get<Button>(f, "btnShow").PerformClick(); } finally { f.Close(); } }));
                    else f.Close();
                });
                // The second text belongs to the list opened over the summary, after the summary's
                // own.
                Assert.StartsWith("Lamp Failures", seen[1]);
            });
        }

        [Fact]
        public void LT11_EmergencyFailuresOpenDialog()
        {
            fx.Ui(form => Assert.StartsWith("Emergency Failures", Assert.Single(Click(form, "tlStrpBtnBatteryFailure"))));
        }

        [Fact]
        public void LT17_LicensingSavesEnteredLicencesOnlyWithTheRight()
        {
            fx.Ui(form =>
            {
                var ps = form.ProjectServer;
                var old = ps.GetLicenses();
                // Starting at true makes the assertion fail if the dialog never opens.
                bool editable = true;
                Click(form, "tlStrpBtnLicensing", f => { editable = Ui.Get<TextBox>(f, "txtName").Enabled; f.Close(); });
                Assert.False(editable);
                var field = typeof(MainForm).GetField("currentUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                var user = field.GetValue(form);
                // For this test the private current user is replaced by an admin whose rights
                // contain only the licensing option.
                field.SetValue(form, new AccessRights(AccessRights.CreateAccessString(AccessRights.Features.LicensingOption), "admin"));
                try
                {
                    Click(form, "tlStrpBtnLicensing", f =>
                    {
                        try
                        {
                            Ui.Get<TextBox>(f, "txtName").Text = "TestLicence";
                            Ui.Get<TextBox>(f, "txtKey").Text = "KEY-1";
                            Ui.Get<Button>(f, "btnAdd").PerformClick();
                        }
                        finally { f.DialogResult = DialogResult.OK; }
                    });
                    Assert.Contains(ps.GetLicenses(), l => l.LicenseName == "TestLicence");
                }
                finally { field.SetValue(form, user); ps.SetLicenses(old); }
            });
        }

        [Fact]
        public void LT18_CreditsShowTheNetworkCredits()
        {
            // The credits message must contain the engine's current credit count.
            fx.Ui(form => Assert.Contains("Network credits remaining: " + form.NetworkEngine.GetCredits(), Assert.Single(Click(form, "staStrpLicense"))));
        }

        [Fact]
        public void LT20_LT21_LT22_SolritoButtonsActOnlyOnDeliHdbModules()
        {
            fx.Ui(form =>
            {
                Open(form, "Lamp1");
                // With only a DALI lamp selected, the two SOLRITO buttons show nothing, while the
                // template update still opens its dialog.
                Assert.Empty(Click(form, "tlstrpSOLRITODeliGroups"));
                Assert.Empty(Click(form, "tlstrpbtnSOLRITOUpdate"));
                Assert.StartsWith("Auto Set Format Types", Assert.Single(Click(form, "tlStrpbtnSOLRITOTempateUpdate")));
                CloseFloors(form);
            });
        }

        [Fact]
        public void LT23_PhotocellsSwitchTheGroupControllerBypass()
        {
            fx.Ui(form =>
            {
                var ps = form.ProjectServer;
                // Answering Yes clears the bypass key to "false"; the next lines check it and then
                // restore "true".
                Click(form, "tlstrpbtnLannerixPhotoCell", f => f.DialogResult = DialogResult.Yes);
                Assert.Equal("false", ps.GetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff));
                ps.SetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff, "true");
            });
        }

        [Fact]
        public void LT24_ActionButtonsDialog()
        {
            fx.Ui(form => Assert.StartsWith("Action Buttons", Assert.Single(Click(form, "tlstrpbtnAction"))));
        }

        [Fact]
        public void LT25_LampFailureCountAndItsPopUpGate()
        {
            fx.Ui(form =>
            {
                var nv = Ui.Get<ZMCNetworkView>(form, "NetworkView1");
                // Polling directly refreshes the failure count without waiting for the poll timer.
                Ui.Call(nv, "pollEngine");
                var label = Ui.Get<ToolStripStatusLabel>(form, "staStrpLampFailureCount");
                Assert.Equal(nv.LampFailuresAccumulated.Count.ToString(), label.Text);
                Assert.NotEqual("0", label.Text);
                var ps = form.ProjectServer;
                string sleep = ps.GetKeyValue(ProjectSettings.CONST_Sleep);
                // While the sleep time lies an hour ahead, clicking the count opens no pop-up and
                // clears the label.
                ps.SetKeyValue(ProjectSettings.CONST_Sleep, DateTime.Now.AddHours(1).ToString());
                Assert.Empty(Click(form, "staStrpLampFailureCount"));
                Assert.Equal("", label.Text);
                // A missing sleep value is restored as an empty string.
                ps.SetKeyValue(ProjectSettings.CONST_Sleep, sleep ?? "");
            });
        }

        [Fact]
        public void LT26_ChannelClickShowsTheNetworkInterface()
        {
            fx.Ui(form =>
            {
                var nv = Ui.Get<ZMCNetworkView>(form, "NetworkView1");
                var tree = Ui.Get<TreeView>(nv, "treeNetwork");
                // Clearing the selection means only the channel click can select the interface
                // node.
                tree.SelectedNode = null;
                Ui.Get<ToolStripItem>(form, "mnuToNetworkExplorer").PerformClick();
                Assert.True(nv.Visible);
                // The designer hides the interface node; the view shows it once set to.
                nv.ShowLNSNetworkInterface = true;
                nv.RefreshNetworkTree();
                try
                {
                    Click(form, "stastrpChannel");
                    Assert.Equal("LNS Network Interface", tree.SelectedNode?.Text);
                }
                finally
                {
                    // Hides the interface node again and rebuilds the tree, putting the view back
                    // the way the designer set it up.
                    nv.ShowLNSNetworkInterface = false;
                    nv.RefreshNetworkTree();
                }
            });
        }

        [Fact]
        public void LT31_LiveLampStatusReachesTheDrawing()
        {
            fx.Ui(form =>
            {
                var g = Open(form);
                // Turning Lamp3 on and polling should set index 2 of the drawing's status string,
                // the entry for Lamp3, to '1'.
                form.NetworkEngine.SetNetworkVariable(Dali, "Lamp3", "nviLampValue", "100.0 1");
                try
                {
                    Ui.Call(Ui.Get<ZMCNetworkView>(form, "NetworkView1"), "pollEngine");
                    Assert.Equal('1', g.StatusDevices[Dali].LampStatus[2]);
                }
                finally { form.NetworkEngine.SetNetworkVariable(Dali, "Lamp3", "nviLampValue", "0.0 0"); }
                CloseFloors(form);
            });
        }
    }
}
