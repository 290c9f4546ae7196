/*
 * Exercises the client's front page on the running main form that the shared ServerFixture
 * supplies. Tests reach private fields, handlers and methods by name through Ui.Get and Ui.Call,
 * and pass a callback to Ui.Answer that deals with each dialog a step opens. The tests cover the
 * project navigation bar, moving into a floor and back, the page picture, the colour options
 * written to Design.xml, and resetting to the root. The page and Design.xml stay in place between
 * tests, so tests that change them put them back in finally blocks or by calling Reset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.UIStudio.Dock;
using Xunit;
using Zalvanix.ZMC.Global;

namespace Zalvanix.ZMC.Client.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, and these tests depend on that
    /// because they share one form and the same files on disk.
    /// </summary>
    [Collection("client")]
    public class FrontPageTests
    {
        private readonly ServerFixture fx;
        public FrontPageTests(ServerFixture fx) { this.fx = fx; }

        /// <summary>
        /// The front page is taken from the form's private frontPage field, so every assertion acts
        /// on the live instance.
        /// </summary>
        private static Page Front(MainForm form) => Ui.Get<Page>(form, "frontPage");
        /// <summary>
        /// Returns the texts of the nav panel's child controls in display order; an empty list
        /// means the bar has no items, as happens once a floor is chosen.
        /// </summary>
        private static List<string> Nav(Page p) => Ui.Get<Panel>(p, "navPanel").Controls.Cast<Control>().Select(c => c.Text).ToList();
        /// <summary>
        /// First throws InvalidOperationException when no label has that text, so a missing nav
        /// item fails the test at this point.
        /// </summary>
        private static BorderLabel Item(Page p, string name) => Ui.Get<Panel>(p, "navPanel").Controls.OfType<BorderLabel>().First(l => l.Text == name);
        /// <summary>
        /// Flattens a control tree depth first, with each child placed before its own descendants:
        /// a panel P holding label L gives P, L.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        /// <summary>
        /// Size of the zalvanix_bulb bitmap in the client assembly's Img resources; FP04 compares
        /// page pictures against it.
        /// </summary>
        private static Size Bulb() => ((Bitmap)new System.Resources.ResourceManager("Zalvanix.ZMC.Client.Img", typeof(Page).Assembly).GetObject("zalvanix_bulb")).Size;

        [Fact]
        public void FP01_FP02_FrontPageShowsProjectNavBarAndIsReReadOnBuildingUpdate()
        {
            fx.Ui(form =>
            {
                var page = Front(form);
                var dock = Ui.Get<DockManager>(form, "DockMan");
                // The Frontpage document window must host this same page object as its first
                // control, not a second instance.
                Assert.Same(page, dock.DocumentWindows.Cast<DocumentWindow>().Single(d => d.Text == "Frontpage").Controls[0]);
                Assert.Equal("Demo Building", Ui.Get<string>(page, "projectName"));
                Assert.Equal(new[] { "Ground Floor", "First Floor" }, Nav(page));
                Assert.True(File.Exists("Design.xml"));
                // Emptying the panel first means the later check can only pass if
                // buildingViewItemUpdate rebuilds the items itself.
                Ui.Get<Panel>(page, "navPanel").Controls.Clear();
                Ui.Call(form, "buildingViewItemUpdate", form, EventArgs.Empty);
                Assert.Equal(new[] { "Ground Floor", "First Floor" }, Nav(page));
                // itemRows keeps one data row per nav item, so two floors give a count of 2.
                Assert.Equal(2, Ui.Get<System.Collections.ArrayList>(page, "itemRows").Count);
                // A nav item draws its picture inside itself, and the page's Paint handlers get a
                // live Graphics.
                var item = Item(page, "Ground Floor");
                // Pixel (4,4) lies within the 8x8 blue picture, so the assertion passes only if
                // the item paints the picture over that point of its own surface.
                using (var pic = new Bitmap(8, 8))
                using (var shot = new Bitmap(item.Width, item.Height))
                {
                    using (var g = System.Drawing.Graphics.FromImage(pic)) g.Clear(Color.Blue);
                    item.Picture = pic;
                    item.DrawToBitmap(shot, new Rectangle(Point.Empty, item.Size));
                    // The picture is cleared before the using block disposes the bitmap, so the
                    // item does not keep a reference to a disposed image.
                    item.Picture = null;
                    Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(4, 4).ToArgb());
                }
                Exception paintError = null;
                // The handler stores any drawing exception instead of throwing it, so the check
                // happens after Refresh returns and the handler is removed.
                PaintEventHandler paint = (s, e) => { try { e.Graphics.FillRectangle(Brushes.White, 0, 0, 1, 1); } catch (Exception ex) { paintError = ex; } };
                page.Paint += paint;
                // Refresh paints synchronously, so the handler has already run by the next line.
                page.Refresh();
                page.Paint -= paint;
                Assert.Null(paintError);
            });
        }

        [Fact]
        public void FP03_FloorItemOpensItsFloorAndUpArrowGoesBackToTheRoot()
        {
            fx.Ui(form =>
            {
                var page = Front(form);
                DisplayFloorArgs shown = null;
                // Records the DisplayFloorArgs that the page raises when a floor is chosen.
                BuildingView.ShowViewHandler spy = (s, a) => shown = a;
                page.OnShowItemView += spy;
                var dock = Ui.Get<DockManager>(form, "DockMan");
                try
                {
                    Ui.Answer(() => Ui.Call(Item(page, "Ground Floor"), "OnClick", EventArgs.Empty), f => f.Close());
                    Assert.Equal("Ground Floor", shown.FloorName);
                    // These values come from the demo project's Ground Floor node: its id, its
                    // lamp and group file names and its first controller.
                    Assert.Equal(2, shown.ProjectNodeID);
                    Assert.Equal("Ground.xml", shown.LampDb);
                    Assert.Equal("Ground-GP.xml", shown.GroupDb);
                    Assert.Equal("GF-CTRL1", ((Controller)shown.Controllers[0]).AppDevice);
                    // The opened floor window carries its DisplayFloorArgs in Tag, which is how
                    // floor windows are found and closed later.
                    Assert.Contains(dock.DocumentWindows.Cast<DocumentWindow>(), d => (d.Tag as DisplayFloorArgs)?.FloorName == "Ground Floor");
                    // A floor has no child items, so the bar empties and the selection becomes the
                    // floor name.
                    Assert.Empty(Nav(page));
                    Assert.Equal("Ground Floor", page.CurrentSelection);
                    Ui.Call(Ui.Get<PictureBox>(page, "upOneLevel"), "OnClick", EventArgs.Empty);
                    Assert.Equal(new[] { "Ground Floor", "First Floor" }, Nav(page));
                    Assert.Equal(2, Ui.Get<System.Collections.ArrayList>(page, "itemRows").Count);
                    // The up arrow leaves the project name as the selection, while resetRoot in
                    // FP06 leaves an empty string.
                    Assert.Equal("Demo Building", page.CurrentSelection);
                }
                finally
                {
                    page.OnShowItemView -= spy;
                    // ToList takes a snapshot first because closing a window removes it from
                    // DocumentWindows during the loop.
                    foreach (var w in dock.DocumentWindows.Cast<DocumentWindow>().Where(w => w.Tag is DisplayFloorArgs).ToList())
                        Ui.Answer(() => w.Close(TabbedMdiWindowCloseReason.User), f => f.Close());
                    // Reset returns the page to the root so the other tests find the two-floor
                    // bar.
                    page.Reset();
                }
            });
        }

        [Fact]
        public void FP04_NodePictureIsFetchedFromTheServerOrTheBulbWhenMissing()
        {
            fx.Ui(form =>
            {
                var page = Front(form);
                // Backslashes become the platform separator, so the same path works on systems
                // other than Windows.
                var local = (ResourceInterface.DefaultDrive + "Zalvanix\\Resources\\Client\\Demo Building\\DemoBuilding.png").Replace('\\', Path.DirectorySeparatorChar);
                // Deleting the local copy and then calling Reset shows that the page fetches the
                // picture again and saves it back to this path.
                File.Delete(local);
                page.Reset();
                Assert.True(File.Exists(local));
                using (var png = Image.FromFile(local)) Assert.Equal(png.Size, page.Picture.Size);
                var row = page.CurrentRow = Ui.Get<DataRow>(page, "projectRow");
                // Clone copies only the table schema, and ImportRow adds a copy of the row, so
                // fileDWG can change without touching the project's own row.
                var copy = row.Table.Clone();
                copy.ImportRow(row);
                copy.Rows[0]["fileDWG"] = "Missing.png";
                Ui.Call(page, "navItem_ItemSelected", page, new SelectionEventArgs { SelectedItem = "Demo Building", SelectedRow = copy.Rows[0] });
                // A file name with no matching picture falls back to the bulb image.
                Assert.Equal(Bulb(), page.Picture.Size);
                page.Reset();
                // Reset loads the real project picture again, and its size differs from the
                // bulb's.
                Assert.NotEqual(Bulb(), page.Picture.Size);
            });
        }

        [Fact]
        public void FP05_ColourOptionsWriteTickedAreasToDesignXml()
        {
            fx.Ui(form =>
            {
                var page = Front(form);
                // The text is kept so the finally block can write the file back exactly as it was.
                var original = File.ReadAllText("Design.xml");
                try
                {
                    // Nothing ticked: no change.
                    Ui.Answer(() => Ui.Call(page, "configColor_Click", page, EventArgs.Empty), f => Ui.Get<Button>(f, "ok").PerformClick());
                    Assert.Equal(original, File.ReadAllText("Design.xml"));
                    Exception error = null;
                    Ui.Answer(() => Ui.Call(page, "configColor_Click", page, EventArgs.Empty), f =>
                    {
                        // Any other form, such as the colour picker that browseStartColor opens,
                        // is closed; that close is the cancel the following steps depend on.
                        if (!(f is ColorOptions)) { f.Close(); return; }
                        // The steps are queued to run once the dialog's message loop is active; a
                        // failure is stored and the dialog closed so the modal call returns.
                        f.BeginInvoke(new Action(() => { try {
                        var start = Ui.Get<Label>(f, "startColor");
                        start.BackColor = Color.Red;
                        // Cancel in the colour picker keeps the current colour.
                        Ui.Get<Button>(f, "browseStartColor").PerformClick();
                        Assert.Equal(Color.Red, start.BackColor);
                        Ui.Get<Label>(f, "endColor").BackColor = Color.Blue;
                        Ui.Get<ComboBox>(f, "gradientMode").SelectedItem = "Vertical";
                        Ui.Get<CheckBox>(f, "header").Checked = true;
                        Ui.Get<Button>(f, "ok").PerformClick();
                        } catch (Exception ex) { error = ex; f.Close(); } }));
                    });
                    // Rethrows here so a failure inside the dialog fails the test with its
                    // original exception.
                    if (error != null) throw error;
                    var design = new DataSet();
                    design.ReadXml("Design.xml");
                    var header = design.Tables["Header"].Rows[0];
                    // Colours are stored as Color.ToString() text, which gives "Color [Red]" for
                    // Color.Red.
                    Assert.Equal("Color [Red]", header["StartColor"]);
                    Assert.Equal("Color [Blue]", header["EndColor"]);
                    Assert.Equal("Vertical", header["Gradient"]);
                    // The static Header settings take the new values at once, without a reload.
                    Assert.Equal(LinearGradientMode.Vertical, Header.GradientMode);
                    Assert.Equal(Color.Red.ToArgb(), Header.StartColor.ToArgb());
                    // Only the ticked Header area is written, so the NavBar start colour must not
                    // become red.
                    Assert.NotEqual("Color [Red]", design.Tables["NavBar"].Rows[0]["StartColor"]);
                }
                finally
                {
                    File.WriteAllText("Design.xml", original);
                    // The DataSet is cleared before readXML because reading into a populated
                    // DataSet adds rows next to the existing ones.
                    Ui.Get<DataSet>(page, "design").Clear();
                    Ui.Call(page, "readXML", "Design.xml");
                    // Invalidate(true) also repaints the child controls with the restored colours.
                    page.Invalidate(true);
                }
            });
        }

        [Fact]
        public void FP06_ResetRootRebuildsTheNavBar()
        {
            fx.Ui(form =>
            {
                var page = Front(form);
                // Finds First Floor's data row by its name column among the rows behind the bar.
                var row = Ui.Get<System.Collections.ArrayList>(page, "itemRows").Cast<DataRow>().First(r => r["name"].ToString() == "First Floor");
                // Calls the handler with the same arguments the nav bar would send when First
                // Floor is clicked.
                Ui.Call(page, "navItem_ItemSelected", page, new SelectionEventArgs { SelectedItem = "First Floor", SelectedRow = row });
                Assert.Empty(Nav(page));
                Ui.Call(page, "resetRoot_Click", page, EventArgs.Empty);
                Assert.Equal(new[] { "Ground Floor", "First Floor" }, Nav(page));
                // Unlike the up arrow in FP03, resetRoot leaves the selection empty instead of
                // setting it to the project name.
                Assert.Equal("", page.CurrentSelection);
            });
        }
    }
}
