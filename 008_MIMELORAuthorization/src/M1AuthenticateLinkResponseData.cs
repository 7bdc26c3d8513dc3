/*
 * Maps the JSON body of a link authentication reply, the Data type that AuthenticateLink fills:
 * link_id, oem_id and secure_gateway_id, each kept as a string.
 */
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class M1AuthenticateLinkResponseData
    {
        //AuthenticationLink Responose data

        [JsonProperty(PropertyName = "link_id")]
        public string LinkId { get; set; }

        [JsonProperty(PropertyName = "oem_id")]
        public string OemId { get; set; }

        [JsonProperty(PropertyName = "secure_gateway_id")]
        public string SecureGatewayId { get; set; }
    }
}
