using System;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// Represents a snapshot element consisting of an event triggered by the
	/// user at a certain point in time.
	/// </summary>
	public class SnapshotBookmark : ISnapshotData {
		/// <summary>
		/// Constructs an instance of the Snapshot Bookmark class using the
		/// specified timestamp.
		/// </summary>
		/// <param name="timestamp">The timestamp associated with the instance.</param>
		public SnapshotBookmark(int timestamp) {
			// With this constructor Description stays null, so ToString shows an empty
			// description.
			this.Timestamp = timestamp;
		}

		/// <summary>
		/// Constructs an instance of the Snapshot Bookmark class using the
		/// specified timestamp and description.
		/// </summary>
		/// <param name="timestamp">The timestamp associated with the instance.</param>
		/// <param name="description">The bookmark description provided to the user.</param>
		public SnapshotBookmark(int timestamp, string description) {
			// Where a bookmark shares a timestamp with faults or parameters, the player raises the
			// bookmark first in the same tick.
			this.Timestamp = timestamp;
			this.Description = description;
		}

		/// <summary>
		/// Gets the description used.
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// Gets the timestamp type.
		/// </summary>
		public int Timestamp { get; private set; }

		/// <summary>
		/// Returns a string that represents the Snapshot Bookmark.
		/// </summary>
		public override string ToString() {
			return String.Format("Timestamp={0}, Description={1}", this.Timestamp, this.Description);
		}
	}
}
