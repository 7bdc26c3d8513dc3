/*
 * Carries one asynchronous call across its callbacks: the request, the callback for the final
 * result, the body bytes, and the open request stream.
 */
using System;
using System.IO;
using Rebex.Net;

namespace MIMELOR.Authorization
{
    public class M1HttpRequestState<T> where T : class
    {
        #region Properties

        public HttpRequest Request { get; set; }
        public M1HttpClientCallback<T> Callback { get; set; }
        public Byte[] Content { get; set; }
        public Stream RequestStream { get; set; }

        #endregion
    }
}
