/*
 * UI tests for the runtime and energy dashboards and the zone commands, run against the shared
 * client session on its UI thread. Each test enters through fx.Ui and opens a window by calling
 * the form's private click handler or a form's static Execute. It then inspects the modal window
 * from inside Ui.Answer's timer; Show wraps this so checks run on the window once it is up and any
 * failure is rethrown after it closes. Expected bands, runtimes and kWh values follow from the
 * seeded lamps and energy data. Project keys and static flags a test changes are restored in
 * finally blocks, so later tests in the collection start from the same state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.Runtime_Dashboard;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    [Collection("client")]
    public class DashboardAndZoneTests
    {
        private readonly ServerFixture fx;
        public DashboardAndZoneTests(ServerFixture fx) { this.fx = fx; }

        private static void OpenGroundFloor(MainForm form)
        {
            // Finds the floor through AllNodes instead of the tree, then calls the private
            // ShowView handler directly with the form as sender.
            var args = Ui.Get<BuildingView>(form, "BuildingView1").AllNodes.Cast<DisplayFloorArgs>().First(a => a.FloorName == "Ground Floor");
            Ui.Call(form, "ShowView", form, args);
        }

        /// <summary>
        /// closeActiveFloors(true) may raise dialogs; each one is closed as it shows.
        /// </summary>
        private static void CloseFloors(MainForm form) => Ui.Answer(() => Ui.Call(form, "closeActiveFloors", true), f => f.Close());

        /// <summary>Runs open, then check on the form of type T once it shows (the wait forms pass), and closes it.</summary>
        private static List<string> Show<T>(Action open, Action<T> check) where T : Form
        {
            Exception error = null;
            bool shown = false;
            var seen = Ui.Answer(open, f =>
            {
                // Wait forms are marked as seen but not closed here, and the check waits for the
                // next form.
                if (f is WaitForm) return;
                // Posted with BeginInvoke, so the check runs from the dialog's own message loop
                // after the tick handler returns; closing in finally ends the ShowDialog inside
                // open even when check throws.
                f.BeginInvoke(new Action(() =>
                {
                    // shown is set before the cast, so a form of another type leaves it false and
                    // the failed cast is captured in error.
                    try { shown = f is T; check((T)f); } catch (Exception ex) { error = ex; }
                    finally { f.Close(); }
                }));
            });
            // Rethrown only once open has returned, that is after the checked form has closed.
            if (error != null) throw new AggregateException(error);
            Assert.True(shown);
            return seen;
        }

        /// <summary>The lighting "Runtime Dashboard" button (MN53) with the project key RuntimeDashboardStyle set to style.</summary>
        private static List<string> Dashboard(MainForm form, Action<frmEnergyDashboard> check, string style = "Contemporary")
        {
            // The previous style is kept and put back in finally, so the next dashboard opens with
            // the project's own setting.
            string old = form.ProjectServer.GetKeyValue(ProjectSettings.CONST_RuntimeDashboardStyle);
            form.ProjectServer.SetKeyValue(ProjectSettings.CONST_RuntimeDashboardStyle, style);
            try { return Show(() => Ui.Call(form, "tlStrpRuntimeDashboard_Click", form, EventArgs.Empty), check); }
            finally { form.ProjectServer.SetKeyValue(ProjectSettings.CONST_RuntimeDashboardStyle, old); }
        }

        private static void SelectZone(frmEnergyDashboard d, string name)
        {
            var list = Ui.Get<ListBox>(d, "dropDownListBox");
            // FindIndex gives -1 for an unknown name, which clears the selection.
            list.SelectedIndex = list.Items.Cast<Zone>().ToList().FindIndex(z => z.Name == name);
        }

        /// <summary>
        /// The Y value of each point of the first series, in point order: one lamp percentage per
        /// band.
        /// </summary>
        private static double[] Bands(frmEnergyDashboard d) => Ui.Get<Chart>(d, "chartRuntime").Series[0].Points.Select(p => p.YValues[0]).ToArray();

        /// <summary>Percent of lamps per band, from (band position, percent) pairs; other bands 0.</summary>
        private static double[] Bands(params (double x, double percent)[] bands) =>
            frmEnergyDashboard.RuntimeChartSetup.Select(b => bands.FirstOrDefault(v => v.x == b.Item1).percent).ToArray();

        /// <summary>
        /// Minimum, average and maximum runtime as the labels show them.
        /// </summary>
        private static string[] Runtimes(frmEnergyDashboard d) => new[] { "minLabel", "averageLabel", "maxLabel" }.Select(n => Ui.Get<Label>(d, n).Text).ToArray();

        // Seed: ground floor lamps 5000 h, 27500 h (of 50000 h), 21000 h, 25000 h (of 20000 h); first
        // floor 3000 h less a 1000 h offset, 2000 h (of 50000 h), 9000 h, 31000 h (of 20000 h).
        private static readonly double[] Kwh2023 = { 52.5, 48.0, 45.5, 40.0, 36.5, 33.0, 31.5, 33.0, 38.0, 44.5, 49.0, 53.5 };
        private static readonly double[] Kwh2024 = { 47.5, 44.0, 40.5, 36.0, 32.5, 30.0, 28.5, 30.0, 34.0, 39.5, 44.0, 48.5 };

        [Fact]
        public void MN53_ED01_RuntimeDashboardOpensWithTheLampRuntimesLessOffsets()
        {
            fx.Ui(form =>
            {
                double[] bands = null;
                string[] runtimes = null;
                var seen = Dashboard(form, d => { bands = Bands(d); runtimes = Runtimes(d); });
                // seen lists forms in the order they were handled, so the dashboard opened last is
                // the last entry.
                Assert.StartsWith("Runtime Dashboard|", seen.Last());
                // Each of the eight seeded lamps counts 12.5 percent; the two first-floor lamps at
                // 2000 h (3000 less the 1000 offset, and 2000) share one band, giving 25. Bands
                // not listed expect 0.
                Assert.Equal(Bands((0.5, 25), (1.5, 12.5), (4.5, 12.5), (5.5, 12.5), (10.5, 12.5), (12.5, 12.5), (15.5, 12.5)), bands);
                // 2000 is the lowest and 31000 the highest; the average is
                // (5000+27500+21000+25000+2000+2000+9000+31000)/8 = 122500/8 = 15312.5, shown as
                // 15312.
                Assert.Equal(new[] { "2000", "15312", "31000" }, runtimes);
            });
        }

        [Fact]
        public void ED02_TheZoneListHoldsAllAndTheRuntimeZones()
        {
            fx.Ui(form => Dashboard(form, d =>
            {
                var list = Ui.Get<ListBox>(d, "dropDownListBox");
                // "All" comes first, then the zones in this order; the list holds only these four
                // entries.
                Assert.Equal(new[] { "All", "Ground floor runtime", "First floor runtime", "Entrance detectors" }, list.Items.Cast<object>().Select(z => z.ToString()));
                // The button shows the list; choosing an entry hides it again and copies the zone
                // name onto the rounded label.
                Ui.Get<Button>(d, "dropDownButton").PerformClick();
                Assert.True(list.Visible);
                list.SelectedIndex = 2;
                Assert.False(list.Visible);
                Assert.Equal("First floor runtime", Ui.Get<Control>(d, "dropDownRoundedLabel").Text);
            }));
        }

        [Fact]
        public void ED03_LampLifeBandsAndRuntimesFollowTheZone()
        {
            fx.Ui(form => Dashboard(form, d =>
            {
                SelectZone(d, "Ground floor runtime");
                // With four ground floor lamps, each one counts 25 percent of its band.
                Assert.Equal(Bands((1.5, 25), (5.5, 25), (10.5, 25), (12.5, 25)), Bands(d));
                // (5000+27500+21000+25000)/4 = 78500/4 = 19625.
                Assert.Equal(new[] { "5000", "19625", "27500" }, Runtimes(d));
                var chart = Ui.Get<Chart>(d, "chartRuntime");
                // One annotation is anchored to each point, in the same order.
                Assert.Equal(chart.Series[0].Points, chart.Annotations.Select(a => a.AnchorDataPoint));
                Assert.True(chart.Annotations[0].BackColor.G > chart.Annotations[0].BackColor.R);
                // Annotations from the twelfth onward carry this red.
                Assert.All(chart.Annotations.Skip(11), a => Assert.Equal(Color.FromArgb(242, 3, 31), a.BackColor));
                SelectZone(d, "First floor runtime");
                // Two first-floor lamps at 2000 h share one band, giving 50 percent; the other two
                // count 25 each.
                Assert.Equal(Bands((0.5, 50), (4.5, 25), (15.5, 25)), Bands(d));
                // (2000+2000+9000+31000)/4 = 44000/4 = 11000.
                Assert.Equal(new[] { "2000", "11000", "31000" }, Runtimes(d));
                // Check: a zone without lamps shows no bands and no runtimes of another zone.
                SelectZone(d, "Entrance detectors");
                // Every band is zero, so nothing carries over from the previous zone.
                Assert.All(Bands(d), b => Assert.Equal(0, b));
                Assert.Equal(new[] { "0", "0", "0" }, Runtimes(d));
            }));
        }

        [Fact]
        public void ED04_EnergyByMonthHasALinePerYearAndTheFormShortensWithoutData()
        {
            fx.Ui(form => Dashboard(form, d =>
            {
                var usage = Ui.Get<Chart>(d, "chartEnergyUsage");
                int height = d.Height;
                // There is one series per year, and the legend chart carries the same names.
                Assert.Equal(new[] { "2023", "2024" }, usage.Series.Select(s => s.Name));
                Assert.Equal(new[] { "2023", "2024" }, Ui.Get<Chart>(d, "chartEnergyLegend").Series.Select(s => s.Name));
                // The X values are the months 1 to 12.
                Assert.Equal(Enumerable.Range(1, 12).Select(m => (double)m), usage.Series[1].Points.Select(p => p.XValue));
                // Points are read series by series, so all of 2023 comes before 2024.
                Assert.Equal(Kwh2023.Concat(Kwh2024), usage.Series.SelectMany(s => s.Points).Select(p => p.YValues[0]));
                Assert.Equal(new[] { Color.FromArgb(201, 2, 237), Color.FromArgb(2, 72, 245) }, usage.Series.Select(s => s.Color));
                SelectZone(d, "First floor runtime");
                // The first floor zone has no energy data, so the usage chart, its legend and its
                // label are all hidden.
                Assert.False(usage.Visible || Ui.Get<Chart>(d, "chartEnergyLegend").Visible || Ui.Get<Control>(d, "energyUsageLabel").Visible);
                // Without energy data the form ends 50 pixels below the runtime chart.
                Assert.Equal(Ui.Get<Chart>(d, "chartRuntime").Bottom + 50, d.Height);
                SelectZone(d, "Ground floor runtime");
                Assert.True(usage.Visible);
                // Returning to a zone with data restores the height measured at the start.
                Assert.Equal(height, d.Height);
                // The ground floor zone's 2024 line carries the same values as the project-wide
                // 2024 seed.
                Assert.Equal(Kwh2024, usage.Series[1].Points.Select(p => p.YValues[0]));
            }));
        }

        [Fact]
        public void ED05_TheProjectKeyPicksTheDashboardStyle()
        {
            fx.Ui(form =>
            {
                // Only the style key changes between the three calls; the minimum label's colour
                // tells the styles apart.
                Dashboard(form, d => Assert.Equal(Color.FromArgb(25, 129, 65), Ui.Get<Label>(d, "minLabel").ForeColor), "Contemporary");
                Dashboard(form, d => Assert.Equal(Color.Black, Ui.Get<Label>(d, "minLabel").ForeColor), "Contemporary1");
                Dashboard(form, d =>
                {
                    var green = Color.FromArgb(40, 94, 46);
                    var chart = Ui.Get<Chart>(d, "chartRuntime");
                    // The Retro style sets a fixed size and background image and uses one green
                    // for annotations, labels and the first usage series.
                    Assert.Equal(new Size(1366, 800), d.Size);
                    Assert.Equal("Resources/runtime-steel-allinone.png", chart.BackImage);
                    Assert.All(chart.Annotations, a => Assert.Equal(green, a.BackColor));
                    Assert.Equal(green, Ui.Get<Label>(d, "minLabel").ForeColor);
                    Assert.Equal(green, Ui.Get<Chart>(d, "chartEnergyUsage").Series[0].Color);
                    Assert.Equal("All", Ui.Get<Button>(d, "dropDownButton").Text);
                    Assert.False(Ui.Get<Control>(d, "energyUsageLabel").Visible);
                }, "Retro");
            });
        }

        [Fact]
        public void MN55_EnergyStatsIsGatedAndShowsEachZonesMonthlyLines()
        {
            fx.Ui(form =>
            {
                // The server stand-in refuses the EnergyReporting licence: the button opens nothing.
                Assert.Empty(Ui.Answer(() => Ui.Call(form, "tsbEnergyStats_Click", form, EventArgs.Empty), f => f.Close()));
                // Opened through Execute directly, since tsbEnergyStats_Click opened nothing
                // above; the form's private dataServer is passed in.
                Show<frmEnergyGraphDashboard>(() => frmEnergyGraphDashboard.Execute(Ui.Get<IDataServer>(form, "dataServer"), form.ProjectServer), g =>
                {
                    var chart = Ui.Get<Chart>(g, "chart");
                    var zones = Ui.Get<ComboBox>(g, "cmbZone");
                    // This list also holds "Ground floor lights", which the runtime dashboard's
                    // list does not.
                    Assert.Equal(new[] { "All", "Ground floor lights", "Ground floor runtime", "First floor runtime", "Entrance detectors" }, zones.Items.Cast<object>().Select(z => z.ToString()));
                    Assert.Equal(new[] { "2023", "2024" }, chart.Series.Select(s => s.Name));
                    Assert.Equal(Kwh2023.Concat(Kwh2024), chart.Series.SelectMany(s => s.Points).Select(p => p.YValues[0]));
                    // Index 3 is "First floor runtime", which has no energy data: the series are
                    // removed and the title says so.
                    zones.SelectedIndex = 3;
                    Assert.Empty(chart.Series);
                    Assert.Equal("No energy data for First floor runtime", chart.Titles[0].Text);
                    // Index 2, "Ground floor runtime", brings back both year series.
                    zones.SelectedIndex = 2;
                    Assert.Equal(2, chart.Series.Count);
                    Assert.Equal("Energy usage (kWh) - Ground floor runtime", chart.Titles[0].Text);
                });
            });
        }

        [Fact]
        public void ZN01_AddZoneAsksForAZoneName()
        {
            fx.Ui(form =>
            {
                // Start values differ from the expected ones, so the assertions show that Execute
                // wrote both.
                string name = "x";
                bool ok = true;
                var seen = Ui.Answer(() => ok = frmAddZone.Execute(form.ProjectServer.GetDataServer(), form.NetworkEngine, new List<Zalvanix.ZMC.Global.GraphicItemInfo>(), out name), f =>
                {
                    // Any other modal form, such as the message raised by the empty name, is
                    // recorded and closed.
                    if (!(f is frmAddZone)) { f.Close(); return; }
                    f.BeginInvoke(new Action(() =>
                    {
                        // Clicking OK with no name raises the message box; the finally then
                        // cancels the dialog, so Execute returns false.
                        try { Ui.Get<Button>(f, "OkButton").PerformClick(); }
                        finally { f.DialogResult = DialogResult.Cancel; }
                    }));
                });
                // The message text reaches seen through msgbox_text or the box's child texts.
                Assert.Contains(seen, s => s.Contains("Please enter zone name"));
                Assert.False(ok);
                Assert.Null(name);
            });
        }

        [Fact]
        public void ZN02_PortingDrawingsAsksWhichLayersToAdd()
        {
            fx.Ui(form =>
            {
                OpenGroundFloor(form);
                // IgnoreMessage is static and shared by every window; it is turned off so the
                // layer dialog shows, and put back in finally.
                bool ignore = GraphicWindow.IgnoreMessage;
                GraphicWindow.IgnoreMessage = false;
                try
                {
                    var button = Ui.Get<ToolStripItem>(form, "tlStrpBtnPortingDrawings");
                    bool[] ticked = null;
                    Ui.Answer(() => button.PerformClick(), f =>
                    {
                        if (!(f is frmSelectLayers)) { f.Close(); return; }
                        // The three boxes are read before PDS is unticked, so the assertion checks
                        // their starting state.
                        ticked = new[] { "SwitchesCheckBox", "PdsCheckBox", "ScenesetSwitchesCheckBox" }.Select(n => Ui.Get<CheckBox>(f, n).Checked).ToArray();
                        Ui.Get<CheckBox>(f, "PdsCheckBox").Checked = false;
                        Ui.Get<Button>(f, "OkButton").PerformClick();
                    });
                    var view = Ui.Get<GraphicWindow>(form, "currentGraphicView");
                    Assert.Equal(new[] { true, true, true }, ticked);
                    Assert.True(view.IncludeSwitchesInPortingsLayer && view.IncludeScenesetSwitchesInPortingsLayer);
                    Assert.False(view.IncludePdsInPortingsLayer);
                    Assert.True(GraphicWindow.IsPortingDrawingsSelected);
                    // A second click turns porting drawings off again; any dialog it raises is
                    // closed.
                    Ui.Answer(() => button.PerformClick(), f => f.Close());
                    Assert.False(GraphicWindow.IsPortingDrawingsSelected);
                }
                finally
                {
                    GraphicWindow.IgnoreMessage = ignore;
                    // Closes the floor opened above so later tests start with no floor open.
                    CloseFloors(form);
                }
            });
        }
    }
}
