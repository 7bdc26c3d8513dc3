// Stands in for NativeWifi.Wlan, the WLAN API's types: the enums, flags and records the code and the connection
// manager use, with the values of the Windows WLAN API.
using System;

namespace NativeWifi
{
    public static class Wlan
    {
        public enum Dot11AuthAlgorithm : uint
        {
            IEEE80211_Open = 1,
            IEEE80211_SharedKey = 2,
            WPA = 3,
            WPA_PSK = 4,
            RSNA = 6,
            RSNA_PSK = 7,
        }

        public enum Dot11CipherAlgorithm : uint
        {
            None = 0x00,
            WEP40 = 0x01,
            TKIP = 0x02,
            CCMP = 0x04,
            WEP104 = 0x05,
            WEP = 0x101,
        }

        [Flags]
        public enum WlanAvailableNetworkFlags
        {
            Connected = 1,
            HasProfile = 2,
        }

        [Flags]
        public enum WlanProfileFlags
        {
            AllUser = 0,
        }

        public enum WlanConnectionMode
        {
            Profile = 0,
        }

        public enum Dot11BssType
        {
            Infrastructure = 1,
        }

        public enum WlanInterfaceState
        {
            Connected = 1,
            Disconnected = 4,
        }

        [Flags]
        public enum WlanNotificationSource
        {
            ACM = 0x08,
            MSM = 0x10,
        }

        /// <summary>
        /// Only the codes used are declared; the real enums list many more.
        /// </summary>
        public enum WlanNotificationCodeAcm
        {
            ScanComplete = 7,
            InterfaceArrival = 13,
            InterfaceRemoval = 14,
            Disconnected = 21,
        }

        public enum WlanNotificationCodeMsm
        {
            Connected = 6,
            Disconnected = 10,
        }

        public struct WlanNotificationData
        {
            public WlanNotificationSource notificationSource;
            public int notificationCode;
        }

        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        /// <summary>
        /// Fewer fields than the real record, which also has profileName and securityEnabled.
        /// </summary>
        public struct WlanAvailableNetwork
        {
            public Dot11Ssid dot11Ssid;
            public bool networkConnectable;
            public uint wlanSignalQuality;
            public Dot11AuthAlgorithm dot11DefaultAuthAlgorithm;
            public Dot11CipherAlgorithm dot11DefaultCipherAlgorithm;
            public WlanAvailableNetworkFlags flags;
        }

        public struct WlanAssociationAttributes
        {
            public Dot11Ssid dot11Ssid;
            public uint wlanSignalQuality;
        }

        public struct WlanConnectionAttributes
        {
            public WlanAssociationAttributes wlanAssociationAttributes;
        }
    }
}
