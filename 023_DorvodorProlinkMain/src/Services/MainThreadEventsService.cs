/*
 * Abstract base for services that share a stop signal, held as a manual-reset event under one
 * lock. ServiceStarted clears the signal. IssueStopServiceEvent sets it together with any extra
 * handles the caller passes, and IsServiceStopping checks it without blocking. Being manual-reset,
 * the signal stays set until the next ServiceStarted.
 */
namespace Dorvodor.Prolink.Main.Services
{
    #region -- usings --
    using System.Collections.Generic;
    using System.Threading;
    #endregion

    public abstract class MainThreadEventsService
    {
        #region -- members --
        private readonly object mainThreadReJoinLock = new object();
        private EventWaitHandle stopServiceEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        #endregion

        #region -- ctor/dtor --
        ~MainThreadEventsService()
        {
            // The wait handle is closed when the object is finalized.
            this.stopServiceEvent.Close();
        }
        #endregion

        #region -- methods --
        protected void ServiceStarted()
        {
            lock (this.mainThreadReJoinLock)
            {
                this.stopServiceEvent.Reset();
            }
        }
        protected void IssueStopServiceEvent()
        {
            this.IssueStopServiceEvent(new List<EventWaitHandle>());
        }
        protected void IssueStopServiceEvent(EventWaitHandle eventToSignal)
        {
            this.IssueStopServiceEvent(new EventWaitHandle[] { eventToSignal });
        }
        protected void IssueStopServiceEvent(IEnumerable<EventWaitHandle> eventsToSignal)
        {
            lock (this.mainThreadReJoinLock)
            {
                this.stopServiceEvent.Set();

                eventsToSignal.ForEach(
                    ev => ev.Set());
            }
        }
        protected bool IsServiceStopping()
        {
            var stopping = false;
            lock (this.mainThreadReJoinLock)
            {
                // A zero timeout makes WaitOne return at once: true once a stop was issued, false
                // otherwise.
                stopping = this.stopServiceEvent.WaitOne(0);
            }
            return stopping;
        }
        #endregion
    }
}
