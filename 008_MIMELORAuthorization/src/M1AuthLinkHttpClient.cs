/*
 * Builds and sends the HTTP calls for endpoint discovery and the ISS link services (authenticate,
 * initiate, logout, refresh token, sign) through the Rebex request type. Each synchronous method
 * creates an M1Response, sets up its request, writes any form body, then lets ReadResponse fill
 * the response, catching only WebException and passing it to HandleException so the response
 * object is still returned. Each Async variant builds the same request but puts the callback and
 * body into an M1HttpRequestState for ExecuteAsync and returns nothing. Every ISS call sends a
 * token from GenerateIssAuthorizationToken as a Bearer header.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Rebex.Net;

namespace MIMELOR.Authorization
{
	public class M1AuthLinkHttpClient : M1HttpClient
	{
		/// <summary>
		/// Synchronous discovery: a request with no body and no method set, carrying one endpoints
		/// parameter per name and parsed into M1LinkDiscoveryResponseData.
		/// </summary>
		public M1Response<M1LinkDiscoveryResponseData> DiscoverEndpoints(Uri uri, string[] endpoints)
		{
			// Starts as null, not empty; concatenation treats null as empty, and with no names the
			// query stays null, which String.Format writes as nothing, so the URI ends in a bare
			// '?'. The endpoints array itself must not be null or the loop throws.
			string endpointsQuery = null;
			foreach (var endpointName in endpoints)
			{
				// Each name adds "endpoints=name&", so {"a","b"} gives "endpoints=a&endpoints=b&"
				// with a trailing '&'.
				endpointsQuery += string.Format("endpoints={0}&", endpointName);
			}
			// A trailing '/' on uri is dropped before api/ is appended.
			var endpoint = new Uri(string.Format("{0}/{1}?{2}", uri.ToString().TrimEnd('/'), "api/service/v1/discovery", endpointsQuery));
			var response = new M1Response<M1LinkDiscoveryResponseData>();
			response.Request = CreateHttpWebRequest(endpoint);
			response.Request.Accept = "application/json";
			// Only WebException is caught; any other exception from the request or ReadResponse
			// reaches the caller.
			try
			{
				ReadResponse<M1LinkDiscoveryResponseData>(response);
			}
			catch (System.Net.WebException e)
			{
				// The failure goes to HandleException together with the response, so the caller
				// still gets this object back rather than an exception.
				HandleException(response, e);
			}
			return response;
		}

		/// <summary>
		/// Builds the same URL as DiscoverEndpoints but returns at once; the callback is stored in
		/// the state handed to ExecuteAsync, and no Content is set because the call sends no body.
		/// </summary>
		public void DiscoverEndpointsAsync(Uri uri, string[] endpoints, M1HttpClientCallback<M1Response<M1LinkDiscoveryResponseData>> callback)
		{
			string endpointsQuery = null;
			foreach (var endpointName in endpoints)
			{
				endpointsQuery += string.Format("endpoints={0}&", endpointName);
			}
			var endpoint = new Uri(string.Format("{0}/{1}?{2}", uri.ToString().TrimEnd('/'), "api/service/v1/discovery", endpointsQuery));
			var state = new M1HttpRequestState<M1Response<M1LinkDiscoveryResponseData>>() { Callback = callback };
			state.Request = CreateHttpWebRequest(endpoint);
			state.Request.Accept = "application/json";
			ExecuteAsync<M1LinkDiscoveryResponseData>(state);
		}

		#region IssLinkServices

		/// <summary>
		/// Posts a form with device, bundle, OEM, gateway, VIN, EIC session and country values plus
		/// the authorization token, and parses the reply into IssAuthenticateResponseData.
		/// </summary>
		public M1Response<IssAuthenticateResponseData> Authenticate(Uri uri, IssRequestData requestData, IssLinkData linkData)
		{
			// Empty when OemId, LinkId or DeviceSerialNumber is null or empty, in which case both
			// the header and the authorization field carry just "Bearer ".
			var authTokenString = GenerateIssAuthorizationToken(linkData.OemId, requestData.LinkId, requestData.DeviceSerialNumber);

			const string formatString =
				"serial_number={0}&bundle_access_id={1}&oem_id={2}&secure_gateway_id={3}&vin={4}" +
				"&eic_session_id={5}&country_code={6}&authorization={7}";
			// A null argument formats as empty text, so a missing value is sent as its field name
			// followed by '=' and nothing else.
			var content = String.Format(
				formatString,
				requestData.DeviceSerialNumber,
				requestData.BundleAccessId,
				linkData.OemId,
				linkData.SecureGatewayId,
				linkData.Vin,
				linkData.EicSessionId,
				requestData.CountryCode,
				$"Bearer {authTokenString}");

			// UTF-8, so ContentLength below is the byte count; a value with non-ASCII letters
			// makes it larger than content.Length.
			var formBytes = Encoding.UTF8.GetBytes(content);

			var response = new M1Response<IssAuthenticateResponseData>();
			response.Request = CreateHttpWebRequest(uri);
			response.Request.Accept = "application/json";
			response.Request.Method = "POST";
			response.Request.Headers.Add("Authorization", $"Bearer {authTokenString}");
			response.Request.ContentType = "application/x-www-form-urlencoded";
			// ContentLength must equal the bytes written to the stream below, which is why it
			// comes from formBytes and not from the string.
			response.Request.ContentLength = formBytes.Length;

			try
			{
				// Disposing the stream ends the body before ReadResponse reads the reply; a
				// WebException thrown while opening or writing the stream falls into the same
				// catch.
				using (var stream = response.Request.GetRequestStream())
				{
					stream.Write(formBytes, 0, formBytes.Length);
				}

				ReadResponse(response);
			}
			catch (System.Net.WebException e)
			{
				HandleException(response, e);
			}
			return response;
		}

		/// <summary>
		/// Async Authenticate: same token, body and headers, but the encoded body is kept in
		/// state.Content next to the callback and handed to ExecuteAsync instead of being written
		/// here.
		/// </summary>
		public void AuthenticateAsync(
			Uri uri,
			IssRequestData requestData,
			IssLinkData linkData,
			M1HttpClientCallback<M1Response<IssAuthenticateResponseData>> callback)
		{
			var authTokenString = GenerateIssAuthorizationToken(linkData.OemId, requestData.LinkId, requestData.DeviceSerialNumber);

			const string formatString =
				"serial_number={0}&bundle_access_id={1}&oem_id={2}&secure_gateway_id={3}&vin={4}" +
				"&eic_session_id={5}&country_code={6}&authorization={7}";
			var content = String.Format(
				formatString,
				requestData.DeviceSerialNumber,
				requestData.BundleAccessId,
				linkData.OemId,
				linkData.SecureGatewayId,
				linkData.Vin,
				linkData.EicSessionId,
				requestData.CountryCode,
				$"Bearer {authTokenString}");

			var state = new M1HttpRequestState<M1Response<IssAuthenticateResponseData>>()
			{
				Callback = callback,
				Content = Encoding.UTF8.GetBytes(content)
			};
			state.Request = CreateHttpWebRequest(uri);
			state.Request.Accept = "application/json";
			state.Request.Method = "POST";
			state.Request.Headers.Add("Authorization", $"Bearer {authTokenString}");
			state.Request.ContentType = "application/x-www-form-urlencoded";
			// Taken from state.Content, the same UTF-8 bytes, so the declared length matches the
			// body.
			state.Request.ContentLength = state.Content.Length;
			ExecuteAsync(state);
		}

		/// <summary>
		/// Like Authenticate, but the last form field is link_data, a JSON object carrying the id
		/// token and the ECU, policy, VIN and tool values; the reply parses into
		/// IssInitiateResponseData.
		/// </summary>
		public M1Response<IssInitiateResponseData> Initiate(Uri uri, IssRequestData requestData, IssLinkData linkData,  string idToken)
		{
			var authTokenString = GenerateIssAuthorizationToken(linkData.OemId, requestData.LinkId, requestData.DeviceSerialNumber);

			// Anonymous-type member names become the lowercase JSON keys; Json.NET writes null
			// members as null by default, so no key is dropped.
			var ldString = JsonConvert.SerializeObject(new
			{
				idtoken = idToken,
				oemid = linkData.OemId,
				ecupkiuuid = linkData.EcuPkiUuid,
				ecuserialnumber = linkData.EcuSerialNumber,
				policytype = linkData.PolicyType,
				vin = linkData.Vin,
				toolmfguuid = linkData.ToolMfgUuid,
				toolmodeluuid = linkData.ToolModelUuid,
				toolserialnumber = linkData.ToolSerialNumber
			});

			const string formatString =
				"serial_number={0}&bundle_access_id={1}&oem_id={2}&secure_gateway_id={3}&vin={4}" +
				"&eic_session_id={5}&country_code={6}&link_data={7}";
			var content = String.Format(
				formatString,
				requestData.DeviceSerialNumber,
				requestData.BundleAccessId,
				linkData.OemId,
				linkData.SecureGatewayId,
				linkData.Vin,
				linkData.EicSessionId,
				requestData.CountryCode,
				ldString);

			var formBytes = Encoding.UTF8.GetBytes(content);

			var response = new M1Response<IssInitiateResponseData>();
			response.Request = CreateHttpWebRequest(uri);
			response.Request.Accept = "application/json";
			response.Request.Method = "POST";
			response.Request.Headers.Add("Authorization", $"Bearer {authTokenString}");
			response.Request.ContentType = "application/x-www-form-urlencoded";
			response.Request.ContentLength = formBytes.Length;

			try
			{
				using (var stream = response.Request.GetRequestStream())
				{
					stream.Write(formBytes, 0, formBytes.Length);
				}

				ReadResponse(response);
			}
			catch (System.Net.WebException e)
			{
				HandleException(response, e);
			}
			return response;
		}

		/// <summary>
		/// Async Initiate: same link_data JSON and form as Initiate, with the body stored in the
		/// state and the result delivered to callback.
		/// </summary>
		public void InitiateAsync(Uri uri, IssRequestData requestData,  IssLinkData linkData, string idToken, M1HttpClientCallback<M1Response<IssInitiateResponseData>> callback)
		{
			var authTokenString = GenerateIssAuthorizationToken(linkData.OemId, requestData.LinkId, requestData.DeviceSerialNumber);

			var ldString = JsonConvert.SerializeObject(new
			{
				idtoken = idToken,
				oemid = linkData.OemId,
				ecupkiuuid = linkData.EcuPkiUuid,
				ecuserialnumber = linkData.EcuSerialNumber,
				policytype = linkData.PolicyType,
				vin = linkData.Vin,
				toolmfguuid = linkData.ToolMfgUuid,
				toolmodeluuid = linkData.ToolModelUuid,
				toolserialnumber = linkData.ToolSerialNumber
			});

			const string formatString =
				"serial_number={0}&bundle_access_id={1}&oem_id={2}&secure_gateway_id={3}&vin={4}" +
				"&eic_session_id={5}&country_code={6}&link_data={7}";
			var content = String.Format(
				formatString,
				requestData.DeviceSerialNumber,
				requestData.BundleAccessId,
				linkData.OemId,
				linkData.SecureGatewayId,
				linkData.Vin,
				linkData.EicSessionId,
				requestData.CountryCode,
				ldString);

			var state = new M1HttpRequestState<M1Response<IssInitiateResponseData>>()
			{
				Callback = callback,
				Content = Encoding.UTF8.GetBytes(content)
			};
			state.Request = CreateHttpWebRequest(uri);
			state.Request.Accept = "application/json";
			state.Request.Method = "POST";
			state.Request.Headers.Add("Authorization", $"Bearer {authTokenString}");
			state.Request.ContentType = "application/x-www-form-urlencoded";
			state.Request.ContentLength = state.Content.Length;
			ExecuteAsync(state);
		}

		/// <summary>
		/// Posts the common form with link_data holding only the id token and parses the reply into
		/// IssLogoutResponseData.
		/// </summary>
		public M1Response<IssLogoutResponseData> Logout(Uri uri, IssRequestData requestData, IssLinkData linkData, string idToken)
		{
			var authTokenString = GenerateIssAuthorizationToken(linkData.OemId, requestData.LinkId, requestData.DeviceSerialNumber);

			string ldString = JsonConvert.SerializeObject(new
			{
				idtoken = idToken
			});

			const string formatString =
				"serial_number={0}&bundle_access_id={1}&oem_id={2}&secure_gateway_id={3}&vin={4}" +
				"&eic_session_id={5}&country_code={6}&link_data={7}";
			var content = String.Format(
				formatString,
				requestData.DeviceSerialNumber,
				requestData.BundleAccessId,
				linkData.OemId,
				linkData.SecureGatewayId,
				linkData.Vin,
				linkData.EicSessionId,
				requestData.CountryCode,
				ldString);
			
			// ASCII, unlike the UTF-8 of Authenticate, Initiate and Sign: any non-ASCII character
			// becomes '?', and the byte count always equals content.Length.
			var formBytes = Encoding.ASCII.GetBytes(content);

			var response = new M1Response<IssLogoutResponseData>();
			response.Request = CreateHttpWebRequest(uri);
			response.Request.Accept = "application/json";
			response.Request.Method = "POST";
			response.Request.Headers.Add("Authorization", $"Bearer {authTokenString}");
			response.Request.ContentType = "application/x-www-form-urlencoded";
			response.Request.ContentLength = formBytes.Length;

			try
			{
				using (var stream = response.Request.GetRequestStream())
				{
					stream.Write(formBytes, 0, formBytes.Length);
				}

				ReadResponse(response);
			}
			catch (System.Net.WebException e)
			{
				HandleException(response, e);
			}
			return response;
		}

		/// <summary>
		/// Same form as Logout, but link_data carries the refresh token under the refreshtoken key;
		/// the reply parses into IssRefreshTokenResponseData with IdToken and ExpiresIn.
		/// </summary>
		public M1Response<IssRefreshTokenResponseData> RefreshToken(Uri uri, IssRequestData requestData, IssLinkData linkData, string refreshToken)
		{
			string authTokenString = GenerateIssAuthorizationToken(linkData.OemId, requestData.LinkId, requestData.DeviceSerialNumber); ;
			var ldString = JsonConvert.SerializeObject(new
			{
				refreshtoken = refreshToken
			});

			const string formatString =
				"serial_number={0}&bundle_access_id={1}&oem_id={2}&secure_gateway_id={3}&vin={4}" +
				"&eic_session_id={5}&country_code={6}&link_data={7}";
			var content = String.Format(
				formatString,
				requestData.DeviceSerialNumber,
				requestData.BundleAccessId,
				linkData.OemId,
				linkData.SecureGatewayId,
				linkData.Vin,
				linkData.EicSessionId,
				requestData.CountryCode,
				ldString);
			
			var formBytes = Encoding.ASCII.GetBytes(content);

			var response = new M1Response<IssRefreshTokenResponseData>();
			response.Request = CreateHttpWebRequest(uri);
			response.Request.Accept = "application/json";
			response.Request.Method = "POST";
			response.Request.Headers.Add("Authorization", $"Bearer {authTokenString}");
			response.Request.ContentType = "application/x-www-form-urlencoded";
			response.Request.ContentLength = formBytes.Length;

			try
			{
				using (var stream = response.Request.GetRequestStream())
				{
					stream.Write(formBytes, 0, formBytes.Length);
				}

				ReadResponse(response);
			}
			catch (System.Net.WebException e)
			{
				HandleException(response, e);
			}
			return response;
		}

		/// <summary>
		/// Posts link_data with the id token, OEM id, ECU challenge, session id and tool values,
		/// and parses the reply into IssSignResponseData with the challenge response and session
		/// id.
		/// </summary>
		public M1Response<IssSignResponseData> Sign(Uri uri, IssRequestData requestData, IssLinkData linkData, string idToken)
		{
			var authTokenString = GenerateIssAuthorizationToken(linkData.OemId, requestData.LinkId,
				requestData.DeviceSerialNumber);

			var ldString = JsonConvert.SerializeObject(new
			{
				idtoken = idToken,
				oemid = linkData.OemId,
				ecuchallenge = System.Uri.EscapeDataString(linkData.EcuChallenge),
				sessionid = System.Uri.EscapeDataString(linkData.SessionId),
				toolmfguuid = linkData.ToolMfgUuid,
				toolmodeluuid = linkData.ToolModelUuid,
				toolserialnumber= linkData.ToolSerialNumber
			});

			const string formatString =
				"serial_number={0}&bundle_access_id={1}&oem_id={2}&secure_gateway_id={3}&vin={4}" +
				"&eic_session_id={5}&country_code={6}&link_data={7}";
			var content = String.Format(
				formatString,
				requestData.DeviceSerialNumber,
				requestData.BundleAccessId,
				linkData.OemId,
				linkData.SecureGatewayId,
				linkData.Vin,
				linkData.EicSessionId,
				requestData.CountryCode,
				ldString);

			var formBytes = Encoding.UTF8.GetBytes(content);

			var response = new M1Response<IssSignResponseData>();
			response.Request = CreateHttpWebRequest(uri);
			response.Request.Accept = "application/json";
			response.Request.Method = "POST";
			response.Request.Headers.Add("Authorization", $"Bearer {authTokenString}");
			response.Request.ContentType = "application/x-www-form-urlencoded";
			response.Request.ContentLength = formBytes.Length;

			try
			{
				using (var stream = response.Request.GetRequestStream())
				{
					stream.Write(formBytes, 0, formBytes.Length);
				}

				ReadResponse(response);
			}
			catch (System.Net.WebException e)
			{
				HandleException(response, e);
			}
			return response;
		}

		/// <summary>
		/// Async Sign: same escaping and form as Sign, with the body stored in the state and the
		/// result passed to callback.
		/// </summary>
		public void SignAsync(Uri uri, IssRequestData requestData, IssLinkData linkData, string idToken, M1HttpClientCallback<M1Response<IssSignResponseData>> callback)
		{
			var authTokenString = GenerateIssAuthorizationToken(linkData.OemId, requestData.LinkId, requestData.DeviceSerialNumber);

			var ldString = JsonConvert.SerializeObject(new
			{
				idtoken = idToken,
				oemid = linkData.OemId,
				ecuchallenge = System.Uri.EscapeDataString(linkData.EcuChallenge),
				sessionid = System.Uri.EscapeDataString(linkData.SessionId),
				toolmfguuid = linkData.ToolMfgUuid,
				toolmodeluuid = linkData.ToolModelUuid,
				toolserialnumber = linkData.ToolSerialNumber
			});

			const string formatString =
				"serial_number={0}&bundle_access_id={1}&oem_id={2}&secure_gateway_id={3}&vin={4}" +
				"&eic_session_id={5}&country_code={6}&link_data={7}";
			var content = String.Format(
				formatString,
				requestData.DeviceSerialNumber,
				requestData.BundleAccessId,
				linkData.OemId,
				linkData.SecureGatewayId,
				linkData.Vin,
				linkData.EicSessionId,
				requestData.CountryCode,
				ldString);

			var state = new M1HttpRequestState<M1Response<IssSignResponseData>>()
			{
				Callback = callback,
				Content = Encoding.UTF8.GetBytes(content)
			};
			state.Request = CreateHttpWebRequest(uri);
			state.Request.Accept = "application/json";
			state.Request.Method = "POST";
			state.Request.Headers.Add("Authorization", $"Bearer {authTokenString}");
			state.Request.ContentType = "application/x-www-form-urlencoded";
			state.Request.ContentLength = state.Content.Length;
			ExecuteAsync(state);
		}

		/// <summary>
		/// Builds the bearer value shared by every ISS call from three ids; no other link field
		/// goes into it.
		/// </summary>
		private static string GenerateIssAuthorizationToken(string oemId, string linkId, string serialNumber)
		{
			// If any of the three is missing, the result is an empty string rather than a partial
			// token.
			if (string.IsNullOrEmpty(oemId) || string.IsNullOrEmpty(linkId) || string.IsNullOrEmpty(serialNumber))
			{
				return string.Empty;
			}

			// The ids are joined with '|', so "A", "B", "C" gives "A|B|C", which Base64 turns into
			// "QXxCfEM=".
			var authString = oemId + "|" + linkId + "|"
				+ serialNumber;
			// Base64 is an encoding, so the ids can be read back from the header; non-ASCII
			// characters become '?' before encoding.
			var tokenString = Convert.ToBase64String(Encoding.ASCII.GetBytes(authString));

			return tokenString;
		}

		#endregion IssLinkServices
	}
}
