namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// The record types of the [DATA] section, written as numbers.
	/// </summary>
	public enum SnapshotRecordType {
		Bookmark = 0,
		Fault = 1,
		EnumParameter = 2,
		ContinuousParameter = 3
	}

	/// <summary>
	/// Playback states. Started and Begin are other names of Playing.
	/// </summary>
	public enum SnapshotPlayerState {
		Stopped,
		Playing,
		Paused,
		Started = Playing,
		Begin = Playing
	}

	public enum SnapshotRecordingStartedReason {
		User,
		PreTrigger
	}

	/// <summary>
	/// Why a recording stopped. MaxLengthReached and MaxSizeReached are other names of the limits.
	/// </summary>
	public enum SnapshotRecordingStoppedReason {
		User,
		ReachedMaximumRecordingLength,
		ReachedMaximumRecordingSize,
		ReachedAvailableDiskSpace,
		MaxLengthReached = ReachedMaximumRecordingLength,
		MaxSizeReached = ReachedMaximumRecordingSize
	}
}
