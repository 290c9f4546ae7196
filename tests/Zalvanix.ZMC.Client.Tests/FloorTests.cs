/*
 * Exercises the floor plan documents of the main form against the shared server fixture. Each test
 * opens a floor through the Ui helpers, then drives the graphic toolbar, menus, drag-drops and
 * dialogs, and checks the graphic window, the data and network servers and the status labels.
 * Floor wraps a test body so that every floor document is closed afterwards, even when an assert
 * fails. CloseAll clears the dirty flag first, so test edits are not saved unless asked for.
 * Dialogs an action raises are answered by a callback through Ui.Answer, and the strings it
 * returns are searched for expected messages. Tests that change shared settings, bindings, network
 * values or the chosen shape put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.UIStudio.Dock;
using Xunit;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    /// <summary>
    /// The client collection shares one fixture, and xUnit does not run tests of one collection in
    /// parallel. Each test must therefore leave the open floors and the server data as it found
    /// them.
    /// </summary>
    [Collection("client")]
    public class FloorTests
    {
        private readonly ServerFixture fx;
        /// <summary>
        /// xUnit passes the collection fixture in through this constructor.
        /// </summary>
        public FloorTests(ServerFixture fx) { this.fx = fx; }

        /// <summary>Closes every floor through the docking close; unsaved test edits are dropped.</summary>
        private static List<string> CloseAll(MainForm form, bool keepChanges = false)
        {
            // Gathers the strings Ui.Answer reports from each floor's close, in window order.
            var seen = new List<string>();
            // Only document windows tagged with DisplayFloorArgs are floors. ToList copies them
            // first, so closing windows does not change the sequence being walked.
            foreach (var w in Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().Where(w => w.Tag is DisplayFloorArgs).ToList())
            {
                // A floor window holds its graphic window as its first control. Clearing IsDirty
                // keeps the close from saving the test's edits; FL02 passes keepChanges to have
                // them saved.
                if (!keepChanges) ((GraphicWindow)w.Controls[0]).IsDirty = false;
                // A user close may raise dialogs, and each one is closed without choosing an
                // answer.
                seen.AddRange(Ui.Answer(() => w.Close(TabbedMdiWindowCloseReason.User), f => f.Close()));
            }
            return seen;
        }

        /// <summary>
        /// Runs act on the form's UI thread with the named floor open. CloseAll runs in finally, so
        /// a failed assert leaves no floor open for the next test.
        /// </summary>
        private static void Floor(ServerFixture fx, string floor, Action<MainForm, GraphicWindow> act)
        {
            fx.Ui(form =>
            {
                try { act(form, Ui.OpenFloor(form, floor)); }
                finally { CloseAll(form); }
            });
        }

        /// <summary>
        /// Maps the inserted object with the given ID from drawing units to pixels in g.
        /// ViewRectangle holds x1, y1, x2, y2 of the visible area, and s is pixels per drawing
        /// unit, taken from the width and used for both axes. Example: an 800 pixel wide window
        /// showing x from 0 to 4000 gives s = 0.2, so an object at X 1000, Y 500 with both view
        /// minima at 0 maps to (200, 100). First throws if no object has the ID.
        /// </summary>
        private static Point At(GraphicWindow g, int id)
        {
            var r = g.InsertedObjects.First(x => x.ID == id);
            var v = g.ViewRectangle;
            double s = g.Width / (v[2] - v[0]);
            return new Point((int)((r.X - v[0]) * s), (int)((r.Y - v[1]) * s));
        }

        /// <summary>
        /// Clears the selection, then selects the named function blocks of module GF-DALI1 only.
        /// </summary>
        private static void Select(GraphicWindow g, params string[] lamps)
        {
            g.UnSelectEverything();
            foreach (var l in lamps) g.SelectObject("GF-DALI1", l);
        }

        /// <summary>A graphic-toolbar click as the designer wires it (items may sit in the overflow).</summary>
        private static void Click(MainForm form, string item) => Ui.Call(form, "toolStrip1_ItemClicked", Ui.Get<ToolStrip>(form, "toolStrip1"), new ToolStripItemClickedEventArgs(Ui.Get<ToolStripItem>(form, item)));

        /// <summary>
        /// Clicks the shape drop-down item whose trimmed text equals caption; Trim lets a caption
        /// match item text that has padding around it. The chosen shape outlives the floor and
        /// changes later drops and type changes, so tests choose Square Lamp again afterwards.
        /// </summary>
        private static void Shape(MainForm form, string caption) => Ui.Get<ToolStripDropDownItem>(form, "tlStrpDropDownBtnShapes").DropDownItems.Cast<ToolStripItem>().First(i => i.Text.Trim() == caption).PerformClick();
        /// <summary>
        /// Data and Net fetch the form's data server and network engine by field name, so tests can
        /// read and set server state directly.
        /// </summary>
        private static IDataServer Data(MainForm form) => Ui.Get<IDataServer>(form, "dataServer");
        private static INetworkEngine Net(MainForm form) => Ui.Get<INetworkEngine>(form, "net");

        /// <summary>
        /// Builds a dialog answer. It types text into the form's first text box when both exist,
        /// then closes the form with OK. With no text, it accepts the dialog as shown.
        /// </summary>
        private static Action<Form> Ok(string text = null) => f =>
        {
            var box = f.Controls.OfType<TextBox>().FirstOrDefault();
            if (box != null && text != null) box.Text = text;
            Ui.Close(f, DialogResult.OK);
        };

        /// <summary>
        /// Builds the payload of one dragged item: the kind of object (LIGHT, SWITCH, CONTROLLER or
        /// EMSENSOR here), the module, the function block and an optional network variable.
        /// </summary>
        private static DraggedObject Drag(string type, string device, string fb, string nv = null) => new DraggedObject { Type = type, Device = device, LonMarkObject = fb, NetworkVariable = nv };

        /// <summary>
        /// Calls the form's drop handler directly with one dragged object at pixel point p. It
        /// answers the dialogs the drop raises and returns their strings.
        /// </summary>
        private static List<string> Drop(MainForm form, GraphicWindow g, Point p, DraggedObject o, Action<Form> answer) =>
            Ui.Answer(() => form.OnGraphicDrop(g, new DragDropEventArg(new List<DraggedObject> { o }, p.X, p.Y, false)), answer);

        [Fact]
        public void FL01_OpenFloorGivesAGraphicDocumentWiredToTheClient()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // The floor just opened is the selected document, its first control is the graphic
                // window, and its tag names the floor.
                var doc = Ui.Get<DockManager>(form, "DockMan").SelectedDocument;
                Assert.Same(g, doc.Controls[0]);
                Assert.Equal("Ground Floor", ((DisplayFloorArgs)doc.Tag).FloorName);
                Assert.Equal("Ground Floor", g.FloorName);
                // The ground floor drawing holds nine inserted objects, and the form's lampMapping
                // dtInsert table must hold the same count.
                Assert.Equal(9, g.InsertedObjects.Rows.Count);
                Assert.Equal(9, Ui.Get<DataSet>(form, "lampMapping").Tables["dtInsert"].Rows.Count);
                Assert.True(g.contextMenuEmergencyDevice.MenuItems.Count > 0);
                Assert.Contains("GF-DALI1.Lamp1", g.EmTestResults.Keys);
                Assert.Equal("Floor : Ground Floor", Ui.Get<ToolStripStatusLabel>(form, "stastrpPanel1").Text);
                // Opening a floor that is already open returns the existing window rather than a
                // second document, so exactly one floor window remains.
                Assert.Same(g, Ui.OpenFloor(form, "Ground Floor"));
                Assert.Single(Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>(), w => w.Tag is DisplayFloorArgs);
            });
        }

        [Fact]
        public void FL02_CloseSavesLayersCropAndChecksInTheFloorFiles()
        {
            fx.Ui(form =>
            {
                // row re-reads the floor's project node on every call, so the asserts see what the
                // close wrote.
                Func<DataRow> row = () => Data(form).GetProjectNodeChildren(Data(form).GetProjectRoot()).AsEnumerable().First(r => r["name"].ToString() == "Ground Floor");
                // version reads the current version of the floor's resource Ground.xml. A saving
                // close checks the file in and raises the version by one.
                Func<int> version = () => form.ProjectServer.GetResourceDetails().AsEnumerable().Where(r => r["name"].ToString() == "Ground.xml").Select(r => Convert.ToInt32(r["version"])).First();
                int before = version();
                var g = Ui.OpenFloor(form, "Ground Floor");
                // The crop is x1, y1, x2, y2 in drawing units, so the close should store
                // cliprectangle_x1 as 10.
                g.ClipRectangle = new double[] { 10, 20, 3000, 2000 };
                g.LayerOff("TEXT");
                // A dirty window closed with keepChanges true is what makes this close save and
                // check in.
                g.IsDirty = true;
                CloseAll(form, true);
                Assert.Equal(10.0, Convert.ToDouble(row()["cliprectangle_x1"]));
                Assert.DoesNotContain("TEXT", row()["graphiclayers"].ToString().Split(','));
                Assert.Equal(before + 1, version());
                // After the check-in, no resource is left locked by any user.
                Assert.True(form.ProjectServer.GetResourceDetails().AsEnumerable().All(r => r["lockedby"].ToString() == ""));
                // With no floor open, the label reads <None>, no current graphic view is set and
                // the lighting toolbar item at index 10 is hidden.
                Assert.Equal("Floor : <None>", Ui.Get<ToolStripStatusLabel>(form, "stastrpPanel1").Text);
                Assert.Null(Ui.Get<object>(form, "currentGraphicView"));
                Assert.False(Ui.Get<ToolStrip>(form, "tlStripLighting").Items[10].Visible);
                // reopened with the saved crop and layers, then restored
                g = Ui.OpenFloor(form, "Ground Floor");
                // The reopened floor reads the crop and layer state back from the project row.
                Assert.True(g.IsGraphicCropped());
                Assert.False(g.Layers["TEXT"].State);
                // Clearing the crop and turning TEXT back on restores the project for other tests.
                // The crop column still reads DBNull after a CloseAll that clears IsDirty, so crop
                // and layers are written by the close itself.
                g.ClipRectangle = null;
                g.LayerOn("TEXT");
                CloseAll(form);
                Assert.Equal(DBNull.Value, row()["cliprectangle_x1"]);
            });
        }

        [Fact]
        public void FL03_SwitchingDocumentsKeepsTheCurrentViewAndFloorLabel()
        {
            fx.Ui(form =>
            {
                try
                {
                    // The floor opened last becomes the current document and sets the label, as
                    // the first assert checks.
                    var ground = Ui.OpenFloor(form, "Ground Floor");
                    var first = Ui.OpenFloor(form, "First Floor");
                    Assert.Equal("Floor : First Floor", Ui.Get<ToolStripStatusLabel>(form, "stastrpPanel1").Text);
                    // Cropping the ground floor while it is in the background lets the activation
                    // show that the crop button caption follows the activated view: Uncrop PDF
                    // when that view is cropped.
                    ground.ClipRectangle = new double[] { 0, 0, 10, 10 };
                    // Activating the ground floor's window is what switches currentGraphicView and
                    // the floor label.
                    Ui.Get<DockManager>(form, "DockMan").DocumentWindows.Cast<DocumentWindow>().First(w => w.Tag is DisplayFloorArgs && w.Controls[0] == ground).Activate();
                    Assert.Same(ground, Ui.Get<GraphicWindow>(form, "currentGraphicView"));
                    Assert.Equal("Floor : Ground Floor", Ui.Get<StatusBarPanel>(form, "statusBarPanel1").Text);
                    Assert.Equal("Uncrop PDF", Ui.Get<ToolStripItem>(form, "tlStrpBtnCropPDF").Text);
                    // The crop is removed before the close in finally, so the close does not store
                    // it in the project.
                    ground.ClipRectangle = null;
                }
                finally { CloseAll(form); }
            });
        }

        [Fact]
        public void FL04_ZoomAndPanItemsDriveTheView()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // width is the visible span in drawing units: zooming in shrinks it and zooming
                // out grows it.
                double width() => g.ViewRectangle[2] - g.ViewRectangle[0];
                double w0 = width();
                Click(form, "tlbtnZoomPlus");
                Assert.True(width() < w0);
                Click(form, "tlbtnZoomPrevious");
                // Zoom previous returns to the view from before the zoom in, compared to three
                // decimal places.
                Assert.Equal(w0, width(), 3);
                Click(form, "tlbtnZoomMinus");
                Assert.True(width() > w0);
                // Pan and zoom select only change the window's interaction state.
                Click(form, "tlbtnPan");
                Assert.Equal(GraphicWindow.States.Pan, g.State);
                Click(form, "tlbtnZoomSelect");
                Assert.Equal(GraphicWindow.States.ZoomWindow, g.State);
                Click(form, "tlbtnZoomOverview");
                // The overview is a separate form. It is closed here because CloseAll closes only
                // floor documents.
                var overview = Ui.Get<Form>(form, "overviewControl");
                Assert.True(overview.Visible);
                overview.Close();
            });
        }

        [Fact]
        public void FL05_SelectionTools()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // Window select and state select set the interaction state; state select puts it
                // back to Start.
                Click(form, "tlbtnWindowSelect");
                Assert.Equal(GraphicWindow.States.WindowSelect, g.State);
                Click(form, "tlbtnStateSelect");
                Assert.Equal(GraphicWindow.States.Start, g.State);
                Select(g, "Lamp1", "Lamp2");
                // Unselect empties the selection made just before.
                Click(form, "tlbtnUnselect");
                Assert.Empty(g.SelectedObjects);
            });
        }

        [Fact]
        public void FL06_EditModeFromTheActionMenu()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // The action menu's edit mode item switches the current floor's graphic mode.
                Ui.Get<ToolStripMenuItem>(form, "mnuAcGraEditMode").PerformClick();
                Assert.Equal(GraphicWindow.GraphicModes.Edit, g.GraphicMode);
            });
        }

        [Fact]
        public void FL07_LampShapeSetsTheBlockToPlace()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                try
                {
                    // Each lamp menu item sets the block used for placing objects. The module item
                    // gives DEVICE, and the emergency sensor item gives EMLAMP and records its
                    // caption in currLampSel.
                    Ui.Get<ToolStripMenuItem>(form, "mnuAcShpModule").PerformClick();
                    Assert.Equal("DEVICE", g.CurrentBlock);
                    Ui.Get<ToolStripMenuItem>(form, "mnuAcShpEmergSensor").PerformClick();
                    Assert.Equal("EMLAMP", g.CurrentBlock);
                    Assert.Equal("Emergency Lamp", Ui.Get<string>(form, "currLampSel"));
                    // Check: an unknown caption changes only the icon
                    var unknown = new ToolStripButton(" Unknown", new Bitmap(4, 4));
                    // lampClicked is called directly with a button that no menu holds.
                    Ui.Call(form, "lampClicked", unknown, EventArgs.Empty);
                    Assert.Same(unknown.Image, Ui.Get<ToolStripItem>(form, "tlStrpDropDownBtnShapes").Image);
                    Assert.Equal("Emergency Lamp", Ui.Get<string>(form, "currLampSel"));
                    // the shape chosen draws the lamps dropped on a floor opened after it
                    Shape(form, "Round Lamp");
                    // The floor is closed and opened again after the shape change.
                    CloseAll(form);
                    g = Ui.OpenFloor(form, "Ground Floor");
                    // The drop point is three quarters across and down the window. It is converted
                    // to screen coordinates because DragEventArgs carries screen coordinates.
                    var at = g.PointToScreen(new Point(g.Width * 3 / 4, g.Height * 3 / 4));
                    // The dragged array is stored under the full name of DraggedObject[] as its
                    // data format.
                    var data = new DataObject(typeof(DraggedObject[]).FullName, new[] { Drag("LIGHT", "FF-DALI2", "Lamp1") });
                    Ui.Call(g, "OnDragDrop", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                    // Round Lamp gives block LAMP_RD to the new FF-DALI2 object, and Single also
                    // proves that only one such object was added.
                    Assert.Equal("LAMP_RD", g.InsertedObjects.Single(r => r.ModName == "FF-DALI2").BlckName);
                }
                finally { Shape(form, "Square Lamp"); }
            });
        }

        [Fact]
        public void FL08_SingleLampModeToggles()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // The action menu item switches the floor into single lamp mode.
                Ui.Get<ToolStripMenuItem>(form, "mnuAcGraSingleLampMode").PerformClick();
                Assert.True(g.SingleLampMode);
            });
        }

        [Fact]
        public void FL09_CreateGroupFromTheSelectedLamps()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // Lamp1 and Lamp3 are inserted objects 1 and 3 on this floor, as the group's
                // insert IDs show.
                Select(g, "Lamp1", "Lamp3");
                Ui.Get<ToolStripMenuItem>(form, "mnuToCreateGroup").PerformClick();
                var rows = Ui.Get<DataSetEntities>(g, "data").dtGroup.Rows.Cast<DataSetEntities.dtGroupRow>();
                // The new group's rows in the window's data set use GroupID 3 and list the insert
                // IDs of the selected lamps.
                Assert.Equal(new[] { 1, 3 }, rows.Where(r => r.GroupID == 3).Select(r => r.InsertID).OrderBy(i => i));
            });
        }

        [Fact]
        public void FL10_RegimePropertiesAndType()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // The regime button puts the window into StateSelect.
                Click(form, "tlbtnRegime");
                Assert.Equal(GraphicWindow.States.StateSelect, g.State);
                Select(g, "Lamp2");
                // Properties for the selected Lamp2 opens a dialog whose text names
                // GF-DALI1.Lamp2; it is closed without an answer.
                var seen = Ui.Answer(() => Click(form, "tlbtnProperties"), f => f.Close());
                Assert.Contains(seen, s => s.Contains("GF-DALI1.Lamp2"));
                Shape(form, "Round Lamp");
                // Type applies the current shape to the selected object, so object 2 becomes
                // LAMP_RD. Square Lamp is chosen again afterwards.
                Ui.Get<ToolStripMenuItem>(form, "mnuAcGraType").PerformClick();
                Assert.Equal("LAMP_RD", g.InsertedObjects.First(r => r.ID == 2).BlckName);
                Shape(form, "Square Lamp");
            });
        }

        [Fact]
        public void FL11_LayersBlockTextAndDetailText()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // The layers dialog's text starts with Layers, and the dialog is closed.
                var seen = Ui.Answer(() => Click(form, "tlbtnLayers"), f => f.Close());
                Assert.Contains(seen, s => s.StartsWith("Layers"));
                bool text = g.ShowBlockText;
                // The block text button flips ShowBlockText.
                Click(form, "tlbtnBlockText");
                Assert.Equal(!text, g.ShowBlockText);
                var detail = Ui.Get<ToolStripButton>(form, "tlStrpBtnDetailText");
                // After the click, the DETAILTEXT layer state must equal the button's Checked
                // value, whatever the click did to that value.
                detail.Checked = true;
                detail.PerformClick();
                Assert.Equal(detail.Checked, g.Layers["DETAILTEXT"].State);
                detail.PerformClick();
            });
        }

        [Fact]
        public void FL12_LampPanelDocksTheRuntimePanel()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // The runtime button shows while a floor is open. Its tool window keyed
                // dtRuntimePanel is closed here, because CloseAll closes only document windows.
                Assert.True(Ui.Get<ToolStripItem>(form, "tlbtnRuntime").Visible);
                Click(form, "tlbtnRuntime");
                var tw = Ui.Get<DockManager>(form, "DockMan").ToolWindows.Cast<ToolWindow>().Single(t => t.Key == "dtRuntimePanel");
                tw.Close();
            });
        }

        [Fact]
        public void FL13_WebPublishNeedsAWebPath()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // With the web path empty, publishing shows a message that mentions the web path.
                var seen = Ui.Answer(() => Click(form, "tlbtnWebPublish"), f => f.Close());
                Assert.Contains(seen, s => s.Contains("web path"));
                var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zmc-web");
                // webPath is a private MainForm field, set by reflection to a temp folder; the
                // publish then writes the floor as a .png named after it. The field is set back to
                // an empty string in finally.
                typeof(MainForm).GetField("webPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, dir);
                try
                {
                    Click(form, "tlbtnWebPublish");
                    Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dir, "Ground Floor.png")));
                }
                finally { typeof(MainForm).GetField("webPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, ""); }
            });
        }

        [Fact]
        public void FL14_TelephoneGroupShowsTheTelephoneClient()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // The telephone group button opens a dialog whose text starts with Telephone.
                var seen = Ui.Answer(() => Click(form, "tlbtntelephoneGroup"), f => f.Close());
                Assert.Contains(seen, s => s.StartsWith("Telephone"));
            });
        }

        [Fact]
        public void FL15_FixCorridorHoldResendsTheControllersValue()
        {
            fx.Ui(form =>
            {
                var net = Net(form);
                var button = Ui.Get<ToolStripItem>(form, "tlbtnFixCorHold");
                // The current value of the corridor fix setting is saved here and written back in
                // finally.
                string key = form.ProjectServer.GetKeyValue(ProjectSettings.CONST_ASShowCorridoorFixButton);
                Func<string, string> lamp = l => net.GetNVValue("FF-DALI2", l, "nviLampValue");
                Action<string, string> set = (l, v) => net.SetNetworkVariable("FF-DALI2", l, "nviLampValue", v);
                Action<GraphicWindow, string[]> select = (g, lamps) => { g.UnSelectEverything(); foreach (var l in lamps) g.SelectObject("FF-DALI2", l); };
                // The starting values of the controller output and the three FF-DALI2 lamps are
                // recorded so that finally can put them back.
                string hub = net.GetNVValue("FF-CTRL1", "CorridorCntr1", "nvoGroupValue"), lamp1 = lamp("Lamp1"), lamp2 = lamp("Lamp2"), lamp3 = lamp("Lamp3");
                try
                {
                    // With the saved setting, the fix button is unavailable. The test closes and
                    // reopens the floor after setting it to true.
                    Ui.OpenFloor(form, "First Floor");
                    Assert.False(button.Available);
                    CloseAll(form);
                    form.ProjectServer.SetKeyValue(ProjectSettings.CONST_ASShowCorridoorFixButton, "true");
                    var g = Ui.OpenFloor(form, "First Floor");
                    Assert.True(button.Available);
                    // Check: nothing selected
                    Assert.Contains(Ui.Answer(() => Click(form, "tlbtnFixCorHold"), f => f.Close()), s => s.Contains("Please select one or more objects"));
                    // Lamp1 and Lamp2 are bound to the corridor controller by its drop (FL20); Lamp3 is not
                    select(g, new[] { "Lamp1", "Lamp2" });
                    // Dropping the controller while Lamp1 and Lamp2 are selected opens the floor's
                    // Corridor Control form, and its Bind button binds them to the controller.
                    Drop(form, g, new Point(5, 5), Drag("CONTROLLER", "FF-CTRL1", "CorridorCntr1", "nvoGroupValue"), f => f.Close());
                    var corridor = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Corridor Control - First Floor");
                    Ui.Answer(() => Ui.Get<Button>(corridor, "btnBind").PerformClick(), f => f.Close());
                    // The controller is set to 40.0 1 and the bound lamps away from it to 0.0 0,
                    // while the unbound Lamp3 gets 20.0 1.
                    net.SetNetworkVariable("FF-CTRL1", "CorridorCntr1", "nvoGroupValue", "40.0 1");
                    set("Lamp1", "0.0 0");
                    set("Lamp2", "0.0 0");
                    set("Lamp3", "20.0 1");
                    select(g, new[] { "Lamp1", "Lamp2", "Lamp3" });
                    // The fix resends the controller's value to the selected lamps bound to it.
                    // Lamp1 and Lamp2 take 40.0 1, and Lamp3 keeps 20.0 1.
                    Click(form, "tlbtnFixCorHold");
                    Assert.Equal(new[] { "40.0 1", "40.0 1", "20.0 1" }, new[] { lamp("Lamp1"), lamp("Lamp2"), lamp("Lamp3") });
                }
                finally
                {
                    // Finally puts back the setting, removes the bindings the test made, and
                    // restores every recorded value before closing the floor.
                    form.ProjectServer.SetKeyValue(ProjectSettings.CONST_ASShowCorridoorFixButton, key);
                    Ui.Unbind(net, "FF-CTRL1.CorridorCntr1.nvoGroupValue", "FF-DALI2.Lamp1", "FF-DALI2.Lamp2");
                    net.SetNetworkVariable("FF-CTRL1", "CorridorCntr1", "nvoGroupValue", hub);
                    set("Lamp1", lamp1);
                    set("Lamp2", lamp2);
                    set("Lamp3", lamp3);
                    CloseAll(form);
                }
            });
        }

        [Fact]
        public void FL16_PrintOffersThePrintDialog()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // Print raises exactly one dialog, which is cancelled.
                var seen = Ui.Answer(() => Click(form, "tlstrpbtnPrint"), f => Ui.Close(f, DialogResult.Cancel));
                Assert.Single(seen);
            });
        }

        [Fact]
        public void FL18_EmergencyLampAndSensorDrops()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                var data = Data(form);
                // The Emergency Lamp shape makes dropped lights emergency lamps, and Square Lamp
                // is chosen again in finally.
                Shape(form, "Emergency Lamp");
                try
                {
                    // Check: an emergency lamp dropped on another lamp
                    var seen = Drop(form, g, At(g, 2), Drag("LIGHT", "GF-DALI1", "Lamp1"), f => f.Close());
                    // At(g, 2) is object 2's position, which is Lamp2, as FL10 shows, so dropping
                    // Lamp1 there is refused.
                    Assert.Contains(seen, s => s.Contains("Sensor shape lamp can only be dropped on itself"));
                    // Dropping Lamp2 onto itself asks for a description, which Ok answers with
                    // Exit lamp 2.
                    seen = Drop(form, g, At(g, 2), Drag("LIGHT", "GF-DALI1", "Lamp2"), Ok("Exit lamp 2"));
                    Assert.Contains(seen, s => s.StartsWith("Emergency device description"));
                    var lamp = data.GetEmergencyDeviceByName("GF-DALI1", "Lamp2").Rows[0];
                    // The new emergency device is deleted at once so the fixture data stays as it
                    // was. The row read before the delete still holds the description that is
                    // checked next.
                    data.DeleteEmergencyDevice((int)lamp["em_device_id"]);
                    Assert.Equal("Exit lamp 2", lamp["description"]);
                    Assert.Contains(g.InsertedObjects, r => r.BlckName == "EMLAMP");
                }
                finally { Shape(form, "Square Lamp"); }
                // The sensor dropped on object 1 asks which lamp to associate, and OK accepts the
                // dialog as shown.
                var sensor = Drop(form, g, At(g, 1), Drag("EMSENSOR", "GF-DALI1", "Emergency Sensor 1"), f => Ui.Close(f, DialogResult.OK));
                Assert.Contains(sensor, s => s.StartsWith("Select the lamp"));
                var em = data.GetEmergencyDeviceByName("GF-DALI1", "Emergency Sensor 1");
                // em is read before this reset, so the Lamp1 check sees what the drop stored.
                // Device 1 then goes back to Lamp1 with the description Exit corridor lamp, which
                // FL24 expects.
                data.UpdateEmergencyDevice(1, EmergencyDeviceType.Lamp, "GF-DALI1", "Lamp1", "Exit corridor lamp", "GF-DALI1", "Lamp1", "GF-DALI1.Lamp1", 0);
                Assert.Equal("Lamp1", em.Rows[0]["associated_lamp_name"]);
                Assert.Contains(g.InsertedObjects, r => r.FuncName == "Emergency Sensor 1");
            });
        }

        [Fact]
        public void FL19_InputDeviceDropBindsTheSelectedLamps()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                var net = Net(form);
                // With Lamp1 selected, SW1 is dropped. Answering No to the group warning leaves
                // the floor at nine objects.
                Select(g, "Lamp1");
                // Check: the switch already drives another group; No leaves everything as it was
                var seen = Drop(form, g, new Point(5, 5), Drag("SWITCH", "GF-SW1", "SW1", "nvoSwitch"), f => Ui.Close(f, DialogResult.No));
                Assert.Contains(seen, s => s.Contains("This input device is already being used to control a different group."));
                Assert.Equal(9, g.InsertedObjects.Rows.Count);
                // With Lamp3 and Lamp4 selected, the drop of SW2 binds its nvoSwitch and places a
                // GF-SW1 SW2 object. The binding is removed in finally.
                Select(g, "Lamp3", "Lamp4");
                try
                {
                    Drop(form, g, new Point(5, 5), Drag("SWITCH", "GF-SW1", "SW2", "nvoSwitch"), f => f.Close());
                    Assert.True(net.IsBound("GF-SW1", "SW2", "nvoSwitch"));
                    Assert.Contains(g.InsertedObjects, r => r.ModName == "GF-SW1" && r.FuncName == "SW2");
                }
                finally { Ui.Unbind(net, "GF-SW1.SW2.nvoSwitch", "GF-DALI1.Lamp3", "GF-DALI1.Lamp4"); }
            });
        }

        [Fact]
        public void FL20_CorridorControllerDrop()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                var seen = Drop(form, g, new Point(5, 5), Drag("CONTROLLER", "GF-CTRL1", "CorridorCntr1", "nvoGroupValue"), f => f.Close());
                // The drop of CorridorCntr1 with nvoGroupValue is refused. Replace builds the
                // expected text with a line break between its two sentences.
                Assert.Contains(seen, s => s.Contains("This controller is already being used to control a different group. Please use another controller.".Replace(". P", ".\nP")));
                Select(g, "Lamp1", "Lamp2");
                // With Lamp1 and Lamp2 selected, the drop with nvoOther opens the Corridor Control
                // form, which lists the selected lamps in order; the form is closed in finally.
                Drop(form, g, new Point(5, 5), Drag("CONTROLLER", "GF-CTRL1", "CorridorCntr1", "nvoOther"), f => f.Close());
                var corridor = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Corridor Control - Ground Floor");
                try { Assert.Equal(new object[] { "GF-DALI1.Lamp1", "GF-DALI1.Lamp2" }, Ui.Get<ListBox>(corridor, "lstLamps").Items.Cast<object>()); }
                finally { corridor.Close(); }
            });
        }

        [Fact]
        public void FL21_AutoBindBindsTheSelectedLampsToTheHub()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // fill answers the Auto Bind dialog: it chooses device GF-PD1, the first function
                // block if there is one, the given port and the chkPD box, then OK. Any other
                // dialog is closed.
                Action<Form> fill(int port) => f =>
                {
                    if (f.Text != "Auto Bind") { f.Close(); return; }
                    Ui.Get<ComboBox>(f, "cmbDevice").SelectedItem = "GF-PD1";
                    var fb = Ui.Get<ComboBox>(f, "cmbFuncBlock");
                    if (fb.Items.Count > 0) fb.SelectedIndex = 0;
                    Ui.Get<NumericUpDown>(f, "numPort").Value = port;
                    Ui.Get<CheckBox>(f, "chkPD").Checked = true;
                    Ui.Close(f, DialogResult.OK);
                };
                Select(g, "Lamp1", "Lamp2");
                var autoBind = g.contextMenuNormal.MenuItems.Cast<MenuItem>().First(m => m.Text == "Auto Bind...");
                // Check: a port with no occupancy block gives the bind error box
                var seen = Ui.Answer(() => autoBind.PerformClick(), fill(9));
                Assert.Contains(seen, s => s.StartsWith("Bind Group"));
                // Port 1 succeeds, and the hub binding is accepted under variable #1 or with no
                // variable name.
                Ui.Answer(() => autoBind.PerformClick(), fill(1));
                Assert.True(Net(form).IsBound("GF-PD1", "Occup1", "#1") || Net(form).IsBound("GF-PD1", "Occup1", null));
            });
        }

        [Fact]
        public void FL22_DeletedLampsLeaveTheRuntimeData()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                // Delete sits on the edit context menu, so edit mode comes first.
                Ui.Get<ToolStripMenuItem>(form, "mnuAcGraEditMode").PerformClick();
                Select(g, "Lamp4");
                // Answering Yes to the runtime question removes the deleted lamp, so xml_id 4 must
                // be gone from the runtime rows.
                var seen = Ui.Answer(() => g.contextMenuEdit.MenuItems.Cast<MenuItem>().First(m => m.Text == "Delete").PerformClick(), f => Ui.Close(f, DialogResult.Yes));
                Assert.Contains(seen, s => s.Contains("Do you want to remove deleted lamps from runtime database"));
                Assert.DoesNotContain(Data(form).GetRunTimeDataExt(2).AsEnumerable(), r => (int)r["xml_id"] == 4);
                // Check: a lamp the runtime data does not know
                var lamp = new clsSelectedObject { id = "3", modulename = "GF-DALI1", funcname = "Lamp9" };
                // The form's lamp deleted handler is called directly with a lamp the runtime data
                // lacks. The error names module, function block and id joined by dots.
                seen = Ui.Answer(() => Ui.Call(form, "currentGraphicView_LampDeletedEvent", g, new LampDeletedEventArgs(new clsSelectedObjects { lamp })), f => Ui.Close(f, DialogResult.Yes));
                Assert.Contains(seen, s => s.Contains("Unable to delete lamp from database for: GF-DALI1.Lamp9.3"));
            });
        }

        [Fact]
        public void FL23_EmergencySensorMenu()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                var e = new FunctionalBlockCheckEventArgs("GF-DALI1", "Emergency Sensor 1");
                var history = g.contextMenuEmergencyDevice.MenuItems.Cast<MenuItem>().First(m => m.Text == "History");
                // History for the sensor raises exactly one dialog.
                var seen = Ui.Answer(() => Ui.Call(form, "graphic_EmSensorMenuItemEvent", history, e), f => f.Close());
                Assert.Single(seen);
                // Check: a choice the client does not know
                seen = Ui.Answer(() => Ui.Call(form, "graphic_EmSensorMenuItemEvent", new MenuItem("Something else"), e), f => f.Close());
                Assert.Contains(seen, s => s.Contains("Unable to process the request"));
            });
        }

        [Fact]
        public void FL24_EmergencySensorDescription()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                Select(g, "Lamp1");
                // For Lamp1, the description dialog shows Exit corridor lamp and is cancelled.
                var seen = Ui.Answer(() => Ui.Call(form, "graphic_UpdateDescription", g, new FunctionalBlockCheckEventArgs("GF-DALI1", "Lamp1")), f => Ui.Close(f, DialogResult.Cancel));
                Assert.Contains(seen, s => s.Contains("Exit corridor lamp"));
                // For the sensor, the dialog shows its current text, and Ok types Stair exit,
                // which is stored as the battery failure description.
                seen = Ui.Answer(() => Ui.Call(form, "graphic_UpdateDescription", g, new FunctionalBlockCheckEventArgs("GF-DALI1", "Emergency Sensor 1")), Ok("Stair exit"));
                Assert.Contains(seen, s => s.Contains("Sensor lamp1"));
                Assert.Equal("Stair exit", Data(form).GetBatteryFailureDescription("GF-DALI1", "Emergency Sensor 1"));
                // The description is written back for later tests.
                Data(form).UpdateDescInBatteryFailure("GF-DALI1", "Emergency Sensor 1", "Sensor Lamp1");
            });
        }

        [Fact]
        public void FL25_ModuleCommandAndOnlineCheck()
        {
            Floor(fx, "Ground Floor", (form, g) =>
            {
                var net = Net(form);
                // The module command writes its two numbers as 3/4 to the module's ZMCControl
                // nviControl.
                g.ExecuteModuleCommand("GF-CTRL1", 3, 4);
                Assert.Equal("3/4", net.GetNVValue("GF-CTRL1", "ZMCControl", "nviControl"));
                // A known module counts as online and an unknown one does not.
                Assert.True(g.NetworkOnlineEvent("GF-CTRL1"));
                Assert.False(g.NetworkOnlineEvent("NO-SUCH"));
                // With management mode off, even a known module reads as offline; the mode is
                // turned back on in finally.
                net.ManagementModeOnNet = false;
                try { Assert.False(g.NetworkOnlineEvent("GF-CTRL1")); }
                finally { net.ManagementModeOnNet = true; }
            });
        }
    }
}
