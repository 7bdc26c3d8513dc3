/*
 * Shape of the JSON from the ISS sign call: a UTC timestamp and link data, whose content carries a
 * status code plus the challenge response and session id.
 */
using System;
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
	public class IssSignResponseData
	{
		[JsonProperty("link_data")]
		public IssSignLinkData LinkData { get; set; }

		[JsonProperty("response_date_time_utc")]
		public DateTime ResponseDateTimeUtc { get; set; }
	}

	public class IssSignLinkData
	{
		[JsonProperty("link_response_status_code")]
		public IssHttpStatusCode LinkResponseStatusCode { get; set; }

		[JsonProperty("link_response_content")]
		public IssSignResponseContent LinkResponseContent { get; set; }
	}

	public class IssSignResponseContent : IssResponseContent
	{
		/// <summary>
		/// The JSON key sgwChallengeResponse binds to the shorter property name ChallengeResponse.
		/// </summary>
		[JsonProperty("sgwChallengeResponse")]
		public string ChallengeResponse { get; set; }

		[JsonProperty("sessionID")]
		public string SessionId { get; set; }
	}
}
