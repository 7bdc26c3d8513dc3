/*
 * Contract for a lock state with a change event and start and stop calls.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ILockService
    {
        event EventHandler Changed;

        bool Locked { get; }
        bool Running { get; }

        void Start();
        void Stop();
    }
}
