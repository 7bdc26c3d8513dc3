/*
 * Describes the JSON of an ISS initiate call in the same three layers as the authenticate shape.
 * The outer object holds link data and a UTC time, the link data holds status and content, and the
 * content adds oemBuffer and sessionId to the inherited error fields.
 */
using System;
using Newtonsoft.Json;
using Rebex.Net;

namespace MIMELOR.Authorization
{
    public class IssInitiateResponseData
    {
        [JsonProperty(PropertyName = "link_data")]
        public IssInitiateLinkData LinkData { get; set; }

        [JsonProperty(PropertyName = "response_date_time_utc")]
        public DateTime ResponseDateTimeUtc { get; set; }
    }

    public class IssInitiateLinkData
    {
        [JsonProperty(PropertyName = "link_response_status_code")]
        public IssHttpStatusCode LinkResponseStatusCode { get; set; }

        [JsonProperty(PropertyName = "link_response_content")]
        public IssInitiateResponseContent LinkResponseContent { get; set; }
    }

    public class IssInitiateResponseContent : IssResponseContent
    {
        [JsonProperty(PropertyName = "oemBuffer")]
        public String OemBuffer { get; set; }

        [JsonProperty(PropertyName = "sessionId")]
        public String SessionId { get; set; }
    }
}
