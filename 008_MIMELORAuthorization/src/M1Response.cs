/*
 * Concrete M1 call result holding the request, status, raw content, error data and any exception;
 * here Exception gets the public setter that the interface omits, and M1Response<T> adds typed
 * Data.
 */
using System;
using System.Net;
using Rebex.Net;

namespace MIMELOR.Authorization
{
    public class M1Response : IM1Response
    {
        public string Content { get; set; }

        public M1ErrorResponseData ErrorData { get; set; }

        public Exception Exception { get; set; }

        public HttpRequest Request { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public string StatusDescription { get; set; }
    }

    public class M1Response<T> : M1Response, IM1Response<T>
    {
        public T Data { get; set; }
    }
}
