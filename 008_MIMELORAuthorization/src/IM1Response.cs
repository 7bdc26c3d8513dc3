/*
 * Contracts for a call result: the raw content, parsed error data, any caught exception, the Rebex
 * request sent and its HTTP status, with the generic contract adding typed Data.
 */
using System;
using Rebex.Net;
using System.Net;

namespace MIMELOR.Authorization
{
    public interface IM1Response
    {
        string Content { get; set; }

        M1ErrorResponseData ErrorData { get; set; }

        Exception Exception { get; }

        HttpRequest Request { get; set; }

        HttpStatusCode StatusCode { get; set; }

        string StatusDescription { get; set; }
    }

    public interface IM1Response<T>
    {
        T Data { get; }
    }
}
