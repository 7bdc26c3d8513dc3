/*
 * Contract for wireless access points: start and stop, read available, connected, associated and
 * preferred networks, and add, update, acquire or forget a network by SSID. Add and update take
 * the same authentication, cipher, key, key index and hidden settings, and return success as a
 * bool. LockObject is an object callers can lock on; the contract does not say what it guards.
 */
using System;
using System.Collections.Generic;
using Dorvodor.CE.Net;
using static NativeWifi.Wlan;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IAccessPointService : IDisposable
    {
        event EventHandler AccessPointsRefreshed;
        event CmNotificationHandler ConnectionManagerNotification;
        object LockObject { get; }

        List<NativeWifi.Wlan.WlanAvailableNetwork> AvailableNetworks { get; }
        String AssociatedNetwork { get; }
        NativeWifi.Wlan.WlanAvailableNetwork ConnectedNetwork { get; }
        List<string> PreferredNetworks { get; }

        void Start();
        void Stop();

        bool AddNetwork(String ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, String networkKey, Int32 networkKeyIndex, Boolean hidden);
        Boolean AcquireNetwork(String ssid);
        Boolean ForgetNetwork(String ssid);
        CM.CM_CONNECTION_DETAILS GetConnectionDetails(String ssid);
        Boolean UpdateNetwork(String ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, String networkKey, Int32 networkKeyIndex, Boolean hidden);
    }
}
