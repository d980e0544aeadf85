/*
 * Holds one hybrid discovery result, mapping a signature, the raw response, an address and a
 * numeric status code to camel-case JSON names.
 */
using Newtonsoft.Json;

namespace AccountConfig
{
    public class GacsHybridDiscoveryModel
    {
        [JsonProperty("signature")]
        public string? Signature { get; set; }

        [JsonProperty("rawDiscoveryResponse")]
        public string? RawDiscoveryResponse { get; set; }

        [JsonProperty("address")]
        public string? Address { get; set; }

        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }
    }
}
