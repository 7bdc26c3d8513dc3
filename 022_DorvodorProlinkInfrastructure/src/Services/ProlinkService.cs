using System;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    /// <summary>
    /// Base for named services that are started and stopped. Running changes before OnStart and
    /// OnStop run, so work started by OnStart already sees the service as running.
    /// </summary>
    public abstract class ProlinkService : IProlinkService
    {
        protected ProlinkService(string serviceName)
        {
            ServiceName = serviceName;
        }

        public Boolean Running { get; private set; }
        public String ServiceName { get; private set; }

        /// <summary>
        /// Start and Stop do nothing when the service is already in that state.
        /// </summary>
        public void Start()
        {
            if (!Running)
            {
                Running = true;
                OnStart();
            }
        }

        public void Stop()
        {
            if (Running)
            {
                Running = false;
                OnStop();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Running = false;
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }
    }
}
