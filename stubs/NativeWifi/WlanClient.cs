// Stands in for NativeWifi.WlanClient, the WLAN API client. The device has one wireless adapter: the networks
// in its range are read from NativeWifi.networks.txt beside this assembly on every scan; profiles are written
// where the device's WLAN service keeps them (HKLM\Software\Microsoft\Wlansvc\Interfaces\{adapter}: the
// ProfileList and a Profiles\<name> key holding the profile XML); connecting with a profile succeeds when its
// network is in range and, for a secured network, its key is the network's key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
using OpenNETCF.Net.NetworkInformation;
using NI = System.Net.NetworkInformation;

namespace NativeWifi
{
    public class WlanClient
    {
        private static readonly WlanInterface adapter = new WlanInterface(new Guid("1675232F-7A7A-6B9C-3ED9-79A9DBD7BC6D"), "SDIO87871");

        public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);

        // The adapter is built into the device: it never arrives or goes, so the client raises nothing.
        public event WlanNotificationEventHandler WlanNotification;

        public WlanInterface[] Interfaces
        {
            get { return new[] { adapter }; }
        }

        public class WlanInterface
        {
            private readonly object sync = new object();
            private readonly string profilesKey;
            private string connectedSsid;

            public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);

            internal WlanInterface(Guid interfaceGuid, string adapterName)
            {
                InterfaceGuid = interfaceGuid;
                NetworkInterface = new WirelessNetworkInterface(this, adapterName);
                profilesKey = @"Software\Microsoft\Wlansvc\Interfaces\{" + interfaceGuid.ToString().ToUpperInvariant() + "}";
            }

            public event WlanNotificationEventHandler WlanNotification;

            public Guid InterfaceGuid { get; private set; }

            public INetworkInterface NetworkInterface { get; private set; }

            public Wlan.WlanInterfaceState InterfaceState
            {
                get { return connectedSsid != null ? Wlan.WlanInterfaceState.Connected : Wlan.WlanInterfaceState.Disconnected; }
            }

            public Wlan.WlanConnectionAttributes CurrentConnection
            {
                get
                {
                    Network network = ReadNetworks().FirstOrDefault(n => n.Ssid == connectedSsid);
                    var attributes = new Wlan.WlanConnectionAttributes();
                    if (network != null)
                    {
                        attributes.wlanAssociationAttributes.dot11Ssid = ToDot11Ssid(network.Ssid);
                        attributes.wlanAssociationAttributes.wlanSignalQuality = network.Signal;
                    }
                    return attributes;
                }
            }

            /// <summary>
            /// flags is ignored here, while the real call passes it to the WLAN API; every network
            /// is reported connectable.
            /// </summary>
            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(uint flags)
            {
                var profiled = new HashSet<string>(GetProfiles().Select(p => ProfileSsid(GetProfileXml(p))));
                return ReadNetworks().Select(n => new Wlan.WlanAvailableNetwork
                {
                    dot11Ssid = ToDot11Ssid(n.Ssid),
                    networkConnectable = true,
                    wlanSignalQuality = n.Signal,
                    dot11DefaultAuthAlgorithm = n.Authentication,
                    dot11DefaultCipherAlgorithm = n.Cipher,
                    flags = (n.Ssid == connectedSsid ? Wlan.WlanAvailableNetworkFlags.Connected : 0)
                        | (profiled.Contains(n.Ssid) ? Wlan.WlanAvailableNetworkFlags.HasProfile : 0),
                }).ToArray();
            }

            /// <summary>
            /// Starts a scan; its end is notified.
            /// </summary>
            public void Scan()
            {
                // No scan happens: ScanComplete is queued at once, whereas the real call only asks
                // the service to scan and the notification follows later.
                Notify(Wlan.WlanNotificationSource.ACM, (int)Wlan.WlanNotificationCodeAcm.ScanComplete);
            }

            public string[] GetProfiles()
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(profilesKey))
                {
                    return key == null ? new string[0] : ((string[])key.GetValue("ProfileList") ?? new string[0]).Where(p => p.Length > 0).ToArray();
                }
            }

            public string GetProfileXml(string profileName)
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(profilesKey + @"\Profiles\" + profileName))
                {
                    // A missing profile gives null here; the real call throws.
                    return key == null ? null : (string)key.GetValue("ProfileXml");
                }
            }

            /// <summary>
            /// Writes the profile under the name its XML gives; a profile for the same network is replaced.
            /// </summary>
            public void SetProfile(Wlan.WlanProfileFlags flags, string profileXml, bool overwrite)
            {
                // flags and overwrite are ignored: a profile of the same name is always replaced,
                // where the real call with overwrite false fails.
                XElement profile = XElement.Parse(profileXml);
                string name = profile.Elements().First(e => e.Name.LocalName == "name").Value;
                string ssid = ProfileSsid(profileXml);
                lock (sync)
                {
                    foreach (string old in GetProfiles().Where(p => p != name && ProfileSsid(GetProfileXml(p)) == ssid))
                    {
                        RemoveProfile(old);
                    }
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(profilesKey + @"\Profiles\" + name))
                    {
                        key.SetValue("ProfileXml", profileXml);
                    }
                    WriteProfileList(GetProfiles().Where(p => p != name).Concat(new[] { name }));
                }
            }

            /// <summary>
            /// Deletes the profile; the adapter leaves its network if it was connected with it.
            /// </summary>
            public void DeleteProfile(string profileName)
            {
                // Deleting a profile that does not exist is no error here, unlike the real call,
                // which throws.
                string ssid = ProfileSsid(GetProfileXml(profileName));
                lock (sync)
                {
                    RemoveProfile(profileName);
                }
                if (ssid != null && ssid == connectedSsid)
                {
                    connectedSsid = null;
                    Notify(Wlan.WlanNotificationSource.MSM, (int)Wlan.WlanNotificationCodeMsm.Disconnected);
                    Notify(Wlan.WlanNotificationSource.ACM, (int)Wlan.WlanNotificationCodeAcm.Disconnected);
                }
            }

            /// <summary>
            /// Connects with a stored profile: its network must be in range and, when secured, the profile's key
            /// must be the network's key.
            /// </summary>
            public bool ConnectSynchronously(Wlan.WlanConnectionMode connectionMode, Wlan.Dot11BssType bssType, string profile, int connectTimeout)
            {
                // connectionMode, bssType and connectTimeout are ignored, and the result comes at
                // once, where the real call waits up to the timeout for the connection.
                string xml = GetProfileXml(profile);
                if (xml == null)
                {
                    return false;
                }
                XElement key = XElement.Parse(xml).Descendants().FirstOrDefault(e => e.Name.LocalName == "keyMaterial");
                Network network = ReadNetworks().FirstOrDefault(n => n.Ssid == ProfileSsid(xml));
                if (network == null || (network.Cipher != Wlan.Dot11CipherAlgorithm.None && (key == null || key.Value != network.Key)))
                {
                    return false;
                }
                connectedSsid = network.Ssid;
                Notify(Wlan.WlanNotificationSource.MSM, (int)Wlan.WlanNotificationCodeMsm.Connected);
                return true;
            }

            private void RemoveProfile(string profileName)
            {
                WriteProfileList(GetProfiles().Where(p => p != profileName));
                Registry.LocalMachine.DeleteSubKeyTree(profilesKey + @"\Profiles\" + profileName, false);
            }

            private void WriteProfileList(IEnumerable<string> profiles)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(profilesKey))
                {
                    key.SetValue("ProfileList", profiles.ToArray(), RegistryValueKind.MultiString);
                }
            }

            /// <summary>
            /// Notifications come, as from the WLAN service, on another thread.
            /// </summary>
            private void Notify(Wlan.WlanNotificationSource source, int code)
            {
                ThreadPool.QueueUserWorkItem(state => WlanNotification?.Invoke(new Wlan.WlanNotificationData { notificationSource = source, notificationCode = code }));
            }

            private static string ProfileSsid(string profileXml)
            {
                return profileXml == null ? null : XElement.Parse(profileXml).Descendants().Where(e => e.Name.LocalName == "SSID")
                    .Elements().Where(e => e.Name.LocalName == "name").Select(e => e.Value).FirstOrDefault();
            }

            private static Wlan.Dot11Ssid ToDot11Ssid(string ssid)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(ssid);
                var buffer = new byte[32];
                Array.Copy(bytes, buffer, Math.Min(bytes.Length, buffer.Length));
                return new Wlan.Dot11Ssid { SSIDLength = (uint)Math.Min(bytes.Length, buffer.Length), SSID = buffer };
            }

            private static List<Network> ReadNetworks()
            {
                string path = Path.Combine(Path.GetDirectoryName(typeof(WlanClient).Assembly.Location), "NativeWifi.networks.txt");
                var networks = new List<Network>();
                if (!File.Exists(path))
                {
                    return networks;
                }
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] fields = line.Split('|');
                    if (line.StartsWith("#") || fields.Length < 5)
                    {
                        continue;
                    }
                    networks.Add(new Network
                    {
                        Ssid = fields[0],
                        Signal = uint.Parse(fields[1]),
                        Authentication = (Wlan.Dot11AuthAlgorithm)Enum.Parse(typeof(Wlan.Dot11AuthAlgorithm), fields[2]),
                        Cipher = (Wlan.Dot11CipherAlgorithm)Enum.Parse(typeof(Wlan.Dot11CipherAlgorithm), fields[3]),
                        Key = fields[4],
                    });
                }
                return networks;
            }

            private class Network
            {
                public string Ssid;
                public uint Signal;
                public Wlan.Dot11AuthAlgorithm Authentication;
                public Wlan.Dot11CipherAlgorithm Cipher;
                public string Key;
            }

            /// <summary>
            /// The adapter as a network interface: up while connected, with the addresses of this machine's
            /// first working interface, which carries its traffic here.
            /// </summary>
            private class WirelessNetworkInterface : INetworkInterface
            {
                private readonly WlanInterface owner;

                public WirelessNetworkInterface(WlanInterface owner, string name)
                {
                    this.owner = owner;
                    Name = name;
                }

                public string Id { get { return owner.InterfaceGuid.ToString("B").ToUpperInvariant(); } }

                public string Name { get; private set; }

                public NetworkInterfaceType NetworkInterfaceType { get { return NetworkInterfaceType.Wireless80211; } }

                public OperationalStatus OperationalStatus
                {
                    get { return owner.InterfaceState == Wlan.WlanInterfaceState.Connected ? OperationalStatus.Up : OperationalStatus.Down; }
                }

                public InterfaceOperationalStatus InterfaceOperationalStatus
                {
                    get { return OperationalStatus == OperationalStatus.Up ? InterfaceOperationalStatus.IF_OPER_STATUS_OPERATIONAL : InterfaceOperationalStatus.IF_OPER_STATUS_NON_OPERATIONAL; }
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
                    get
                    {
                        return OperationalStatus != OperationalStatus.Up ? null : GetIPProperties().UnicastAddresses
                            .FirstOrDefault(a => a.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                    }
                }

                public NI.IPInterfaceProperties GetIPProperties()
                {
                    return Carrier.GetIPProperties();
                }

                public NI.PhysicalAddress GetPhysicalAddress()
                {
                    return Carrier.GetPhysicalAddress();
                }

                private static NI.NetworkInterface Carrier
                {
                    get
                    {
                        NI.NetworkInterface[] all = NI.NetworkInterface.GetAllNetworkInterfaces();
                        return all.FirstOrDefault(n => n.OperationalStatus == NI.OperationalStatus.Up && n.NetworkInterfaceType != NI.NetworkInterfaceType.Loopback)
                            ?? all.First();
                    }
                }
            }
        }
    }
}
