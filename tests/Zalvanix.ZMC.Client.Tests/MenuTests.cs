using System.Windows.Forms;
using Xunit;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    [Collection("client")]
    public class MenuTests
    {
        private readonly ServerFixture fx;
        public MenuTests(ServerFixture fx) { this.fx = fx; }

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
        public void AboutShowsTheVersion()
        {
            fx.Ui(form =>
            {
                var seen = Ui.Answer(() => Ui.Get<ToolStripMenuItem>(form, "mnuHeAbout").PerformClick(), f => f.Close());
                Assert.Contains(seen, s => s.Contains("Version"));
            });
        }
    }
}
