/*
 * Named endpoint read from JSON, with its uri deserialized straight into a Uri.
 */
using Newtonsoft.Json;
using System;

namespace MIMELOR.Authorization
{
    public class M1Endpoint
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("uri")]
        public Uri Uri { get; set; }
    }
}
