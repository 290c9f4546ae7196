using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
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
            var args = Ui.Get<BuildingView>(form, "BuildingView1").AllNodes.Cast<DisplayFloorArgs>().First(a => a.FloorName == "Ground Floor");
            Ui.Call(form, "ShowView", form, args);
        }

        private static void CloseFloors(MainForm form) => Ui.Answer(() => Ui.Call(form, "closeActiveFloors", true), f => f.Close());

        [Fact]
        public void ED03_LampLifeBandsAndRuntimesFollowTheZone()
        {
            // The dashboard form itself cannot be built on Mono (no CustomLabelsCollection), so
            // the zone change is driven on its view model with the form's band setup.
            var lamps = new List<LampRuntime>
            {
                new LampRuntime { Runtime = 500, Life = 1000, ZoneId = 1 },
                new LampRuntime { Runtime = 1100, Life = 1000, ZoneId = 1 },
                new LampRuntime { Runtime = 301, Life = 1000, ZoneId = 2 },
            };
            var vm = new frmEnergyDashboardViewModel(lamps, new[] { new Zone { Id = 1, Name = "One" } });
            vm.ZoneChanged(new Zone { Id = 1, Name = "One" }, frmEnergyDashboard.RuntimeChartSetup);
            Assert.Equal("One", vm.CurrentZone);
            Assert.Equal(16, vm.RuntimePercentages.Count);
            Assert.Equal(new[] { 50.0, 50.0 }, vm.RuntimePercentages.Select(b => b.PercentageOfLamps).Where(p => p > 0));
            Assert.Equal(new[] { 500, 800, 1100 }, new[] { vm.MinRuntime, vm.AverageRuntime, vm.MaxRuntime });
            vm.ZoneChanged(new Zone { Id = 0, Name = "All" }, frmEnergyDashboard.RuntimeChartSetup);
            Assert.Equal(new[] { 301, 633, 1100 }, new[] { vm.MinRuntime, vm.AverageRuntime, vm.MaxRuntime });
            Assert.Equal(100, vm.RuntimePercentages.Sum(b => b.PercentageOfLamps), 6);
        }

        [Fact]
        public void ZN01_AddZoneAsksForAZoneName()
        {
            fx.Ui(form =>
            {
                string name = "x";
                bool ok = true;
                var seen = Ui.Answer(() => ok = frmAddZone.Execute(form.ProjectServer.GetDataServer(), form.NetworkEngine, new List<Zalvanix.ZMC.Global.GraphicItemInfo>(), out name), f =>
                {
                    if (!(f is frmAddZone)) { f.Close(); return; }
                    f.BeginInvoke(new Action(() =>
                    {
                        try { Ui.Get<Button>(f, "OkButton").PerformClick(); }
                        finally { f.DialogResult = DialogResult.Cancel; }
                    }));
                });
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
                bool ignore = GraphicWindow.IgnoreMessage;
                GraphicWindow.IgnoreMessage = false;
                try
                {
                    var button = Ui.Get<ToolStripItem>(form, "tlStrpBtnPortingDrawings");
                    bool[] ticked = null;
                    Ui.Answer(() => button.PerformClick(), f =>
                    {
                        if (!(f is frmSelectLayers)) { f.Close(); return; }
                        ticked = new[] { "SwitchesCheckBox", "PdsCheckBox", "ScenesetSwitchesCheckBox" }.Select(n => Ui.Get<CheckBox>(f, n).Checked).ToArray();
                        Ui.Get<CheckBox>(f, "PdsCheckBox").Checked = false;
                        Ui.Get<Button>(f, "OkButton").PerformClick();
                    });
                    var view = Ui.Get<GraphicWindow>(form, "currentGraphicView");
                    Assert.Equal(new[] { true, true, true }, ticked);
                    Assert.True(view.IncludeSwitchesInPortingsLayer && view.IncludeScenesetSwitchesInPortingsLayer);
                    Assert.False(view.IncludePdsInPortingsLayer);
                    Assert.True(GraphicWindow.IsPortingDrawingsSelected);
                    Ui.Answer(() => button.PerformClick(), f => f.Close());
                    Assert.False(GraphicWindow.IsPortingDrawingsSelected);
                }
                finally
                {
                    GraphicWindow.IgnoreMessage = ignore;
                    CloseFloors(form);
                }
            });
        }
    }
}
