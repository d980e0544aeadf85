/*
 * Checks that StoreInformation deserializes from the JSON shape it arrives in, including
 * hyphenated header names that are not valid C# identifiers.
 */
using Newtonsoft.Json;
using Shared;
using Xunit;

namespace ObrotroClient.Tests
{
    public class JsonModelTests
    {
        [Fact]
        public void StoreInformationReadsHyphenatedHeaderKeys()
        {
            const string json = @"{
                ""Headers"": {
                    ""Obrotro-Client-Url"": ""https://workspace.example.test/"",
                    ""Obrotro-Client-DeviceId"": ""device-1"",
                    ""Obrotro-TransactionId"": ""transaction-1""
                },
                ""PublicGACSEndpoint"": ""https://gacs.example.test/"",
                ""AuthCall"": true,
                ""StoreId"": ""store-1""
            }";

            var store = JsonConvert.DeserializeObject<StoreInformation>(json)!;

            // The JSON object Headers fills GacsHeaders, and each hyphenated key fills the
            // property named without its hyphens.
            Assert.Equal("https://workspace.example.test/", store.GacsHeaders.ObrotroClientUrl);
            Assert.Equal("device-1", store.GacsHeaders.ObrotroClientDeviceId);
            Assert.Equal("transaction-1", store.GacsHeaders.ObrotroTransactionId);
            // Top-level fields map by their own names.
            Assert.Equal("https://gacs.example.test/", store.PublicGACSEndpoint);
            Assert.True(store.AuthCall);
            Assert.Equal("store-1", store.StoreId);
        }
    }
}
