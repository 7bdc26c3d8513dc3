/*
 * JSON-bound pair of parameter type and parameter name, listed under an endpoint's dynamic request
 * details.
 */
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class DynamicRequestDetail
    {
        [JsonProperty("parameter_type")]
        public string ParameterType { get; set; }

        [JsonProperty("parameter_name")]
        public string ParameterName { get; set; }
    }
}
