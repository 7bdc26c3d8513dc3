/*
 * Polls internet reachability on a background thread. Each pass makes an HTTP request to a general
 * site. When that succeeds and the service is not yet marked connected, it also probes a URL that
 * is expected to answer 204 with redirects disabled; any other status or an error counts as a
 * captive portal. InternetConnected becomes true only when no portal is found, and a failed
 * request sets both flags false. Both properties raise their events only when the value changes,
 * on whichever thread sets it.
 */
using System;
using System.Net;
using System.Threading;
using Dorvodor.Prolink.Infrastructure.Services;
using Rebex.Net;

namespace Dorvodor.Prolink.Main.Services
{
	public class CheckInternetService : ICheckInternetService
	{
		/// <summary>
		/// Wait in milliseconds after a failed pass; PollSuccessInterval is the wait after a
		/// successful one.
		/// </summary>
		private const int PollFailureInterval = 1000;
		private const int PollSuccessInterval = 5000;
		private const string InternetUrl = "http://www.google.com";
		private const string CaptivePortalUrl = "http://google.com/generate_204";
		private const int CaptivePortalSocketTimeoutMs = 30000;

		private bool captivePortalDetected;
		private bool internetConnected;
		private bool running;
		private Thread thread;
		/// <summary>
		/// Wakes the polling loop before its interval ends; Refresh and Stop set it.
		/// </summary>
		private AutoResetEvent checkInternetEvent;

		public CheckInternetService()
		{
			checkInternetEvent = new AutoResetEvent(false);
		}

		public event EventHandler InternetStatusChanged;

		public event EventHandler CaptivePortalStatusChanged;

		public bool CaptivePortalDetected
		{
			get { return captivePortalDetected; }
			set
			{
				if (captivePortalDetected != value)
				{
					captivePortalDetected = value;
					OnCaptivePortalStatusChanged();
				}
			}
		}

		public bool InternetConnected
		{
			get { return internetConnected; }
			private set
			{
				if (internetConnected != value)
				{
					internetConnected = value;
					OnInternetStatusRefreshed();
				}
			}
		}

		public bool Running
		{
			get { return running; }
		}

		/// <summary>
		/// Forcing false makes the next successful pass run the captive portal probe again and
		/// raise InternetStatusChanged when the flag turns true.
		/// </summary>
		public void Clear()
		{
			this.InternetConnected = false;
		}

		public void Refresh()
		{
			// Starts the thread if needed, then ends the current wait so a check runs at once.
			if (!this.running) this.Start();

			checkInternetEvent.Set();
		}

		public void Start()
		{
			if (!this.running)
			{
				this.running = true;

				this.thread = new Thread(CheckInternetThread);
				this.thread.IsBackground = true;
				this.thread.Name = "Check Internet Thread";
				this.thread.Start();
			}
		}

		public void Stop()
		{
			// Signals the event so the loop leaves its wait and sees running as false. Join waits
			// at most 100 ms, and the thread field is dropped either way.
			if (this.running)
			{
				this.running = false;
				this.checkInternetEvent.Set();
				this.thread.Join(100);
				this.thread = null;
			}
		}

		private void CheckInternetThread()
		{
			int pollInterval = 0;

			// Example: a first successful pass with a 204 probe sets InternetConnected true and
			// waits 5000 ms. Later successes skip the probe, and a single failure sets both flags
			// false and waits 1000 ms.
			while (this.running)
			{
				if (CheckInternetResource(InternetUrl))
				{
					if (!InternetConnected)
					{
						CaptivePortalDetected = IsCaptivePortalConnection();

						if (!CaptivePortalDetected)
						{
							// captive portal is not detected so fire an event
							InternetConnected = true;
						}
					}

					pollInterval = PollSuccessInterval;
				}
				else
				{
					// no network, captive portal or internet
					InternetConnected = false;
					CaptivePortalDetected = false;

					// check again after an interval
					pollInterval = PollFailureInterval;
				}

				checkInternetEvent.WaitOne(pollInterval);
			}
		}

		/// <summary>
		/// Any exception counts as unreachable, and the response is closed whenever one was
		/// obtained.
		/// </summary>
		private bool CheckInternetResource(string url)
		{
			WebResponse response = null;
			try
			{
				WebRequest request = WebRequest.Create(url);
				response = request.GetResponse();
				return true;
			}
			catch (Exception)
			{
				// do nothing and try again
				return false;
			}
			finally
			{
				if (response != null)
				{
					response.Close();
				}
			}
		}

		/// <summary>
		/// Redirects are off, so a portal's redirect shows up as a non-204 status. An exception
		/// also returns true, so a failed probe is reported as a portal.
		/// </summary>
		private bool IsCaptivePortalConnection()
		{
			HttpResponse response = null;

			try
			{
				HttpRequest request = WebRequest.Create(CaptivePortalUrl) as HttpRequest;
				request.AllowAutoRedirect = false;
				request.Timeout = CaptivePortalSocketTimeoutMs;
				response = request.GetResponse() as HttpResponse;
				return (response.StatusCode != HttpStatusCode.NoContent);
			}
			catch (Exception)
			{
				// do nothing and try again
				return true;
			}
			finally
			{
				if (response != null)
				{
					response.Close();
				}
			}
		}

		private void OnInternetStatusRefreshed()
		{
			if (this.InternetStatusChanged != null)
			{
				this.InternetStatusChanged(this, EventArgs.Empty);
			}
		}

		private void OnCaptivePortalStatusChanged()
		{
			if (this.CaptivePortalStatusChanged != null)
			{
				this.CaptivePortalStatusChanged(this, EventArgs.Empty);
			}
		}
	}
}
