/*
 * Reads and writes the GACS timing and store settings kept under one registry path. The fetch and
 * refresh intervals come from the machine hive as seconds and are returned in milliseconds,
 * defaulting to 30 minutes and 24 hours. The last-fetch and last-refresh timestamps and the
 * configured store SRID live in the current-user hive. SetCurrentTimeForGacs stores timestamps as
 * local time in DateTimeFormat, and GetLastUpdatedTime parses them back with the same format, so
 * both depend on that one constant. Most methods catch and log their own exceptions and return a
 * default rather than throw.
 */
using System;
using System.Linq;
using System.Runtime.Versioning;
using Microsoft.Win32;
using Dazzle.Logger;

namespace AccountConfig
{
    [SupportedOSPlatform("windows")]
    public static class GacsRegistryUtility
    {
        public const string DazzleRegistryPath = @"SOFTWARE\Obrotro\Dazzle";
        public const string GacsSettingsFetchIntervalInSecondsValue = "GacsSettingsFetchIntervalInSeconds";
        /// <summary>
        /// 1800 s × 1000 = 1,800,000 ms.
        /// </summary>
        public const double GacsSettingsFetchIntervalInMS = 1800 * 1000;
        public const string GacsDiscoveryRefreshIntervalInSecondsValue = "GacsDiscoveryRefreshIntervalInSeconds";
        /// <summary>
        /// 86400 s × 1000 = 86,400,000 ms, one day.
        /// </summary>
        public const double GacsDiscoveryRefreshIntervalInMS = 86400 * 1000;
        /// <summary>
        /// Value names under the current-user key that hold timestamps in DateTimeFormat, used with
        /// GetLastUpdatedTime, SetCurrentTimeForGacs and DeleteLastUpdatedTimeForGacs.
        /// </summary>
        public const string LastGacsSettingsFetchTime = "LastGacsSettingsFetchTime";
        public const string LastGacsDiscoveryRefreshTime = "LastGacsDiscoveryRefreshTime";
        public const string GACSConfiguredStoreSRID = "GACSConfiguredStoreSRID";
        /// <summary>
        /// Second precision with no time zone part; SetCurrentTimeForGacs writes local time from
        /// DateTime.Now.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ss";

        /// <summary>
        /// Reads the override from HKLM only. Any stored type is accepted through ToString, so a
        /// DWORD 600 or the string "600" both give 600,000 ms. A value that fails to parse is
        /// logged and leaves the 30-minute default in place.
        /// </summary>
        public static double GetGacsSettingsFetchIntervalInMS()
        {
            var timerIntervalInMS = GacsSettingsFetchIntervalInMS; // making GACS settings refresh every 30 minutes by default
            try
            {
                using var key = Registry.LocalMachine.OpenSubKey(DazzleRegistryPath);
                if (key != null)
                {
                    var value = key.GetValue(GacsSettingsFetchIntervalInSecondsValue);
                    key.Close();

                    if (value != null)
                    {
                        // Parsed with the invariant culture, so a value such as "1.5" reads the same
                        // in every locale.
                        timerIntervalInMS = double.Parse(value.ToString()!, System.Globalization.CultureInfo.InvariantCulture) * 1000; // converting seconds to milliseconds
                    }
                }
            }
            catch (Exception exception)
            {
                Tracer.DServices.Error($"Error occurred while reading GACS settings fetch interval from registry: {exception}.");
            }

            Tracer.DServices.Trace($"Timer interval for fetching GACS settings: {timerIntervalInMS / 1000} seconds.");
            return timerIntervalInMS;
        }

        /// <summary>
        /// Same pattern as GetGacsSettingsFetchIntervalInMS, applied to the discovery refresh
        /// override. A value of 3600 gives 3,600,000 ms, while an unparsable value keeps the
        /// 24-hour default.
        /// </summary>
        public static double GetGacsDiscoveryRefreshIntervalInMS()
        {
            var timerIntervalInMS = GacsDiscoveryRefreshIntervalInMS; // making GACS discovery refresh every 24 hours by default
            try
            {
                using var key = Registry.LocalMachine.OpenSubKey(DazzleRegistryPath);
                if (key != null)
                {
                    var value = key.GetValue(GacsDiscoveryRefreshIntervalInSecondsValue);
                    key.Close();

                    if (value != null)
                    {
                        timerIntervalInMS = double.Parse(value.ToString()!, System.Globalization.CultureInfo.InvariantCulture) * 1000; // converting seconds to milliseconds
                    }
                }
            }
            catch (Exception exception)
            {
                Tracer.DServices.Error($"Error occurred while reading GACS discovery refresh interval from registry: {exception}.");
            }

            Tracer.DServices.Trace($"Timer interval for GACS discovery refresh: {timerIntervalInMS / 1000} seconds.");
            return timerIntervalInMS;
        }

        /// <summary>
        /// Returns DateTime.MinValue when the key or value is missing, is blank, or does not match
        /// DateTimeFormat exactly. Because MinValue is earlier than any real time, the time elapsed
        /// since it is always very large.
        /// </summary>
        public static DateTime GetLastUpdatedTime(string valueName)
        {
            var lastUpdatedTime = DateTime.MinValue;
            try
            {
                using var key = Registry.CurrentUser.OpenSubKey(DazzleRegistryPath);
                if (key != null)
                {
                    // A non-string registry value makes this cast throw; the catch logs it and
                    // MinValue is returned.
                    var value = (string?)key.GetValue(valueName);
                    key.Close();

                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        lastUpdatedTime = DateTime.ParseExact(value, DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture);
                        Tracer.DServices.Trace($"{valueName} ({DateTimeFormat}): {value}");
                    }
                }
            }
            catch (Exception exception)
            {
                Tracer.DServices.Error($"Error occurred while checking {valueName}: {exception}.");
            }

            return lastUpdatedTime;
        }

        /// <summary>
        /// An empty string means the value is not set, the key could not be opened or reading failed.
        /// </summary>
        public static string GetGACSConfiguredStoreSRID()
        {
            var value = string.Empty;
            try
            {
                using var key = Registry.CurrentUser.OpenSubKey(DazzleRegistryPath);
                if (key != null)
                {
                    // As in GetLastUpdatedTime, a non-string value throws here and is logged,
                    // leaving the result empty; a missing value becomes an empty string.
                    value = (string?)key.GetValue(GACSConfiguredStoreSRID) ?? string.Empty;
                }
            }
            catch (Exception exception)
            {
                Tracer.DServices.Error($"Error occurred while reading GACSConfiguredStore value: {exception}");
            }

            Tracer.DServices.Trace("Value of GACS Configured Store - " + value);
            return value;
        }

        /// <summary>
        /// Writes the SRID to the current-user key and reads it back, for up to three attempts. It
        /// returns true on the first attempt whose read-back matches ignoring case. A failed key
        /// creation, a mismatch or an exception each use up one attempt; after the third, a
        /// critical error is logged and false is returned.
        /// </summary>
        public static bool SetGACSConfiguredStoreSRID(string storeSRID)
        {
            const int maxSetRetries = 3;

            for (var attempt = 1; attempt <= maxSetRetries; attempt++)
            {
                try
                {
                    Tracer.GACS.Trace($"Set gacs configured service record id: {storeSRID} (attempt {attempt}/{maxSetRetries}).");
                    // CreateSubKey opens the key for writing, or creates it when absent.
                    using var key = Registry.CurrentUser.CreateSubKey(DazzleRegistryPath, true);
                    if (key == null)
                    {
                        Tracer.DServices.Error($"Failed to open/create registry key {DazzleRegistryPath} while setting GACSConfiguredStore (attempt {attempt}/{maxSetRetries}).");
                        continue;
                    }

                    key.SetValue(GACSConfiguredStoreSRID, storeSRID, RegistryValueKind.String);

                    // The read-back confirms that the write actually landed before success is
                    // reported.
                    var written = key.GetValue(GACSConfiguredStoreSRID) as string;
                    if (string.Equals(written, storeSRID, StringComparison.OrdinalIgnoreCase))
                    {
                        Tracer.DServices.Trace("Value of GACSConfiguredStore set and verified as " + storeSRID + ".");
                        return true;
                    }

                    Tracer.DServices.Error($"GACSConfiguredStore read-back mismatch (expected '{storeSRID}', got '{written}') on attempt {attempt}/{maxSetRetries}.");
                }
                catch (Exception exception)
                {
                    Tracer.DServices.Error($"Error occurred while setting the GACSConfiguredStore value (attempt {attempt}/{maxSetRetries}): {exception}");
                }
            }

            Tracer.GACS.AOLogCriticalError(
                "Failed to reliably set GACSConfiguredStoreSRID to '{0}' after {1} attempts.",
                storeSRID,
                maxSetRetries);
            return false;
        }

        /// <summary>
        /// The existence check matters because DeleteValue with only a name throws when the value
        /// is missing.
        /// </summary>
        public static void DeleteGACSConfiguredStoreSRID()
        {
            try
            {
                using var key = Registry.CurrentUser.CreateSubKey(DazzleRegistryPath, true);
                if (key != null && key.GetValueNames().Contains(GACSConfiguredStoreSRID))
                {
                    key.DeleteValue(GACSConfiguredStoreSRID);
                    key.Close();
                    Tracer.DServices.Trace(GACSConfiguredStoreSRID + " deleted successfully.");
                }
            }
            catch (Exception exception)
            {
                Tracer.DServices.Error($"Error occurred while deleting {GACSConfiguredStoreSRID}: {exception}.");
            }
        }

        /// <summary>
        /// The timestamp is local time with no offset, formatted with the invariant culture so
        /// GetLastUpdatedTime can parse it back in any locale.
        /// </summary>
        public static void SetCurrentTimeForGacs(string valueName)
        {
            try
            {
                using var key = Registry.CurrentUser.CreateSubKey(DazzleRegistryPath, true);
                if (key != null)
                {
                    var currentTime = DateTime.Now.ToString(DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture);
                    key.SetValue(valueName, currentTime, RegistryValueKind.String);
                    key.Close();
                    Tracer.DServices.Trace(valueName + " update to " + currentTime + ".");
                }
            }
            catch (Exception exception)
            {
                Tracer.DServices.Error($"Error occurred while setting {valueName}: {exception}.");
            }
        }

        /// <summary>
        /// Routes install-metadata trace and error messages to the GACS tracer; the result is empty
        /// when building the header fails.
        /// </summary>
        public static string GetInstallMetadataHeaderValue()
        {
            return GacsInstallMetadataHeader.GetInstallMetadata(
                onTrace: msg => Tracer.GACS.Trace(msg),
                onError: msg => Tracer.GACS.Error(msg));
        }

        /// <summary>
        /// As in DeleteGACSConfiguredStoreSRID, the value is deleted only if present, which avoids
        /// the exception DeleteValue raises for a missing name.
        /// </summary>
        public static void DeleteLastUpdatedTimeForGacs(string valueName)
        {
            try
            {
                using var key = Registry.CurrentUser.CreateSubKey(DazzleRegistryPath, true);
                if (key != null && key.GetValueNames().Contains(valueName))
                {
                    key.DeleteValue(valueName);
                    key.Close();
                    Tracer.DServices.Trace(valueName + " deleted successfully.");
                }
            }
            catch (Exception exception)
            {
                Tracer.DServices.Error($"Error occurred while deleting {valueName}: {exception}.");
            }
        }
    }
}
