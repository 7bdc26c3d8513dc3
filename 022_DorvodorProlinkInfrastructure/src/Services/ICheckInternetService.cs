/*
 * Contract for tracking internet reachability and captive portal detection, with change events and
 * start, stop, refresh and clear calls.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ICheckInternetService
    {
        event EventHandler InternetStatusChanged;
        event EventHandler CaptivePortalStatusChanged;

        Boolean CaptivePortalDetected { get; }
        Boolean InternetConnected { get; }
        Boolean Running { get; }

        void Clear();
        void Refresh();
        void Start();
        void Stop();
    }
}
