/*
 * Exercises the templated binding workflow against the shared server fixture's network engine. Two
 * tests drive the generator and binder forms through their dialogs, and one runs TemplatedBinder
 * directly with this class as its log sink. Each dialog callback first tries Common, which types
 * queued paths into file dialogs and closes message boxes, then handles the specific form. Steps
 * that open further modal dialogs are deferred through Later so the callback can return first.
 * Spreadsheets are written through Cells, and each test undoes its bindings and configuration
 * values in a finally block so the shared network is left as before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.Actions;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection serially, which matters because they all change the same
    /// network held by ServerFixture.
    /// </summary>
    [Collection("client")]
    public class TemplateTests : TemplatedBinder.iLog
    {
        private readonly ServerFixture fx;
        /// <summary>
        /// A fresh folder per instance; xUnit builds one instance per test, so files from different
        /// tests never share a path.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "zmc-tpl-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Headings and messages are kept in arrival order; the binder test relies on that order to
        /// read the message that follows the "Row 3" heading.
        /// </summary>
        private readonly List<string> log = new List<string>();
        public TemplateTests(ServerFixture fx) { this.fx = fx; Directory.CreateDirectory(dir); }

        /// <summary>
        /// Null headings are dropped, so every entry in log is real text.
        /// </summary>
        void TemplatedBinder.iLog.SetLogHeading(string heading) { if (heading != null) log.Add(heading); }
        void TemplatedBinder.iLog.LogError(string msg) { log.Add(msg); }
        void TemplatedBinder.iLog.LogMessage(string msg) { log.Add(msg); }

        /// <summary>Answers a file dialog with the next path; message boxes and error forms are closed.</summary>
        internal static bool Common(Form f, Queue<string> paths)
        {
            // The exact-type match leaves out derived combo boxes; an editable dropdown next to a
            // Save or Open button is taken as a file dialog's name box.
            var name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            if (name != null && f.Controls.OfType<Button>().Any(b => b.Text == "Save" || b.Text == "Open"))
            {
                // Dequeue throws on an empty queue, so each test's queue must hold exactly one
                // path per file dialog it expects, in the order they appear.
                name.Text = paths.Dequeue();
                f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            }
            else if (f.GetType().Name == "MessageBoxForm" || f is ExpectedErrorDetailForm) f.Close();
            else return false;
            // True tells the caller the form was handled, so it skips its own form checks.
            return true;
        }

        private static void Click(Control f, string button) => Ui.Get<Button>(f, button).PerformClick();

        /// <summary>Runs steps that open further dialogs once the answering tick has returned; a failure is kept in error[0].</summary>
        internal static void Later(Form f, Exception[] error, Action steps) =>
            f.BeginInvoke(new Action(() => { try { steps(); } catch (Exception e) { error[0] = e; f.Close(); } }));

        /// <summary>
        /// Each row is {row, column, value} with 1-based indices; for example {4, 2,
        /// "FF-DALI2.Lamp1"} fills row 4, column 2. The book is then saved to file and its
        /// application quit.
        /// </summary>
        private static SpreadsheetWorkbook Cells(SpreadsheetWorkbook book, string file, params object[][] rows)
        {
            foreach (var r in rows) book.ActiveSheet.Cells[(int)r[0], (int)r[1]] = r[2];
            book.SaveAs(file);
            book.Application.Quit();
            return book;
        }

        [Fact]
        public void TemplatedBindGeneratesMergeSpreadsheetTemplateAndBindsTheRows()
        {
            fx.Ui(form =>
            {
                // The menu entry fails with a rights error in this fixture, so the rest of the
                // test opens the binder through frmTemplatedBind.Execute directly.
                var ex = Assert.ThrowsAny<Exception>(() => Ui.Get<ToolStripMenuItem>(form, "templatedBindToolStripMenuItem").PerformClick());
                Assert.Contains("Required rights not present", ex.Message);

                var net = form.NetworkEngine;
                // The paths are consumed in the order the generator asks for them: merge file,
                // spreadsheet, then template.
                string merge = Path.Combine(dir, "a.Merge"), xlsx = Path.Combine(dir, "a.xlsx"), xml = Path.Combine(dir, "Room.xml");
                var paths = new Queue<string>(new[] { merge, xlsx, xml });
                // The target starts unbound, so the later IsBound check proves the run made the
                // binding.
                Assert.False(net.IsBound("FF-DALI2", "Lamp1", "nviLampValue"));
                // One-slot holder that Later fills when a deferred step throws; it is rethrown
                // once the dialogs have finished.
                var error = new Exception[1];
                var seen = Ui.Answer(() => frmTemplatedBind.Execute(net), f =>
                {
                    if (Common(f, paths)) return;
                    if (f is frmAdjustAutoMergeSelection)
                    {
                        var list = Ui.Get<CheckedListBox>(f, "lstDevices");
                        // Only GF-SW1 stays ticked, so the generated merge covers that switch and
                        // what it drives.
                        for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, (string)list.Items[i] == "GF-SW1");
                        Click(f, "btnOk");
                    }
                    else if (f is frmGenerateTemplate) Later(f, error, () =>
                    {
                        // OK stays disabled until a template file has been generated.
                        Assert.False(Ui.Get<Button>(f, "btnOk").Enabled);
                        Click(f, "btnGenerateMerge");
                        Click(f, "btnGenerateSpreadsheet");
                        // This first attempt meets a sheet with no template name, shows the
                        // "template name is set" error that Common closes, and takes no path;
                        // otherwise the second attempt would find the queue empty.
                        Click(f, "btnGenerateTemplate");
                        // A2 names the template "Room". Row 4 is a valid data row, row 5 names an
                        // unknown template, and row 6 uses lower-case "room" with an unknown
                        // module, an unknown block and one valid switch.
                        Cells(ImportExportHelper.CreateExcelInstance().Workbooks.Open(xlsx), xlsx, new object[] { 2, 1, "Room" },
                            new object[] { 4, 1, "Room" }, new object[] { 4, 2, "FF-DALI2.Lamp1" }, new object[] { 4, 3, "FF-DALI2.Lamp2" }, new object[] { 4, 4, "GF-SW1.SW2" },
                            new object[] { 5, 1, "Nope" }, new object[] { 5, 2, "x" },
                            new object[] { 6, 1, "room" }, new object[] { 6, 2, "XX-DALI9.Lamp1" }, new object[] { 6, 3, "FF-DALI2.Lamp9" }, new object[] { 6, 4, "GF-SW1.SW2" });
                        // The second attempt succeeds and takes the xml path from the queue.
                        Click(f, "btnGenerateTemplate");
                        Assert.Equal(xml, Ui.Get<TextBox>(f, "txtTemplateFile").Text);
                        Click(f, "btnOk");
                    });
                });
                if (error[0] != null) throw error[0];
                // The binder form stays open after the dialogs close, so its log and progress text
                // are read before it is closed.
                var binder = Application.OpenForms.OfType<frmTemplatedBind>().Single();
                string text = Ui.Get<TextBox>(binder, "txtLog").Text, progress = Ui.Get<Label>(binder, "lblProgress").Text;
                binder.Close();
                try
                {
                    Assert.Contains("Hub=\"GF-SW1.SW1.nvoSwitch\" Tgt=\"GF-DALI1.Lamp1.nviLampValue\"", File.ReadAllText(merge));
                    var sheet = ImportExportHelper.CreateExcelInstance().Workbooks.Open(xlsx).ActiveSheet;
                    // The generated sheet's first row holds the label, then one column per device
                    // block taken from the merge.
                    Assert.Equal(new object[] { "Template Name", "GF-DALI1.Lamp1", "GF-DALI1.Lamp2", "GF-SW1.SW1" }, Enumerable.Range(1, 4).Select(c => ((SpreadsheetRange)sheet.Cells[1, c]).Value));
                    Assert.Contains(seen, s => s.Contains("Error loading spreadsheet. Ensure that the template name is set."));
                    var tpl = XDocument.Load(xml).Root;
                    Assert.Equal("Room", (string)tpl.Attribute("Name"));
                    // In the template the device and block are joined by an underscore, not the
                    // dot used in the merge file.
                    Assert.Contains(tpl.Descendants("Binding"), b => (string)b.Attribute("Hub") == "GF-SW1_SW1.nvoSwitch" && (string)b.Attribute("Tgt") == "GF-DALI1_Lamp1.nviLampValue");
                    // Row 4 bound GF-SW1.SW2 to both FF-DALI2 lamps.
                    Assert.True(net.IsBound("FF-DALI2", "Lamp1", "nviLampValue") && net.IsBound("FF-DALI2", "Lamp2", "nviLampValue"));
                    Assert.Equal("5 row(s) processed", progress);
                    Assert.Contains("The template Nope could not be located", text);
                    // Row 6 reaches NV lookup even though its name is lower-case, so template
                    // matching ignores case. Each missing NV names the part not found: the module
                    // for an unknown device, the functional block for an unknown block.
                    Assert.Contains("Row 6", text);
                    Assert.Contains("Could not locate the following NVs specified for binding:", text);
                    Assert.Contains("XX-DALI9.Lamp1.nviLampValue: Module 'XX-DALI9'", text);
                    Assert.Contains("FF-DALI2.Lamp9.nviLampValue: Functional Block 'Lamp9'", text);
                    Assert.EndsWith("BINDING COMPLETED\r\n", text);
                }
                finally
                {
                    // Undoes row 4's binding for later tests.
                    Ui.Unbind(net, "GF-SW1.SW2.nvoSwitch", "FF-DALI2.Lamp1.nviLampValue", "FF-DALI2.Lamp2.nviLampValue");
                }
            });
        }

        [Fact]
        public void GeneratorLoadsFilesAndRefusesMisdialledSwitches()
        {
            fx.Ui(form =>
            {
                string merge = Path.Combine(dir, "bad.Merge"), xlsx = Path.Combine(dir, "b.xlsx");
                // The merge binds switch block SW2 to a lamp, which the generator later refuses as
                // misdialled.
                File.WriteAllText(merge, "<Merge><Binding Hub=\"GF-SW1.SW2.nvoSwitch\" Tgt=\"GF-DALI1.Lamp1.nviLampValue\" /></Merge>");
                Cells(ImportExportHelper.CreateExcelInstance().Workbooks.Add(), xlsx, new object[] { 1, 1, "Template Name" });
                // Only two paths, both for the Load buttons' open dialogs; neither generate button
                // may open a save dialog here, or the later load would find the queue empty.
                var paths = new Queue<string>(new[] { merge, xlsx });
                string mergeText = null, sheetText = null;
                var error = new Exception[1];
                var seen = Ui.Answer(() => frmTemplatedBind.Execute(form.NetworkEngine), f =>
                {
                    if (Common(f, paths)) return;
                    // Cancelling the device selection leaves the merge box empty, as checked right
                    // after the generate click.
                    if (f is frmAdjustAutoMergeSelection) Click(f, "btnCancel");
                    else if (f is frmGenerateTemplate) Later(f, error, () =>
                    {
                        Click(f, "btnGenerateMerge");
                        Assert.Equal("", Ui.Get<TextBox>(f, "txtMergeFile").Text);
                        Click(f, "btnLoadMerge");
                        mergeText = Ui.Get<TextBox>(f, "txtMergeFile").Text;
                        Click(f, "btnGenerateSpreadsheet");
                        Click(f, "btnLoadSpreadsheet");
                        sheetText = Ui.Get<TextBox>(f, "txtSpreadsheetFile").Text;
                        // Loading both files is enough to enable template generation.
                        Assert.True(Ui.Get<Button>(f, "btnGenerateTemplate").Enabled);
                        Click(f, "btnCancel");
                    });
                });
                if (error[0] != null) throw error[0];
                Assert.Equal(merge, mergeText);
                Assert.Equal(xlsx, sheetText);
                // Generating the spreadsheet from the loaded merge was refused, with GF-SW1.SW2
                // listed as not bound to functional block 2.
                Assert.Contains(seen, s => s.StartsWith("Invalid switch dial numbers") && s.Contains("GF-SW1.SW2\t\tNot bound to functional block 2"));
                // Cancel closed the generator without opening the binder form.
                Assert.Empty(Application.OpenForms.OfType<frmTemplatedBind>());
            });
        }

        [Fact]
        public void BinderLocatesFreeBlocksAndWritesScpts()
        {
            fx.Ui(form =>
            {
                var net = form.NetworkEngine;
                // Template "Auto" reads Sw and Dali from columns B and C. Free has no column and
                // is found among Lamp blocks on the Dali block's device; the asserts expect Dali
                // FF-DALI2.Lamp1 to yield FF-DALI2.Lamp2. The SCPTs are one valid value, one
                // malformed value and one containing a pipe.
                new XDocument(new XElement("BindingTemplate", new XAttribute("Name", "Auto"),
                    new XElement("Blocks",
                        new XElement("Block", new XAttribute("Name", "Sw"), new XAttribute("MaxCount", 1), new XAttribute("Cols", "B")),
                        new XElement("Block", new XAttribute("Name", "Dali"), new XAttribute("MaxCount", 1), new XAttribute("Cols", "C")),
                        new XElement("Block", new XAttribute("Name", "Free"), new XAttribute("MaxCount", 1), new XAttribute("AutoLocate", "Dali"), new XAttribute("FuncBlockType", "Lamp"))),
                    new XElement("Bindings", new XElement("Binding", new XAttribute("Hub", "Sw.nvoSwitch"), new XAttribute("Tgt", "Free.nviLampValue"))),
                    new XElement("SCPTs",
                        new XElement("SCPT", new XAttribute("Name", "Free.nciLampDimLevel"), new XAttribute("Value", "80.0 1")),
                        new XElement("SCPT", new XAttribute("Name", "Free.nciLampDimLevel"), new XAttribute("Value", "bad")),
                        new XElement("SCPT", new XAttribute("Name", "Dali.nciLampDimLevel"), new XAttribute("Value", "50.0|1"))))).Save(Path.Combine(dir, "auto.xml"));
                // A non-template file carrying the same Name; the asserts only hold if the binder
                // reads auto.xml for "Auto" rows.
                File.WriteAllText(Path.Combine(dir, "other.xml"), "<Other Name=\"Auto\" />");
                string data = Path.Combine(dir, "data.xlsx");
                // Row 2 targets FF-DALI2, row 3 uses upper-case "AUTO" on GF-DALI1, and row 4 has
                // no switch cell.
                Cells(ImportExportHelper.CreateExcelInstance().Workbooks.Add(), data,
                    new object[] { 1, 1, "Template" }, new object[] { 1, 2, "Switch" }, new object[] { 1, 3, "Dali" },
                    new object[] { 2, 1, "Auto" }, new object[] { 2, 2, "GF-SW1.SW2" }, new object[] { 2, 3, "FF-DALI2.Lamp1" },
                    new object[] { 3, 1, "AUTO" }, new object[] { 3, 2, "GF-SW1.SW2" }, new object[] { 3, 3, "GF-DALI1.Lamp1" },
                    new object[] { 4, 1, "Auto" }, new object[] { 4, 3, "FF-DALI2.Lamp3" });
                int rows = 0;
                // OnTemplateCompleted counts each row the binder reports as finished.
                var binder = new TemplatedBinder(dir, data, net, this) { OnTemplateCompleted = () => rows++ };
                try
                {
                    binder.Run();
                    Assert.Equal(2, rows);
                    Assert.True(net.IsBound("FF-DALI2", "Lamp2", "nviLampValue"));
                    // Row 4, with no switch, leaves Lamp3 unbound.
                    Assert.False(net.IsBound("FF-DALI2", "Lamp3", "nviLampValue"));
                    // Free's SCPT went to the located block. The later "bad" value for the same
                    // block was logged and not applied, so "80.0 1" remains.
                    Assert.Equal("80.0 1", net.GetNVValue("FF-DALI2", "Lamp2", "nciLampDimLevel"));
                    // The pipe-separated value is stored exactly as written.
                    Assert.Equal("50.0|1", net.GetNVValue("FF-DALI2", "Lamp1", "nciLampDimLevel"));
                    Assert.Contains(log, s => s.StartsWith("Invalid SCPT format \"bad\" for binding:"));
                    // On GF-DALI1 no unused Lamp block exists for Free, and the failure is logged
                    // right after the row heading.
                    Assert.Equal("Could not locate an unused block for Free", log[log.IndexOf("Row 3") + 1]);
                    Assert.Equal("\r\nBINDING COMPLETED", log.Last());
                }
                finally
                {
                    Ui.Unbind(net, "GF-SW1.SW2.nvoSwitch", "FF-DALI2.Lamp2.nviLampValue");
                    // Resets both dim levels to "100.0 1" so later tests start from the same
                    // values.
                    net.SetConfigPropertyEx("FF-DALI2", "Lamp1", null, "nciLampDimLevel", "100.0 1");
                    net.SetConfigPropertyEx("FF-DALI2", "Lamp2", null, "nciLampDimLevel", "100.0 1");
                }
            });
        }
    }
}
