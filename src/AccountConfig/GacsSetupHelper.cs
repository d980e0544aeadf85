/*
 * Manages the per-user JSON file that records stores for hybrid mode session launches, along with
 * small GACS helpers. The file lives under LocalApplicationData and holds a dictionary from a
 * config URL to its GACSMeta. WriteHybridGACSStoreInfo replaces the whole file with a single
 * entry, keyed by the workspace URL or, when that is empty, the StoreFront URL. Readers parse the
 * file again on every call and treat a missing or unreadable file as having no stores. The class
 * also resolves and logs the GACS environment and channel, and converts strings to and from a
 * Base64 variant that swaps '+', '/' and '=' for '_', '!' and '-'.
 */
using GalretiaGacs.CLI;
using Dazzle;
using Dazzle.Logger;
using LibGacsClientService.Net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AccountConfig
{
    public static class GACSHybridUtility
    {
        private const string ObrotroReceiverStorageFolder = "Obrotro\\Receiver\\Storage";
        private const string HybridGACSStoresFileName = "cwa_hybrid_gacs.json";
        private const string Single = "single";

        /// <summary>
        /// True only when the file parses to a dictionary with at least one key. A missing file,
        /// the JSON literal null, or a parse error gives false.
        /// </summary>
        public static bool IsHybridGACSStorePresent()
        {
            try
            {
                var hybridGACSStoresInfo = GetGACSHybridStoresInfo();
                if (hybridGACSStoresInfo != null)
                {
                    return hybridGACSStoresInfo.Keys.Any();
                }
            }
            catch (Exception exception)
            {
                Tracer.GACS.Error($"Error occurred while checking presence of GACS hybrid store: {exception}.");
            }

            return false;
        }

        public static bool IsHybridGACSStore(string configUrl)
        {
            try
            {
                var hybridGACSStoresInfo = GetGACSHybridStoresInfo();
                if (hybridGACSStoresInfo != null)
                {
                    var hybridGACSStoresList = hybridGACSStoresInfo.Keys.ToList();
                    foreach (var hybridStore in hybridGACSStoresList)
                    {
                        try
                        {
                            var hybridStoreUri = new Uri(hybridStore).ToString();
                            var configURI = new Uri(configUrl).ToString();
                            if (string.Equals(hybridStoreUri.TrimEnd('/'), configURI.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                        }
                        catch (Exception exception)
                        {
                            Tracer.GACS.Error($"Error occurred while comparing GACS config URLs: {exception}.");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Tracer.GACS.Error($"Error occurred while checking for GACS hybrid store: {exception}.");
            }

            return false;
        }

        /// <summary>
        /// Returns null when the file is absent, empty, unreadable, or not JSON of the expected
        /// shape; read and parse failures are also logged as user activity.
        /// </summary>
        public static Dictionary<string, GACSMeta>? GetGACSHybridStoresInfo()
        {
            try
            {
                var filePath = GetGACSHybridStoresFilePath();
                if (!File.Exists(filePath))
                {
                    Tracer.GACS.Trace($"File not found at path: {filePath}.");
                    return null;
                }

                var jsonContent = File.ReadAllText(filePath);
                return JsonConvert.DeserializeObject<Dictionary<string, GACSMeta>>(jsonContent);
            }
            catch (Exception exception)
            {
                Tracer.GACS.AOLogUserActivityError($"{Config.SupportabilityPrefix}{Config.SupportabilityGACS} " +
                                         $"Error occurred while retrieving Global App Configuration Service configured stores file for hybrid mode session launch flows: {exception.Message}.");
                Tracer.GACS.Error($"Error occurred while retrieving GACS hybrid stores info: {exception}.");
            }

            return null;
        }

        /// <summary>
        /// Prefers WorkspaceURL and falls back to StoreFrontURL when it is null or empty. A null
        /// argument yields an empty string, while missing URLs can yield null.
        /// </summary>
        public static string? GetConfigURLFromGACSMetaData(GACSMeta? gacsMetaData)
        {
            if (gacsMetaData == null)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(gacsMetaData.WorkspaceURL))
            {
                return gacsMetaData.StoreFrontURL;
            }

            return gacsMetaData.WorkspaceURL;
        }

        /// <summary>
        /// Overwrites any existing file, so only the most recently written store is kept.
        /// </summary>
        public static void WriteHybridGACSStoreInfo(GACSMeta? gacsMetaData)
        {
            try
            {
                var configUrl = GetConfigURLFromGACSMetaData(gacsMetaData);         
                if (string.IsNullOrEmpty(configUrl))
                {
                    Tracer.GACS.Error("Config url is empty, skipping writing to file.");
                    return;
                }

                // The key is the chosen config URL, which is what IsHybridGACSStore later compares
                // against.
                var data = new Dictionary<string, GACSMeta> { { configUrl, gacsMetaData } };
                var metadata = JsonConvert.SerializeObject(data);
                if (string.IsNullOrWhiteSpace(metadata))
                {
                    Tracer.GACS.Error("Hybrid GACS metadata is null or empty, skipping writing to file.");
                    return;
                }

                var filePath = GetGACSHybridStoresFilePath();
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    Tracer.GACS.Error("Hybrid GACS file path is null or empty, skipping writing to file.");
                    return;
                }

                var folderPath = Path.GetDirectoryName(filePath);
                // CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath!);
                }

                File.WriteAllText(filePath, metadata);
                Tracer.GACS.AOLogUserActivityInfo(Config.SupportabilityPrefix + Config.SupportabilityGACS + " Successfully saved information in Global App Configuration Service configured stores file for the hybrid mode session launches.");
                Tracer.GACS.Trace($"Hybrid GACS store info successfully written to {filePath} for configURL: {configUrl}.");
            }
            catch (Exception ex)
            {
                Tracer.GACS.AOLogUserActivityError($"{Config.SupportabilityPrefix}{Config.SupportabilityGACS} " +
                                         $"Error occurred while writing information in Global App Configuration Service configured stores file for hybrid mode session launches: {ex.Message}.");
                Tracer.GACS.Error($"Exception occurred while writing hybrid GACS store info: {ex}");
            }
        }

        /// <summary>
        /// Resolves to LocalApplicationData\Obrotro\Receiver\Storage\cwa_hybrid_gacs.json. Returns
        /// an empty string if building the path throws.
        /// </summary>
        private static string GetGACSHybridStoresFilePath()
        {
            // An empty path is the failure signal that WriteHybridGACSStoreInfo and
            // DeleteGACSHybridStoresFile check for.
            var filePath = string.Empty;
            try
            {
                var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                filePath = Path.Combine(localAppDataPath, ObrotroReceiverStorageFolder, HybridGACSStoresFileName);
            }
            catch (Exception exception)
            {
                Tracer.GACS.AOLogUserActivityError($"{Config.SupportabilityPrefix}{Config.SupportabilityGACS} " +
                                         $"Error occurred while constructing Global App Configuration Service configured stores file path for hybrid mode session launches: {exception.Message}.");
                Tracer.GACS.Error($"Error occurred while getting hybrid GACS stores json file path: {exception}.");
            }

            Tracer.GACS.Trace($"Hybrid GACS stores json file path: {filePath}.");
            return filePath;
        }

        public static void DeleteGACSHybridStoresFile()
        {
            try
            {
                var filePath = GetGACSHybridStoresFilePath();
                // File.Delete does not throw for a missing file, but this check keeps the success
                // messages from being logged when nothing was deleted.
                if (!string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath))
                {
                    File.Delete(filePath);
                    Tracer.GACS.Trace($"GACS hybrid stores json file ({filePath}) deleted successfully.");
                    Tracer.GACS.AOLogUserActivityInfo($"{Config.SupportabilityPrefix}{Config.SupportabilityGACS} " +
                                             $"GACS hybrid stores json file ({filePath}) deleted successfully.");
                }
            }
            catch (Exception exception)
            {
                Tracer.GACS.Error($"Error occurred while deleting GACS hybrid stores json file: {exception}.");
                Tracer.GACS.AOLogUserActivityError($"{Config.SupportabilityPrefix}{Config.SupportabilityGACS} " +
                                         $"Error occurred while deleting GACS hybrid stores json file: {exception}.");
            }
        }

        /// <summary>
        /// Gets GACS environment
        /// </summary>
        public static GacsEnvironmentCLI GetGacsEnvironment()
        {
            // Resolution is delegated; this method only adds logging of the result.
            var environment = GacsConfigurationHelper.ResolveGacsEnvironment();
            Log.LogInfoWithAOT(Tracer.GACS, Config.SupportabilityGACS, $"GACS environment: {environment}");

            return environment;
        }

        public static GacsChannelCLI GetGacsChannel()
        {
            var gacsChannel = GacsConfigurationHelper.ResolveGacsChannel();
            Log.LogInfoWithAOT(Tracer.GACS, Config.SupportabilityGACS, $"GACS channel: {gacsChannel}");

            return gacsChannel;
        }

        /// <summary>
        /// Reverses ObrotroBase64Encode by mapping '_' '!' '-' back to '+' '/' '='.
        /// Convert.FromBase64String throws FormatException on invalid input, and the caller
        /// receives that exception.
        /// </summary>
        public static string ObrotroBase64Decode(string base64Encoded)
        {
            // '_', '!' and '-' are not in the standard Base64 alphabet, so these replacements
            // cannot collide with one another or with ordinary Base64 characters.
            var base64 = base64Encoded.Replace("_", "+");
            base64 = base64.Replace("!", "/");
            base64 = base64.Replace("-", "=");
            var dataBytes = Convert.FromBase64String(base64);
            return Encoding.UTF8.GetString(dataBytes);
        }

        /// <summary>
        /// Standard Base64 is produced first and its three special characters are then swapped, so
        /// a standard output of "+/8=" becomes "_!8-".
        /// </summary>
        public static string ObrotroBase64Encode(string str)
        {
            var encodedString = Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
            encodedString = encodedString.Replace("+", "_");
            encodedString = encodedString.Replace("/", "!");
            encodedString = encodedString.Replace("=", "-");
            return encodedString;
        }
    }

    /// <summary>
    /// Entry stored per config URL in the hybrid stores file. The short JSON names are the keys on
    /// disk, so changing them stops existing files from being read.
    /// </summary>
    public class GACSMeta
    {
        [JsonProperty("sfURL")] public string? StoreFrontURL { get; set; }

        [JsonProperty("gwURL")] public string? GatewayURL { get; set; }

        [JsonProperty("wsURL")] public string? WorkspaceURL { get; set; }

        [JsonProperty("type")] public string? Type { get; set; }

        /// <summary>
        /// Non-nullable, so a missing "waitGacs" key deserializes as false.
        /// </summary>
        [JsonProperty("waitGacs")] public bool WaitForGACS { get; set; }

        [JsonProperty("gacsURL")] public string? GACSSettingsEndpoint { get; set; }
    }
}
