/*
 * JSON-bound pair of parameter type and parameter name, listed under an endpoint's dynamic
 * response details.
 */
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class DynamicResponseDetail
    {
        [JsonProperty("parameter_type")]
        public string ParameterType { get; set; }

        [JsonProperty("parameter_name")]
        public string ParameterName { get; set; }
    }
}
