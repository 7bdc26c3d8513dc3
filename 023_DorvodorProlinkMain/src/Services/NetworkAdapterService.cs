/*
 * Tracks and controls the device's wired and wireless network adapters and reports their
 * connectivity through four connected/disconnected events. Ethernet changes arrive from the NDIS
 * status monitor, and wireless changes arrive from WLAN client and interface notifications. The
 * code enables and disables adapters through the NdisPower registry key, device power states and
 * the nested NDIS class, which sends bind and unbind requests to the NDS0: stream driver. Query
 * methods layer on each other: operational checks only link status, connected adds IP-address and
 * WLAN-state checks, and the internet check adds an HTTP fetch. Two lock objects guard interface
 * enumeration and the shared WLAN interface, and where both are held networkInterfaceLock is taken
 * first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using NativeWifi;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;
using OpenNETCF.Net;
using OpenNETCF.Net.AdapterStatusMonitor;
using OpenNETCF.Net.NetworkInformation;
using System.Linq;
using DevicePowerState = Dorvodor.Prolink.Common.DevicePowerState;

namespace Dorvodor.Prolink.Main.Services
{
    public class NetworkAdapterService : INetworkAdapterService
    {
        /// <summary>
        /// Adapter names probed as subkeys of HKLM\Comm when no WLAN interface supplied a name;
        /// WirelessName2 is checked before this one.
        /// </summary>
        private const string WirelessName1 = "SDIO87871";
        private const string WirelessName2 = "QCA9377_SD1";
        
        /// <summary>
        /// Started when a wireless connection is reported and stopped when it is lost or the WLAN
        /// interface is removed.
        /// </summary>
        private readonly ISignalStrengthService signalStrengthService;
        /// <summary>
        /// Stays null when the OS version check fails or WlanClient construction throws, and then
        /// no wireless events are raised.
        /// </summary>
        private WlanClient wlanClient;
        /// <summary>
        /// The single WLAN interface in use, set on interface arrival and cleared on removal; read
        /// and written under wlanLock.
        /// </summary>
        private WlanClient.WlanInterface wlanInterface;
        private object networkInterfaceLock;
        private object wlanLock;
        /// <summary>
        /// Auto-reset, so each NDIS disconnect or unbind notification releases at most one
        /// DisableAdapter caller that is waiting.
        /// </summary>
        private AutoResetEvent eventAdapterDisconnected;

        #region Constructors

        [OpenNETCF.IoC.InjectionConstructor]
        public NetworkAdapterService([OpenNETCF.IoC.ServiceDependency]ISignalStrengthService signalStrengthService)
        {
            // The signal strength service comes from the IoC container through the
            // ServiceDependency attribute.
            this.signalStrengthService = signalStrengthService;

            networkInterfaceLock = new object();
            wlanLock = new object();
            eventAdapterDisconnected = new AutoResetEvent(false);

            // Non-NT platforms are treated as major version 7, so they always try WLAN setup,
            // while an NT system needs a major version above 6; for example Windows 6.1 skips it.
            if ((System.Environment.OSVersion.Platform != System.PlatformID.Win32NT ? 7 : System.Environment.OSVersion.Version.Major) > 6)
            {
                // Missing WLAN API entry points or Win32 failures are swallowed so the service
                // still works for Ethernet alone.
                try
                {
                    wlanClient = new WlanClient();
                    wlanClient.WlanNotification += wlanClient_WlanNotification;

                    CreateWlanInterface();
                }
                catch (MissingMethodException) { }
                catch (System.ComponentModel.Win32Exception) { }                
            }

            // The registry lookup is only a fallback: CreateWlanInterface may already have set the
            // name from the live interface.
            if (string.IsNullOrEmpty(WirelessAdapterName))
            {
                WirelessAdapterName = GetWirelessAdapterNameFromRegistry();
            }
        }

        #endregion
        #region Events

        event EventHandler<GenericEventArgs<INetworkInterface>> _EthernetAdapterConnected;
        public event EventHandler<GenericEventArgs<INetworkInterface>> EthernetAdapterConnected
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _EthernetAdapterConnected += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _EthernetAdapterConnected -= value; }
        }

        event EventHandler<GenericEventArgs<INetworkInterface>> _EthernetAdapterDisconnected;
        public event EventHandler<GenericEventArgs<INetworkInterface>> EthernetAdapterDisconnected
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _EthernetAdapterDisconnected += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _EthernetAdapterDisconnected -= value; }
        }

        event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> _WirelessAdapterConnected;
        public event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> WirelessAdapterConnected
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _WirelessAdapterConnected += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _WirelessAdapterConnected -= value; }
        }

        event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> _WirelessAdapterDisconnected;
        public event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> WirelessAdapterDisconnected
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _WirelessAdapterDisconnected += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _WirelessAdapterDisconnected -= value; }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Enumerates interfaces on every read and returns the first Ethernet-typed one, or null
        /// when none exists.
        /// </summary>
        public INetworkInterface EthernetAdapter
        {
            get
            {
                //the single ethernet device
                lock (networkInterfaceLock)
                {
                    return NetworkInterface.GetAllNetworkInterfaces()
						.FirstOrDefault(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
                }
            }
        }
        /// <summary>
        /// Returns null whenever no WLAN interface is held, for example after an interface removal
        /// notification.
        /// </summary>
        public INetworkInterface WirelessAdapter
        {
            get
            {
                lock (wlanLock)
                {
                    if (wlanInterface != null)
                    {
                        return wlanInterface.NetworkInterface;
                    }
                }

                return null;
            }
        }

        private string _wirelessAdapterName = null;
        public string WirelessAdapterName
        {
            get
            {
                return _wirelessAdapterName;
            }

            set
            {
                _wirelessAdapterName = value;
            }
        }

        /// <summary>
        /// True only when an Ethernet interface exists and passes every IsAdapterConnected check,
        /// including a usable non-APIPA address.
        /// </summary>
        public bool EthernetConnected
        {
            get
            {
                lock (networkInterfaceLock)
                {
                    INetworkInterface ni = NetworkInterface.GetAllNetworkInterfaces()
						.FirstOrDefault(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet);

                    if (ni != null)
                    {
                        return IsAdapterConnected(ni);
                    }

                    return false;
                }
            }
        }
        /// <summary>
        /// Looser than EthernetConnected: link status only, so an adapter with no address can still
        /// count as operational.
        /// </summary>
        public bool EthernetOperational
        {
            get
            {
                lock (networkInterfaceLock)
                {
                    INetworkInterface ni = NetworkInterface.GetAllNetworkInterfaces()
						.FirstOrDefault(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet);

                    if (ni != null)
                    {
                        return IsAdapterOperational(ni);
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Both locks are taken in the same order IsAdapterConnected uses, and Monitor locks are
        /// reentrant, so the nested call does not block itself.
        /// </summary>
        public bool WirelessConnected
        {
            get
            {
                lock (networkInterfaceLock)
                lock (wlanLock)
                {
                    if (wlanInterface != null)
                    {
                        // Requires the WLAN service to report Connected before the generic
                        // interface checks run; any other WLAN state gives false.
                        if (wlanInterface.InterfaceState == Wlan.WlanInterfaceState.Connected)
                        {
                            return IsAdapterConnected(wlanInterface.NetworkInterface);
                        }
                    }
                }
                
                return false;
            }
        }
        public bool WirelessOperational
        {
            get
            {
                lock (networkInterfaceLock)
                lock (wlanLock)
                {
                    if (wlanInterface != null)
                    {
                        if (wlanInterface.InterfaceState == Wlan.WlanInterfaceState.Connected)
                        {
                            return IsAdapterOperational(wlanInterface.NetworkInterface);
                        }
                    }
                }
                
                return false;
            }
        }
        #endregion

        #region Methods

		#region Public Methods

		#region Borrowed From Serialization

		/// <summary>
		/// Passes -1, which leaves the request's default timeout in place.
		/// </summary>
		public bool CanFetchUrl(string uriString)
		{
			return CanFetchUrl(uriString, -1);
		}

		public bool CanFetchUrl(string uriString, int timeout)
		{
			// Uses the Rebex HTTP client; the request is only issued at GetResponse.
			Rebex.Net.HttpRequest req = (Rebex.Net.HttpRequest)Rebex.Net.HttpRequest.Create(uriString);
			if (timeout != -1)
			{
				req.Timeout = timeout;
			}

			Rebex.Net.HttpResponse result = null;
			try
			{
				result = (Rebex.Net.HttpResponse)req.GetResponse();
				// Only status 200 counts; a redirect or an error status gives false, and any
				// exception, such as a timeout or resolution failure, is caught and also gives
				// false.
				return ((int)result.StatusCode == 200);
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				// The response is closed in finally whether the status check passed or not.
				if (result != null)
				{
					result.Close();
				}
			}
		}

		/// <summary>
		/// Success means DNS returned an entry; any lookup exception, including for a null or empty
		/// name, gives false.
		/// </summary>
		public bool CanResolveHostName(string hostName)
		{
			try
			{
				System.Net.Dns.GetHostEntry(hostName);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Reads the Wireless value under HKLM\Comm\&lt;adapterName&gt;, defaulting to 0, so a
		/// missing key, a missing value or any read error gives false and any nonzero value gives
		/// true.
		/// </summary>
		public bool IsWireless(string adapterName)
        {
            lock (networkInterfaceLock)
            {
                RegistryKey key = null;
                try
                {
                    //WinCE allows the short name lookup in the registry
                    string registryString = string.Format(@"Comm\{0}", adapterName);
                    key = Registry.LocalMachine.OpenSubKey(registryString);
                    if (key != null)
                    {
                        return Convert.ToBoolean(key.GetValue(@"Wireless", 0));
                    }
                }
                catch (Exception) { }
                finally
                {
                    if (key != null)
                    {
                        key.Close();
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Undoes DisableAdapter in reverse: clears the forced power state, powers the device to
        /// D0, then binds it to NDIS, all under networkInterfaceLock.
        /// </summary>
        public void EnableAdapter(string adapterName)
        {
            lock (networkInterfaceLock)
            {
                //    NDISPOWER_STATE_D0      0x00000000      // Fully on
                //    NDISPOWER_STATE_D2      0x00000002      // Standby
                //    NDISPOWER_STATE_D4      0x00000004      // Off
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Comm\NdisPower", true);
                // Deleting the adapter's NdisPower value, with throwOnMissing false, removes the
                // D4 setting DisableAdapter stored, so the adapter is not held off.
                if (key != null)
                {
                    //this key may not exist
                    key.DeleteValue(adapterName, false);
                    key.Close();
                }

                PowerManagement.SetDevicePowerState(adapterName, DevicePowerState.D0);
                NDIS.BindInterface(adapterName);
                
                // HKEY_LOCAL_MACHINE is flushed after the registry change.
                RegistryHelper.Flush(RegistryHandle.HKEY_LOCAL_MACHINE);
            }
        }

        /// <summary>
        /// Stores D4 in NdisPower, powers the device to D4, unbinds it, and may then block until an
        /// NDIS disconnect or unbind notification arrives.
        /// </summary>
        public void DisableAdapter(string adapterName)
        {
            // Evaluated before any change, so it reflects whether the adapter was bound to TCPIP
            // when the call started.
            bool wait = IsAdapterEnabled(adapterName);
            
            lock (networkInterfaceLock)
            {
                // CreateSubKey opens the key, creating it if absent, so the D4 value can be
                // written on first use.
                RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Comm\NdisPower");
                if (key != null)
                {
                    // When D4 is already stored the adapter is taken to be off, so no disconnect
                    // notification is waited for.
                    if (Convert.ToInt32(key.GetValue(adapterName,0))!=4)
                    {
                        //NDISPOWER_STATE_D4      0x00000004      // Off
                        key.SetValue(adapterName, 4);
                        key.Close();
                    }
                    else
                    {
                        wait = false;
                        key.Close();
                    }
                }

                PowerManagement.SetDevicePowerState(adapterName, DevicePowerState.D4);
                NDIS.UnbindInterface(adapterName);
                
                RegistryHelper.Flush(RegistryHandle.HKEY_LOCAL_MACHINE);
            }

            // The wait happens after the lock is released, so other callers and the notification
            // handler's interface lookup are not held up while this thread is blocked.
            if (wait)
            {
                eventAdapterDisconnected.WaitOne();
            }
        }

        /// <summary>
        /// The result comes from the NDIS bindings: true only when one of them equals TCPIP,
        /// ignoring case.
        /// </summary>
        public bool IsAdapterEnabled(string adapterName)
        {
            bool enabled = false;
            
            lock (networkInterfaceLock)
            {
                //see if the device power state is on
                DevicePowerState dps = PowerManagement.GetDevicePowerState(adapterName);
                if (dps != DevicePowerState.D0)
                {
                    enabled = false;
                }
                
                //it could be D0 but still unbound
                List<string> adapterBindings = NDIS.GetBindings(adapterName);
                // An empty bindings reply arrives as a single empty string, which does not match
                // TCPIP and so leaves the adapter reported disabled.
                foreach (string binding in adapterBindings)
                {
                    if (string.Compare(binding, @"TCPIP", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            return enabled;
        }
        
        /// <summary>
        /// DisableAdapter may block for the disconnect notification, so the enable step runs only
        /// after the adapter has actually dropped.
        /// </summary>
        public void RestartAdapter(string adapterName)
        {
            DisableAdapter(adapterName);
            EnableAdapter(adapterName);
        }

        /// <summary>
        /// Starts from true and clears it on the first failing check: link not operational, status
        /// not Up, or address Any, Loopback or None. Any exception, such as a null interface or
        /// address, also yields false.
        /// </summary>
        public bool IsAdapterConnected(INetworkInterface ni)
        {
            bool isConnected = true;
            
            lock (networkInterfaceLock)
            {
                try
                {
                    if (ni.InterfaceOperationalStatus != InterfaceOperationalStatus.IF_OPER_STATUS_OPERATIONAL)
                    {
                        isConnected = false;
                    }
                    else if (ni.OperationalStatus != OperationalStatus.Up)
                    {
                        isConnected = false;
                    }
                    else if (ni.CurrentIpAddress.Equals(System.Net.IPAddress.Any))
                    {
                        isConnected = false;
                    }
                    else if (ni.CurrentIpAddress.Equals(System.Net.IPAddress.Loopback))
                    {
                        isConnected = false;
                    }
                    else if (ni.CurrentIpAddress.Equals(System.Net.IPAddress.None))
                    {
                        isConnected = false;
                    }

                    if (isConnected)
                    {
                        //169.xxx.xxx.xxx is an APIPA address so is not considered to be connected
                        byte[] addressBytes = ni.CurrentIpAddress.GetAddressBytes();
                        if ((addressBytes.Length > 0) && (addressBytes[0] == 169))
                        {
                            isConnected = false;
                        }
                        else
                        {
                            //if it is a mobile phone using WLAN LAN it will say the device is connected
                            //but wlanInterface.InterfaceState is not connected
                            lock (wlanLock)
                            {
                                if (wlanInterface != null)
                                {
                                    // The WLAN state check applies only when the interface being
                                    // tested is the one held in wlanInterface; Ethernet interfaces
                                    // skip it.
                                    if (wlanInterface.NetworkInterface.Id == ni.Id)
                                    {
                                        if (wlanInterface.InterfaceState != Wlan.WlanInterfaceState.Connected)
                                        {
                                            isConnected = false;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception)
                {
                    isConnected = false;
                }
            }

            return isConnected;
        }
        
        /// <summary>
        /// Local connectivity is checked first so no HTTP request is made for an adapter without a
        /// usable address; the fetch then has a 2000 ms timeout.
        /// </summary>
        public bool IsAdapterConnectedToInternet(INetworkInterface ni)
        {

            try
            {
                if (IsAdapterConnected(ni))
                {
                    return CanFetchUrl(@"http://www.google.com",2000);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks only the two link status values, without the address and WLAN checks of
        /// IsAdapterConnected; exceptions give false.
        /// </summary>
        public bool IsAdapterOperational(INetworkInterface ni)
        {
            bool isOperational = true;
            
            lock (networkInterfaceLock)
            {
                try
                {
                    if (ni.InterfaceOperationalStatus != InterfaceOperationalStatus.IF_OPER_STATUS_OPERATIONAL)
                    {
                        isOperational = false;
                    }
                    else if (ni.OperationalStatus != OperationalStatus.Up)
                    {
                        isOperational = false;
                    }
                    
                }
                catch (Exception)
                {
                    isOperational = false;
                }
            }
            return isOperational;
        }

        /// <summary>
        /// Does nothing when the NDIS monitor is already active; the handler is attached before
        /// monitoring starts.
        /// </summary>
        public void Start()
        {
            if (!NDISMonitor.Active)
            {
                NDISMonitor.AdapterNotification += NDISMonitor_AdapterNotification;
                NDISMonitor.StartStatusMonitoring();

                lock (networkInterfaceLock)
                {
                    // Raises the connected events for connections that already exist, because the
                    // monitors report only later changes.
                    INetworkInterface networkInterface = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
                    if (networkInterface != null && IsAdapterConnected(networkInterface))
                        OnEthernetAdapterConnected(new GenericEventArgs<INetworkInterface>(networkInterface));
                }

                lock (wlanLock)
                {
                    if (wlanInterface != null)
                        if (wlanInterface.InterfaceState == Wlan.WlanInterfaceState.Connected)
                        {
                            // The signal strength service starts together with the initial
                            // wireless connected event, matching the MSM Connected handling.
                            this.signalStrengthService.Start();
                            OnWirelessAdapterConnected(new GenericEventArgs<WlanClient.WlanInterface>(wlanInterface));
                        }
                }
            }
        }

        /// <summary>
        /// Detaches the handler and stops NDIS monitoring; WLAN notifications stay subscribed.
        /// </summary>
        public void Stop()
        {
            if (NDISMonitor.Active)
            {
                lock (networkInterfaceLock)
                {
                    NDISMonitor.AdapterNotification -= NDISMonitor_AdapterNotification;
                    NDISMonitor.StopStatusMonitoring();
                }
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Raised synchronously on the calling thread, which may be a monitor thread, often while a
        /// lock is held.
        /// </summary>
        protected virtual void OnEthernetAdapterConnected(GenericEventArgs<INetworkInterface> e)
        {
            if (_EthernetAdapterConnected != null)
                _EthernetAdapterConnected(this, e);
        }
        protected virtual void OnEthernetAdapterDisconnected(GenericEventArgs<INetworkInterface> e)
        {
            if (_EthernetAdapterDisconnected != null)
                _EthernetAdapterDisconnected(this, e);
        }
        protected virtual void OnWirelessAdapterConnected(GenericEventArgs<WlanClient.WlanInterface> e)
        {
            if (_WirelessAdapterConnected != null)
                _WirelessAdapterConnected(this, e);
        }
        protected virtual void OnWirelessAdapterDisconnected(GenericEventArgs<WlanClient.WlanInterface> e)
        {
            if (_WirelessAdapterDisconnected != null)
                _WirelessAdapterDisconnected(this, e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Takes only the first interface the WLAN client reports and does nothing if one is
        /// already held; a found interface also overrides WirelessAdapterName with its live name.
        /// </summary>
        private void CreateWlanInterface()
        {
            lock (wlanLock)
            {
                if (wlanInterface == null)
                {
                    wlanInterface = wlanClient.Interfaces.FirstOrDefault();
                    if (wlanInterface != null)
                    {
                        wlanInterface.WlanNotification += wlanInterface_WlanNotification;
                        WirelessAdapterName = wlanInterface.NetworkInterface.Name;
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Detaches the handler before dropping the reference so the removed interface raises no
        /// further events here.
        /// </summary>
        private void DestroyWlanInterface()
        {
            lock (wlanLock)
            {
                if (wlanInterface != null)
                {
                    wlanInterface.WlanNotification -= wlanInterface_WlanNotification;
                    wlanInterface = null;
                }
            }
        }

        /// <summary>
        /// Returns the first of the two known names whose HKLM\Comm subkey exists, WirelessName2
        /// first, or null when neither exists or the lookup throws.
        /// </summary>
        private string GetWirelessAdapterNameFromRegistry()
        {
            RegistryKey regKey = null;
            try
            {
                regKey = Registry.LocalMachine.OpenSubKey(string.Format(@"Comm\{0}", WirelessName2));
                if (regKey != null)
                    return WirelessName2;

                regKey = Registry.LocalMachine.OpenSubKey(string.Format(@"Comm\{0}", WirelessName1));
                if (regKey != null)
                    return WirelessName1;
            }
            catch (Exception) { }
            finally
            {
                // Only the last key opened can be held here, since the method returns as soon as a
                // key is found.
                if (regKey != null)
                    regKey.Close();
            }

            return null;
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Handles only Ethernet adapters here; wireless connectivity is reported through the WLAN
        /// notifications.
        /// </summary>
        void NDISMonitor_AdapterNotification(object sender, AdapterNotificationArgs e)
        {
            switch (e.NotificationType)
            {
                case NdisNotificationType.NdisMediaConnect:
                case NdisNotificationType.NdisBind:

                    lock (networkInterfaceLock)
                    {
                        // Matches the notification's adapter name against the current interface
                        // list; a name no longer listed is ignored.
                        INetworkInterface adapter = NetworkInterface.GetAllNetworkInterfaces().SingleOrDefault(n => n.Name == e.AdapterName);
                        if (adapter != null)
                        {
                            // Connected is raised only when the link reports operational, so a
                            // bind that has not yet brought the link up raises nothing.
                            if ((adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet) && (adapter.InterfaceOperationalStatus == InterfaceOperationalStatus.IF_OPER_STATUS_OPERATIONAL))
                                OnEthernetAdapterConnected(new GenericEventArgs<INetworkInterface>(adapter));
                        }
                    }

                    break;

                case NdisNotificationType.NdisMediaDisconnect:
                case NdisNotificationType.NdisUnbind:

                    // Signalled first and for any adapter, wired or wireless, so a DisableAdapter
                    // call waiting on any adapter is released.
                    eventAdapterDisconnected.Set();
                    
                    lock (networkInterfaceLock)
                    {
                        INetworkInterface adapter = NetworkInterface.GetAllNetworkInterfaces().SingleOrDefault(n => n.Name == e.AdapterName);
                        if (adapter != null)
                        {
                            // Disconnected is raised only when the link is already reported
                            // non-operational at this point.
                            if ((adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet) && (adapter.InterfaceOperationalStatus == InterfaceOperationalStatus.IF_OPER_STATUS_NON_OPERATIONAL))
                                OnEthernetAdapterDisconnected(new GenericEventArgs<INetworkInterface>(adapter));
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Client-level ACM arrival and removal notifications keep wlanInterface in step with the
        /// hardware; other notifications are ignored here.
        /// </summary>
        void wlanClient_WlanNotification(Wlan.WlanNotificationData notifyData)
        {
            switch (notifyData.notificationSource)
            {
                case Wlan.WlanNotificationSource.ACM:
                    switch ((Wlan.WlanNotificationCodeAcm)notifyData.notificationCode)
                    {
                        case Wlan.WlanNotificationCodeAcm.InterfaceArrival:
                            CreateWlanInterface();
                            break;

                        case Wlan.WlanNotificationCodeAcm.InterfaceRemoval:
                            DestroyWlanInterface();
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Interface-level notifications drive the wireless events and start or stop the signal
        /// strength service alongside them.
        /// </summary>
        private void wlanInterface_WlanNotification(Wlan.WlanNotificationData notifyData)
        {
            switch (notifyData.notificationSource)
            {
                case Wlan.WlanNotificationSource.ACM:
                    switch ((Wlan.WlanNotificationCodeAcm)notifyData.notificationCode)
                    {
                        case Wlan.WlanNotificationCodeAcm.InterfaceRemoval:
                            this.signalStrengthService.Stop();
                            // The event carries the interface still held in wlanInterface, which
                            // may be null if the client-level removal handler has already cleared
                            // it.
                            OnWirelessAdapterDisconnected(new GenericEventArgs<WlanClient.WlanInterface>(wlanInterface));
                            break;
                    }
                    break;

                case Wlan.WlanNotificationSource.MSM:
                    switch ((Wlan.WlanNotificationCodeMsm)notifyData.notificationCode)
                    {
                        case Wlan.WlanNotificationCodeMsm.Connected:
                            this.signalStrengthService.Start();
                            // Connected is raised only when the adapter is bound to TCPIP, so an
                            // association while the adapter is unbound starts the signal service
                            // but raises no event.
                            if (IsAdapterEnabled(WirelessAdapter.Name))
                            {
                                OnWirelessAdapterConnected(new GenericEventArgs<WlanClient.WlanInterface>(wlanInterface));
                            }
                            break;

                        case Wlan.WlanNotificationCodeMsm.Disconnected:
                            this.signalStrengthService.Stop();
                            OnWirelessAdapterDisconnected(new GenericEventArgs<WlanClient.WlanInterface>(wlanInterface));
                            break;
                    }
                    break;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Stream driver wrapper for NDS0:. Each static operation opens its own exclusive
        /// read/write handle and disposes it in finally, even when the IOCTL throws.
        /// </summary>
        internal sealed class NDIS : OpenNETCF.IO.StreamInterfaceDriver
        {
            #region NDIS OID Defines

            // IOCTL definitions for NDIS
            public const uint IOCTL_NDIS_BIND_ADAPTER       = 0x170032;     // "Bind a New Adapter by Name"
            public const uint IOCTL_NDIS_REBIND_ADAPTER     = 0x17002E;     // "Rebind an Adapter by Name"
            public const uint IOCTL_NDIS_UNBIND_ADAPTER     = 0x170036;     // "Unbind an Adapter by Name"
            public const uint IOCTL_NDIS_GET_ADAPTER_BINDINGS = 0x170042;   // "Discover Which Protocols are Bound to an Adapter"

            #endregion NDIS OID Defines

            #region Statics for NDIS Operations

            /// <summary>
            /// The base class is given the NDS0: device name; the handle is opened separately by
            /// each static operation.
            /// </summary>
            private NDIS() : base("NDS0:")
            {
            }

            public static void BindInterface(string adapterName)
            {
                NDIS driver = new NDIS();
                driver.Open(System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);

                try
                {
                    int cnt = System.Text.Encoding.Unicode.GetByteCount(adapterName);
                    // Input layout: the UTF-16 adapter name followed by four zero bytes. Example:
                    // "ABC" is 6 bytes, giving a 10-byte buffer whose last 4 bytes stay zero.
                    byte[] bindingBuffer = new byte[4 + cnt];
                    byte[] buf = System.Text.Encoding.Unicode.GetBytes(adapterName);

                    //copy the adapter name to the binding buffer
                    buf.CopyTo(bindingBuffer, 0);

                    // No output buffer is passed; a driver failure surfaces as an exception from
                    // DeviceIoControl and still passes through the finally.
                    driver.DeviceIoControl(IOCTL_NDIS_BIND_ADAPTER, bindingBuffer, null);
                }
                finally
                {
                    driver.Dispose();
                }
            }

            public static void UnbindInterface(string adapterName)
            {
                NDIS driver = new NDIS();
                driver.Open(System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);

                try
                {
                    int cnt = System.Text.Encoding.Unicode.GetByteCount(adapterName);
                    byte[] bindingBuffer = new byte[4 + cnt];
                    byte[] buf = System.Text.Encoding.Unicode.GetBytes(adapterName);

                    //copy the adapter name to the binding buffer
                    buf.CopyTo(bindingBuffer, 0);

                    // Same input layout as BindInterface, sent with the unbind control code.
                    driver.DeviceIoControl(IOCTL_NDIS_UNBIND_ADAPTER, bindingBuffer, null);
                }
                finally
                {
                    driver.Dispose();
                }
            }

            public static void RebindInterface(string adapterName)
            {
                NDIS driver = new NDIS();
                driver.Open(System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);

                try
                {
                    int cnt = System.Text.Encoding.Unicode.GetByteCount(adapterName);
                    byte[] bindingBuffer = new byte[4 + cnt];
                    byte[] buf = System.Text.Encoding.Unicode.GetBytes(adapterName);

                    //copy the adapter name to the binding buffer
                    buf.CopyTo(bindingBuffer, 0);

                    // Same input layout as BindInterface, sent with the rebind control code.
                    driver.DeviceIoControl(IOCTL_NDIS_REBIND_ADAPTER, bindingBuffer, null);
                }
                finally
                {
                    driver.Dispose();
                }
            }

            /// <summary>
            /// Returns the protocol names the driver reports as bound to the adapter; the reply
            /// must fit in 1024 bytes.
            /// </summary>
            public static List<string> GetBindings(string adapterName)
            {
                List<string> bindings = new List<string>();
                NDIS driver = new NDIS();
                driver.Open(System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);

                try
                {
                    int cnt = System.Text.Encoding.Unicode.GetByteCount(adapterName);
                    byte[] bindingBuffer = new byte[4 + cnt];
                    byte[] buf = System.Text.Encoding.Unicode.GetBytes(adapterName);

                    //copy the adapter name to the binding buffer
                    buf.CopyTo(bindingBuffer, 0);

                    //buffer for the driver to return the info that we don't know yet (value for buffer can be changed)
                    byte[] outputBuffer = new byte[1024];

                    //length returned from the driver
                    int length = 0;

                    // The driver writes the number of valid reply bytes into length, which limits
                    // the decoding below.
                    driver.DeviceIoControl(
                        IOCTL_NDIS_GET_ADAPTER_BINDINGS,
                        bindingBuffer,
                        outputBuffer,
                        ref length);

                    // The reply is decoded as UTF-16 names separated by NUL characters. Example:
                    // "A\0B\0\0" trims to "A\0B" and splits into A and B; an empty reply becomes
                    // one empty string.
                    var list = System.Text.Encoding.Unicode.GetString(outputBuffer, 0, length).Trim(new char[] { '\0' }).Split(new char[] { '\0' });
                    if ((list != null) && (list.Length > 0))
                    {
                        bindings.AddRange(list);
                    }
                }
                finally
                {
                    driver.Dispose();
                }

                return bindings;
            }

            #endregion Statics for NDIS Operations
        }
    }
}
