/*
 * Request and response data for link calls. M1AuthenticateLinkRequestData and IssLinkData carry no
 * JSON attributes and are filled by the caller, while M1AuthorizationResponseData binds a redirect
 * URI, code and state from JSON.
 */
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
	public class M1AuthenticateLinkRequestData
	{
		public string SerialNumber { get; set; }
		public string BundleAccessId { get; set; }
		public string OemId { get; set; }
		public string OwnerAdminSynchId { get; set; }
		public string OwnerAdminSynchTypeId { get; set; }
		public string OwnerPin { get; set; }
		public string Vin { get; set; }
		public string EicSession { get; set; }
	}

	public class M1AuthorizationResponseData
	{
		[JsonProperty("RedirectUri")]
		public string RedirectUri { get; set; }

		[JsonProperty("code")]
		public string Code { get; set; }

		[JsonProperty("state")]
		public string State { get; set; }
	}	

	/// <summary>
	/// Supplies the OEM, gateway, VIN, session, ECU and tool values that M1AuthLinkHttpClient
	/// copies into form fields and link_data JSON.
	/// </summary>
	public class IssLinkData
	{
		/// <summary>
		/// EcuChallenge and SessionId must be non-null before Sign or SignAsync, because both are
		/// percent-escaped there.
		/// </summary>
		public string EcuChallenge { get; set; }
		public string EcuPkiUuid { get; set; }
		public string EcuSerialNumber { get; set; }
		public string EicSessionId { get; set; }
		public string OemId { get; set; }
		public string PolicyType { get; set; }
		public string SecureGatewayId { get; set; }
		public string SessionId { get; set; }
		public string ToolMfgUuid { get; set; }
		public string ToolModelUuid { get; set; }
		public string ToolSerialNumber { get; set; }
		public string Vin { get; set; }
	}
}
