/*
 * Provides the shared HTTP plumbing: creating Rebex.Net requests, reading a reply into an
 * M1Response with its status, raw text and JSON data, and recording failures. The blocking path
 * calls ReadResponse after the caller has written any body. The async path runs ExecuteAsync, then
 * OnGetRequestStream and OnWriteRequestStream when there is a body, then OnGetResponse, carrying
 * everything in an M1HttpRequestState. Failures inside these callbacks become an M1Response passed
 * to the callback.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Rebex.Net;

namespace MIMELOR.Authorization
{
    public class M1HttpClient
    {
        #region HTTP Methods

        protected HttpRequest CreateHttpWebRequest(Uri uri)
        {
            // Casts the WebRequest.Create result to the Rebex HttpRequest, so a request of any
            // other type throws InvalidCastException.
            return (HttpRequest)WebRequest.Create(uri);
        }

        protected HttpResponse EndGetResponse(HttpRequest request, IAsyncResult asyncResult)
        {
            return (HttpResponse)request.EndGetResponse(asyncResult);
        }

        protected HttpResponse GetResponse(HttpRequest request)
        {
            return (HttpResponse)request.GetResponse();
        }

        /// <summary>
        /// Records ex on the response. When ex is a WebException carrying a response, it also
        /// copies the status, the raw body and a best-effort parse of that body as
        /// M1ErrorResponseData. Read or parse failures are swallowed, so ex stays the reported
        /// error.
        /// </summary>
        protected static void HandleException(M1Response response, Exception ex)
        {
            response.Exception = ex;
            WebException webException = ex as WebException;
            if ((webException == null) || (webException.Response == null))
            {
                return;
            }

            HttpResponse httpResp = webException.Response as HttpResponse;

            if (httpResp != null)
            {
                response.StatusCode = httpResp.StatusCode;
                response.StatusDescription = httpResp.StatusDescription;
            }

            try
            {
                using (Stream respStream = webException.Response.GetResponseStream())
                {
                    using (var reader = new StreamReader(respStream))
                    {
                        response.Content = reader.ReadToEnd();
                        // An error body is parsed without CleanResponseContent, unlike a success
                        // body.
                        response.ErrorData = JsonConvert.DeserializeObject<M1ErrorResponseData>(response.Content);
                    }
                }
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        protected void ReadResponse<T>(M1Response<T> response)
        {
            ReadResponse(response, null, null);
        }

        protected void EndReadResponse<T>(M1Response<T> response, M1HttpRequestState<M1Response<T>> state,
                                          IAsyncResult asyncResult)
        {
            ReadResponse(response, state, asyncResult);
        }

        /// <summary>
        /// With a null asyncResult it blocks on response.Request; otherwise it completes
        /// state.Request's pending call. Status is recorded for any response received, but Content
        /// and Data only for 200 OK.
        /// </summary>
        private void ReadResponse<T>(M1Response<T> response, M1HttpRequestState<M1Response<T>> state,
                                     IAsyncResult asyncResult)
        {
            using ( var webResponse = (asyncResult == null) ? GetResponse(response.Request) : EndGetResponse(state.Request, asyncResult) )
            {
                response.StatusCode = webResponse.StatusCode;
                response.StatusDescription = webResponse.StatusDescription;
                if (webResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (Stream respStream = webResponse.GetResponseStream())
                    {
                        using (var reader = new StreamReader(respStream))
                        {
                            response.Content = reader.ReadToEnd();
                            response.Data = JsonConvert.DeserializeObject<T>(CleanResponseContent(response.Content));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns JSON objects sent as quoted strings into nested objects. For example,
        /// {"a":"{\"b\":1}"} becomes {"a":{"b":1}} after replacing \" with ", "{ with { and }" with
        /// }. Null or empty content comes back unchanged.
        /// </summary>
        protected static String CleanResponseContent(String content)
        {
            if (String.IsNullOrEmpty(content))
            {
                return content;
            }
            return content.Replace("\\\"", "\"").Replace("\"{", "{").Replace("}\"", "}");
        }

        #endregion

        #region Asynchronous Support

        protected void ExecuteAsync<T>(M1HttpRequestState<M1Response<T>> state)
        {
            // A non-empty body takes the upload route first, while null or zero-length Content
            // goes straight to the response. Exceptions from these Begin calls reach the caller,
            // not the callback.
            if (state.Content != null && state.Content.Length > 0)
            {
                state.Request.BeginGetRequestStream(this.OnGetRequestStream<T>, state);
            }
            else
            {
                state.Request.BeginGetResponse(this.OnGetResponse<T>, state);
            }
        }

        protected void OnGetRequestStream<T>(IAsyncResult asyncResult)
        {
            var state = (M1HttpRequestState<M1Response<T>>)asyncResult.AsyncState;
            try
            {
                state.RequestStream = state.Request.EndGetRequestStream(asyncResult);
                state.RequestStream.BeginWrite(state.Content, 0, state.Content.Length, OnWriteRequestStream<T>, state);
            }
            catch (Exception ex)
            {
                // A fresh M1Response is built here, so failure results carry no Request.
                var response = new M1Response<T>();
                HandleException(response, ex);
                state.Callback.Invoke(response);
            }
        }

        protected void OnWriteRequestStream<T>(IAsyncResult asyncResult)
        {
            var state = (M1HttpRequestState<M1Response<T>>)asyncResult.AsyncState;
            try
            {
                // Closing the stream after EndWrite ends the upload before the response is
                // requested.
                using (state.RequestStream)
                {
                    state.RequestStream.EndWrite(asyncResult);
                }
                state.Request.BeginGetResponse(OnGetResponse<T>, state);
            }
            catch (Exception ex)
            {
                var response = new M1Response<T>();
                HandleException(response, ex);
                state.Callback.Invoke(response);
            }
        }

        protected void OnGetResponse<T>(IAsyncResult asyncResult)
        {
            var state = (M1HttpRequestState<M1Response<T>>)asyncResult.AsyncState;
            // Created outside the try, so the catch adds the exception to the same object.
            var response = new M1Response<T>();
            try
            {
                EndReadResponse(response, state, asyncResult);
                state.Callback.Invoke(response);
            }
            catch (Exception ex)
            {
                HandleException(response, ex);
                state.Callback.Invoke(response);
            }
        }

        #endregion
    }
}
