/*
 * JSON result of an activation, mapping activation_id and activation_secret to Id and Secret.
 */
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class M1ActivationResponseData
    {
        [JsonProperty("activation_id")]
        public string Id { get; set; }

        [JsonProperty("activation_secret")]
        public string Secret { get; set; }
    }
}
