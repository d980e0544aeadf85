/*
 * Builds a header value that describes how the agent was installed. Each field is read from the
 * install registry key, machine hive first and then current user, with a fixed default when
 * neither hive has a non-blank string. The fields are gathered into an anonymous object,
 * serialized to JSON, traced, and returned as standard Base64 of the UTF-8 bytes. A failed
 * registry read is reported through onError and falls back to that value's default, so the other
 * values are unaffected. Any other exception while building yields an empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace AccountConfig
{
    /// <summary>
    /// Builds the X-Cwa-Install base64(JSON) header.
    ///
    /// Source registry: HKLM\SOFTWARE\Obrotro\Install (falls back to HKCU).
    /// Fallback defaults are used when values are absent.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public static class GacsInstallMetadataHeader
    {
        /// <summary>
        /// Relative path opened under both HKLM and HKCU by ReadInstallRegistryValue.
        /// </summary>
        private const string InstallRegistryPath = @"SOFTWARE\Obrotro\Install";

        private const string ValueCwaInstallSource    = "CwaInstallSource";
        private const string ValueCwaPolicyAtInstall  = "CwaPolicyAtInstall";
        private const string ValueCwaVersionAtInstall = "CwaVersionAtInstall";
        private const string ValuePreviousCwaVersion  = "PreviousCwaVersion";
        private const string ValueCwaAutoUpdateEnabled = "CwaAutoUpdateEnabled";

        /// <summary>
        /// Optional override for the packageType field; when it is absent or blank, the process
        /// architecture is used instead.
        /// </summary>
        private const string ValueCwaPackageType = "CwaPackageType";

        /// <summary>
        /// Builds the X-Cwa-Install value: base64(UTF-8 JSON).
        /// Returns empty string only on unrecoverable error.
        /// </summary>
        public static string GetInstallMetadata(Action<string>? onTrace = null, Action<string>? onError = null)
        {
            try
            {
                // The property names of this anonymous object become the JSON keys, so renaming
                // one changes the header content. isAutoupdateEnabled is true unless a stored
                // value differs from "true" ignoring case: "TRUE" gives true, while "0" gives
                // false.
                var metadata = new
                {
                    isAutoupdateEnabled = ReadInstallRegistryValue(ValueCwaAutoUpdateEnabled, "true", onError).Equals("true", StringComparison.OrdinalIgnoreCase),
                    deploymentMethod    = ReadInstallRegistryValue(ValueCwaInstallSource,      "Manual", onError),
                    installPolicy       = ReadInstallRegistryValue(ValueCwaPolicyAtInstall,    "None",   onError),
                    installSource       = ReadInstallRegistryValue(ValueCwaVersionAtInstall,   "None",   onError),
                    lastInstall         = ReadInstallRegistryValue(ValuePreviousCwaVersion,    "None",   onError),
                    packageType         = GetNormalizedArch(onError)
                };

                var json = JsonConvert.SerializeObject(metadata);
                onTrace?.Invoke($"Install metadata header JSON (pre-encode): {json}");
                // This is standard Base64 and does not use the custom alphabet of
                // ObrotroBase64Encode.
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            }
            catch (Exception exception)
            {
                onError?.Invoke($"Error occurred while building install metadata header: {exception}.");
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first non-blank string value, checking HKLM before HKCU, so a machine-wide
        /// value wins over a per-user one. Non-string values such as DWORDs fail the as-string cast
        /// and count as absent. An exception ends the search and returns the default, so if HKLM
        /// throws, HKCU is never tried.
        /// </summary>
        private static string ReadInstallRegistryValue(string valueName, string defaultValue, Action<string>? onError)
        {
            try
            {
                using var hklm = Registry.LocalMachine.OpenSubKey(InstallRegistryPath);
                if (hklm != null)
                {
                    var value = hklm.GetValue(valueName) as string;
                    if (!string.IsNullOrWhiteSpace(value))
                        return value;
                }

                using var hkcu = Registry.CurrentUser.OpenSubKey(InstallRegistryPath);
                if (hkcu != null)
                {
                    var value = hkcu.GetValue(valueName) as string;
                    if (!string.IsNullOrWhiteSpace(value))
                        return value;
                }
            }
            catch (Exception exception)
            {
                onError?.Invoke($"Error reading install registry value '{valueName}': {exception}.");
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns the agent package type for X-Cwa-Install.
        ///
        /// Uses CwaPackageType from the install registry when present; otherwise the
        /// agent process architecture.
        /// </summary>
        private static string GetNormalizedArch(Action<string>? onError)
        {
            // A null default makes absence detectable, because null comes back when neither hive
            // has the value or the read fails.
            var explicitPackageType = ReadInstallRegistryValue(ValueCwaPackageType, null!, onError);
            if (!string.IsNullOrWhiteSpace(explicitPackageType))
                return explicitPackageType.ToLowerInvariant();

            // Only X64 and Arm64 get their own names; every other architecture is reported as
            // "x86".
            return RuntimeInformation.ProcessArchitecture switch
            {
                Architecture.X64   => "x64",
                Architecture.Arm64 => "arm64",
                _                  => "x86"
            };
        }
    }
}
