/*
 * Calls each helper once against the machine's current registry and files and prints one numbered
 * line per step. Steps 3 to 5 write a value, read it back and then delete it, so each "after
 * delete" value shows what the getter returns when nothing is stored. The steps are independent of
 * each other. The one ordering rule is inside step 9: useCEBFeatureFlags runs before the last flag
 * is read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AccountConfig;
using Dazzle.AppMonitor.Helper;
using Newtonsoft.Json;
using Obrotro.FeatureFlagsWrapper;
using Shared;

namespace ObrotroClient.Example
{
    /// <summary>
    /// Calls each job of the library once and prints what comes back.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var header = GacsRegistryUtility.GetInstallMetadataHeaderValue();
            // The header is Base64 of UTF-8 JSON, so it is decoded here for display;
            // Convert.FromBase64String throws FormatException if the text is not valid Base64.
            Console.WriteLine($"1. Install metadata header: {header} = {Encoding.UTF8.GetString(Convert.FromBase64String(header))}");

            Console.WriteLine($"2. GACS settings fetch interval: {GacsRegistryUtility.GetGacsSettingsFetchIntervalInMS()} ms, discovery refresh interval: {GacsRegistryUtility.GetGacsDiscoveryRefreshIntervalInMS()} ms");

            // The sequence is read, set to now, read, delete, read. The last read shows the value
            // for a missing entry, DateTime.MinValue, which the "s" format prints as
            // 0001-01-01T00:00:00.
            var lastFetch = GacsRegistryUtility.LastGacsSettingsFetchTime;
            var before = GacsRegistryUtility.GetLastUpdatedTime(lastFetch);
            GacsRegistryUtility.SetCurrentTimeForGacs(lastFetch);
            var set = GacsRegistryUtility.GetLastUpdatedTime(lastFetch);
            GacsRegistryUtility.DeleteLastUpdatedTimeForGacs(lastFetch);
            Console.WriteLine($"3. Last GACS settings fetch: before {before:s}, after set {set:s}, after delete {GacsRegistryUtility.GetLastUpdatedTime(lastFetch):s}");

            var configuredStore = GacsRegistryUtility.GetGACSConfiguredStoreSRID();
            // Returns whether the write succeeded; after DeleteGACSConfiguredStoreSRID the getter
            // gives an empty string.
            var stored = GacsRegistryUtility.SetGACSConfiguredStoreSRID("example-store-srid");
            Console.Write($"4. Configured store: before '{configuredStore}', set {stored} as '{GacsRegistryUtility.GetGACSConfiguredStoreSRID()}'");
            GacsRegistryUtility.DeleteGACSConfiguredStoreSRID();
            Console.WriteLine($", after delete '{GacsRegistryUtility.GetGACSConfiguredStoreSRID()}'");

            var gacsMeta = new GACSMeta { WorkspaceURL = "https://workspace.example.test/", GACSSettingsEndpoint = "https://gacs.example.test/" };
            GACSHybridUtility.WriteHybridGACSStoreInfo(gacsMeta);
            // The match query differs from the stored workspace URL in case and trailing slash,
            // and the tests expect it to match anyway.
            Console.Write($"5. Hybrid GACS store for {GACSHybridUtility.GetConfigURLFromGACSMetaData(gacsMeta)}: present {GACSHybridUtility.IsHybridGACSStorePresent()}, " +
                          $"matched {GACSHybridUtility.IsHybridGACSStore("HTTPS://WORKSPACE.EXAMPLE.TEST")}, file {JsonConvert.SerializeObject(GACSHybridUtility.GetGACSHybridStoresInfo())}");
            GACSHybridUtility.DeleteGACSHybridStoresFile();
            Console.WriteLine($", after delete present {GACSHybridUtility.IsHybridGACSStorePresent()}");

            Console.WriteLine($"6. GACS environment: {GACSHybridUtility.GetGacsEnvironment()}, channel: {GACSHybridUtility.GetGacsChannel()}");

            // The standard Base64 of this text holds '+', '/' and '=' padding, so the output shows
            // each replaced character and the decode reverses them.
            var encoded = GACSHybridUtility.ObrotroBase64Encode(">>>ü?>");
            Console.WriteLine($"7. Base64 with the product's alphabet: {encoded} decodes to {GACSHybridUtility.ObrotroBase64Decode(encoded)}");

            Console.WriteLine($"8. App Protection Advanced installed: {AppProtectionAdvancedHelper.IsAppProtectionAdvanceInstalled()}");

            var found = false;
            // found is passed by ref and rewritten by each keyed lookup. The printed found belongs
            // to SampleFlag, because interpolation holes are evaluated left to right, before the
            // SampleString lookup overwrites it.
            var sampleFlag = FeatureFlagHelper.isFeatureEnabled("SampleFlag", ref found);
            var plugins = new Dictionary<string, bool>();
            FeatureFlagHelper.GetPluginsFeatureFlagStatus(new List<string> { "SamplePluginA", "SamplePluginB" }, ref plugins);
            // Called before the print so that the last hole,
            // IsFeatureFlagEnabled("useCEBFeatureFlags"), reads the state after the call.
            FeatureFlagHelper.useCEBFeatureFlags();
            Console.WriteLine($"9. Feature flags: isAuthmanLiteEnabled {FeatureFlagHelper.isAuthmanLiteEnabled()}, isIcaFileInMemoryEnabled {FeatureFlagHelper.isIcaFileInMemoryEnabled()}, " +
                              $"isSentryCrashReportingEnabled {FeatureFlagHelper.isSentryCrashReportingEnabled()}, SampleFlag {sampleFlag} (found {found}), " +
                              $"SampleString '{FeatureFlagHelper.getFeatureFlagStringValue("SampleString", ref found)}', SampleDword {FeatureFlagHelper.GetFeatureFlagDword("SampleDword")}, " +
                              $"plugins {JsonConvert.SerializeObject(plugins)}, updater channel {FeatureFlagHelper.GetSelectedUpdaterChannelFromLD()}, " +
                              $"channeling config {FeatureFlagHelper.GetUpdaterChannelingConfig()}, useCEBFeatureFlags {FeatureFlagHelper.IsFeatureFlagEnabled("useCEBFeatureFlags")}");

            // The JSON key Headers fills the GacsHeaders property and the hyphenated header name
            // fills ObrotroClientUrl; the ! only silences the nullable warning.
            var store = JsonConvert.DeserializeObject<StoreInformation>("{\"Headers\":{\"Obrotro-Client-Url\":\"https://workspace.example.test/\"},\"StoreId\":\"store-1\"}")!;
            Console.WriteLine($"10. JSON models: StoreInformation {store.StoreId} with client URL {store.GacsHeaders.ObrotroClientUrl}; " +
                              $"ClientUrl as JSON {JsonConvert.SerializeObject(new ClientUrl { workspaceURL = "https://workspace.example.test/" })}");
        }
    }
}
