/*
 * Tests the services and handlers that the main form offers to graphic windows, the network view,
 * the building and estimation views and the floor toolbar, all against the shared client fixture.
 * Most tests open floors through Ui.OpenFloor and close them before returning. Dispose closes any
 * floor that is still open, so a failing test does not leak into the next. Run answers every
 * dialog an action raises by closing it, and Has searches the returned strings for an expected
 * message. Where a test changes a setting, static flag, monitor set or network value, it puts the
 * value back in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.UIStudio.Dock;
using Xunit;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    /// <summary>
    /// Same collection as FloorTests, so the two classes never run at once against the shared form.
    /// </summary>
    [Collection("client")]
    public class FloorToolTests : IDisposable
    {
        private readonly ServerFixture fx;
        public FloorToolTests(ServerFixture fx) { this.fx = fx; }

        /// <summary>A failed test leaves no floor open for the next.</summary>
        public void Dispose() => fx.Ui(CloseAll);

        /// <summary>
        /// Unlike FloorTests.CloseAll, this keeps dirty flags as they are and activates each window
        /// before its close. Dialogs raised by a close are closed.
        /// </summary>
        private static void CloseAll(MainForm form)
        {
            foreach (var w in Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().Where(w => w.Tag is DisplayFloorArgs).ToList())
            {
                w.Activate();
                Ui.Answer(() => w.Close(TabbedMdiWindowCloseReason.User), f => f.Close());
            }
        }

        /// <summary>
        /// Runs the action, closes every dialog it raises and returns the dialogs' strings.
        /// </summary>
        private static List<string> Run(Action a) => Ui.Answer(a, f => f.Close());

        /// <summary>
        /// True when any returned string contains the text as a substring.
        /// </summary>
        private static bool Has(List<string> seen, string text) => seen.Any(s => s.Contains(text));

        private static ZMCNetworkView Nv(MainForm form) => Ui.Get<ZMCNetworkView>(form, "NetworkView1");

        /// <summary>
        /// Selects the network tree node with the given text, then clicks the named network view
        /// menu item and returns the strings of the dialogs it raised. First throws if no node has
        /// that text.
        /// </summary>
        private static List<string> NetworkMenu(MainForm form, string node, string item)
        {
            var tree = Ui.Get<TreeView>(Nv(form), "treeNetwork");
            tree.SelectedNode = Ui.Nodes(tree.Nodes).First(n => n.Text == node);
            return Run(() => Ui.Get<MenuItem>(Nv(form), item).PerformClick());
        }

        /// <summary>
        /// Pumps the message loop until done holds, checking up to 150 times with 100 ms sleeps, so
        /// it gives up after about 15 seconds. It never fails by itself; the assert after it
        /// reports a timeout.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 150 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
        }

        /// <summary>
        /// Each selected object as module.funcname. A module selected as a whole shows with an
        /// empty function name, such as GF-DALI1.
        /// </summary>
        private static IEnumerable<string> Selected(GraphicWindow g) => g.SelectedObjects.Cast<clsSelectedObject>().Select(o => o.modulename + "." + o.funcname);

        [Fact]
        public void FL26_FunctionalBlockCheck()
        {
            fx.Ui(form =>
            {
                // lamp1 in lower case still counts as a functional block, so the check ignores
                // case; Lamp99 is unknown.
                var yes = new FunctionalBlockCheckEventArgs("GF-DALI1", "lamp1");
                var no = new FunctionalBlockCheckEventArgs("GF-DALI1", "Lamp99");
                // The handler is called directly and writes its answer into IsFunctionalBlock of
                // the args it is given.
                Ui.Call(form, "graphic_FunctionalBlockCheck", form, yes);
                Ui.Call(form, "graphic_FunctionalBlockCheck", form, no);
                Assert.True(yes.IsFunctionalBlock);
                Assert.False(no.IsFunctionalBlock);
            });
        }

        [Fact]
        public void FL27_BlindCommandsNeedTheBlindsRight()
        {
            fx.Ui(form =>
            {
                var g = Ui.OpenFloor(form, "Ground Floor");
                var net = Ui.Get<INetworkEngine>(form, "net");
                var before = net.GetNVValue("GF-DALI1", "Lamp1", "nviLampValue");
                // Object 1 is selected by its insert ID.
                g.SelectObject("1");
                // Without the blinds right, the command is refused with a message and the lamp
                // value stays as it was.
                var seen = Run(() => form.OnGraphicWindow_BlindControl(g, new BlindControlArg(BlindControlArg.ControlCommand.Down)));
                Assert.Equal(before, net.GetNVValue("GF-DALI1", "Lamp1", "nviLampValue"));
                Assert.True(Has(seen, "You must have sufficient rights to access the blinds"), string.Join(";", seen));
                CloseAll(form);
            });
        }

        [Fact]
        public void FL28_SelectedDeviceAndNewStatusDevice()
        {
            fx.Ui(form =>
            {
                var g = Ui.OpenFloor(form, "Ground Floor");
                var tree = Ui.Get<TreeView>(Nv(form), "treeNetwork");
                // The device selected in the network tree is what OnGraphicRequestSelected reports
                // back to the window.
                tree.SelectedNode = Ui.Nodes(tree.Nodes).First(n => n.Text == "GF-PD1");
                var arg = new RequestSelectedArg();
                form.OnGraphicRequestSelected(g, arg);
                Assert.Equal("GF-PD1", arg.SelectedDevice);
                var net = Ui.Get<INetworkEngine>(form, "net");
                // GF_STATUS monitor points are listed before and after the device added event. The
                // difference is removed before the assert, so a failure still cleans it up.
                var before = net.GetNvMonitorPointNames("GF_STATUS").Cast<string>().ToList();
                Ui.Call(form, "OnGraphicDeviceAdded", g, new StatusDeviceAddedArg("GF-PD1"));
                var added = net.GetNvMonitorPointNames("GF_STATUS").Cast<string>().Except(before).ToList();
                foreach (var p in added) net.RemoveNvPoint(p, "GF_STATUS");
                Assert.Contains(added, p => p.StartsWith("GF_STATUS.GF-PD1."));
                CloseAll(form);
            });
        }

        [Fact]
        public void FL29_AddressingFromTheFloor()
        {
            fx.Ui(form =>
            {
                var g = Ui.OpenFloor(form, "Ground Floor");
                Assert.Equal(Nv(form).IsAddressingModeActive, g.addressingModeActive());
                // Addressing GF-DALI1 answers with a string that starts with SA= or FAULT=, and
                // either counts as an answer.
                var answer = g.addressingModeAddressDevice("GF-DALI1", null);
                Assert.True(answer.StartsWith("SA=") || answer.StartsWith("FAULT="), answer);
                CloseAll(form);
            });
        }

        [Fact]
        public void FL30_FloorMenusCopiedFromNetworkView()
        {
            fx.Ui(form =>
            {
                var g = Ui.OpenFloor(form, "Ground Floor");
                // The floor's device menu has as many items as the network view's module menu.
                Assert.Equal(Nv(form).ModuleMenu.MenuItems.Count, g.contextMenuDevice.MenuItems.Count);
                Assert.NotEmpty(g.contextMenuFunctionalBlock.MenuItems);
                // logging out rebuilds the open floors' menus and passes them the new user
                Ui.Call(form, "mnuUsrLogout_Click", form, EventArgs.Empty);
                Assert.Same(Ui.Get<AccessRights>(form, "currentUser"), g.Access);
                // After the logout rebuild, the floor's device menu again matches the network
                // view's count.
                Assert.Equal(Nv(form).ModuleMenu.MenuItems.Count, g.contextMenuDevice.MenuItems.Count);
                CloseAll(form);
            });
        }

        [Fact]
        public void FL31_LiveStatusStartsAndStops()
        {
            fx.Ui(form =>
            {
                var net = Ui.Get<INetworkEngine>(form, "net");
                Func<string> ctl = () => net.GetNVValue("GF-CTRL1", "ZMCControl", "nviControl");
                // pendingFloors is a private list of the form's update manager, used to tell when
                // the floor's commands have all gone out.
                var pending = Ui.Get<System.Collections.IList>(Ui.Get<object>(form, "updateMgr"), "pendingFloors");
                // nviControl is emptied first so that the waits can see the open write 0/8 and the
                // close write 0/18.
                net.SetNetworkVariable("GF-CTRL1", "ZMCControl", "nviControl", "");
                Ui.OpenFloor(form, "Ground Floor");
                // the floor's one round of commands has been sent
                WaitFor(() => ctl() == "0/8" && pending.Count == 0);
                Assert.Equal("0/8", ctl());
                CloseAll(form);
                // WaitFor does not fail on timeout, so the assert after it does.
                WaitFor(() => ctl() == "0/18");
                Assert.Equal("0/18", ctl());
                // A floor closed while another open floor uses its monitor set leaves the set on.
                var console = Ui.Get<TextBox>(Ui.Get<Control>(form, "debugConsole"), "txtConsole");
                Ui.OpenFloor(form, "Ground Floor");
                Ui.OpenFloor(form, "First Floor");
                var floors = Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().Where(w => w.Tag is DisplayFloorArgs).ToList();
                var ground = floors.Single(w => ((DisplayFloorArgs)w.Tag).FloorName == "Ground Floor");
                var first = (DisplayFloorArgs)floors.Single(w => w != ground).Tag;
                string ownSet = first.Monitorset;
                // First Floor's args take the ground floor's set name, so the set is still in use
                // when the ground floor closes; its own name is restored in finally.
                first.Monitorset = "GF_STATUS";
                try
                {
                    console.Clear();
                    ground.Activate();
                    Run(() => ground.Close(TabbedMdiWindowCloseReason.User));
                    Assert.DoesNotContain("Disabling: GF_STATUS", console.Text);
                }
                finally { first.Monitorset = ownSet; }
                CloseAll(form);
                // GF_STATUS was left on by the ground floor's close, so it is disabled here.
                net.DisableMonitorSet("GF_STATUS");
            });
        }

        [Fact]
        public void FL32_EmergencyTestStateOfObjects()
        {
            fx.Ui(form =>
            {
                var g = Ui.OpenFloor(form, "Ground Floor");
                // With emergency failure display on, at least one object has a known test result.
                Assert.Contains(g.EmTestResults.Values, r => r != ObjectEmTestResult.Unknown);
                CloseAll(form);
                var ps = Ui.Get<IProjectServer>(form, "projectServer");
                // With the setting off, a reopened floor has no results; finally sets the setting
                // back to true.
                ps.SetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure, "false");
                try
                {
                    g = Ui.OpenFloor(form, "Ground Floor");
                    Assert.True(g.EmTestResults == null || g.EmTestResults.Count == 0);
                    CloseAll(form);
                }
                finally { ps.SetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure, "true"); }
            });
        }

        [Fact]
        public void FL33_HighlightModulesOpensTheirFloors()
        {
            fx.Ui(form =>
            {
                // Find on GF-DALI1 opens its floor and selects the module without any dialog.
                var seen = NetworkMenu(form, "GF-DALI1", "mnuModuleFind");
                var g = Ui.Get<GraphicWindow>(form, "currentGraphicView");
                Assert.Empty(seen);
                Assert.Contains("GF-DALI1.", Selected(g));
                CloseAll(form);
                // GF-SW1 is on no graphic, which a message reports.
                seen = NetworkMenu(form, "GF-SW1", "mnuModuleFind");
                Assert.True(Has(seen, "Module GF-SW1 not found on the graphic"), string.Join(";", seen));
                CloseAll(form);
            });
        }

        [Fact]
        public void FL34_HighlightLampsOfAModule()
        {
            fx.Ui(form =>
            {
                // With no floor open, highlighting asks for the graphic to be opened.
                Assert.True(Has(Run(() => Nv(form).HighlightLampsModule("GF-DALI1")), "Please open the graphic to highlight the lamps"));
                var g = Ui.OpenFloor(form, "Ground Floor");
                Nv(form).HighlightLampsModule("GF-DALI1");
                // Lamp3 is selected, and every selected object belongs to GF-DALI1.
                Assert.Contains("GF-DALI1.Lamp3", Selected(g));
                Assert.DoesNotContain(Selected(g), s => !s.StartsWith("GF-DALI1."));
                CloseAll(form);
            });
        }

        [Fact]
        public void FL35_HighlightSensorsSwitchesPds()
        {
            fx.Ui(form =>
            {
                // With no floor open, highlighting a PD module asks for the graphic first.
                Assert.True(Has(NetworkMenu(form, "GF-PD1", "mnuModuleHighlight"), "Please open the graphic to highlight"));
                var g = Ui.OpenFloor(form, "Ground Floor");
                NetworkMenu(form, "GF-PD1", "mnuModuleHighlight");
                Assert.Equal(new[] { "GF-PD1.Occup1" }, Selected(g));
                // Highlighting the switch module turns the SWITCHES layer back on after it was
                // switched off.
                g.LayerOff("SWITCHES");
                NetworkMenu(form, "GF-SW1", "mnuModuleHighlight");
                Assert.Equal(new[] { "GF-SW1.SW1" }, Selected(g));
                Assert.True(g.Layers["SWITCHES"].State);
                // The SWITCHES layer holds nothing of the PD module, which a message reports.
                Assert.True(Has(Run(() => Nv(form).HighlightFuncNames("SWITCHES", "GF-PD1")), "Unable to find selected items for this module"));
                CloseAll(form);
            });
        }

        [Fact]
        public void FL36_FindOnDrawing()
        {
            fx.Ui(form =>
            {
                Ui.OpenFloor(form, "First Floor");
                // Find from another open floor switches to Ground Floor, the floor that holds the
                // module, and selects the module there.
                Assert.Empty(NetworkMenu(form, "GF-DALI1", "mnuModuleFind"));
                Assert.Equal("Ground Floor", ((DisplayFloorArgs)Ui.Get<DockManager>(form, "DockMan").SelectedDocument.Tag).FloorName);
                Assert.Contains("GF-DALI1.", Selected(Ui.Get<GraphicWindow>(form, "currentGraphicView")));
                // GF-CTRL1 is on no graphic, which a message reports.
                Assert.True(Has(NetworkMenu(form, "GF-CTRL1", "mnuModuleFind"), "Module GF-CTRL1 not found on the graphic"));
                CloseAll(form);
            });
        }

        [Fact]
        public void FL37_EmergencyFittingLookup()
        {
            fx.Ui(form =>
            {
                // The lookup ignores the case of module and function names.
                Assert.True(Nv(form).IsEmergencyFitting("gf-dali1", "LAMP1"));
                Assert.False(Nv(form).IsEmergencyFitting("GF-DALI1", "Lamp3"));
            });
        }

        [Fact]
        public void FL38_FloorOpenQuestions()
        {
            fx.Ui(form =>
            {
                var bv = Ui.Get<BuildingView>(form, "BuildingView1");
                CloseAll(form);
                // CheckNoFloorPlansOpen is true only while no floor is open.
                Assert.True(form.CheckNoFloorPlansOpen());
                Ui.OpenFloor(form, "Ground Floor");
                Assert.False(form.CheckNoFloorPlansOpen());
                // The handler sets bv.IsFloorOpen for the floor id in the args. With Ground Floor
                // open, id 2 reads as open and id 3 does not.
                Ui.Call(form, "floorStatusRequested", bv, new BuildingViewEventArgs(2));
                Assert.True(bv.IsFloorOpen);
                Ui.Call(form, "floorStatusRequested", bv, new BuildingViewEventArgs(3));
                Assert.False(bv.IsFloorOpen);
                CloseAll(form);
            });
        }

        [Fact]
        public void FL39_DrawingServicesAndEmDeviceDelete()
        {
            fx.Ui(form =>
            {
                // The form itself implements IObjectOnDrawingsService.
                IObjectOnDrawingsService svc = form;
                // The results pair a drawing file with a device. Keys ending .xml are rewritten to
                // .dbf, so either spelling of the ground drawing matches Ground.dbf.
                Assert.Contains(new KeyValuePair<string, string>("Ground.dbf", "GF-PD1"), svc.FindDevicesInDrawingsFromServer(new List<string> { "GF-PD1", "GF-CTRL1" }).Select(p => new KeyValuePair<string, string>(p.Key.Replace(".xml", ".dbf"), p.Value)));
                // An emergency device still placed on a drawing is not deleted, and a message
                // names the device.
                var seen = Run(() => svc.DeleteEmDevicesFromDB(new[] { "GF-DALI1.Lamp1" }));
                Assert.True(Has(seen, "The device [GF-DALI1.Lamp1] still exists in the following drawing(s)"), string.Join(";", seen));
                var ds = Ui.Get<IDataServer>(form, "dataServer");
                // A temporary sensor tied to Lamp4 is saved, and Lamp4 is added to the form's
                // emergency fittings. Deleting that sensor, which is on no drawing, must clear
                // both.
                var em = new EmergencyDevice(ds, "GF-DALI1", "Emergency Sensor 9") { DeviceType = EmergencyDeviceType.Lamp, AssociatedLampModule = "GF-DALI1", AssociatedLampName = "Lamp4" };
                em.SaveToDB();
                form.IsEmergencyFitting("GF-DALI1", "Lamp4");
                Ui.Call(form, "AddEmergencyFitting", "GF-DALI1", "Lamp4");
                Assert.Empty(Run(() => svc.DeleteEmDevicesFromDB(new[] { "GF-DALI1.Emergency Sensor 9" })));
                // A fresh read giving EmDeviceId 0 shows that the sensor is gone from the
                // database.
                Assert.Equal(0, new EmergencyDevice(ds, "GF-DALI1", "Emergency Sensor 9").EmDeviceId);
                Assert.False(form.IsEmergencyFitting("GF-DALI1", "Lamp4"));
            });
        }

        [Fact]
        public void FL40_DaliGroupEditService()
        {
            fx.Ui(form =>
            {
                IDaliGpEditService svc = form;
                // The DALI group edit service is available only with a floor open in edit mode.
                Assert.False(svc.Available());
                var g = Ui.OpenFloor(form, "Ground Floor");
                Assert.False(svc.Available());
                g.SwitchToEditMode();
                Assert.True(svc.Available());
                // Editing a group puts the window into DaliGp_Edit, and the test resets the state
                // and the mode itself.
                svc.EditDaliGroup("GF-DALI1", "Lamp1");
                Assert.Equal(GraphicWindow.States.DaliGp_Edit, g.State);
                g.State = GraphicWindow.States.Start;
                g.SwitchToNormalMode();
                CloseAll(form);
            });
        }

        [Fact]
        public void FL41_FL42_EstimationPolygonAndArrow()
        {
            fx.Ui(form =>
            {
                var ev = Ui.Get<EstimationView>(form, "_estimationView");
                var poly = Ui.Get<CheckBox>(ev, "chkDrawPolygon");
                var arrow = Ui.Get<CheckBox>(ev, "chkDrawArrow");
                // Each box is toggled first and its click handler called next, as a user click
                // would do. A refused click leaves the box unchecked again.
                Assert.True(Has(Run(() => { poly.Checked = !poly.Checked; Ui.Call(ev, "chkDrawPolygon_Click", poly, EventArgs.Empty); }), "Please open a floor drawing first."));
                Assert.False(poly.Checked);
                var g = Ui.OpenFloor(form, "Ground Floor");
                // With nothing selected, the arrow asks for one module.
                Assert.True(Has(Run(() => { arrow.Checked = !arrow.Checked; Ui.Call(ev, "chkDrawArrow_Click", arrow, EventArgs.Empty); }), "Please select ONE module."));
                Assert.False(arrow.Checked);
                // With object 5 selected, the polygon still refuses, and the window is left in
                // edit mode, which the test switches back.
                g.SelectObject("5");
                Assert.True(Has(Run(() => { poly.Checked = !poly.Checked; Ui.Call(ev, "chkDrawPolygon_Click", poly, EventArgs.Empty); }), "Please select ONE module only."));
                Assert.Equal(GraphicWindow.GraphicModes.Edit, g.GraphicMode);
                g.SwitchToNormalMode();
                CloseAll(form);
            });
        }

        [Fact]
        public void FL43_GroupsPattern()
        {
            fx.Ui(form =>
            {
                var btn = Ui.Get<ToolStripButton>(form, "tlStrpBtnHighlightGroups");
                Ui.OpenFloor(form, "Ground Floor");
                // Groups pattern turned on with one floor keeps that single floor open.
                Run(() => btn.PerformClick());
                Assert.True(btn.Checked);
                Assert.Single(Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>(), w => w.Tag is DisplayFloorArgs);
                Run(() => btn.PerformClick());
                Assert.False(btn.Checked);
                // Off with two floors open: every floor closes and the first one reopens.
                Run(() => btn.PerformClick());
                Ui.OpenFloor(form, "First Floor");
                Run(() => btn.PerformClick());
                Assert.False(btn.Checked);
                Assert.Equal(new[] { "Ground Floor" }, Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().Select(w => (w.Tag as DisplayFloorArgs)?.FloorName).Where(n => n != null));
                Ui.OpenFloor(form, "First Floor");
                // With two floors open, turning it on is refused and the button stays unchecked.
                Assert.True(Has(Run(() => btn.PerformClick()), "Only one floor should be opened for Groups Pattern"));
                Assert.False(btn.Checked);
                CloseAll(form);
            });
        }

        [Fact]
        public void FL44_FL45_FL46_PortingShortAddressesNormalView()
        {
            fx.Ui(form =>
            {
                var porting = Ui.Get<ToolStripMenuItem>(form, "tlStrpBtnPortingDrawings");
                var shortAddr = Ui.Get<ToolStripMenuItem>(form, "tlStrpBtnShortAddresses");
                var g = Ui.OpenFloor(form, "Ground Floor");
                // Porting asks for layers through frmSelectLayers, which is answered with its OK
                // button; any other dialog is closed.
                var seen = Ui.Answer(() => porting.PerformClick(), f => { if (f is frmSelectLayers) Ui.Get<Button>(f, "OkButton").PerformClick(); else f.Close(); });
                Assert.True(Has(seen, "This view is only for reference purposes"), string.Join(";", seen));
                // Porting turns PORTINGS on and LIGHTS off. Short addresses and porting refuse
                // each other until Normal View restores the layers.
                Assert.True(porting.Checked && g.Layers["PORTINGS"].State && !g.Layers["LIGHTS"].State);
                Assert.True(Has(Run(() => shortAddr.PerformClick()), "Please uncheck Porting Drawings"));
                Run(() => Ui.Get<ToolStripMenuItem>(form, "tlStrpBtnNormalView").PerformClick());
                Assert.True(!porting.Checked && !g.Layers["PORTINGS"].State && g.Layers["LIGHTS"].State);
                Assert.True(Has(Run(() => shortAddr.PerformClick()), "This view is only for reference purposes"));
                Assert.True(shortAddr.Checked && g.Layers["PORTINGS"].State);
                Assert.True(Has(Run(() => porting.PerformClick()), "Please uncheck Short Addresses"));
                Run(() => Ui.Get<ToolStripMenuItem>(form, "tlStrpBtnNormalView").PerformClick());
                Assert.True(!shortAddr.Checked && g.Layers["LIGHTS"].State);
                Ui.OpenFloor(form, "First Floor");
                // With two floors open, short addresses are refused.
                Assert.True(Has(Run(() => shortAddr.PerformClick()), "Only one floor should be opened for this operation"));
                Assert.False(shortAddr.Checked);
                CloseAll(form);
            });
        }

        [Fact]
        public void FL47_FindReference()
        {
            fx.Ui(form =>
            {
                // The find reference form stays open after the click and is found among the open
                // forms.
                Ui.Get<ToolStripMenuItem>(form, "mnuFindReference").PerformClick();
                var finder = Application.OpenForms.OfType<frmFindReference>().Single();
                try
                {
                    Ui.Get<TextBox>(finder, "txtFind").Text = "Occup1";
                    Ui.Get<Button>(finder, "btnFind").PerformClick();
                    var list = Ui.Get<ListView>(finder, "lvResults");
                    Assert.Single(list.Items);
                    // Each result row's tag is a five-item tuple. Its first two items go to the
                    // finder's showItem delegate, which opens the floor and selects the hit.
                    var hit = ((object, string, string, string, string))list.Items[0].Tag;
                    Ui.Get<Action<object, string>>(finder, "showItem")(hit.Item1, hit.Item2);
                    Assert.Equal(new[] { "GF-PD1.Occup1" }, Selected(Ui.Get<GraphicWindow>(form, "currentGraphicView")));
                    CloseAll(form);
                }
                finally { finder.Close(); }
                // The form's own showItem throws when given a null floor.
                var ex = Assert.Throws<Exception>(() => Ui.Call(form, "showItem", null, "1"));
                Assert.Equal("Could not locate specified floor", ex.Message);
            });
        }

        [Fact]
        public void FL48_ExportAllFloorsInfo()
        {
            fx.Ui(form =>
            {
                // A floor is opened and closed first. Afterwards, export is available and its
                // message contains FloorXmlInfo_.
                Ui.OpenFloor(form, "Ground Floor");
                CloseAll(form);
                var btn = Ui.Get<ToolStripButton>(form, "tlStrpBtnExportXmlFloorInfo");
                Assert.True(btn.Available);
                var seen = Run(() => btn.PerformClick());
                Assert.True(Has(seen, "FloorXmlInfo_"), string.Join(";", seen));
            });
        }

        [Fact]
        public void FL49_HeatmapBehindItsGate()
        {
            fx.Ui(form =>
            {
                var btn = Ui.Get<ToolStripButton>(form, "tlbtnHeatmap");
                // HeatMapping is a static flag, off here, and with it off the heatmap button
                // raises nothing.
                Assert.False(MainForm.HeatMapping);
                Ui.OpenFloor(form, "Ground Floor");
                Assert.Empty(Run(() => btn.PerformClick()));
                // The static property is set through reflection and cleared in finally, since
                // every form shares it.
                var prop = typeof(MainForm).GetProperty("HeatMapping");
                prop.SetValue(null, true);
                try
                {
                    // Subject index 1 makes the dialog's OK throw, while the dialog as shown docks
                    // a tool window whose key starts with dtHeatmapController_.
                    var ex = Assert.Throws<Exception>(() => Ui.Answer(() => btn.PerformClick(), f =>
                    {
                        Ui.Get<ComboBox>(f, "cmbSubject").SelectedIndex = 1;
                        Ui.Get<Button>(f, "btnOk").PerformClick();
                    }));
                    Assert.Equal("The selected heatmap parameters are not supported at present", ex.Message);
                    Ui.Answer(() => btn.PerformClick(), f => Ui.Get<Button>(f, "btnOk").PerformClick());
                    Assert.Contains(Ui.Get<DockManager>(form, "DockMan").ToolWindows.Cast<ToolWindow>(), t => t.Key.StartsWith("dtHeatmapController_"));
                }
                finally { prop.SetValue(null, false); }
                CloseAll(form);
                // Fewer slices than asked for, or none: the take ends early and later takes are empty.
                var query = new Heatmapping.SeriesQueryResult(new[] { new Heatmapping.SensorSlice { StartTime = DateTime.UtcNow } }, () => new Heatmapping.SensorSlice[0]);
                // A take of two from one slice returns that single slice; the next take is empty.
                Assert.Single(query.TakeDatapoints(2));
                Assert.Empty(query.TakeDatapoints(2));
                // A query with no slices whose supplier returns null also gives an empty take.
                Assert.Empty(new Heatmapping.SeriesQueryResult(new Heatmapping.SensorSlice[0], () => null).TakeDatapoints(1));
            });
        }

        [Fact]
        public void FL50_PdfExportOptions()
        {
            fx.Ui(form =>
            {
                // OK with advanced mode and width 800 stores them in the static GraphicWindow
                // settings.
                Ui.Answer(() => Ui.Call(form, "tlStrpBtnExportOptionsPDF_Click", form, EventArgs.Empty), f =>
                {
                    Ui.Get<CheckBox>(f, "chkAdvanced").Checked = true;
                    Ui.Get<NumericUpDown>(f, "numWidth").Value = 800;
                    Ui.Get<Button>(f, "btnOK").PerformClick();
                });
                Assert.True(GraphicWindow.ExportPDFAdvancedMode);
                Assert.Equal(800, GraphicWindow.ExportPDFWidth);
                // Closing the dialog without OK leaves the settings unchanged.
                Run(() => Ui.Call(form, "tlStrpBtnExportOptionsPDF_Click", form, EventArgs.Empty));
                Assert.True(GraphicWindow.ExportPDFAdvancedMode);
                // Turning advanced mode off and pressing OK resets the width to 0.
                Ui.Answer(() => Ui.Call(form, "tlStrpBtnExportOptionsPDF_Click", form, EventArgs.Empty), f =>
                {
                    Ui.Get<CheckBox>(f, "chkAdvanced").Checked = false;
                    Ui.Get<Button>(f, "btnOK").PerformClick();
                });
                Assert.False(GraphicWindow.ExportPDFAdvancedMode);
                Assert.Equal(0, GraphicWindow.ExportPDFWidth);
            });
        }
    }
}
