/*
 * Describes the JSON of an ISS logout call. Unlike the authenticate and initiate shapes, its link
 * content is the plain IssResponseContent, so only errorCode, errorDesc and message are read.
 */
using System;
using Newtonsoft.Json;
using Rebex.Net;

namespace MIMELOR.Authorization
{
    public class IssLogoutResponseData
    {
        [JsonProperty(PropertyName = "link_data")]
        public IssLogoutLinkData LinkData { get; set; }

        [JsonProperty(PropertyName = "response_date_time_utc")]
        public DateTime ResponseDateTimeUtc { get; set; }
    }

    public class IssLogoutLinkData
    {
        [JsonProperty(PropertyName = "link_response_status_code")]
        public IssHttpStatusCode LinkResponseStatusCode { get; set; }

        [JsonProperty(PropertyName = "link_response_content")]
        public IssResponseContent LinkResponseContent { get; set; }
    }
}
