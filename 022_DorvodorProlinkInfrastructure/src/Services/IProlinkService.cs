/*
 * Common service contract: name, running flag, start, stop and disposal.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IProlinkService : IDisposable
    {
        Boolean Running { get; }
        String ServiceName { get; }

        void Start();
        void Stop();
    }
}
