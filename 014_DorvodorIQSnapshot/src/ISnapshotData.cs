namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// A recorded element: bookmark, fault or parameter reading.
	/// </summary>
	public interface ISnapshotData {
		/// <summary>
		/// Gets the timestamp, in milliseconds.
		/// </summary>
		int Timestamp { get; }
	}
}
