namespace Dorvodor.Presenter.Plugin.Base.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Dorvodor.IQ.Xvds;
	using Dorvodor.Presenter.Plugin.Base.Model;
	using OpenNETCF.IoC;

	/// <summary>
	/// Watches a fixed list of conditional values on one module and raises an event when the set
	/// moves into or out of range; all state is guarded by locking the precondition list.
	/// </summary>
	public class PreconditionService : IDisposable
	{
		private readonly List<ConditionalValue> listPreconditions = new List<ConditionalValue>();
		private readonly List<ConditionalValue> ownSubscriptions = new List<ConditionalValue>();
		private bool running;
		private Module module;
		/// <summary>
		/// Last reported state, kept so the in-range event fires once per transition instead of on
		/// every datapoint.
		/// </summary>
		private bool inRange;

		/// <summary>
		/// Occurs when all preconditions are in range
		/// </summary>
		public event EventHandler PreconditionsInRange;

		/// <summary>
		/// Occurs when one or more preconditions are out of range
		/// </summary>
		public event EventHandler<GenericEventArgs<List<ConditionalValue>>> PreconditionOutOfRange;

		/// <summary>
		/// Initializes a new instance of the <see cref="PreconditionService"/> class.
		/// </summary>
		/// <param name="module">The module object.</param>
		/// <param name="preconditions">The preconditions.</param>
		public PreconditionService(Module module, List<ConditionalValue> preconditions)
		{
			this.module = module;
			// A null list is treated as empty, so the service starts in range with nothing to
			// subscribe.
			this.listPreconditions.AddRange(preconditions ?? new List<ConditionalValue>());
		}

		/// <summary>
		/// Start monitoring preconditions.
		/// </summary>
		public void Start()
		{
			// The running flag makes repeated Start calls harmless; only the first one subscribes
			// and reports.
			lock (this.listPreconditions)
			{
				if (!this.running)
				{
					this.running = true;
					// The initial state is reported immediately on start, before any datapoint
					// arrives.
					var outOfRangeList = this.GetOutOfRangePreconditions();

					// raise conditions if flag or event specified
					this.inRange = outOfRangeList.Count == 0;
					if (this.inRange)
					{
						if (this.PreconditionsInRange != null)
						{
							this.PreconditionsInRange(this, EventArgs.Empty);
						}
					}
					else
					{
						if (this.PreconditionOutOfRange != null)
						{
							this.PreconditionOutOfRange(this, new GenericEventArgs<List<ConditionalValue>>(outOfRangeList));
						}
					}

					// only subscribe to datapoints not included by other plugins
					var newSubscriptions =
						this.listPreconditions.Select(cv => cv.Datapoint)
							.Where(d => !this.module.SubscribedDatapoints.Contains(d))
							.Distinct()
							.ToList();
					// The module is dereferenced in the query above before this null check, so a
					// null module throws there.
					if (this.module != null && newSubscriptions.Count > 0)
					{
						this.module.SubscribeDatapoints(newSubscriptions);
						this.ownSubscriptions.AddRange(this.listPreconditions.Where(cv => newSubscriptions.Contains(cv.Datapoint)));
					}

					// starting to monitor datapoints
					this.module.DatapointReceived += this.module_DatapointReceived;
				}
			}
		}

		/// <summary>
		/// Stop monitoring preconditions.
		/// </summary>
		public void Stop()
		{
			lock (this.listPreconditions)
			{
				if (this.running)
				{
					this.running = false;
					// Stop unsubscribes only the datapoints this service subscribed in Start,
					// and clears the list, so a later Start monitors
					// nothing until preconditions are reset.
					this.module.DatapointReceived -= this.module_DatapointReceived;
					this.module.UnsubscribeDatapoints(this.ownSubscriptions.Select(cv => cv.Datapoint).Distinct().ToList());
					this.ownSubscriptions.Clear();
					this.listPreconditions.Clear();
				}
			}
		}

		/// <summary>
		/// Will stop monitoring preconditions.  Preconditions will not be cleared.
		/// </summary>
		public void Pause()
		{
			lock (this.listPreconditions)
			{
				if (this.running)
				{
					this.running = false;
					// Pause only detaches the handler; subscriptions and the list stay, so Advance
					// can resume without resubscribing.
					this.module.DatapointReceived -= this.module_DatapointReceived;
				}
			}
		}

		/// <summary>
		/// Will continue to monitor preconditions.
		/// </summary>
		public void Advance()
		{
			lock (this.listPreconditions)
			{
				if (!this.running)
				{
					this.running = true;
					this.module.DatapointReceived += this.module_DatapointReceived;
				}
			}
		}

		/// <summary>
		/// Resets the precondition datapoints.  Precondition datapoints cannot be
		/// replaced while the TryTest is running; thus, it must be stopped and 
		/// restarted in order to be updated.
		/// </summary>
		/// <param name="preconditions">The preconditions.</param>
		public void ResetPreconditionDatapoints(List<ConditionalValue> preconditions)
		{
			// Stop clears the list and drops the handler, so it must come before the list is
			// replaced and Start must follow it.
			this.Stop();
			lock (this.listPreconditions)
			{
				this.listPreconditions.Clear();
				this.listPreconditions.AddRange(preconditions ?? new List<ConditionalValue>());
			}
			this.Start();
		}

		/// <summary>
		/// This function returns a list of out of range preconditions
		/// </summary>
		/// <returns>A list of preconditions that are out of range</returns>
		private List<ConditionalValue> GetOutOfRangePreconditions()
		{
			lock (this.listPreconditions)
			{
				// Runs while the caller may already hold the same lock; Monitor is reentrant, so
				// the nested lock does not deadlock.
				var outOfRangeList = this.listPreconditions.Where(cv => !cv.IsInRange()).ToList();
				return outOfRangeList;
			}
		}

		/// <summary>
		/// Modules the datapoint received.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DatapointReceivedEventArgs"/> instance containing the event data.</param>
		private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
		{
			lock (this.listPreconditions)
			{
				if (this.running)
				{
					// get list of out of range conditional values
					var outOfRangeList = this.GetOutOfRangePreconditions();
					if (outOfRangeList.Count == 0)
					{
						// The in-range flag is only set when a handler exists, so with no
						// subscriber the next transition is reported again later.
						if (this.PreconditionsInRange != null && !this.inRange)
						{
							this.inRange = true;
							this.PreconditionsInRange(this, EventArgs.Empty);
						}
					}
					else
					{
						// Out-of-range is raised on every datapoint while anything is out of
						// range, not only on the transition.
						if (this.PreconditionOutOfRange != null)
						{
							this.inRange = false;
							this.PreconditionOutOfRange(this, new GenericEventArgs<List<ConditionalValue>>(outOfRangeList));
						}
					}
				}
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Disposing stops monitoring, which unsubscribes and clears the list.
			this.Stop();
		}
	}
}
