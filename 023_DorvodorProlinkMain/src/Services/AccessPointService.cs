/*
 * Wraps the device's native Wi-Fi client and connection manager session behind one service. The
 * constructor subscribes to adapter notifications, takes the first wireless interface and opens a
 * background-priority connection manager session. After Start, a background thread asks the
 * interface to scan every five seconds, or sooner when woken. Each scan-complete notification
 * rebuilds the cached network list, drops entries without an SSID and raises
 * AccessPointsRefreshed. Adding, updating, acquiring and forgetting networks go through the
 * session under the shared lockObject, and connection manager failures come back as false or null.
 * Adding and updating both build a WLAN profile XML and wrap it in a connection configuration
 * buffer.
 */
namespace Dorvodor.Prolink.Main.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using Dorvodor.CE.Net;
    using static Dorvodor.CE.Net.CM;
    using NativeWifi;
    using static NativeWifi.Wlan;

    /// <summary>
    /// Provides the database and wireless network functions of the Application according to the 
    /// <see cref="Dorvodor.Prolink.Infrastructure.Services.IAccessPointService"/> interface.
    /// </summary>
    public class AccessPointService : Dorvodor.Prolink.Infrastructure.Services.IAccessPointService, IDisposable
    {
        #region fields

        /// <summary>
        /// Set by Start and Stop. Read by the scan loop without taking the lock; volatile makes
        /// each loop pass see the latest value.
        /// </summary>
        private volatile bool running = false;
        /// <summary>
        /// UpdateAvailableNetworks replaces this list with a new one on each scan.
        /// DestroyWlanInterface clears it in place. Readers take it under lockObject.
        /// </summary>
        private List<WlanAvailableNetwork> availableNetworks = new List<WlanAvailableNetwork>();
        private Thread thread = null;
        /// <summary>
        /// Guards the interface, the session and the network list. The same instance is handed out
        /// through LockObject.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// Auto-reset, so each Set wakes the scan loop's wait once. Stop sets it to end the loop,
        /// and a Disconnected notification sets it to force an early rescan.
        /// </summary>
        private AutoResetEvent scanNetworksEvent = new AutoResetEvent(false);
        /// <summary>
        /// Stays null when the platform check in the constructor fails. The client's notification
        /// handler recreates or drops the interface when adapters come and go.
        /// </summary>
        private WlanClient wlanClient = null;
        /// <summary>
        /// The first interface the client reports. It is null before creation, after an interface
        /// removal, or when the client reports no interfaces.
        /// </summary>
        private WlanClient.WlanInterface wlanInterface = null;
        /// <summary>
        /// Recreated each time CreateWlanInterface installs a new interface. Its notifications are
        /// forwarded through ConnectionManagerNotification.
        /// </summary>
        private ConnectionManagerSession cmSession = null;

        /// <summary>
        /// Milliseconds the scan loop waits between scan requests: 5 * 1000 = 5000.
        /// </summary>
        private static readonly int ScanInterval = 5 * 1000; // Every 5 seconds.

        #endregion fields

        #region events
        /// <summary>
        /// Occurs when the list of available access points has been refreshed.
        /// </summary>
        public event EventHandler AccessPointsRefreshed;

        /// <summary>
        /// Notification from the Wi-Fi connection manager.
        /// </summary>
        public event CmNotificationHandler ConnectionManagerNotification;
        #endregion events

        #region properties

        /// <summary>
        /// Gets an object that is used as a thread synchronization point.
        /// </summary>
        public object LockObject
        {
            // Returns the internal lock itself. A caller who locks on it is serialized with every
            // locked member of the service.
            get { return this.lockObject; }
        }

        /// <summary>
        /// Gets the list of available wireless networks.
        /// </summary>
        public List<WlanAvailableNetwork> AvailableNetworks
        {
            get
            {
                List<WlanAvailableNetwork> retVal;
                lock (this.lockObject)
                {
                    // The lock covers only the read of the field. The caller gets the live list
                    // object, not a copy. A later scan swaps in a new list and leaves this one
                    // alone, but an interface removal clears this same object.
                    retVal = this.availableNetworks;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the network that we have already associated with.
        /// </summary>
        public string AssociatedNetwork
        {
            get
            {
                string retVal = null;
                // If no interface exists, the result stays null without taking the lock.
                if (this.wlanInterface != null)
                {
                    lock (this.lockObject)
                    {
                        try
                        {
                            // An SSID is read only while the interface reports Connected. In every
                            // other state the property returns null.
                            if (this.wlanInterface.InterfaceState == WlanInterfaceState.Connected)
                            {
                                Dot11Ssid dot11Ssid = this.wlanInterface.CurrentConnection.wlanAssociationAttributes.dot11Ssid;
                                // Only the first SSIDLength bytes of the SSID buffer are decoded,
                                // one ASCII character per byte. A length of 4 gives a
                                // four-character name.
                                retVal = System.Text.Encoding.ASCII.GetString(dot11Ssid.SSID, 0, (int)dot11Ssid.SSIDLength);
                            }
                        }
                        catch (Win32Exception) { /* Ignore exception */ }
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the connected network profile.
        /// </summary>
        public WlanAvailableNetwork ConnectedNetwork
        {
            get
            {
                WlanAvailableNetwork retVal;
                lock (this.lockObject)
                {
                    // Picks the cached network whose flags have the lowest bit set.
                    // SingleOrDefault returns the default value when none has it and throws
                    // InvalidOperationException if more than one does.
                    retVal = this.availableNetworks.SingleOrDefault(n => ((int)n.flags & 0x00000001) == 0x00000001);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the list of preferred wireless networks.
        /// </summary>
        public List<string> PreferredNetworks
        {
            get
            {
                List<string> retVal;
                lock (this.lockObject)
                {
                    // The names come from the connection manager's stored configurations, not from
                    // the last scan.
                    retVal = this.cmSession.GetConnectionNames();
                }
                return retVal;
            }
        }
        #endregion properties

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessPointService"/> class.
        /// </summary>
        public AccessPointService()
        {
            // When the platform is not Win32NT, the conditional yields 7, so the check passes. On
            // Win32NT it needs a major version above 6. For example, version 6.1 gives 6 > 6,
            // which is false, so the client, interface and session all stay null.
            if ((Environment.OSVersion.Platform != PlatformID.Win32NT ? 7 : Environment.OSVersion.Version.Major) > 6) // Versions less than 7 don't support the WLAN API; this device is CE 7.
            {
                try
                {
                    this.wlanClient = new WlanClient();
                    // Subscribed before the interface is created, so later adapter arrivals and
                    // removals reach wlanClient_WlanNotification.
                    this.wlanClient.WlanNotification += new WlanClient.WlanNotificationEventHandler(this.wlanClient_WlanNotification);
                    // If either caught exception is thrown here, the service keeps whatever was
                    // assigned before the throw. wlanClient may be set while the interface or
                    // session is not.
                    this.CreateWlanInterface();
                }
                catch (MissingMethodException) // Happens if Zero Config is not running.
                {
                    // Fail silently.
                }
                catch (Win32Exception) // Happens if wireless adapter is disabled.
                {
                    // Fail silently.
                }
            }
        }

        #region methods

        /// <summary>
        /// Create the Wi-Fi interface and register for notifications.
        /// </summary>
        private void CreateWlanInterface()
        {
            lock (this.lockObject)
            {
                // Returns early when an interface already exists. In that case the session is not
                // regenerated either, so the comment below applies only when no interface was
                // held.
                if (this.wlanInterface != null) return;

                // Only the first reported interface is used. If there is none, wlanInterface stays
                // null, but a session is still created below.
                this.wlanInterface = this.wlanClient.Interfaces.FirstOrDefault();
                if (this.wlanInterface != null)
                {
                    this.wlanInterface.WlanNotification += new WlanClient.WlanInterface.WlanNotificationEventHandler(this.wlanInterface_WlanNotification);
                }

                // Always regenerate the session in case the interface is changed.
                if (this.cmSession != null)
                {
                    // Detaches the old session's handler before dropping the reference, so it no
                    // longer forwards notifications.
                    this.cmSession.CmNotification -= this.cmSession_CmNotification;
                    this.cmSession = null;
                }

                this.cmSession = new ConnectionManagerSession();
                // Sets the new session's priority before its notification handler is attached.
                this.cmSession.SetPriority(CM.CM_PRIORITY.BACKGROUND_OUTSIDE_PHONE_CALL);
                this.cmSession.CmNotification += new CmNotificationHandler(this.cmSession_CmNotification);
            }
        }

        /// <summary>
        /// Unregister for Wi-Fi interface notifications.
        /// </summary>
        private void DestroyWlanInterface()
        {
            lock (this.lockObject)
            {
                // Cleared in place, so callers that got this list from AvailableNetworks see it
                // empty.
                this.availableNetworks.Clear();
                if (this.wlanInterface != null)
                {
                    // A new delegate for the same target and method compares equal to the
                    // subscribed one, so this removes the existing handler.
                    this.wlanInterface.WlanNotification -= new WlanClient.WlanInterface.WlanNotificationEventHandler(this.wlanInterface_WlanNotification);
                    this.wlanInterface = null;
                }
            }
        }

        /// <summary>
        /// Add a network to the wireless network connection manager.
        /// </summary>
        /// <param name="ssid">Network SSID.</param>
        public bool AddNetwork(string ssid,  Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, string networkKey, int networkKeyIndex, bool hidden)
        {
            bool retVal;
            try
            {
                lock (this.lockObject)
                {
                    // ConfigureNetwork checks on its own whether the SSID already has a
                    // configuration, so AddNetwork and UpdateNetwork do the same work. Only
                    // CmException becomes false. The InvalidOperationException for a missing key
                    // still reaches the caller.
                    this.ConfigureNetwork(ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);
                }

                retVal = true;
            }
            catch (CmException)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Acquires a network from the wireless network connection manager.
        /// </summary>
        /// <param name="ssid">Network SSID.</param>
        public bool AcquireNetwork(string ssid)
        {
            bool retVal;
            try
            {
                lock (this.lockObject)
                {
                    // Asks the connection manager to acquire the stored configuration named by
                    // ssid. A CmException from the session turns into false.
                    this.cmSession.AcquireConnection(ssid);
                }
                retVal = true;
            }
            catch (CmException)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Forget a wireless network configuration.
        /// </summary>
        /// <param name="ssid">SSID of the network.</param>
        public bool ForgetNetwork(string ssid)
        {
            bool retVal;
            try
            {
                lock (this.lockObject)
                {
                    // Removes the stored configuration for this SSID. Failure comes back as false,
                    // not as an exception.
                    this.cmSession.DeleteConnectionConfiguration(ssid);
                }

                retVal = true;
            }
            catch (CmException)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Get the connecton details for the requested wireless network.
        /// </summary>
        /// <param name="ssid">SSID of the network.</param>
        /// <returns>Connecton details if the network is found; otherwise null.</returns>
        public CM_CONNECTION_DETAILS GetConnectionDetails(string ssid)
        {
            CM_CONNECTION_DETAILS retVal;

            try
            {
                lock (this.lockObject)
                {
                    // A CmException, for example for an unknown SSID, gives null. Callers use null
                    // to mean the network is not configured.
                    retVal = this.cmSession.GetConnectionDetails(ssid);
                }
            }
            catch (CmException)
            {
                retVal = null;
            }
            
            return retVal;
        }

        /// <summary>
        /// Updates an existing network in the wireless network connection manager.
        /// </summary>
        /// <param name="ssid">Network SSID.</param>
        public bool UpdateNetwork(string ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, string networkKey, int networkKeyIndex, bool hidden)
        {
            bool retVal;
            try
            {
                lock (this.lockObject)
                {
                    this.ConfigureNetwork(ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);
                }

                retVal = true;
            }
            catch (CmException)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Add or update a network in the wireless network connection manager.
        /// </summary>
        private void ConfigureNetwork(string ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, string networkKey, int networkKeyIndex, bool hidden)
        {
            lock (this.lockObject)
            {
                CM_CONNECTION_CONFIG config = null;
                CM_CONNECTION_CONFIG existingConfig = null;
                string profile = null;
                int profileLength = 0;
                int configDescriptorLength = 0;

                // Check if the config exists so that we know what to do next.
                CM_CONNECTION_DETAILS connectionDetails = cmSession.GetConnectionDetails(ssid);
                // Existing details mean the SSID is already configured. Its current header
                // settings are read so that the update keeps them.
                if (connectionDetails != null)
                {
                    existingConfig = this.cmSession.GetConnectionConfiguration(ssid);

                    profile = this.CreateWiFiProfileXml(null, ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);
                    byte[] profileBytes = Encoding.Unicode.GetBytes(profile);
                    // UTF-16 gives two bytes per character, plus two for the terminator. A
                    // 1000-character profile gives 2000 + 2 = 2002 bytes.
                    profileLength = profileBytes.Length + 2; // Add 2 for binary zero at the end.

                    // The buffer is 348 bytes plus the profile. For the 2002-byte example, that is
                    // 2350 bytes.
                    configDescriptorLength = 348 + profileLength;
                    byte[] configDescriptor = new byte[configDescriptorLength];
                    config = new CM_CONNECTION_CONFIG(configDescriptor);
                    // The header fields are copied from the stored configuration, so an update
                    // changes only the Wi-Fi profile and not the description, connect behaviour or
                    // retry settings.
                    config.Version = existingConfig.Version;
                    config.szDescription = existingConfig.szDescription;
                    config.Type = existingConfig.Type;
                    config.Characteristic1 = existingConfig.Characteristic1;
                    config.Characteristic2 = existingConfig.Characteristic2;
                    config.Characteristic3 = existingConfig.Characteristic3;
                    config.ConnectBehavior = existingConfig.ConnectBehavior;
                    config.ReconnectAlg = existingConfig.ReconnectAlg;
                    config.DelaySec = existingConfig.DelaySec;
                    config.Attempts = existingConfig.Attempts;
                    config.AttemptsExceededDelaySec = existingConfig.AttemptsExceededDelaySec;
                    config.fEnabled = existingConfig.fEnabled;
                    // The type-specific size is 32 plus the profile length. For the example, 32 +
                    // 2002 = 2034.
                    config.cbTypeSpecificInfo = 32 + profileLength;
                }
                else
                {
                    // Allocate all structures in one buffer.
                    profile = this.CreateWiFiProfileXml(null, ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);
                    byte[] profileBytes = Encoding.Unicode.GetBytes(profile);
                    profileLength = profileBytes.Length + 2; // Add 2 for binary zero at the end.

                    configDescriptorLength = 348 + profileLength;
                    byte[] configDescriptor = new byte[configDescriptorLength];
                    config = new CM_CONNECTION_CONFIG(configDescriptor);
                    // Defaults for a new network: the description is the SSID, connect behaviour
                    // is restricted, reconnection uses the S2 algorithm with 3 attempts, and both
                    // delays are 120 seconds.
                    config.Version = 1;
                    config.szDescription = ssid;
                    config.Type = Dorvodor.CE.Net.CM.CM_CSP_WIFI_TYPE;
                    config.Characteristic1 = -1;
                    config.Characteristic2 = -1;
                    config.Characteristic3 = -1;
                    config.ConnectBehavior = CM.CM_CONNECTION_CONNECT_BEHAVIOR.RESTRICTED;
                    config.ReconnectAlg = CM.CM_TIME_BASED_AUTO_RECONNECT_ALGORITHM.S2;
                    config.DelaySec = 120;
                    config.Attempts = 3;
                    config.AttemptsExceededDelaySec = 120;
                    config.fEnabled = true;
                    config.cbTypeSpecificInfo = 32 + profileLength;
                }

                // Filled the same way for new and existing networks. The GUID comes from
                // wlanInterface, so an interface must exist at this point.
                config.WiFiSpecificInfo.Version = 1;
                config.WiFiSpecificInfo.InterfaceSpecific = true;
                config.WiFiSpecificInfo.InterfaceGuid = this.wlanInterface.InterfaceGuid;
                // The user-data offset and the device-config size are both set to the full profile
                // length, including its terminator.
                config.WiFiSpecificInfo.cbUserDataOffset = profileLength;
                config.WiFiSpecificInfo.cbDevConfig = profileLength;
                config.WiFiSpecificInfo.DevConfigXml = profile;

                // The branch taken above decides the call: existingConfig is set only when details
                // were found.
                if (existingConfig != null)
                {
                    cmSession.UpdateConnectionConfiguration(ssid, config);
                }
                else
                {
                    cmSession.AddConnectionConfiguration(ssid, config);
                }
            }
        }

        /// <summary>
        /// Create a network profile.
        /// </summary>
        /// <returns>Network profile.</returns>
        [Obsolete("The method AccessPointService::CreateConnectionConfig is being marked obsolete because there are currently no references to the method. If this method supports future functionality, feel free to remove the obsolete attribute.", true)]
        private CM_CONNECTION_CONFIG CreateConnectionConfig(string ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, string networkKey, int networkKeyIndex, bool hidden)
        {
            string profile = this.CreateWiFiProfileXml(null, ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);
            byte[] profileBytes = Encoding.Unicode.GetBytes(profile);
            int profileLength = profileBytes.Length + 2; // Add 2 for binary zero at the end.

            byte[] connectionDetailsDescriptor = new byte[968];
            int connectionDetailsDescriptorLength = connectionDetailsDescriptor.Length;
            CM_CONNECTION_DETAILS connectionDetails = new CM_CONNECTION_DETAILS(connectionDetailsDescriptor);
            connectionDetails.Version = 1;

            int configDescriptorLength = 348 + profileLength;
            byte[] configDescriptor = new byte[configDescriptorLength];
            CM_CONNECTION_CONFIG config = new CM_CONNECTION_CONFIG(configDescriptor);
            config.Version = 1;
            config.szDescription = ssid;
            config.Type = Dorvodor.CE.Net.CM.CM_CSP_WIFI_TYPE;
            config.Characteristic1 = -1;
            config.Characteristic2 = -1;
            config.Characteristic3 = -1;
            config.ConnectBehavior = CM.CM_CONNECTION_CONNECT_BEHAVIOR.RESTRICTED;
            config.ReconnectAlg = CM.CM_TIME_BASED_AUTO_RECONNECT_ALGORITHM.S2;
            config.DelaySec = 120;
            config.Attempts = 3;
            config.AttemptsExceededDelaySec = 120;
            config.fEnabled = true;
            config.cbTypeSpecificInfo = 32 + profileLength;

            config.WiFiSpecificInfo.Version = 1;
            config.WiFiSpecificInfo.InterfaceSpecific = true;
            config.WiFiSpecificInfo.InterfaceGuid = this.wlanInterface.InterfaceGuid;
            config.WiFiSpecificInfo.cbDevConfig = profileLength;
            config.WiFiSpecificInfo.cbUserDataOffset = config.WiFiSpecificInfo.cbDevConfig;
            config.WiFiSpecificInfo.DevConfigXml = profile;

            return config;
        }

        public bool Running
        {
            // True only when the flag is set and a thread object exists. It turns false as soon as
            // Stop clears the flag, before the thread has finished.
            get { return this.running && this.thread != null; }
        }

        /// <summary>
        /// Start the Wireless Access Point Service.
        /// </summary>
        public void Start()
        {
            // The flag is tested before the lock is taken, so two overlapping calls could both
            // pass this test.
            if (!this.running)
            {
                lock (this.lockObject)
                {
                    this.running = true;

                    this.thread = new Thread(this.ScanNetworksThread);
                    // A background thread does not keep the process alive if Stop is never called.
                    this.thread.IsBackground = true;
                    this.thread.Name = "Scan Wireless Networks Thread";
                    this.thread.Start();
                }
            }
        }

        /// <summary>
        /// Stop the Wireless Access Point Service.
        /// </summary>
        public void Stop()
        {
            if (this.running)
            {
                Thread scanThread;
                lock (this.lockObject)
                {
                    this.running = false;
                    // Wakes the loop's wait, so it sees running == false at once instead of after
                    // up to 5000 ms.
                    this.scanNetworksEvent.Set();
                    scanThread = this.thread;
                }
                // Join runs after the lock is released, so the scan loop can take the lock and
                // finish its pass.
                scanThread.Join();
                // Cleared only after Join returns, so Running stays false from the moment the flag
                // drops.
                this.thread = null;
            }
        }

        /// <summary>
        /// Convert the <see cref="Dot11AuthAlgorithm"/> value to a string.
        /// </summary>
        /// <param name="authentication">The authentication value to convert.</param>
        /// <returns>A string value of the authentication.</returns>
        private string ConvertAuthenticationToString(Dot11AuthAlgorithm authentication)
        {
            // Maps the algorithm to the authentication name written into the profile XML. RSNA
            // maps to WPA2 and RSNA_PSK to WPA2PSK. Any other value falls through to String.Empty.
            switch (authentication)
            {
                case Dot11AuthAlgorithm.IEEE80211_Open: return "open";
                case Dot11AuthAlgorithm.IEEE80211_SharedKey: return "shared";
                case Dot11AuthAlgorithm.WPA: return "WPA";
                case Dot11AuthAlgorithm.WPA_PSK: return "WPAPSK";
                case Dot11AuthAlgorithm.RSNA: return "WPA2";
                case Dot11AuthAlgorithm.RSNA_PSK: return "WPA2PSK";
                default: break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Convert the <see cref="Dot11CipherAlgorithm"/> value to a String.
        /// </summary>
        /// <param name="encryption">The encryption value to convert.</param>
        /// <returns>A string value of the encryption.</returns>
        private string ConvertEncryptionToString(Dot11CipherAlgorithm encryption)
        {
            // WEP40, WEP104 and WEP all map to "WEP", and CCMP maps to "AES". Any other value
            // gives String.Empty.
            switch (encryption)
            {
                case Dot11CipherAlgorithm.None: return "none";
                case Dot11CipherAlgorithm.WEP40: return "WEP";
                case Dot11CipherAlgorithm.WEP104: return "WEP";
                case Dot11CipherAlgorithm.TKIP: return "TKIP";
                case Dot11CipherAlgorithm.CCMP: return "AES";
                case Dot11CipherAlgorithm.WEP: return "WEP";
                default: break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Create a Wi-Fi network profile.
        /// </summary>
        /// <param name="name">Name of the profile.</param>
        /// <param name="ssid">SSID of the network.</param>
        /// <returns>Wi-Fi network profile</returns>
        private string CreateWiFiProfileXml(string name, string ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, string networkKey, int networkKeyIndex, bool hidden)
        {
            // Only CCMP, TKIP and plain WEP are checked here. WEP40, WEP104 and None reach the XML
            // without this key check.
            if ((encryption == Dot11CipherAlgorithm.CCMP) || (encryption == Dot11CipherAlgorithm.TKIP) || (encryption == Dot11CipherAlgorithm.WEP)) // Encrypted networks require a Network Key (or passphrase), 
            {
                if (string.IsNullOrEmpty(networkKey))
                {
                    throw new InvalidOperationException();
                }
            }

            string auth = this.ConvertAuthenticationToString(authentication);
            string enc = this.ConvertEncryptionToString(encryption);

            string keyType = "networkKey";
            // For TKIP or CCMP, a key of 8 to 63 characters is written as a passphrase. Any other
            // length keeps "networkKey". A 12-character key gives passPhrase, and a 64-character
            // key gives networkKey.
            if ((encryption == Dot11CipherAlgorithm.TKIP) || (encryption == Dot11CipherAlgorithm.CCMP))
            {
                if (networkKey.Length >= 8 && networkKey.Length <= 63)
                {
                    keyType = "passPhrase";
                }
            }

            // The caller's key index is used only for WEP. Every other cipher writes "0".
            string keyIndex = (encryption == Dot11CipherAlgorithm.WEP) ? networkKeyIndex.ToString() : "0";
            string nonBroadcast = hidden ? "true" : "false";

            StringBuilder xml = new StringBuilder();
            // An XmlWriter over a StringBuilder declares utf-16 encoding, which matches the
            // Encoding.Unicode byte count taken in ConfigureNetwork.
            XmlWriter xmlWriter = XmlWriter.Create(xml);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("WLANProfile", "http://www.microsoft.com/networking/WLAN/profile/v1");
            // ConfigureNetwork always passes a null name, so each generated profile gets a fresh
            // random GUID as its name.
            xmlWriter.WriteElementString("name", string.IsNullOrEmpty(name) ? Guid.NewGuid().ToString() : name);

            xmlWriter.WriteStartElement("SSIDConfig");
            xmlWriter.WriteStartElement("SSID");
            xmlWriter.WriteElementString("name", ssid);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteElementString("nonBroadcast", nonBroadcast);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteElementString("connectionType", "ESS");
            xmlWriter.WriteElementString("connectionMode", "manual");

            xmlWriter.WriteStartElement("MSM");
            xmlWriter.WriteStartElement("security");

            xmlWriter.WriteStartElement("authEncryption");
            xmlWriter.WriteElementString("authentication", auth);
            xmlWriter.WriteElementString("encryption", enc);
            xmlWriter.WriteElementString("useOneX", "false");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("sharedKey");
            xmlWriter.WriteElementString("keyType", keyType);
            xmlWriter.WriteElementString("protected", "false");
            // The key is written as plain text, matching the "protected" value of false above.
            xmlWriter.WriteElementString("keyMaterial", networkKey);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteElementString("keyIndex", keyIndex);

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndDocument();
            // Close flushes the buffered output into the StringBuilder, so it must come before
            // ToString.
            xmlWriter.Close();

            return xml.ToString();
        }

        private void ScanNetworksThread()
        {
            // Each pass only requests a scan under the lock. The results arrive later as a
            // ScanComplete notification, handled in wlanInterface_WlanNotification.
            while (this.running)
            {
                lock (this.lockObject)
                {
                    if (this.wlanInterface != null)
                    {
                        try
                        {
                            this.wlanInterface.Scan();
                        }
                        catch (Win32Exception) { /* Ignore exception */ }
                    }
                }

                // Returns after ScanInterval, or earlier when Stop or a Disconnected notification
                // sets the event. The event then resets itself for the next wait.
                this.scanNetworksEvent.WaitOne(ScanInterval);
            }
        }

        /// <summary>
        /// Raises AccessPointsRefreshed on the notification thread. With no subscribers, it does
        /// nothing.
        /// </summary>
        private void OnAccessPointsRefreshed(EventArgs e)
        {
            if (AccessPointsRefreshed != null)
            {
                this.AccessPointsRefreshed(this, e);
            }
        }

        /// <summary>
        /// Handles adapter arrival and removal from the client. Arrival installs an interface and
        /// renews the session. Removal drops the interface and empties the cached list.
        /// </summary>
        private void wlanClient_WlanNotification(WlanNotificationData notifyData)
        {
            if (notifyData.notificationSource == WlanNotificationSource.ACM)
            {
                switch ((WlanNotificationCodeAcm)notifyData.notificationCode)
                {
                    case WlanNotificationCodeAcm.InterfaceArrival:
                        this.CreateWlanInterface();
                        break;
                    case WlanNotificationCodeAcm.InterfaceRemoval:
                        this.DestroyWlanInterface();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Handles per-interface notifications that come from the native WLAN layer rather than the
        /// scan thread.
        /// </summary>
        private void wlanInterface_WlanNotification(WlanNotificationData notifyData)
        {
            // Process ACM notifications only.
            if (notifyData.notificationSource == WlanNotificationSource.ACM)
            {
                switch ((WlanNotificationCodeAcm)notifyData.notificationCode)
                {
                    case WlanNotificationCodeAcm.ScanComplete:
                        {
                            // The list is rebuilt before the event is raised, so subscribers
                            // reading AvailableNetworks see the new scan.
                            this.UpdateAvailableNetworks();
                            this.OnAccessPointsRefreshed(EventArgs.Empty);
                            break;
                        }
                    case WlanNotificationCodeAcm.Disconnected:
                        {
                            this.scanNetworksEvent.Set(); // Reflect the disconnected status by quickly refreshing the available list.
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Passes each session notification straight to ConnectionManagerNotification subscribers.
        /// Without subscribers, it is dropped.
        /// </summary>
        private void cmSession_CmNotification(CM_NOTIFICATION notification)
        {
            if (this.ConnectionManagerNotification != null)
            {
                this.ConnectionManagerNotification(notification);
            }
        }

        /// <summary>
        /// Update the list of available wireless networks.
        /// </summary>
        private void UpdateAvailableNetworks()
        {
            lock (this.lockObject)
            {
                if (this.wlanInterface != null)
                {
                    try
                    {
                        // Assigns a new list rather than editing the old one. A Win32Exception
                        // keeps whatever list was held before.
                        this.availableNetworks = this.wlanInterface.GetAvailableNetworkList(0).ToList();
                        // Remove "ghost" networks that have no SSID.
                        for (int i = this.availableNetworks.Count - 1; i >= 0; i--)
                        {
                            // The loop walks from the end, so removing an entry does not shift the
                            // indexes still to be visited.
                            WlanAvailableNetwork network = this.availableNetworks[i];
                            // An entry is dropped if its SSID is empty or starts with a zero byte.
                            if ((network.dot11Ssid.SSIDLength == 0) || (network.dot11Ssid.SSID[0] == 0))
                            {
                                this.availableNetworks.Remove(network);
                            }
                        }
                    }
                    catch (Win32Exception) { /* Ignore Exception */ }
                }
            }
        }

        /// <summary>
        /// Reads the SSIDs of the available networks in debug builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void OutputAvailableNetworks()
        {
            Debug.IndentLevel = 1;
            // Reads a fresh list straight from the interface, not the cached one. The Conditional
            // attribute removes calls to this method outside DEBUG builds.
            List<WlanAvailableNetwork> availableNetworks = this.wlanInterface.GetAvailableNetworkList(0).ToList();
            foreach (WlanAvailableNetwork network in availableNetworks)
            {
                if ((network.dot11Ssid.SSIDLength != 0) && (network.dot11Ssid.SSID[0] != 0))
                {
                    string ssid = Encoding.ASCII.GetString(network.dot11Ssid.SSID, 0, (int)network.dot11Ssid.SSIDLength);
                }
            }
            Debug.IndentLevel = 0;
        }

        /// <summary>
        /// Releases only the connection manager session. The scan thread is ended separately
        /// through Stop.
        /// </summary>
        public void Dispose()
        {
            if (this.cmSession != null)
            {
                this.cmSession.Dispose(); 
            }
        }
        #endregion methods
    }
}
