/*
 * Tests the feature flag helper against a native library copied next to a FeatureFlags.txt of
 * known values. The static constructor prepares that library and file once for the class. Each
 * test then checks one family of lookups: fixed boolean flags, keyed flags with their found
 * result, strings and DWORDs, plugin statuses, and the updater and useCEBFeatureFlags values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Obrotro.FeatureFlagsWrapper;
using Xunit;

namespace ObrotroClient.Tests
{
    public class FeatureFlagHelperTests
    {
        /// <summary>
        /// Runs before FeatureFlagHelper is first touched: copies the built stand-in of the native
        /// library to a temporary folder with its FeatureFlags.txt, and registers that copy's path
        /// in HKLM, where Init looks when the process folder has no library.
        /// </summary>
        static FeatureFlagHelperTests()
        {
            // Takes the first LD_LIBRARY_PATH folder that holds the built library. If none does,
            // First throws, the type initializer fails, and every test in the class fails with it.
            var builtLibrary = (Environment.GetEnvironmentVariable("LD_LIBRARY_PATH") ?? string.Empty)
                .Split(Path.PathSeparator)
                .Select(folder => Path.Combine(folder, FeatureFlagHelper.FeatureFlagHelperDLL))
                .First(File.Exists);
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FeatureFlagHelper");
            Directory.CreateDirectory(folder);
            var library = Path.Combine(folder, FeatureFlagHelper.FeatureFlagHelperDLL);
            File.Copy(builtLibrary, library, true);
            // The values cover false, upper-case TRUE, numbers and text containing a space, so the
            // tests also pin how each kind is parsed.
            File.WriteAllLines(Path.Combine(folder, "FeatureFlags.txt"), new[]
            {
                "isAuthmanLiteEnabled=false",
                "isIcaFileInMemoryEnabled=TRUE",
                "GetSelectedUpdaterChannelFromLD=2",
                "GetUpdaterChannelingConfig=3",
                "listedFlag=1",
                "listedString=listed value",
                "listedDword=42",
                "pluginOn=true",
                "pluginOff=false"
            });
            // One value per architecture name, so the lookup finds the library whatever
            // architecture the test process runs as.
            foreach (var architecture in new[] { "X64", "ARM64", "X86" })
            {
                TestEnvironment.SetValue(Registry.LocalMachine, FeatureFlagHelper.FeatureFlagHelperPath, architecture, library);
            }
        }

        [Fact]
        public void FlagsFollowTheFileWhateverTheirFallback()
        {
            Assert.False(FeatureFlagHelper.isAuthmanLiteEnabled());
            // TRUE in upper case still reads as enabled.
            Assert.True(FeatureFlagHelper.isIcaFileInMemoryEnabled());
        }

        [Fact]
        public void KeyedFlagIsFoundOnlyWhenListed()
        {
            var found = false;
            Assert.True(FeatureFlagHelper.isFeatureEnabled("listedFlag", ref found));
            Assert.True(found);

            // found still holds true from the lookup above, so this checks that a miss resets it
            // to false.
            Assert.False(FeatureFlagHelper.isFeatureEnabled("unlistedFlag", ref found));
            Assert.False(found);
            Assert.True(FeatureFlagHelper.IsFeatureFlagEnabled("listedFlag"));
        }

        [Fact]
        public void StringAndDwordLookUpsReturnTheFileValue()
        {
            var found = false;
            Assert.Equal("listed value", FeatureFlagHelper.getFeatureFlagStringValue("listedString", ref found));
            Assert.True(found);
            Assert.Equal(42, FeatureFlagHelper.getFeatureFlagDwordValue("listedDword", ref found));
            Assert.True(found);
            Assert.Equal("listed value", FeatureFlagHelper.GetFeatureFlagString("listedString"));
            // The same DWORD comes back as an int through the ref form and as a uint through
            // GetFeatureFlagDword.
            Assert.Equal(42u, FeatureFlagHelper.GetFeatureFlagDword("listedDword"));

            FeatureFlagHelper.getFeatureFlagStringValue("unlistedString", ref found);
            Assert.False(found);
            FeatureFlagHelper.getFeatureFlagDwordValue("unlistedDword", ref found);
            Assert.False(found);
            // A missing string gives an empty string, not null.
            Assert.Equal(string.Empty, FeatureFlagHelper.GetFeatureFlagString("unlistedString"));
        }

        [Fact]
        public void PluginStatusesMapEachId()
        {
            var plugins = new Dictionary<string, bool>();
            FeatureFlagHelper.GetPluginsFeatureFlagStatus(new List<string> { "pluginOn", "pluginOff", "pluginUnlisted" }, ref plugins);
            // An unlisted id is still added, mapped to false.
            Assert.Equal(new Dictionary<string, bool> { ["pluginOn"] = true, ["pluginOff"] = false, ["pluginUnlisted"] = false }, plugins);

            // The dictionary held three entries, so an empty id list shows it is cleared rather
            // than merged into.
            FeatureFlagHelper.GetPluginsFeatureFlagStatus(new List<string>(), ref plugins);
            Assert.Empty(plugins);
        }

        [Fact]
        public void UpdaterValuesAndCebFeatureFlagsComeFromTheLibrary()
        {
            Assert.Equal(2, FeatureFlagHelper.GetSelectedUpdaterChannelFromLD());
            Assert.Equal(3, FeatureFlagHelper.GetUpdaterChannelingConfig());

            // No other test here calls useCEBFeatureFlags, so this assertion sees the flag before
            // any call, and the next one expects it on afterwards.
            Assert.False(FeatureFlagHelper.IsFeatureFlagEnabled("useCEBFeatureFlags"));
            FeatureFlagHelper.useCEBFeatureFlags();
            Assert.True(FeatureFlagHelper.IsFeatureFlagEnabled("useCEBFeatureFlags"));
        }
    }
}
