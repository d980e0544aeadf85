using Newtonsoft.Json;

namespace Shared
{
    /// <summary>
    /// This class is to store store information
    /// </summary>
    public class StoreInformation
    {
        /// <summary>
        /// The JSON key is "Headers", not the property name. The attribute keeps that key if the
        /// property is renamed, and a missing key leaves this null.
        /// </summary>
        [JsonProperty("Headers")]
        public GacsHeaders GacsHeaders { get; set; }

        [JsonProperty("PublicGACSEndpoint")]
        public string PublicGACSEndpoint { get; set; }

        [JsonProperty("PrivateGACSEndpoint")]
        public string PrivateGACSEndpoint { get; set; }

        /// <summary>
        /// A missing AuthCall key leaves this false, the default for bool.
        /// </summary>
        [JsonProperty("AuthCall")]
        public bool AuthCall { get; set; }

        [JsonProperty("ConfigUrl")]
        public string ConfigUrl { get; set; }

        [JsonProperty("StoreId")]
        public string StoreId { get; set; }
    }

    /// <summary>
    /// The JSON names are hyphenated header names, which cannot be C# identifiers. Each property
    /// only binds through its JsonProperty attribute, so keep the attribute when renaming.
    /// </summary>
    public class GacsHeaders
    {
        #region PublicProperty

        /// <summary>
        /// Defines what the url.
        /// </summary>
        [JsonProperty("Obrotro-Client-Url")]
        public string ObrotroClientUrl { get; set; }

        /// <summary>
        /// Defines what the client id.
        /// </summary>
        [JsonProperty("Obrotro-Client-DeviceId")]
        public string ObrotroClientDeviceId { get; set; }

        /// <summary>
        /// Defines what the authdomain.
        /// </summary>
        [JsonProperty("Obrotro-Authdomain")]
        public string ObrotroAuthdomain { get; set; }

        /// <summary>
        /// Defines what the auth.
        /// </summary>
        [JsonProperty("Authorization")]
        public string Authorization { get; set; }

        /// <summary>
        /// Defines what the transaction id.
        /// </summary>
        [JsonProperty("Obrotro-TransactionId")]
        public string ObrotroTransactionId { get; set; }

        /// <summary>
        /// Defines what the install metadata.
        /// </summary>
        [JsonProperty("Obrotro-Client-InstallMetadata")]
        public string ObrotroClientInstallMetadata { get; set; }

        #endregion
    }

    public class ClientUrl
    {
        /// <summary>
        /// Serialization writes these keys exactly as given in the attributes, camelCase with "URL"
        /// in capitals, whatever the property is called.
        /// </summary>
        [JsonProperty("workspaceURL")]
        public string workspaceURL { get; set; }

        [JsonProperty("webstoreURL")]
        public string webstoreURL { get; set; }

        [JsonProperty("storefrontURL")]
        public string storefrontURL { get; set; }

        [JsonProperty("gatewayURL")]
        public string gatewayURL { get; set; }
    }
}
