using System.Net;

namespace MIMELOR.Authorization
{
    /// <summary>
    /// Status codes callers compare with M1Response.StatusCode.
    /// </summary>
    public static class M1HttpStatusCode
    {
        public const HttpStatusCode OK = HttpStatusCode.OK;

        public const HttpStatusCode Unauthorized = HttpStatusCode.Unauthorized;
    }
}
