/*
 * Checks launcher lookup by tool name, including a prefixed and year-suffixed form, and expects
 * null for unknown or blank names. Tests run serially because they share registry keys.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brimeto.Launcher.Tests
{
    public class LauncherTests
    {
        [Fact]
        public void GetAppLauncher_FindsTheToolOfTheName()
        {
            Assert.IsType<XYTLauncher>(AbstractAppLauncher.GetAppLauncher("NORRALINXYT-2024"));
            Assert.IsType<_3DMeasureLauncher>(AbstractAppLauncher.GetAppLauncher("3DMeasure"));
            Assert.Null(AbstractAppLauncher.GetAppLauncher("Unknown"));
            Assert.Null(AbstractAppLauncher.GetAppLauncher(" "));
        }
    }
}
