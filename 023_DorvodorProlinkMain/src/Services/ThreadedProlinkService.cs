/*
 * Base for services whose work runs on their own background thread. OnStart launches the derived
 * Run on a thread named after the service. The protected AutoResetEvent is what Refresh and OnStop
 * signal to wake that thread. Dispose closes the event and aborts the thread.
 */
using System;
using System.Threading;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;

namespace Dorvodor.Prolink.Main.Services
{
	public abstract class ThreadedProlinkService : ProlinkService, IThreadedProlinkService
	{
		Thread thread;
		RefreshState refreshState;
		
		#region Constructors

		protected ThreadedProlinkService(string serviceName)
			: base(serviceName)
		{
			autoResetEvent = new AutoResetEvent(false);
		}

		#endregion

		#region Properties
		
		public RefreshState RefreshState
		{
			get { return refreshState; }
			protected set { refreshState = value; }
		}

		protected AutoResetEvent autoResetEvent;

		#endregion

		#region Methods
		
		/// <summary>
		/// Throws unless the service is running. While RefreshState is Refreshing, the request is
		/// dropped rather than queued.
		/// </summary>
		public void Refresh()
		{
			if (!Running)
			{
				throw new InvalidOperationException("Service must be running");
			}

			if (RefreshState != RefreshState.Refreshing)
			{
				autoResetEvent.Set();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (autoResetEvent != null)
			{
				autoResetEvent.Close();
				autoResetEvent = null;
			}

			if (thread != null)
			{
				thread.Abort();
				thread = null;
			}

			base.Dispose(disposing);
		}

		protected override void OnStart()
		{
			thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Name = ServiceName;
			thread.Start();

			base.OnStart();
		}

		protected override void OnStop()
		{
			// Waking the worker first lets Join succeed; Join waits at most 100 ms, and stopping
			// continues either way.
			autoResetEvent.Set();
			thread.Join(100);

			base.OnStop();
		}

		protected abstract void Run();
		
		#endregion
	}
}
