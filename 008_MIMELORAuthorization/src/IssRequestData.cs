/*
 * Device and link identifiers that the ISS link calls read to build form fields and the
 * authorization token.
 */
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
	public class IssRequestData
	{
		public string DeviceSerialNumber { get; set; }

		public string BundleAccessId { get; set; }

		public string CountryCode { get; set; }

		public string LinkId { get; set; }
	}
}
