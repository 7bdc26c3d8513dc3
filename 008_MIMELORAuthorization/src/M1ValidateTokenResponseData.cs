/*
 * JSON result of a token validation, holding only the token_status string.
 */
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class M1ValidateTokenResponseData
    {
        [JsonProperty("token_status")]
        public string TokenStatus { get; set; }
    }
}
