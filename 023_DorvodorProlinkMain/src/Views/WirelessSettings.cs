namespace Dorvodor.Prolink.Main.Views {
	using Dorvodor.Prolink.Infrastructure.Entities;
	using NativeWifi;
	
	/// <summary>
	/// A wireless network as the network screens list and edit it: its profile settings and what
	/// the last scan saw of it.
	/// </summary>
	public class WirelessSettings {
		public WirelessSettings(string ssid) {
			Ssid = ssid;
		}

		public WirelessSettings(string ssid, string key, Wlan.Dot11AuthAlgorithm authentication, Wlan.Dot11CipherAlgorithm encryption) {
			Ssid = ssid;
			Key = key;
			Authentication = authentication;
			Encryption = encryption;
		}

		public Wlan.Dot11AuthAlgorithm Authentication { get; set; }

		public Wlan.Dot11CipherAlgorithm Encryption { get; set; }

		public bool IsConnected { get; set; }

		public bool IsHidden { get; set; }

		public bool IsInRange { get; set; }

		public bool IsPreferred { get; set; }

		public string Key { get; set; }

		public int KeyIndex { get; set; }

		public SignalQuality SignalQuality { get; set; }

		public string Ssid { get; private set; }
	}
}
