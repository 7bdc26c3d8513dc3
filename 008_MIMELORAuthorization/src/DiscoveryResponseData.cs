/*
 * Maps discovery replies as JSON arrays of endpoints. The link form also carries a UTC response
 * time, while M1DiscoveryResponseData, the type DiscoverEndpoints fills, holds only the array.
 */
using System;
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class M1LinkDiscoveryResponseData
    {
        [JsonProperty(PropertyName = "endpoints")]
        public M1LinkEndpoint[] Endpoints { get; set; }

        [JsonProperty(PropertyName = "response_date_time_utc")]
        public DateTime ResponseDateTimeUtc { get; set; }
    }

    public class M1DiscoveryResponseData
    {
        [JsonProperty(PropertyName = "endpoints")]
        public M1Endpoint[] Endpoints { get; set; }
    }
}
