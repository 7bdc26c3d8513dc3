/*
 * Contract for a remote access support service: an installed flag, gateway availability and remote
 * access state with change events, plus enable, disable, start and stop calls.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface INetSupportService : IDisposable
    {
        event EventHandler GatewayStatusChanged;
        event EventHandler RemoteAccessStatusChanged;

        Boolean GatewayAvailable { get; }
        Boolean IsNetSupportInstalled { get; }
        Boolean RemoteAccessEnabled { get; }
        Boolean Running { get; }

        void DisableRemoteAccess();
        void EnableRemoteAccess();
        void Start();
        void Stop();
    }
}
