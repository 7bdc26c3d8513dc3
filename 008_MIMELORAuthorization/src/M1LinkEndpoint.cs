/*
 * A discovered link endpoint: a name and Uri plus lists of dynamic request and response
 * parameters, each a type and name. A list property stays null when the JSON omits it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class M1LinkEndpoint
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("uri")]
        public Uri Uri { get; set; }

        [JsonProperty("dynamic_request_details")]
        public List<DynamicRequestDetail> DynamicRequestDetail { get; set; }

        [JsonProperty("dynamic_response_details")]
        public List<DynamicResponseDetail> DynamicResponseDetail { get; set; }
    }
}
