/*
 * Tests the hybrid GACS stores file: writing a store from GACSMeta, finding and matching it,
 * reading a broken file, the product Base64 alphabet, and the environment and channel read from
 * the registry. xUnit builds a new instance per test, so the constructor's delete and reset give
 * every test a start with no stores file and no registry values.
 */
using System;
using System.IO;
using AccountConfig;
using GalretiaGacs.CLI;
using Microsoft.Win32;
using Xunit;

namespace ObrotroClient.Tests
{
    public class GACSHybridUtilityTests
    {
        /// <summary>
        /// The file the helper is expected to write; the tests check its presence directly.
        /// </summary>
        private static readonly string StoresFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrotro\\Receiver\\Storage", "cwa_hybrid_gacs.json");

        public GACSHybridUtilityTests()
        {
            GACSHybridUtility.DeleteGACSHybridStoresFile();
            TestEnvironment.ResetRegistry();
        }

        [Fact]
        public void WrittenStoreIsPresentMatchedAndDeleted()
        {
            GACSHybridUtility.WriteHybridGACSStoreInfo(new GACSMeta
            {
                WorkspaceURL = "https://workspace.example.test/",
                StoreFrontURL = "https://storefront.example.test/",
                GACSSettingsEndpoint = "https://gacs.example.test/settings",
                WaitForGACS = true
            });

            Assert.True(GACSHybridUtility.IsHybridGACSStorePresent());
            // Stores are keyed by the workspace URL exactly as written, trailing slash included.
            var stored = GACSHybridUtility.GetGACSHybridStoresInfo()!["https://workspace.example.test/"];
            Assert.Equal("https://gacs.example.test/settings", stored.GACSSettingsEndpoint);
            Assert.True(stored.WaitForGACS);
            // Matching ignores case and the trailing slash. Once a workspace URL has given the
            // key, the storefront URL does not match.
            Assert.True(GACSHybridUtility.IsHybridGACSStore("HTTPS://Workspace.Example.Test"));
            Assert.False(GACSHybridUtility.IsHybridGACSStore("https://storefront.example.test/"));

            GACSHybridUtility.DeleteGACSHybridStoresFile();
            Assert.False(GACSHybridUtility.IsHybridGACSStorePresent());
        }

        [Fact]
        public void StoreIsKeyedByStoreFrontWithoutWorkspaceAndNotWrittenWithoutEither()
        {
            GACSHybridUtility.WriteHybridGACSStoreInfo(new GACSMeta { GatewayURL = "https://gateway.example.test/" });
            // Neither a workspace nor a storefront URL is given, so no file is created.
            Assert.False(File.Exists(StoresFilePath));

            GACSHybridUtility.WriteHybridGACSStoreInfo(new GACSMeta { StoreFrontURL = "https://storefront.example.test/" });
            Assert.True(GACSHybridUtility.IsHybridGACSStore("https://storefront.example.test"));
        }

        [Fact]
        public void UnparsableStoresFileReadsAsNotPresent()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StoresFilePath)!);
            // Malformed JSON reads as null and as not present, rather than throwing.
            File.WriteAllText(StoresFilePath, "{ not json");

            Assert.Null(GACSHybridUtility.GetGACSHybridStoresInfo());
            Assert.False(GACSHybridUtility.IsHybridGACSStorePresent());
        }

        [Fact]
        public void Base64WithProductAlphabetRoundTrips()
        {
            // Standard Base64 of this text is "Pj4+w7w/Pg==".
            const string text = ">>>ü?>";

            var encoded = GACSHybridUtility.ObrotroBase64Encode(text);

            // Compared with the standard form above, '+', '/' and '=' become '_', '!' and '-', and
            // every other character is unchanged.
            Assert.Equal("Pj4_w7w!Pg--", encoded);
            Assert.Equal(text, GACSHybridUtility.ObrotroBase64Decode(encoded));
        }

        [Fact]
        public void EnvironmentAndChannelComeFromTheRegistry()
        {
            // Values are matched to enum members ignoring case.
            TestEnvironment.SetValue(Registry.LocalMachine, @"SOFTWARE\Obrotro\Dazzle", "GacsEnvironment", "staging");
            TestEnvironment.SetValue(Registry.LocalMachine, @"SOFTWARE\Obrotro\Dazzle", "GacsChannel", "BETA");

            Assert.Equal(GacsEnvironmentCLI.Staging, GACSHybridUtility.GetGacsEnvironment());
            Assert.Equal(GacsChannelCLI.Beta, GACSHybridUtility.GetGacsChannel());
        }

        [Fact]
        public void AbsentEnvironmentAndChannelGiveTheFirstMember()
        {
            // With no registry values, each falls back to its first member.
            Assert.Equal(GacsEnvironmentCLI.Production, GACSHybridUtility.GetGacsEnvironment());
            Assert.Equal(GacsChannelCLI.Release, GACSHybridUtility.GetGacsChannel());
        }
    }
}
