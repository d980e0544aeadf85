/*
 * Tests the GACS registry helper: the Base64 install metadata header, the refresh intervals, the
 * last update times and the configured store SRID. The constructor resets the registry before each
 * test, and TestEnvironment.SetValue seeds the values each test reads, in HKLM or HKCU. Header
 * tests decode the header back to JSON through ReadInstallMetadata and compare single fields.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using AccountConfig;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ObrotroClient.Tests
{
    public class GacsRegistryUtilityTests
    {
        private const string InstallPath = @"SOFTWARE\Obrotro\Install";
        /// <summary>
        /// Tied to the helper's own constant, so seeded interval and time values land where it
        /// reads them.
        /// </summary>
        private const string DazzlePath = GacsRegistryUtility.DazzleRegistryPath;

        public GacsRegistryUtilityTests()
        {
            TestEnvironment.ResetRegistry();
        }

        private static JObject ReadInstallMetadata()
        {
            var header = GacsRegistryUtility.GetInstallMetadataHeaderValue();
            return JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(header)));
        }

        [Fact]
        public void InstallMetadataHeaderIsBase64JsonOfInstallValues()
        {
            // Each value maps to a JSON field: CwaInstallSource to deploymentMethod,
            // CwaPolicyAtInstall to installPolicy, CwaVersionAtInstall to installSource,
            // PreviousCwaVersion to lastInstall, CwaAutoUpdateEnabled to isAutoupdateEnabled, and
            // CwaPackageType to packageType.
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "CwaInstallSource", "SCCM");
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "CwaPolicyAtInstall", "Allowed");
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "CwaVersionAtInstall", "24.1.0");
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "PreviousCwaVersion", "23.9.1");
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "CwaAutoUpdateEnabled", "TRUE");
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "CwaPackageType", "MSIX");

            var metadata = ReadInstallMetadata();

            Assert.True((bool)metadata["isAutoupdateEnabled"]!);
            Assert.Equal("SCCM", (string?)metadata["deploymentMethod"]);
            Assert.Equal("Allowed", (string?)metadata["installPolicy"]);
            Assert.Equal("24.1.0", (string?)metadata["installSource"]);
            Assert.Equal("23.9.1", (string?)metadata["lastInstall"]);
            // The package type comes back in lower case: MSIX gives msix.
            Assert.Equal("msix", (string?)metadata["packageType"]);
        }

        [Fact]
        public void InstallValuesComeFromHklmThenHkcuThenDefaults()
        {
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "CwaInstallSource", "Machine");
            TestEnvironment.SetValue(Registry.CurrentUser, InstallPath, "CwaInstallSource", "User");
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "CwaPolicyAtInstall", " ");
            TestEnvironment.SetValue(Registry.CurrentUser, InstallPath, "CwaVersionAtInstall", "24.1.0");

            var metadata = ReadInstallMetadata();

            // HKLM wins over HKCU when both hold a value.
            Assert.Equal("Machine", (string?)metadata["deploymentMethod"]);
            // The HKLM value is only a space and HKCU has none, so the field falls back to "None",
            // as the absent PreviousCwaVersion does below.
            Assert.Equal("None", (string?)metadata["installPolicy"]);
            // This value is set only in HKCU, so HKCU is read when HKLM has nothing.
            Assert.Equal("24.1.0", (string?)metadata["installSource"]);
            Assert.Equal("None", (string?)metadata["lastInstall"]);
            // An absent auto-update value counts as enabled.
            Assert.True((bool)metadata["isAutoupdateEnabled"]!);
            // With no package type set, the field is the process architecture: x64, arm64, or x86
            // for anything else.
            var architecture = RuntimeInformation.ProcessArchitecture switch
            {
                Architecture.X64 => "x64",
                Architecture.Arm64 => "arm64",
                _ => "x86"
            };
            Assert.Equal(architecture, (string?)metadata["packageType"]);
        }

        [Fact]
        public void AutoUpdateIsEnabledOnlyForTrue()
        {
            TestEnvironment.SetValue(Registry.LocalMachine, InstallPath, "CwaAutoUpdateEnabled", "no");

            // "no" reads as disabled, unlike an absent value.
            Assert.False((bool)ReadInstallMetadata()["isAutoupdateEnabled"]!);
        }

        [Fact]
        public void RefreshIntervalsAreTheOverrideInSeconds()
        {
            TestEnvironment.SetValue(Registry.LocalMachine, DazzlePath, "GacsSettingsFetchIntervalInSeconds", "600");
            TestEnvironment.SetValue(Registry.LocalMachine, DazzlePath, "GacsDiscoveryRefreshIntervalInSeconds", "7200");

            // Seconds times 1000: 600 gives 600000 ms and 7200 gives 7200000 ms.
            Assert.Equal(600000, GacsRegistryUtility.GetGacsSettingsFetchIntervalInMS());
            Assert.Equal(7200000, GacsRegistryUtility.GetGacsDiscoveryRefreshIntervalInMS());
        }

        [Fact]
        public void RefreshIntervalsReadTheSameInEveryCulture()
        {
            TestEnvironment.SetValue(Registry.LocalMachine, DazzlePath, "GacsSettingsFetchIntervalInSeconds", "1.5");
            TestEnvironment.SetValue(Registry.LocalMachine, DazzlePath, "GacsDiscoveryRefreshIntervalInSeconds", "0.5");
            var culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as the decimal separator, so 1.5 reading as 1500 ms
            // shows the value is parsed the same in every culture. The finally block restores the
            // culture for later tests on this thread.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(1500, GacsRegistryUtility.GetGacsSettingsFetchIntervalInMS());
                Assert.Equal(500, GacsRegistryUtility.GetGacsDiscoveryRefreshIntervalInMS());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UnparsableRefreshIntervalsKeepTheDefaults()
        {
            TestEnvironment.SetValue(Registry.LocalMachine, DazzlePath, "GacsSettingsFetchIntervalInSeconds", "ten minutes");
            TestEnvironment.SetValue(Registry.LocalMachine, DazzlePath, "GacsDiscoveryRefreshIntervalInSeconds", "");

            // Text that is not a number, or empty text, keeps the defaults: 1800000 ms is 30
            // minutes and 86400000 ms is 24 hours.
            Assert.Equal(1800000, GacsRegistryUtility.GetGacsSettingsFetchIntervalInMS());
            Assert.Equal(86400000, GacsRegistryUtility.GetGacsDiscoveryRefreshIntervalInMS());
        }

        [Fact]
        public void LastFetchTimeIsSetReadAndDeleted()
        {
            GacsRegistryUtility.SetCurrentTimeForGacs(GacsRegistryUtility.LastGacsSettingsFetchTime);

            var lastUpdated = GacsRegistryUtility.GetLastUpdatedTime(GacsRegistryUtility.LastGacsSettingsFetchTime);
            // Compared with DateTime.Now, allowing five seconds for the time between set and read.
            Assert.InRange(DateTime.Now - lastUpdated, TimeSpan.Zero, TimeSpan.FromSeconds(5));

            GacsRegistryUtility.DeleteLastUpdatedTimeForGacs(GacsRegistryUtility.LastGacsSettingsFetchTime);
            // A deleted time reads as DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, GacsRegistryUtility.GetLastUpdatedTime(GacsRegistryUtility.LastGacsSettingsFetchTime));
        }

        [Fact]
        public void LastFetchTimeNotInTheFixedFormatReadsAsMinValue()
        {
            // Last update times are read from HKCU. This day-first text is not in the format the
            // helper writes, so it reads as DateTime.MinValue rather than throwing.
            TestEnvironment.SetValue(Registry.CurrentUser, DazzlePath, GacsRegistryUtility.LastGacsDiscoveryRefreshTime, "14/12/2026 10:00:00");

            Assert.Equal(DateTime.MinValue, GacsRegistryUtility.GetLastUpdatedTime(GacsRegistryUtility.LastGacsDiscoveryRefreshTime));
        }

        [Fact]
        public void ConfiguredStoreIsSetReadAndDeleted()
        {
            Assert.True(GacsRegistryUtility.SetGACSConfiguredStoreSRID("store-srid-1"));
            Assert.Equal("store-srid-1", GacsRegistryUtility.GetGACSConfiguredStoreSRID());

            GacsRegistryUtility.DeleteGACSConfiguredStoreSRID();
            // After the delete, the getter returns an empty string, not null.
            Assert.Equal(string.Empty, GacsRegistryUtility.GetGACSConfiguredStoreSRID());
        }
    }
}
