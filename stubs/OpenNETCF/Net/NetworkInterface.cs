// Stands in for OpenNETCF.Net.NetworkInformation: the network adapters of this machine that are up, read through
// .NET's System.Net.NetworkInformation, with the members the code calls. The connected adapter (up, with an IPv4
// address that is neither loopback nor link-local) comes first and is reported as the device's Ethernet adapter.
using System.Linq;
using System.Net;
using System.Net.Sockets;
using NI = System.Net.NetworkInformation;

namespace OpenNETCF.Net.NetworkInformation
{
    public enum NetworkInterfaceType
    {
        Unknown = 1,
        Ethernet = 6,
        Loopback = 24,
        Wireless80211 = 71,
    }

    public enum OperationalStatus
    {
        Up = 1,
        Down = 2,
    }

    public enum InterfaceOperationalStatus
    {
        IF_OPER_STATUS_NON_OPERATIONAL = 0,
        IF_OPER_STATUS_OPERATIONAL = 5,
    }

    public interface INetworkInterface
    {
        string Id { get; }

        string Name { get; }

        NetworkInterfaceType NetworkInterfaceType { get; }

        OperationalStatus OperationalStatus { get; }

        InterfaceOperationalStatus InterfaceOperationalStatus { get; }

        IPAddress CurrentIpAddress { get; }

        IPAddress CurrentSubnetMask { get; }

        NI.IPInterfaceProperties GetIPProperties();

        NI.PhysicalAddress GetPhysicalAddress();
    }

    public class NetworkInterface : INetworkInterface
    {
        private readonly NI.NetworkInterface adapter;
        private readonly bool connected;

        private NetworkInterface(NI.NetworkInterface adapter, bool connected)
        {
            this.adapter = adapter;
            this.connected = connected;
        }

        public string Id { get { return adapter.Id; } }

        public string Name { get { return adapter.Name; } }

        public NetworkInterfaceType NetworkInterfaceType
        {
            get { return connected ? NetworkInterfaceType.Ethernet : (NetworkInterfaceType)(int)adapter.NetworkInterfaceType; }
        }

        public OperationalStatus OperationalStatus { get { return (OperationalStatus)(int)adapter.OperationalStatus; } }

        public InterfaceOperationalStatus InterfaceOperationalStatus
        {
            get
            {
                return adapter.OperationalStatus == NI.OperationalStatus.Up
                    ? InterfaceOperationalStatus.IF_OPER_STATUS_OPERATIONAL
                    : InterfaceOperationalStatus.IF_OPER_STATUS_NON_OPERATIONAL;
            }
        }

        public IPAddress CurrentIpAddress
        {
            get { return IPv4 == null ? IPAddress.Any : IPv4.Address; }
        }

        public IPAddress CurrentSubnetMask
        {
            get { return IPv4 == null || IPv4.IPv4Mask == null ? IPAddress.Any : IPv4.IPv4Mask; }
        }

        private NI.UnicastIPAddressInformation IPv4
        {
            get { return adapter.GetIPProperties().UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork); }
        }

        public NI.IPInterfaceProperties GetIPProperties()
        {
            return adapter.GetIPProperties();
        }

        public NI.PhysicalAddress GetPhysicalAddress()
        {
            return adapter.GetPhysicalAddress();
        }

        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            var up = NI.NetworkInterface.GetAllNetworkInterfaces().Where(a => a.OperationalStatus == NI.OperationalStatus.Up).ToList();
            NI.NetworkInterface connected = up.FirstOrDefault(IsConnected);
            return up.OrderBy(a => a != connected).Select(a => (INetworkInterface)new NetworkInterface(a, a == connected)).ToArray();
        }

        private static bool IsConnected(NI.NetworkInterface adapter)
        {
            return adapter.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork
                && !IPAddress.IsLoopback(a.Address) && a.Address.GetAddressBytes()[0] != 169);
        }
    }
}
