using System.Linq;
using ActiproSoftware.UIStudio.Dock;
using Xunit;

namespace Zalvanix.ZMC.Client.Tests
{
    [Collection("client")]
    public class StartTests
    {
        private readonly ServerFixture fx;
        public StartTests(ServerFixture fx) { this.fx = fx; }

        [Fact]
        public void StartBehindLicenceConnectsAndDocksTheViews()
        {
            fx.Ui(form =>
            {
                Assert.False(form.IsFormClosed);
                Assert.Equal("Demo Building", form.ProjectServer.GetProjectName());
                Assert.NotNull(form.NetworkEngine);
                var dock = Ui.Get<DockManager>(form, "DockMan");
                var keys = dock.ToolWindows.Cast<ToolWindow>().Select(t => t.Key).ToList();
                Assert.Contains("dtNetwork", keys);
                Assert.Contains("dtConsole", keys);
                Assert.Contains(dock.DocumentWindows.Cast<DocumentWindow>(), d => d.Tag is Page);
            });
        }
    }
}
