using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Dorvodor.IQ.Snapshot {
	/// <summary>
	/// Plays back the reader's bookmark, fault and parameter lists, each of which must be in
	/// ascending timestamp order. A one-shot System.Threading.Timer re-arms itself after each tick.
	/// Because of that, all element events, and the Stop raised at the end, run on a thread-pool
	/// thread.
	/// </summary>
	public class SnapshotPlayer : IDisposable {
		/// <summary>
		/// Stores the snapshot file reader object.
		/// </summary>
		private SnapshotReader reader;

		/// <summary>
		/// Keeps track of the playback speed and drives the playback state machine.
		/// </summary>
		private Timer timer;

		/// <summary>
		/// Keeps track of when playback was started.
		/// </summary>
		private int startTimestamp;

		/// <summary>
		/// Keeps track of the current playback position.
		/// </summary>
		private int currentTimestamp;

		/// <summary>
		/// Keeps track of the playback position last requested.
		/// </summary>
		private int previousTimestamp;

		/// <summary>
		/// Keeps track of the current bookmark being processed.
		/// </summary>
		private int bookmarkIndex;

		/// <summary>
		/// Keeps track of the current fault being processed.
		/// </summary>
		private int faultIndex;

		/// <summary>
		/// Keeps track of the current parameter being processed.
		/// </summary>
		private int parameterIndex;

		/// <summary>
		/// Keeps track of the current Playback State.
		/// </summary>
		private SnapshotPlayerState state;

		/// <summary>The event holder to which events should be dispatched for playing</summary>
		private EventHandler PlaybackStateChangedEvent;

		/// <summary>The event holder to which events should be dispatched for bookmarks</summary>
		private SnapshotBookmarkReceivedEventHandler SnapshotBookmarkReceivedEvent;

		/// <summary>The event holder to which events should be dispatched for snapshot faults</summary>
		private SnapshotFaultReceivedEventHandler SnapshotFaultReceivedEvent;

		/// <summary>The event holder to which events should be dispatched for snapshot parameters</summary>
		private SnapshotParameterReceivedEventHandler SnapshotParameterReceivedEvent;

		/// <summary>
		/// Constructs an instance of the Snapshot Player class using the
		/// specified path to the snapshot recording file.
		/// </summary>
		/// <param name="path">The path to the snapshot recording file.</param>
		public SnapshotPlayer(string path) {
			this.reader = new SnapshotReader();
			this.reader.Load(path);
			this.state = SnapshotPlayerState.Stopped;
			// The timer is created disarmed, so nothing is raised until Start or Resume.
			this.timer = new Timer(this.TimerCallback, null, Timeout.Infinite, Timeout.Infinite);
		}
		
		/// <summary>
		/// Constructs an instance of the Snapshot Player class using the
		/// specified Snapshot Reader.
		/// </summary>
		/// <param name="reader">The Snapshot Reader.</param>
		public SnapshotPlayer(SnapshotReader reader) {
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			// An empty RecordingName is taken to mean that nothing has been loaded.
			if (String.IsNullOrEmpty(reader.RecordingName)) {
				throw new ArgumentException("A recording must be loaded");
			}
			
			this.reader = reader;
			this.state = SnapshotPlayerState.Stopped;
			this.timer = new Timer(this.TimerCallback, null, Timeout.Infinite, Timeout.Infinite);
		}

		/// <summary>
		/// Occurs when the playback state is changed.
		/// </summary>
		public event EventHandler PlaybackStateChanged {
			// Synchronized locks on this instance, so add and remove are serialized. Raising an
			// event reads the field without that lock.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.PlaybackStateChangedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.PlaybackStateChangedEvent -= value;
			}
		}

		/// <summary>
		/// Occurs when a bookmark is received from the snapshot player.
		/// </summary>
		public event SnapshotBookmarkReceivedEventHandler SnapshotBookmarkReceived {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.SnapshotBookmarkReceivedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.SnapshotBookmarkReceivedEvent -= value;
			}
		}

		/// <summary>
		/// Occurs when a snapshot fault is received from the snapshot player.
		/// </summary>
		public event SnapshotFaultReceivedEventHandler SnapshotFaultReceived {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.SnapshotFaultReceivedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.SnapshotFaultReceivedEvent -= value;
			}
		}

		/// <summary>
		/// Occurs when a snapshot parameter is received from the snapshot player.
		/// </summary>
		public event SnapshotParameterReceivedEventHandler SnapshotParameterReceived {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.SnapshotParameterReceivedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.SnapshotParameterReceivedEvent -= value;
			}
		}

		/// <summary>
		/// Gets or sets the playback position, measured in milliseconds starting
		/// at the beginning of the recording.
		/// </summary>
		public int CurrentTimestamp {
			get {
				return this.currentTimestamp;
			}
			set {
				// Setting the position only disarms the timer and moves the indices. PlaybackState
				// is left unchanged.
				this.timer.Change(Timeout.Infinite, Timeout.Infinite);
				// The requested time is kept here. currentTimestamp becomes the first element
				// strictly after it: seeking to 1500 with elements at 1000 and 2000 gives 2000.
				this.previousTimestamp = value;
				this.AdjustIndicesToNewCurrentTime();
			}
		}

		/// <summary>
		/// Gets the Playback state.
		/// </summary>
		public SnapshotPlayerState PlaybackState {
			get {
				return this.state;
			}
			
			private set {
				// The event is raised only on an actual change and runs synchronously on the
				// calling thread, which may be the timer thread.
				if (this.state != value) {
					this.state = value;
					
					// dispatch event if handler specified
					if (this.PlaybackStateChangedEvent != null) {
						this.PlaybackStateChangedEvent(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Gets the value indicating whether the end of the recording has been
		/// reached by the player.
		/// </summary>
		public bool EndOfRecording {
			get {
				// Each index must reach its list's count. An empty list counts as already
				// finished.
				return this.bookmarkIndex == this.reader.Bookmarks.Count && this.faultIndex == this.reader.Faults.Count && this.parameterIndex == this.reader.Parameters.Count;
			}
		}

		/// <summary>
		/// Pauses the playback state machine.
		/// </summary>
		public void Pause() {
			if (this.PlaybackState == SnapshotPlayerState.Playing) {
				this.PlaybackState = SnapshotPlayerState.Paused;
				// The lock keeps a running tick from re-arming the timer after this disarm; it is
				// not held while PlaybackStateChanged handlers run.
				lock (this.timer) {
					this.timer.Change(Timeout.Infinite, Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// Starts the playback state machine.  If the playback state is currently
		/// 'stopped', playback begins at the start of the recording and the
		/// '*Index' variables are reset to 0.
		/// </summary>
		public void Start() {
			if (this.PlaybackState == SnapshotPlayerState.Stopped) {
				// Stopped playback rewinds to the earliest element. If every list is empty this is
				// Int32.MaxValue, and the first tick ends playback at once.
				this.startTimestamp = this.GetStartTimestamp();
				this.currentTimestamp = this.startTimestamp;
				this.bookmarkIndex = 0;
				this.faultIndex = 0;
				this.parameterIndex = 0;
			}
			this.PlaybackState = SnapshotPlayerState.Playing;
			// A due time of 0 runs the callback immediately at currentTimestamp. This happens even
			// from Paused or Playing, without waiting out any remaining gap.
			this.timer.Change(0, Timeout.Infinite);
		}

		/// <summary>
		/// Starts the playback state machine at the specified timestamp.  This
		/// method has no effect if the playback state is not currently 'stopped'.
		/// </summary>
		/// <param name="timestamp">Specifies the timestamp to start the playback state machine.</param>
		public void Start(int timestamp) {
			if (this.PlaybackState == SnapshotPlayerState.Stopped) {
				// Seeking through the property, not the field, also repositions the indices and
				// sets previousTimestamp, which RestartTimer needs.
				this.CurrentTimestamp = timestamp;
				this.PlaybackState = SnapshotPlayerState.Playing;
				this.RestartTimer();
			}
		}

		/// <summary>
		/// Stops the playback state machine.
		/// </summary>
		public void Stop() {
			if (this.PlaybackState != SnapshotPlayerState.Stopped) {
				this.PlaybackState = SnapshotPlayerState.Stopped;
				lock (this.timer) {
					this.timer.Change(Timeout.Infinite, Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// Resumes playing the playback state machine.
		/// </summary>
		public void Resume() {
			if (this.PlaybackState == SnapshotPlayerState.Paused) {
				this.PlaybackState = SnapshotPlayerState.Playing;
				this.RestartTimer();
			}
		}

		private int GetStartTimestamp() {
			// Int32.MaxValue is the result when all lists are empty. Index 0 is the earliest only
			// because each list is sorted.
			int startTimestamp = Int32.MaxValue;
			
			if (this.reader.Bookmarks.Count > 0 && this.reader.Bookmarks[0].Timestamp < startTimestamp) {
				startTimestamp = this.reader.Bookmarks[0].Timestamp;
			}
			if (this.reader.Faults.Count > 0 && this.reader.Faults[0].Timestamp < startTimestamp) {
				startTimestamp = this.reader.Faults[0].Timestamp;
			}
			if (this.reader.Parameters.Count > 0 && this.reader.Parameters[0].Timestamp < startTimestamp) {
				startTimestamp = this.reader.Parameters[0].Timestamp;
			}
			
			return startTimestamp;
		}

		/// <summary>
		/// Contains the playback state machine.
		/// </summary>
		private void TimerCallback(object state) {
			// TickCount wraps, but the unchecked int subtraction below still gives the elapsed
			// time across the wrap.
			int timerStartTime = Environment.TickCount;
			// This stays Int32.MaxValue only when all three lists are exhausted. EndOfRecording is
			// then true and the value is never scheduled.
			int nextTimestamp = Int32.MaxValue;

			// check for bookmarks with the current timestamp
			int bookmarkIndex;
			SnapshotBookmark bookmark;
			for (bookmarkIndex = this.bookmarkIndex; bookmarkIndex < this.reader.Bookmarks.Count; bookmarkIndex++) {
				bookmark = this.reader.Bookmarks[bookmarkIndex];
				if (bookmark.Timestamp == this.currentTimestamp) {
					// The index moves past the element before its handler runs.
					this.bookmarkIndex = bookmarkIndex + 1;
					if (this.SnapshotBookmarkReceivedEvent != null) {
						this.SnapshotBookmarkReceivedEvent(this, new SnapshotBookmarkReceivedEventArgs(bookmark));
					}
				}
				else {
					nextTimestamp = Math.Min(nextTimestamp, bookmark.Timestamp);
					// The first element not at the current time ends the scan. Its timestamp is a
					// candidate for the next tick, and the index is left on it.
					this.bookmarkIndex = bookmarkIndex;
					break;
				}
			}

			// check for faults with the current timestamp
			int faultIndex;
			SnapshotFault fault;
			for (faultIndex = this.faultIndex; faultIndex < this.reader.Faults.Count; faultIndex++) {
				fault = this.reader.Faults[faultIndex];
				if (fault.Timestamp == this.currentTimestamp) {
					this.faultIndex = faultIndex + 1;
					if (this.SnapshotFaultReceivedEvent != null) {
						this.SnapshotFaultReceivedEvent(this, new SnapshotFaultReceivedEventArgs(fault));
					}
				}
				else {
					nextTimestamp = Math.Min(nextTimestamp, fault.Timestamp);
					this.faultIndex = faultIndex;
					break;
				}
			}

			// check for parameters with the current timestamp
			int parameterIndex;
			SnapshotParameter parameter;
			for (parameterIndex = this.parameterIndex; parameterIndex < this.reader.Parameters.Count; parameterIndex++) {
				parameter = this.reader.Parameters[parameterIndex];
				if (parameter.Timestamp == this.currentTimestamp) {
					this.parameterIndex = parameterIndex + 1;
					if (this.SnapshotParameterReceivedEvent != null) {
						this.SnapshotParameterReceivedEvent(this, new SnapshotParameterReceivedEventArgs(parameter));
					}
				}
				else {
					nextTimestamp = Math.Min(nextTimestamp, parameter.Timestamp);
					this.parameterIndex = parameterIndex;
					break;
				}
			}
			
			// check for end of recording
			if (this.EndOfRecording) {
				// Stopping here raises PlaybackStateChanged on the timer thread.
				this.Stop();
				return;
			}

			// start next timer
			int duration = nextTimestamp - this.currentTimestamp;
			// Position moves to the next element before the wait, so Pause keeps the element that
			// is due next.
			this.previousTimestamp = this.currentTimestamp;
			this.currentTimestamp = nextTimestamp;
			
			// subtract time spent in timerCallback()
			int timerEndTime = Environment.TickCount;
			int timerExecutionTime = timerEndTime - timerStartTime;
			// Clamped at 0 because Timer.Change rejects negatives other than -1, and -1 would
			// disarm the timer instead.
			duration = Math.Max(duration - timerExecutionTime, 0);
			
			lock (this.timer) {
				if (this.state == SnapshotPlayerState.Playing) {
					this.timer.Change(duration, Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// Used to restart the timer when the user wants to resume playback.
		/// </summary>
		private void RestartTimer() {
			// The wait is the gap from the requested time to the next element. A seek to 1500 with
			// the next element at 2000 waits 500 ms.
			int duration = this.currentTimestamp - this.previousTimestamp;
			this.timer.Change(duration, Timeout.Infinite);
		}

		private void AdjustIndicesToNewCurrentTime() {
			int nextTimestamp = Int32.MaxValue;

			// find next bookmark
			this.bookmarkIndex = Math.Max(0, this.reader.Bookmarks.Count);
			for (int index = 0; index < this.reader.Bookmarks.Count; index++) {
				SnapshotBookmark bookmark = this.reader.Bookmarks[index];
				// Only elements strictly after the target count. An element exactly at the
				// requested time is skipped.
				if (bookmark.Timestamp > this.previousTimestamp) {
					this.bookmarkIndex = index;
					nextTimestamp = Math.Min(nextTimestamp, bookmark.Timestamp);
					break;
				}
			}

			// find next fault
			this.faultIndex = Math.Max(0, this.reader.Faults.Count);
			for (int index = 0; index < this.reader.Faults.Count; index++) {
				SnapshotFault fault = this.reader.Faults[index];
				if (fault.Timestamp > this.previousTimestamp) {
					this.faultIndex = index;
					nextTimestamp = Math.Min(nextTimestamp, fault.Timestamp);
					break;
				}
			}

			// find next parameter
			this.parameterIndex = Math.Max(0, this.reader.Parameters.Count);
			for (int index = 0; index < this.reader.Parameters.Count; index++) {
				SnapshotParameter parameter = this.reader.Parameters[index];
				if (parameter.Timestamp > this.previousTimestamp) {
					this.parameterIndex = index;
					nextTimestamp = Math.Min(nextTimestamp, parameter.Timestamp);
					break;
				}
			}

			// With nothing after the target this is Int32.MaxValue, and every index equals its
			// list's count.
			this.currentTimestamp = nextTimestamp;
		}

		/// <summary>
		/// Releases the resources used by the player.
		/// </summary>
		public void Dispose() {
			GC.SuppressFinalize(this);
			// Disposing the timer does not wait for a callback that is already running.
			this.timer.Dispose();
		}
	}
}
