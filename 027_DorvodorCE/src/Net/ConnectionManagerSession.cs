namespace Dorvodor.CE.Net
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Xml.Linq;
    using NativeWifi;
    using static Dorvodor.CE.Net.CM;

    /// <summary>
    /// A session with the connection manager: the configured connections (kept for the whole
    /// process, shared by all sessions), their states, and notifications of state changes. The
    /// host's network interfaces are offered as connections too. A configured Wi-Fi connection
    /// keeps its profile on the wireless adapter it names and is acquired through that adapter;
    /// when the adapter can't connect, the attempt ends in an acquire failure, as on the device.
    /// </summary>
    public class ConnectionManagerSession : IDisposable
    {
        /// <summary>
        /// One lock guards configurations, sessions and connected for every session in the process.
        /// </summary>
        private static readonly object sync = new object();
        private static readonly Dictionary<string, CM_CONNECTION_CONFIG> configurations = new Dictionary<string, CM_CONNECTION_CONFIG>();
        private static readonly List<ConnectionManagerSession> sessions = new List<ConnectionManagerSession>();
        /// <summary>
        /// Name of the configured connection last acquired, or null; deleting that connection
        /// clears it.
        /// </summary>
        private static string connected;

        public ConnectionManagerSession()
        {
            lock (sync)
            {
                sessions.Add(this);
            }
        }

        public event CmNotificationHandler CmNotification;

        public CM_PRIORITY Priority { get; private set; }

        /// <summary>
        /// Stored only; nothing in this class reads it.
        /// </summary>
        public void SetPriority(CM_PRIORITY priority)
        {
            Priority = priority;
        }

        public List<string> GetConnectionNames()
        {
            lock (sync)
            {
                // Returns a copy, so the caller can enumerate it while other sessions add or
                // remove connections.
                return configurations.Keys.ToList();
            }
        }

        /// <summary>
        /// The details of a configured connection, or null when no connection has that name.
        /// </summary>
        public CM_CONNECTION_DETAILS GetConnectionDetails(string name)
        {
            lock (sync)
            {
                CM_CONNECTION_CONFIG config;
                if (name == null || !configurations.TryGetValue(name, out config))
                {
                    return null;
                }
                // The state comes from the last successful acquire, not from asking the adapter.
                return Details(name, config.Type, name == connected ? CM_CONNECTION_STATE.CONNECTED : CM_CONNECTION_STATE.DISCONNECTED);
            }
        }

        /// <summary>
        /// The configured connections followed by the host's network interfaces.
        /// </summary>
        public List<CM_CONNECTION_DETAILS> GetCandidateConnections()
        {
            List<CM_CONNECTION_DETAILS> details;
            lock (sync)
            {
                // Configured entries are copied under the lock; the host interfaces are listed
                // after it is released.
                details = configurations.Select(c => Details(c.Key, c.Value.Type, c.Key == connected ? CM_CONNECTION_STATE.CONNECTED : CM_CONNECTION_STATE.DISCONNECTED)).ToList();
            }
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // The loopback interface is always named "Loopback". Interface entries carry an
                // empty type Guid.
                string name = networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback ? "Loopback" : networkInterface.Name;
                details.Add(Details(name, Guid.Empty,
                    networkInterface.OperationalStatus == OperationalStatus.Up ? CM_CONNECTION_STATE.CONNECTED : CM_CONNECTION_STATE.DISCONNECTED));
            }
            return details;
        }

        public CM_CONNECTION_CONFIG GetConnectionConfiguration(string name)
        {
            lock (sync)
            {
                // An unknown name throws CmException from Known.
                return configurations[Known(name)];
            }
        }

        public void AddConnectionConfiguration(string name, CM_CONNECTION_CONFIG config)
        {
            if (string.IsNullOrEmpty(name) || config == null)
            {
                throw new CmException("A connection needs a name and a configuration.");
            }
            lock (sync)
            {
                if (configurations.ContainsKey(name))
                {
                    throw new CmException("A connection named " + name + " already exists.");
                }
                // The profile is set before the configuration is stored, so if SetProfile throws
                // nothing is stored. With no matching adapter, the configuration is stored without
                // a profile.
                Adapter(config)?.SetProfile(Wlan.WlanProfileFlags.AllUser, config.WiFiSpecificInfo.DevConfigXml, true);
                configurations.Add(name, config);
            }
        }

        public void UpdateConnectionConfiguration(string name, CM_CONNECTION_CONFIG config)
        {
            if (config == null)
            {
                throw new CmException("No configuration given.");
            }
            lock (sync)
            {
                Adapter(config)?.SetProfile(Wlan.WlanProfileFlags.AllUser, config.WiFiSpecificInfo.DevConfigXml, true);
                configurations[Known(name)] = config;
            }
            // Queued to the thread pool, so handlers run off the caller's thread and after the
            // lock is released.
            ThreadPool.QueueUserWorkItem(state => Notify(new CM_NOTIFICATION(CM_NOTIFICATION_TYPE.CONFIG_UPDATE, name, CM_CONNECTION_STATE.DISCONNECTED, CM_RESULT.CMRE_SUCCESS)));
        }

        public void DeleteConnectionConfiguration(string name)
        {
            lock (sync)
            {
                CM_CONNECTION_CONFIG config = configurations[Known(name)];
                // The adapter profile is removed by the name inside its XML, not by the connection
                // name.
                Adapter(config)?.DeleteProfile(ProfileName(config));
                configurations.Remove(name);
                connected = name == connected ? null : connected;
            }
            ThreadPool.QueueUserWorkItem(state => Notify(new CM_NOTIFICATION(CM_NOTIFICATION_TYPE.CONFIG_UPDATE, name, CM_CONNECTION_STATE.DISCONNECTED, CM_RESULT.CMRE_SUCCESS)));
        }

        /// <summary>
        /// Starts connecting; the outcome arrives later as notifications to every session.
        /// </summary>
        public void AcquireConnection(string name)
        {
            CM_CONNECTION_CONFIG config;
            lock (sync)
            {
                // The configuration is copied under the lock. Order of notifications is always
                // CONNECTING, then CONNECTION_COMPLETE or an acquire failure. A non-Wi-Fi
                // connection has no adapter and always fails.
                config = configurations[Known(name)];
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                Notify(new CM_NOTIFICATION(CM_NOTIFICATION_TYPE.CM_NOTIF_CONNSTATUS, name, CM_CONNECTION_STATE.CONNECTING, CM_RESULT.CMRE_SUCCESS));
                WlanClient.WlanInterface adapter = Adapter(config);
                // Waits up to 10000 ms on a pool thread for the adapter to connect.
                if (adapter != null && adapter.ConnectSynchronously(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Infrastructure, ProfileName(config), 10000))
                {
                    connected = name;
                    Notify(new CM_NOTIFICATION(CM_NOTIFICATION_TYPE.CONNECTION_COMPLETE, name, CM_CONNECTION_STATE.CONNECTED, CM_RESULT.CMRE_SUCCESS));
                    return;
                }
                Notify(new CM_NOTIFICATION(CM_NOTIFICATION_TYPE.CONFIG_UPDATE, name, CM_CONNECTION_STATE.DISCONNECTED, CM_RESULT.CMRE_CONNECTION_ACQUIRE_FAILED));
            });
        }

        public void Dispose()
        {
            lock (sync)
            {
                sessions.Remove(this);
            }
        }

        /// <summary>
        /// Reads configurations, so callers hold sync.
        /// </summary>
        private static string Known(string name)
        {
            if (name == null || !configurations.ContainsKey(name))
            {
                throw new CmException("No connection named " + name + ".");
            }
            return name;
        }

        /// <summary>
        /// The wireless adapter a Wi-Fi configuration names, or null for other connections.
        /// </summary>
        private static WlanClient.WlanInterface Adapter(CM_CONNECTION_CONFIG config)
        {
            // Builds a new WlanClient on every call. Also returns null when no adapter has the
            // configured Guid.
            return config.Type != CM_CSP_WIFI_TYPE ? null
                : new WlanClient().Interfaces.FirstOrDefault(i => i.InterfaceGuid == config.WiFiSpecificInfo.InterfaceGuid);
        }

        private static string ProfileName(CM_CONNECTION_CONFIG config)
        {
            // Takes the first child of the profile XML root whose local name is "name". Malformed
            // XML, or no such element, throws.
            return XElement.Parse(config.WiFiSpecificInfo.DevConfigXml).Elements().First(e => e.Name.LocalName == "name").Value;
        }

        private static CM_CONNECTION_DETAILS Details(string name, Guid type, CM_CONNECTION_STATE state)
        {
            // Version is always 1 here.
            return new CM_CONNECTION_DETAILS(null) { Version = 1, szName = name, Type = type, State = state };
        }

        private static void Notify(CM_NOTIFICATION notification)
        {
            ConnectionManagerSession[] targets;
            lock (sync)
            {
                // Handlers are called on a copy outside the lock, so a handler may dispose its
                // session or open another. A session disposed after the copy may still get this
                // notification.
                targets = sessions.ToArray();
            }
            foreach (ConnectionManagerSession session in targets)
            {
                session.CmNotification?.Invoke(notification);
            }
        }
    }
}
