/*
 * Builds and sends the calls of a device authorization flow over the HTTP plumbing inherited from
 * M1HttpClient: discovery, activation, authorization, token request, token validation, owner-info
 * reading and link authentication. Each call has a blocking method that fills and returns an
 * M1Response. Each also has an Async twin that stores the same request, and any form body, in an
 * M1HttpRequestState and hands it to ExecuteAsync, which delivers the result to the callback.
 * Bodies are ASCII form strings, with ContentLength set from their byte count. Activation and
 * authorization are signed with a digest header built from an MD5 chain and a fresh nonce.
 * Owner-info, validation and link authentication send a Bearer token, while discovery and the
 * token request send no Authorization header.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Rebex.Net;

namespace MIMELOR.Authorization
{
    public class M1AuthHttpClient : M1HttpClient
    {
        #region Constants

        /// <summary>
        /// Filled by GenerateM1DigestAuthValue. The header has no qop, nc or cnonce fields, so the
        /// response value depends only on HA1, the nonce and HA2.
        /// </summary>
        private const string DigestAuthorizationHeader = "Digest username=\"{0}\", nonce=\"{1}\", realm=\"{2}\", uri=\"{3}\", response=\"{4}\"";  //  Format: accessId, noce, Realm, url.AbsolutePath, hashOfHa1Ha2.
        /// <summary>
        /// Sent as device_family_id in every activation body, blocking and async.
        /// </summary>
        private const string FamilyId = "dorvodor";
        /// <summary>
        /// Used both inside HA1 and as the header's realm field, so changing it alters both at
        /// once.
        /// </summary>
        private const string Realm = "auth.vendor.example";

        #endregion

        #region Discover Endpoints

        /// <summary>
        /// Asks the discovery service for the given endpoint ids with a GET and returns the filled
        /// response. A WebException is recorded on the result by HandleException instead of being
        /// thrown.
        /// </summary>
        public M1Response<M1DiscoveryResponseData> DiscoverEndpoints(Uri uri, String[] endpoints)
        {
            String query = null;

            // Each id becomes a repeated endpoints parameter, inserted as given: ids a and b give
            // endpoints=a&endpoints=b&, trailing ampersand included. With an empty array, query
            // stays null, which String.Format renders as empty, so the URL ends in a bare '?'.
            foreach(var str in endpoints)
            {
                query += String.Format("endpoints={0}&", str);
            }

            // A trailing '/' on uri is dropped before api/ is appended.
            Uri newUri = new Uri(String.Format("{0}/{1}?{2}", uri.ToString().TrimEnd('/'),"api/service/v1/discovery",query));

            var response = new M1Response<M1DiscoveryResponseData>();
            response.Request = CreateHttpWebRequest(newUri);
            // Asks for JSON because ReadResponse parses the body with Newtonsoft.Json.
            response.Request.Accept = "application/json";

            try
            {
                // ReadResponse fills Data only when the status is 200 OK; StatusCode and
                // StatusDescription are set for any response received.
                ReadResponse(response);
            }
            catch (WebException webException)
            {
                HandleException(response, webException);
            }

            return response;
        }

        /// <summary>
        /// Async twin of DiscoverEndpoints. It sets no Content, so ExecuteAsync goes straight to
        /// BeginGetResponse and the callback gets the parsed result or the recorded failure.
        /// </summary>
        public void DiscoverEndpointsAsync(Uri uri, String[] endpoints, M1HttpClientCallback<M1Response<M1DiscoveryResponseData>> callback)
        {
            String query = null;

            foreach (var str in endpoints)
            {
                query += String.Format("endpoints={0}&", str);
            }

            // Same URL rule as the blocking version; keep the two in step if the path or
            // parameters change.
            Uri newUri = new Uri(String.Format("{0}/{1}?{2}", uri.ToString().TrimEnd('/'), "api/service/v1/discovery", query));

            var state = new M1HttpRequestState<M1Response<M1DiscoveryResponseData>>
            {
                Callback = callback
            };

            state.Request = CreateHttpWebRequest(newUri);
            state.Request.Accept = "application/json";

            ExecuteAsync(state);
        }

        #endregion

        #region Activation Support

        /// <summary>
        /// Activates a device by posting its serial number and the fixed family id. The request
        /// carries a digest over POST and uri's path, keyed by accessId and secret.
        /// </summary>
        public M1Response<M1ActivationResponseData> ActivateDevice(
            Uri uri, string serialNumber, string accessId, string secret)
        {
            // Computed before the request exists, over uri.AbsolutePath only, so any query or host
            // part of uri does not enter the hash.
            string authorization = GenerateM1DigestAuthValue(uri, "POST", accessId, secret);
            string content = String.Format("serial_number={0}&device_family_id={1}", serialNumber, FamilyId);
            // ContentLength below is set from this array, and exactly these bytes are written. For
            // example, serial 123 gives a 43-byte body.
            var bytes = Encoding.ASCII.GetBytes(content);

            var response = new M1Response<M1ActivationResponseData>();
            response.Request = CreateHttpWebRequest(uri);
            response.Request.Accept = "application/json";
            response.Request.Method = "POST";
            response.Request.Headers.Add("Authorization", authorization);
            response.Request.ContentType = "application/x-www-form-urlencoded";
            response.Request.ContentLength = bytes.Length;

            try
            {
                // The body is written and the stream closed by the using block before ReadResponse
                // asks for the response.
                using (Stream requestStream = response.Request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }
                ReadResponse(response);
            }
            catch (WebException webException)
            {
                HandleException(response, webException);
            }

            return response;
        }

        /// <summary>
        /// Async twin of ActivateDevice. Storing the body in state.Content makes ExecuteAsync open
        /// the request stream, write it, and only then request the response.
        /// </summary>
        public void ActivateDeviceAsync(Uri uri, string serialNumber, string accessId, string secret,
                                        M1HttpClientCallback<M1Response<M1ActivationResponseData>> callback)
        {
            // Each call makes its own nonce, so two calls with the same arguments send different
            // headers.
            string authorization = GenerateM1DigestAuthValue(uri, "POST", accessId, secret);
            string content = String.Format("serial_number={0}&device_family_id={1}", serialNumber, FamilyId);
            var bytes = Encoding.ASCII.GetBytes(content);

            var state = new M1HttpRequestState<M1Response<M1ActivationResponseData>>
            {
                Callback = callback,
                Content = bytes
            };

            state.Request = CreateHttpWebRequest(uri);
            state.Request.Accept = "application/json";
            state.Request.Method = "POST";
            state.Request.Headers.Add("Authorization", authorization);
            state.Request.ContentType = "application/x-www-form-urlencoded";
            state.Request.ContentLength = bytes.Length;

            ExecuteAsync(state);
        }

        #endregion

        #region Authorization Support

        /// <summary>
        /// Requests an authorization code with a GET signed by the activation credentials, while
        /// accessId travels as client_id in the query. A WebException is recorded on the result
        /// instead of being thrown.
        /// </summary>
        public M1Response<M1AuthorizationResponseData> AuthorizeDevice(
            Uri uri, string accessId, string activationId, string activationSecret)
        {
            // Signed over uri's path. AbsolutePath never includes a query, so appending one below
            // does not change the signature.
            string authorization = GenerateM1DigestAuthValue(uri, "GET", activationId, activationSecret);
            string query = String.Format("response_type=code&client_id={0}&state=test", accessId);
            // Joined with '?' after uri's string form, so a path /p becomes
            // /p?response_type=code&client_id=<accessId>&state=test; state is always the literal
            // test.
            Uri newUri = new Uri(String.Format("{0}?{1}", uri, query));

            var response = new M1Response<M1AuthorizationResponseData>();
            response.Request = CreateHttpWebRequest(newUri);
            response.Request.Accept = "application/json";
            response.Request.ContentType = "application/x-www-form-urlencoded";
            response.Request.Headers.Add("Authorization", authorization);

            try
            {
                ReadResponse(response);
            }
            catch (WebException webException)
            {
                HandleException(response, webException);
            }

            return response;
        }

        /// <summary>
        /// Async twin of AuthorizeDevice. With no Content in state, ExecuteAsync skips the upload
        /// and goes straight to BeginGetResponse.
        /// </summary>
        public void AuthorizeDeviceAsync(Uri uri, string accessId, string activationId, string activationSecret,
                                         M1HttpClientCallback<M1Response<M1AuthorizationResponseData>> callback)
        {
            string authorization = GenerateM1DigestAuthValue(uri, "GET", activationId, activationSecret);
            string query = String.Format("response_type=code&client_id={0}&state=test", accessId);
            Uri newUri = new Uri(String.Format("{0}?{1}", uri, query));

            var state = new M1HttpRequestState<M1Response<M1AuthorizationResponseData>>
            {
                Callback = callback
            };

            state.Request = CreateHttpWebRequest(newUri);
            state.Request.Accept = "application/json";
            state.Request.ContentType = "application/x-www-form-urlencoded";
            state.Request.Headers.Add("Authorization", authorization);

            ExecuteAsync(state);
        }

        #endregion

        #region Read Owner Info Support

        /// <summary>
        /// Posts a serial number under a Bearer access token and returns the owner data. The body
        /// is written before the response is read.
        /// </summary>
        public M1Response<M1ReadOwnerInfoResponseData> ReadOwnerInfo(
            Uri uri, string serialNumber, string accessToken)
        {
            string content = String.Format("serial_number={0}", serialNumber);
            var bytes = Encoding.ASCII.GetBytes(content);

            var response = new M1Response<M1ReadOwnerInfoResponseData>();
            response.Request = CreateHttpWebRequest(uri);
            response.Request.Accept = "application/json";
            response.Request.Method = "POST";
            response.Request.Headers.Add("Authorization", String.Format("Bearer {0}", accessToken));
            response.Request.ContentType = "application/x-www-form-urlencoded";
            response.Request.ContentLength = bytes.Length;

            try
            {
                using (Stream requestStream = response.Request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }
                ReadResponse(response);
            }
            catch (WebException webException)
            {
                HandleException(response, webException);
            }

            return response;
        }

        /// <summary>
        /// Async twin of ReadOwnerInfo. The body travels in state.Content and is uploaded by the
        /// OnGetRequestStream and OnWriteRequestStream chain.
        /// </summary>
        public void ReadOwnerInfoAsync(Uri uri, string serialNumber, string accessToken,
                                       M1HttpClientCallback<M1Response<M1ReadOwnerInfoResponseData>> callback)
        {
            string content = String.Format("serial_number={0}", serialNumber);
            var bytes = Encoding.ASCII.GetBytes(content);

            var state = new M1HttpRequestState<M1Response<M1ReadOwnerInfoResponseData>>
            {
                Callback = callback,
                Content = bytes
            };

            state.Request = CreateHttpWebRequest(uri);
            state.Request.Accept = "application/json";
            state.Request.Method = "POST";
            state.Request.Headers.Add("Authorization", String.Format("Bearer {0}", accessToken));
            state.Request.ContentType = "application/x-www-form-urlencoded";
            state.Request.ContentLength = bytes.Length;

            ExecuteAsync(state);
        }

        #endregion

        #region Request Token Support

        /// <summary>
        /// Exchanges an authorization code for tokens, with grant_type=authorization_code and
        /// accessId as client_id. No Authorization header is sent, so the body's code and client id
        /// are the only credentials.
        /// </summary>
        public M1Response<M1TokenResponseData> RequestToken(Uri uri, string authorizationCode, string accessId)
        {
            string content = String.Format("grant_type=authorization_code&client_id={0}&code={1}",
                                            accessId, authorizationCode);
            var bytes = Encoding.ASCII.GetBytes(content);

            var response = new M1Response<M1TokenResponseData>();
            response.Request = CreateHttpWebRequest(uri);
            response.Request.Accept = "application/json";
            response.Request.Method = "POST";
            response.Request.ContentType = "application/x-www-form-urlencoded";
            response.Request.ContentLength = bytes.Length;

            try
            {
                using (Stream requestStream = response.Request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }
                ReadResponse(response);
            }
            catch (WebException webException)
            {
                HandleException(response, webException);
            }

            return response;
        }

        /// <summary>
        /// Async twin of RequestToken; keep the body format identical to the blocking version.
        /// </summary>
        public void RequestTokenAsync(Uri uri, string authorizationCode, string accessId,
                                      M1HttpClientCallback<M1Response<M1TokenResponseData>> callback)
        {
            string content = String.Format("grant_type=authorization_code&client_id={0}&code={1}",
                                            accessId, authorizationCode);
            var bytes = Encoding.ASCII.GetBytes(content);

            var state = new M1HttpRequestState<M1Response<M1TokenResponseData>>
            {
                Callback = callback,
                Content = bytes
            };

            state.Request = CreateHttpWebRequest(uri);
            state.Request.Accept = "application/json";
            state.Request.Method = "POST";
            state.Request.ContentType = "application/x-www-form-urlencoded";
            state.Request.ContentLength = bytes.Length;

            ExecuteAsync(state);
        }

        #endregion

        #region Validate Token Support

        /// <summary>
        /// Validates a token for a scope. The token is sent twice, as the Bearer header and as
        /// access_token in the body.
        /// </summary>
        public M1Response<M1ValidateTokenResponseData> ValidateToken(Uri uri, string accessToken, string scope)
        {
            // Values are inserted as given: token t and scope s give access_token=t&scope=s.
            string content = String.Format("access_token={0}&scope={1}", accessToken, scope);
            var bytes = Encoding.ASCII.GetBytes(content);

            var response = new M1Response<M1ValidateTokenResponseData>();
            response.Request = CreateHttpWebRequest(uri);
            response.Request.Accept = "application/json";
            response.Request.Method = "POST";
            response.Request.Headers.Add("Authorization", String.Format("Bearer {0}", accessToken));
            response.Request.ContentType = "application/x-www-form-urlencoded";
            response.Request.ContentLength = bytes.Length;

            try
            {
                using (Stream requestStream = response.Request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }
                ReadResponse(response);
            }
            catch (WebException webException)
            {
                HandleException(response, webException);
            }

            return response;
        }

        public void ValidateTokenAsync(Uri uri, string accessToken, string scope,
                                       M1HttpClientCallback<M1Response<M1ValidateTokenResponseData>> callback)
        {
            string content = String.Format("access_token={0}&scope={1}", accessToken, scope);
            var bytes = Encoding.ASCII.GetBytes(content);

            var state = new M1HttpRequestState<M1Response<M1ValidateTokenResponseData>>
            {
                Callback = callback,
                Content = bytes
            };

            state.Request = CreateHttpWebRequest(uri);
            state.Request.Accept = "application/json";
            state.Request.Method = "POST";
            state.Request.Headers.Add("Authorization", String.Format("Bearer {0}", accessToken));
            state.Request.ContentType = "application/x-www-form-urlencoded";
            state.Request.ContentLength = bytes.Length;

            ExecuteAsync(state);
        }

        #endregion

        #region Authentication Support
        /// <summary>
        /// Posts eight fields from requestData under a Bearer token to authenticate a device link.
        /// Placeholders {0} to {7} follow the argument order below, so EicSession lands in
        /// eic_session_id and reordering either side mismatches the fields.
        /// </summary>
        public M1Response<M1AuthenticateLinkResponseData> AuthenticateLink(
            Uri uri, string accessToken, M1AuthenticateLinkRequestData requestData)
        {
            string content = String.Format(
              "serial_number={0}&bundle_access_id={1}&oem_id={2}&owner_admin_synch_id={3}&" +
              "owner_admin_synch_type_id={4}&owner_pin={5}&vin={6}&eic_session_id={7}",
              requestData.SerialNumber, requestData.BundleAccessId, requestData.OemId,
              requestData.OwnerAdminSynchId, requestData.OwnerAdminSynchTypeId, requestData.OwnerPin,
              requestData.Vin, requestData.EicSession);
            var bytes = Encoding.ASCII.GetBytes(content);

            var response = new M1Response<M1AuthenticateLinkResponseData>();
            response.Request = CreateHttpWebRequest(uri);
            response.Request.Accept = "application/json";
            response.Request.Method = "POST";
            response.Request.Headers.Add("Authorization", String.Format("Bearer {0}", accessToken));
            response.Request.ContentType = "application/x-www-form-urlencoded";
            response.Request.ContentLength = bytes.Length;

            try
            {
                using (Stream requestStream = response.Request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }
                ReadResponse(response);
            }
            catch (WebException webException)
            {
                HandleException(response, webException);
            }

            return response;
        }

        /// <summary>
        /// Async twin of AuthenticateLink. The format string and argument order must stay identical
        /// to the blocking version.
        /// </summary>
        public void AuthenticateLinkAsync(Uri uri, string accessToken, M1AuthenticateLinkRequestData requestData,
                                          M1HttpClientCallback<M1Response<M1AuthenticateLinkResponseData>> callback)
        {
            string content = String.Format(
              "serial_number={0}&bundle_access_id={1}&oem_id={2}&owner_admin_synch_id={3}&" +
              "owner_admin_synch_type_id={4}&owner_pin={5}&vin={6}&eic_session_id={7}",
              requestData.SerialNumber, requestData.BundleAccessId, requestData.OemId,
              requestData.OwnerAdminSynchId, requestData.OwnerAdminSynchTypeId, requestData.OwnerPin,
              requestData.Vin, requestData.EicSession);
            var bytes = Encoding.ASCII.GetBytes(content);

            var state = new M1HttpRequestState<M1Response<M1AuthenticateLinkResponseData>>
            {
                Callback = callback,
                Content = bytes
            };

            state.Request = CreateHttpWebRequest(uri);
            state.Request.Accept = "application/json";
            state.Request.Method = "POST";
            state.Request.Headers.Add("Authorization", String.Format("Bearer {0}", accessToken));
            state.Request.ContentType = "application/x-www-form-urlencoded";
            state.Request.ContentLength = bytes.Length;

            ExecuteAsync(state);
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Computes the digest response as HA1 = MD5(ha1input), HA2 = MD5(ha2input), then MD5 of
        /// "HA1:nonce:HA2". Each hash becomes 32 uppercase hex digits. One MD5 instance serves all
        /// three hashes, since each ComputeHash call starts fresh.
        /// </summary>
        private static string CalculateM1DigestAuthorizationHeader(string ha1input, string ha2input, string nonce)
        {
            using (var md5 = MD5.Create())
            {
                #region Calculate Ha1
                var bytes = Encoding.ASCII.GetBytes(ha1input);
                var hash = md5.ComputeHash(bytes);
                // BitConverter yields text like FF-0A-..., and removing the hyphens leaves 32 hex
                // characters. The final hash covers this exact text, so its case and format change
                // the result.
                var ha1 = BitConverter.ToString(hash).Replace("-", "").ToUpper();
                #endregion

                #region Calculate Ha2
                bytes = Encoding.ASCII.GetBytes(ha2input);
                hash = md5.ComputeHash(bytes);
                var ha2 = BitConverter.ToString(hash).Replace("-", "").ToUpper();
                #endregion

                #region Calculate Ha1:Ha2, Calculate MD5
                // HA1 and HA2 enter here as hex text, not raw bytes, joined around the nonce by
                // colons.
                bytes = Encoding.ASCII.GetBytes(String.Format("{0}:{1}:{2}", ha1, nonce, ha2));
                hash = md5.ComputeHash(bytes);
                return BitConverter.ToString(hash).Replace("-", "").ToUpper();
                #endregion
            }
        }

        /// <summary>
        /// Builds the full Authorization value: HA1 over accessId:Realm:secret, HA2 over
        /// method:path, a new nonce, then the formatted header. The nonce is made once so that the
        /// hash and the header's nonce field carry the same value.
        /// </summary>
        private static string GenerateM1DigestAuthValue(Uri uri, String httpMethod, String accessId, String secret)
        {
            String ha1input = String.Format("{0}:{1}:{2}", accessId, Realm, secret);
            // Only AbsolutePath is hashed, and the header's uri field repeats that same path.
            String ha2input = String.Format("{0}:{1}", httpMethod, uri.AbsolutePath);
            String nonce = GenerateNonce();
            String hashOfHa1Ha2 = CalculateM1DigestAuthorizationHeader(ha1input, ha2input, nonce);

            return String.Format(DigestAuthorizationHeader, accessId, nonce, Realm, uri.AbsolutePath, hashOfHa1Ha2);
        }

        /// <summary>
        /// Takes a new GUID, removes braces and hyphens, and keeps the first 15 of its 32 lowercase
        /// hex characters. For example, 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes
        /// 3f2504e04f8911d.
        /// </summary>
        private static string GenerateNonce()
        {
            string nonce = Guid.NewGuid().ToString();
            nonce = nonce.Replace("{", String.Empty);
            nonce = nonce.Replace("}", String.Empty);
            nonce = nonce.Replace("-", String.Empty);
            return nonce.ToString().Substring(0, 15);
        }
        #endregion
    }
}
