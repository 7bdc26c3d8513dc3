// Stands in for NativeWifi.WlanClient, the WLAN API client. This machine has no wireless adapter: the client
// lists no interfaces and never raises a notification, so the code takes its "no Wi-Fi adapter" paths.
using System;
using OpenNETCF.Net.NetworkInformation;

namespace NativeWifi
{
    public class WlanClient
    {
        public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);

        public event WlanNotificationEventHandler WlanNotification;

        public WlanInterface[] Interfaces
        {
            get { return new WlanInterface[0]; }
        }

        public class WlanInterface
        {
            public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);

            internal WlanInterface(Guid interfaceGuid, INetworkInterface networkInterface)
            {
                InterfaceGuid = interfaceGuid;
                NetworkInterface = networkInterface;
            }

            public event WlanNotificationEventHandler WlanNotification;

            public Guid InterfaceGuid { get; private set; }

            public INetworkInterface NetworkInterface { get; private set; }

            public Wlan.WlanInterfaceState InterfaceState
            {
                get { return NetworkInterface.OperationalStatus == OperationalStatus.Up ? Wlan.WlanInterfaceState.Connected : Wlan.WlanInterfaceState.Disconnected; }
            }

            public Wlan.WlanConnectionAttributes CurrentConnection { get; private set; }

            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(uint flags)
            {
                return new Wlan.WlanAvailableNetwork[0];
            }

            public void Scan()
            {
            }
        }
    }
}
