/*
 * Contract for watching one Ethernet and one wireless adapter. Connect and disconnect events carry
 * an INetworkInterface for Ethernet and a WlanInterface for wireless, and each adapter has
 * separate connected and operational flags. Reachability checks fetch a URL, optionally with a
 * timeout, or resolve a host name. Adapter checks take an interface, while enable, disable,
 * restart and wireless tests take an adapter name.
 */
using System;
using OpenNETCF.IoC;
using OpenNETCF.Net.NetworkInformation;
using static NativeWifi.WlanClient;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface INetworkAdapterService
    {
        event EventHandler<GenericEventArgs<INetworkInterface>> EthernetAdapterConnected;
        event EventHandler<GenericEventArgs<INetworkInterface>> EthernetAdapterDisconnected;
        event EventHandler<GenericEventArgs<WlanInterface>> WirelessAdapterConnected;
        event EventHandler<GenericEventArgs<WlanInterface>> WirelessAdapterDisconnected;

        INetworkInterface EthernetAdapter { get; }
        INetworkInterface WirelessAdapter { get; }
        String WirelessAdapterName { get; }

        Boolean EthernetConnected { get; }
        Boolean WirelessConnected { get; }
        Boolean EthernetOperational { get; }
        Boolean WirelessOperational { get; }

        Boolean CanFetchUrl(String uri);
        Boolean CanFetchUrl(String uri, Int32 timeout);
        Boolean CanResolveHostName(String hostName);
        Boolean IsAdapterConnected(INetworkInterface ni);
        Boolean IsAdapterConnectedToInternet(INetworkInterface ni);
        Boolean IsAdapterOperational(INetworkInterface ni);
        void Start();
        void Stop();

        Boolean IsWireless(String adapterName);
        void DisableAdapter(String adapterName);
        void EnableAdapter(String adapterName);
        Boolean IsAdapterEnabled(String adapterName);
        void RestartAdapter(String adapterName);
    }
}
