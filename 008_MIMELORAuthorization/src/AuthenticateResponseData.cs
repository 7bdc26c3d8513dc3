/*
 * Describes the JSON returned by an ISS authenticate call, for Newtonsoft.Json to fill. The outer
 * object holds link data and a UTC timestamp. The link data pairs a status code with content, and
 * that content adds IdToken, ExpiresIn and RefreshToken to the shared error fields of
 * IssResponseContent.
 */
using System;
using Newtonsoft.Json;
using Rebex.Net;

namespace MIMELOR.Authorization
{
    public class IssAuthenticateResponseData
    {
        [JsonProperty(PropertyName = "link_data")]
        public IssAuthenticateLinkData LinkData { get; set; }

        [JsonProperty(PropertyName = "response_date_time_utc")]
        public DateTime ResponseDateTimeUtc { get; set; }
    }

    public class IssAuthenticateLinkData
    {
        [JsonProperty(PropertyName = "link_response_status_code")]
        public IssHttpStatusCode LinkResponseStatusCode { get; set; }

        [JsonProperty(PropertyName = "link_response_content")]
        public IssAuthenticateResponseContent LinkResponseContent { get; set; }
    }

    /// <summary>
    /// Base for the ISS link content types here and in the initiate and logout shapes. errorCode,
    /// errorDesc and message sit beside each call's own fields.
    /// </summary>
    public class IssResponseContent : IIssResponseContent
    {
        [JsonProperty(PropertyName = "errorCode")]
        public String ErrorCode { get; set; }

        [JsonProperty(PropertyName = "errorDesc")]
        public String ErrorDescription { get; set; }

        [JsonProperty(PropertyName = "message")]
        public String Message { get; set; }
    }

    public class IssAuthenticateResponseContent : IssResponseContent
    {
        [JsonProperty(PropertyName = "IdToken")]
        public String IdToken { get; set; }

        [JsonProperty(PropertyName = "ExpiresIn")]
        public String ExpiresIn { get; set; }

        [JsonProperty(PropertyName = "RefreshToken")]
        public String RefreshToken { get; set; }
    }
}
