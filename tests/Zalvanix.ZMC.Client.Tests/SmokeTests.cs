using Xunit;
namespace Zalvanix.ZMC.Client.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Runs() { Assert.True(true); }
    }
}
