/*
 * Holds the request state that service calls share (session ticket, timeout, vehicle, component,
 * fault) and wraps returned article HTML in a page linking a stylesheet from the application
 * directory.
 */
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.IQ.Common;
using System.IO;

namespace Dorvodor.Prolink.Main.Services
{
	internal class RepairConnectBase
	{
		public Component Component { get; set; }

		public static string ApplyCss(string htmlBody)
		{
			string cssPath = Path.Combine(Paths.ApplicationDirectory, "article.css");
			// The body is inserted as is, so it must already be HTML; a null body gives an empty
			// body element.
			return string.Format("<html><head><link rel='stylesheet' type='text/css' href='{0}'></head><body class='ui-widget-content'>{1}</body></html>",
				cssPath, htmlBody);
		}

		public RepairConnectFault FaultCode { get; set; }

		public string SessionTicket { get; set; }

		public int Timeout { get; set; }

		public Vehicle Vehicle { get; set; }
	}
}
