/*
 * Checks that the install check turns true only once an AppProtectionAdvancePath value exists in
 * HKLM; the constructor resets the registry so each test starts with that value absent.
 */
using Dazzle.AppMonitor.Helper;
using Microsoft.Win32;
using Xunit;

namespace ObrotroClient.Tests
{
    public class AppProtectionAdvancedHelperTests
    {
        public AppProtectionAdvancedHelperTests()
        {
            TestEnvironment.ResetRegistry();
        }

        [Fact]
        public void InstalledOnlyWhenAPathIsConfigured()
        {
            Assert.False(AppProtectionAdvancedHelper.IsAppProtectionAdvanceInstalled());

            TestEnvironment.SetValue(Registry.LocalMachine, @"SOFTWARE\Obrotro\Dazzle", "AppProtectionAdvancePath", "/opt/appprotection");
            Assert.True(AppProtectionAdvancedHelper.IsAppProtectionAdvanceInstalled());
        }
    }
}
