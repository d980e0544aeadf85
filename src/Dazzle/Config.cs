using System;
using Microsoft.Win32;
using Dazzle.Logger;

namespace Dazzle
{
    /// <summary>
    /// Client settings shared across components.
    /// </summary>
    public static class Config
    {
        private const string DazzleRegistryPath = @"SOFTWARE\Obrotro\Dazzle";
        private const string AppProtectionAdvancePathValue = "AppProtectionAdvancePath";

        /// <summary>
        /// Tags that begin always-on lines, so supportability lines can be found in the logs.
        /// </summary>
        public const string SupportabilityPrefix = "[Supportability]";
        public const string SupportabilityGACS = "[GACS]";

        /// <summary>
        /// Install path of App Protection Advanced from HKLM. Empty when the value is absent or
        /// cannot be read.
        /// </summary>
        public static string AppProtectionAdvancePath
        {
            get
            {
                var path = string.Empty;
                try
                {
                    using var key = Registry.LocalMachine.OpenSubKey(DazzleRegistryPath);
                    if (key != null)
                    {
                        path = key.GetValue(AppProtectionAdvancePathValue) as string ?? string.Empty;
                    }
                }
                catch (Exception exception)
                {
                    Tracer.Misc.Error($"Error occurred while reading {AppProtectionAdvancePathValue} from registry: {exception}.");
                }

                return path;
            }
        }
    }
}
