using System;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// Each EventArgs class below sets its value once in the constructor and exposes it read-only.
	/// </summary>
	public delegate void SnapshotBookmarkReceivedEventHandler(object sender, SnapshotBookmarkReceivedEventArgs e);

	public delegate void SnapshotFaultReceivedEventHandler(object sender, SnapshotFaultReceivedEventArgs e);

	public delegate void SnapshotParameterReceivedEventHandler(object sender, SnapshotParameterReceivedEventArgs e);

	public delegate void SnapshotRecordingStartedEventHandler(object sender, SnapshotRecordingStartedEventArgs e);

	public delegate void SnapshotRecordingStoppedEventHandler(object sender, SnapshotRecordingStoppedEventArgs e);

	/// <summary>
	/// Provides data for the <see cref="SnapshotFaultReceivedEventHandler" />.
	/// </summary>
	public class SnapshotFaultReceivedEventArgs : EventArgs {
		/// <summary>
		/// The fault is stored as given; null is not rejected.
		/// </summary>
		public SnapshotFaultReceivedEventArgs(SnapshotFault fault) {
			this.Fault = fault;
		}

		public SnapshotFault Fault { get; private set; }
	}

	public class SnapshotRecordingStartedEventArgs : EventArgs {
		/// <summary>
		/// Reason is fixed at construction, like the stopped event's.
		/// </summary>
		public SnapshotRecordingStartedEventArgs(SnapshotRecordingStartedReason reason) {
			this.Reason = reason;
		}

		public SnapshotRecordingStartedReason Reason { get; private set; }
	}

	public class SnapshotRecordingStoppedEventArgs : EventArgs {
		public SnapshotRecordingStoppedEventArgs(SnapshotRecordingStoppedReason reason) {
			this.Reason = reason;
		}

		public SnapshotRecordingStoppedReason Reason { get; private set; }
	}
}
