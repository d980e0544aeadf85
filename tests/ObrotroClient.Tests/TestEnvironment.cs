using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using Xunit;

// The tests share the registry stand-in, the hybrid stores file and FeatureFlagHelper's state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObrotroClient.Tests
{
    internal static class TestEnvironment
    {
        /// <summary>
        /// Points LocalApplicationData at a fresh temporary folder before any test runs, so the
        /// registry stand-in and the hybrid stores file never touch the user's own files.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTemporaryLocalApplicationData()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ObrotroClient.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            AppDomain.CurrentDomain.ProcessExit += (sender, args) => Directory.Delete(folder, true);
        }

        /// <summary>
        /// Empties both hives of the registry stand-in.
        /// </summary>
        internal static void ResetRegistry()
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Registry");
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Writes a string value under HKLM or HKCU, as an installer or an administrator would.
        /// </summary>
        internal static void SetValue(RegistryKey hive, string keyPath, string name, string value)
        {
            using var key = hive.CreateSubKey(keyPath, true);
            key.SetValue(name, value, RegistryValueKind.String);
        }
    }
}
