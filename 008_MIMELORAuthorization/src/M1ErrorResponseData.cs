/*
 * Error body of a failed M1 call: the numeric http_status_code maps onto HttpStatusCode, and
 * details is an untyped object, so any JSON shape is accepted there.
 */
using System.Net;
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class M1ErrorResponseData
    {
        [JsonProperty("http_status_code")]
        public HttpStatusCode HttpStatusCode { get; set; }

        [JsonProperty("details")]
        public object Details { get; set; }

        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
