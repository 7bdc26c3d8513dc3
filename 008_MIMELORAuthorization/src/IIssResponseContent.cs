/*
 * Contract for the error code, error description and message fields that response content types
 * expose.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
	public interface IIssResponseContent
	{
		string ErrorCode { get; set; }

		string ErrorDescription { get; set; }

		string Message { get; set; }
	}
}
