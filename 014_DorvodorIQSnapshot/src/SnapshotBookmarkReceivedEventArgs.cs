using System;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// Provides data for the <see cref="SnapshotBookmarkReceivedEventHandler" />.
	/// </summary>
	public class SnapshotBookmarkReceivedEventArgs : EventArgs {
		/// <summary>
		/// Constructs an instance of the Snapshot Bookmark Received Event Args
		/// class using the specified Snapshot Bookmark.
		/// </summary>
		/// <param name="bookmark">The Snapshot Bookmark.</param>
		public SnapshotBookmarkReceivedEventArgs(SnapshotBookmark bookmark) {
			// Stored without a null check. The player passes the instance held in the reader's
			// list.
			this.Bookmark = bookmark;
		}
		
		/// <summary>
		/// Gets the Snapshot Bookmark.
		/// </summary>
		public SnapshotBookmark Bookmark { get; private set; }
	}
}
