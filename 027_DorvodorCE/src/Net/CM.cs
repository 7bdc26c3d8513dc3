namespace Dorvodor.CE.Net
{
    using System;

    /// <summary>
    /// Types and constants of the connection manager. Callers name them through this class
    /// (CM.CM_PRIORITY) or import them with "using static Dorvodor.CE.Net.CM".
    /// </summary>
    public static class CM
    {
        /// <summary>
        /// The connection type of Wi-Fi connections.
        /// </summary>
        public static readonly Guid CM_CSP_WIFI_TYPE = new Guid("1df4feec-b8c0-4293-bed4-cde79299cb49");

        public enum CM_PRIORITY
        {
            BACKGROUND_OUTSIDE_PHONE_CALL,
        }

        public enum CM_CONNECTION_CONNECT_BEHAVIOR
        {
            /// <summary>
            /// Connected only when asked for by name.
            /// </summary>
            RESTRICTED,
        }

        public enum CM_TIME_BASED_AUTO_RECONNECT_ALGORITHM
        {
            /// <summary>
            /// Retries after DelaySec, Attempts times, then waits AttemptsExceededDelaySec.
            /// </summary>
            S2,
        }

        public enum CM_CONNECTION_STATE
        {
            DISCONNECTED,
            CONNECTING,
            CONNECTING_ASSOCIATING,
            CONNECTING_AUTHENTICATING,
            CONNECTING_WAITING_FOR_IP,
            CONNECTED,
            SUSPENDED,
            ASSOCIATING = CONNECTING_ASSOCIATING,
            AUTHENTICATING = CONNECTING_AUTHENTICATING,
            WAIT_FOR_IP = CONNECTING_WAITING_FOR_IP,
        }

        /// <summary>
        /// What a notification reports; the second names are those of the newer API.
        /// </summary>
        public enum CM_NOTIFICATION_TYPE
        {
            /// <summary>
            /// A connection changed state (StateUpdate).
            /// </summary>
            CM_NOTIF_CONNSTATUS,
            /// <summary>
            /// A connection came up (StateUpdate).
            /// </summary>
            CM_NOTIF_INROM,
            /// <summary>
            /// A connection went down (ConfigUpdate and StateUpdate).
            /// </summary>
            CM_NOTIF_NEWINROM,
            /// <summary>
            /// An attempt on a configuration ended without a connection (ConfigUpdate and StateUpdate).
            /// </summary>
            CONFIG_UPDATE,
            STATE_UPDATE = CM_NOTIF_CONNSTATUS,
            CONNECTION_COMPLETE = CM_NOTIF_INROM,
            CONNECTION_DISCONNECT = CM_NOTIF_NEWINROM,
            CONNECTION_FAILED = CONFIG_UPDATE,
        }

        public enum CM_RESULT
        {
            CMRE_SUCCESS,
            CMRE_CONNECTION_ACQUIRE_FAILED,
        }

        /// <summary>
        /// A connection known to the connection manager.
        /// </summary>
        public class CM_CONNECTION_DETAILS
        {
            /// <summary>
            /// The descriptor is the native API's buffer; its size sets nothing here.
            /// </summary>
            public CM_CONNECTION_DETAILS(byte[] descriptor)
            {
            }

            public int Version { get; set; }
            public string szName { get; set; }
            public Guid Type { get; set; }
            public CM_CONNECTION_STATE State { get; set; }
        }

        public class CM_CONNECTION_CONFIG
        {
            /// <summary>
            /// The descriptor is the native API's buffer; its size sets nothing here.
            /// </summary>
            public CM_CONNECTION_CONFIG(byte[] descriptor)
            {
                WiFiSpecificInfo = new CM_WIFI_SPECIFIC_INFO();
            }

            public int Version { get; set; }
            public string szDescription { get; set; }
            public Guid Type { get; set; }
            public int Characteristic1 { get; set; }
            public int Characteristic2 { get; set; }
            public int Characteristic3 { get; set; }
            public CM_CONNECTION_CONNECT_BEHAVIOR ConnectBehavior { get; set; }
            public CM_TIME_BASED_AUTO_RECONNECT_ALGORITHM ReconnectAlg { get; set; }
            public int DelaySec { get; set; }
            public int Attempts { get; set; }
            public int AttemptsExceededDelaySec { get; set; }
            public bool fEnabled { get; set; }
            public int cbTypeSpecificInfo { get; set; }
            public CM_WIFI_SPECIFIC_INFO WiFiSpecificInfo { get; private set; }
        }

        /// <summary>
        /// The Wi-Fi part of a configuration: the adapter and the wireless profile XML.
        /// </summary>
        public class CM_WIFI_SPECIFIC_INFO
        {
            public int Version { get; set; }
            public bool InterfaceSpecific { get; set; }
            public Guid InterfaceGuid { get; set; }
            public int cbUserDataOffset { get; set; }
            public int cbDevConfig { get; set; }
            public string DevConfigXml { get; set; }
        }

        public class CM_NOTIFICATION
        {
            public CM_NOTIFICATION(CM_NOTIFICATION_TYPE type, string connection, CM_CONNECTION_STATE state, CM_RESULT result)
            {
                Type = type;
                StateUpdate = new StateUpdateClass { szConnection = connection, State = state, Result = result };
                ConfigUpdate = new ConfigUpdateClass { szConnection = connection };
            }

            public CM_NOTIFICATION_TYPE Type { get; private set; }
            public StateUpdateClass StateUpdate { get; private set; }
            public ConfigUpdateClass ConfigUpdate { get; private set; }

            public class StateUpdateClass
            {
                public string szConnection { get; set; }
                public CM_CONNECTION_STATE State { get; set; }
                public CM_RESULT Result { get; set; }
            }

            public class ConfigUpdateClass
            {
                public string szConnection { get; set; }
            }
        }
    }
}
