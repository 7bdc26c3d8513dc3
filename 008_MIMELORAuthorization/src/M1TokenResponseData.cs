/*
 * Token endpoint JSON: access and refresh tokens, token type, expiry kept as a string, scope and a
 * response message.
 */
using System;
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class M1TokenResponseData
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public string ExpiresIn { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        [JsonProperty("response_message")]
        public string ResponseMessage { get; set; }

        public string[] GetParsedScopes()
        {
            // A null or empty Scope gives an empty array; otherwise Scope is split on single
            // spaces, so "a  b" yields "a", "", "b".
            return String.IsNullOrEmpty(Scope) ? new String[0] : Scope.Split(' ');
        }
    }
}
