/*
 * Contract for the device's registration and ownership state: nickname, organization, owner, lock
 * and registration flags, and a RefreshState for the latest refresh. RegisterDevice takes an
 * organization reference, user name, franchise id and nickname, and returns a response code.
 */
using System;
using Dorvodor.IQ.Urs;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IDeviceStatusService : IDisposable
    {
        event EventHandler DeviceStatusRefreshed;

        String DeviceNickname { get; }
        String OrgName { get; }
        String OrgReference { get; }
        String OwnerId { get; }
        Owner Owner { get; }
        RefreshState RefreshState { get; }
        Boolean IsLocked { get; }
        Boolean IsRegistered { get; }
        Boolean Running { get; }

        void Refresh();
        void Start();
        void Stop();

        RegistrationResponseCode RegisterDevice(String orgReference, String username, String franchiseId, String deviceNickname);
    }
}
