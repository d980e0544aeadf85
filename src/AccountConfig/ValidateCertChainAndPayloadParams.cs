/*
 * Carries a signature string and a payload string under lowercase JSON names.
 */
using Newtonsoft.Json;

namespace AccountConfig;

public class ValidateCertChainAndPayloadParams
{
    [JsonProperty("signature")]
    public string? signature;

    [JsonProperty("payload")]
    public string? payload;
}
