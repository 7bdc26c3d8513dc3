namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// The [HEADER] section of a snapshot file.
	/// </summary>
	public class SnapshotHeader {
		public SnapshotHeader(string sessionName, string vin) {
			this.SessionName = sessionName;
			this.Vin = vin;
		}

		public string SessionName { get; private set; }

		public string Vin { get; private set; }
	}
}
