/*
 * Models the JSON that an ISS refresh-token call returns: a UTC timestamp plus link data, which
 * pairs a status code from IssHttpStatusCode with content holding an id token and expiry. The enum
 * gives names to the numeric status codes the link data carries.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
	public enum IssHttpStatusCode
	{
		Success = 200,

		/// <summary>
		/// OK is an alias of Success, so both names stand for 200.
		/// </summary>
		OK = Success,

		MalformedRequest = 400,

		Unauthorized = 401,

		AccessDenied = 403,

		ServiceTimeout = 502,

		OemError = 503,

		EndpointTimeout = 504,

		/// <summary>
		/// AutoAuthError uses 450, a code outside the standard HTTP set.
		/// </summary>
		AutoAuthError = 450
	}

	public class IssRefreshTokenResponseData
	{
		[JsonProperty("link_data")]
		public IssRefreshTokenLinkData LinkData { get; set; }

		[JsonProperty("response_date_time_utc")]
		public DateTime ResponseDateTimeUtc { get; set; }
	}

	public class IssRefreshTokenLinkData
	{
		[JsonProperty("link_response_status_code")]
		public IssHttpStatusCode LinkResponseStatusCode { get; set; }

		[JsonProperty("link_response_content")]
		public IssRefreshTokenResponseContent LinkResponseContent { get; set; }
	}

	public class IssRefreshTokenResponseContent : IssResponseContent
	{
		[JsonProperty("IdToken")]
		public string IdToken { get; set; }

		/// <summary>
		/// ExpiresIn stays a string and is not parsed into a number or time span.
		/// </summary>
		[JsonProperty("ExpiresIn")]
		public string ExpiresIn { get; set; }
	}
}
