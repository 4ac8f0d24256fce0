using Xunit;

namespace Game.Tests
{
    public class HostTests
    {
        [Fact]
        public void HostRunsFramesAnswersShowAndQuits()
        {
            var run = HostRun.Start("wait 0.5\nshow\nquit");
            Assert.Contains("--- show ---", run.Output);
            Assert.Contains("--- end ---", run.Output);
            Assert.Contains("Application.Quit", run.Output);
        }
    }
}
