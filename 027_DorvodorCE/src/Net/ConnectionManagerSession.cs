namespace Dorvodor.CE.Net
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Threading;
    using static Dorvodor.CE.Net.CM;

    /// <summary>
    /// A session with the connection manager: the configured connections (kept for the whole
    /// process, shared by all sessions), their states, and notifications of state changes. The
    /// host's network interfaces are offered as connections too. A configured Wi-Fi connection
    /// is only acquired through a wireless adapter the manager drives, and this machine has none,
    /// so acquiring one ends in an acquire failure, reported as on the device.
    /// </summary>
    public class ConnectionManagerSession : IDisposable
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, CM_CONNECTION_CONFIG> configurations = new Dictionary<string, CM_CONNECTION_CONFIG>();
        private static readonly List<ConnectionManagerSession> sessions = new List<ConnectionManagerSession>();

        public ConnectionManagerSession()
        {
            lock (sync)
            {
                sessions.Add(this);
            }
        }

        public event CmNotificationHandler CmNotification;

        public CM_PRIORITY Priority { get; private set; }

        public void SetPriority(CM_PRIORITY priority)
        {
            Priority = priority;
        }

        public List<string> GetConnectionNames()
        {
            lock (sync)
            {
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
                return Details(name, config.Type, CM_CONNECTION_STATE.DISCONNECTED);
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
                details = configurations.Select(c => Details(c.Key, c.Value.Type, CM_CONNECTION_STATE.DISCONNECTED)).ToList();
            }
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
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
                configurations[Known(name)] = config;
            }
        }

        public void DeleteConnectionConfiguration(string name)
        {
            lock (sync)
            {
                configurations.Remove(Known(name));
            }
        }

        /// <summary>
        /// Starts connecting; the outcome arrives later as notifications to every session.
        /// </summary>
        public void AcquireConnection(string name)
        {
            lock (sync)
            {
                Known(name);
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                Notify(new CM_NOTIFICATION(CM_NOTIFICATION_TYPE.CM_NOTIF_CONNSTATUS, name, CM_CONNECTION_STATE.CONNECTING, CM_RESULT.CMRE_SUCCESS));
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

        private static string Known(string name)
        {
            if (name == null || !configurations.ContainsKey(name))
            {
                throw new CmException("No connection named " + name + ".");
            }
            return name;
        }

        private static CM_CONNECTION_DETAILS Details(string name, Guid type, CM_CONNECTION_STATE state)
        {
            return new CM_CONNECTION_DETAILS(null) { Version = 1, szName = name, Type = type, State = state };
        }

        private static void Notify(CM_NOTIFICATION notification)
        {
            ConnectionManagerSession[] targets;
            lock (sync)
            {
                targets = sessions.ToArray();
            }
            foreach (ConnectionManagerSession session in targets)
            {
                session.CmNotification?.Invoke(notification);
            }
        }
    }
}
