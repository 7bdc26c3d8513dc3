using System;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// Provides data for the <see cref="SnapshotParameterReceivedEventHandler" />.
	/// </summary>
	public class SnapshotParameterReceivedEventArgs : EventArgs {
		/// <summary>
		/// Constructs an instance of the Snapshot Parameter Received Event Args
		/// class using the specified Snapshot Parameter.
		/// </summary>
		/// <param name="parameter">The Snapshot Parameter.</param>
		public SnapshotParameterReceivedEventArgs(SnapshotParameter parameter) {
			// Stored without a null check. The player passes the instance held in the reader's
			// list, not a copy.
			this.Parameter = parameter;
		}
		
		/// <summary>
		/// Gets the Snapshot Parameter.
		/// </summary>
		public SnapshotParameter Parameter { get; private set; }
	}
}
