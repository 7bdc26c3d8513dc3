using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Dorvodor.IQ.Snapshot {
  /// <summary>
  /// Represents a recorder that can write snapshot files.
  /// </summary>
  public class SnapshotRecorder : IDisposable {
    private const Int32 TimerResolution = 100;

    private Dictionary<Int32, SnapshotModule> modulesDictionary;
    private List<SnapshotModule> modules;
    private Int32 startTicks = 0;
    private Int32 endTicks = 0;
    private Timer timer;
    private SnapshotWriter writer;
    private List<SnapshotParameter> preTriggerParameters;
    private Boolean stopping;

    /// <summary>
    /// Occurs when the recording of the snapshot has started.
    /// </summary>
    public event SnapshotRecordingStartedEventHandler RecordingStarted;
    /// <summary>
    /// Occurs when the recording of the snapshot has stopped.
    /// </summary>
    public event SnapshotRecordingStoppedEventHandler RecordingStopped;
    /// <summary>
    /// Occurs when the snapshot recorder is stopping.
    /// </summary>
    public event SnapshotRecordingStoppedEventHandler RecordingStopping;

    /// <summary>
    /// Initializes a new instance of the SnapshotRecorder class.
    /// </summary>
    public SnapshotRecorder() {
      this.modules = new List<SnapshotModule>();
      this.modulesDictionary = new Dictionary<Int32, SnapshotModule>();
      this.preTriggerParameters = new List<SnapshotParameter>();
    }

    /// <summary>
    /// Gets or sets the header of the snapshot.
    /// </summary>
    public SnapshotHeader Header { get; set; }
    /// <summary>
    /// Gets or sets the maximum length of the recording.
    /// </summary>
    public Int32 MaxRecordingLength { get; set; }
    /// <summary>
    /// Gets or sets the maximum size of the recording.
    /// </summary>
    public Int32 MaxRecordingSize { get; set; }
    /// <summary>
    /// Gets the modules that are going to be recorded.
    /// </summary>
    public List<SnapshotModule> Modules {
      get {
        return this.modules;
      }
    }
    /// <summary>
    /// Gets a value indicating whether the recording of the snapshot is in progress.
    /// </summary>
    public Boolean Recording { get; private set; }
    /// <summary>
    /// Gets the length of the recording.
    /// </summary>
    public Int32 RecordingLength {
      get {
        if (this.Recording) {
          // TickCount wraps after about 24.9 days; unchecked Int32 subtraction still gives the
          // right elapsed milliseconds for spans shorter than that.
          return Environment.TickCount - this.startTicks;
        } else {
          // Before any start both values are 0, so the length is 0.
          return this.endTicks - this.startTicks;
        }
      }
    }
    /// <summary>
    /// Gets or sets the name of the recording.
    /// </summary>
    public String RecordingName { get; set; }
    /// <summary>
    /// Gets a value indicating whether the recorder is storing pre-trigger parameters.
    /// </summary>
    public Boolean RecordingPreTrigger { get; private set; }
    /// <summary>
    /// Gets or sets the current pre-trigger duration.
    /// </summary>
    public Int32 PreTriggerDuration { get; set; }

    /// <summary>
    /// Saves the data hold by the recorder to a file.
    /// </summary>
    /// <param name="path">The path of the file to where the data will be saved.</param>
    public void Save(String path) {
      // Uses its own writer on the given path and writes only the readings still held in the
      // pre-trigger buffer.
      using (SnapshotWriter writer = new SnapshotWriter(path)) {
        writer.WriteHeader(this.Header);
        writer.WriteModules(this.Modules.ToArray());
        writer.WriteCategories(this.Modules);
        writer.WriteParameterDetails(this.Modules.ToArray());
        writer.WriteStartOfData();
        foreach (SnapshotParameter parameter in this.preTriggerParameters) {
          writer.WriteParameter(parameter);
        }
      }
    }

    /// <summary>
    /// Starts recording.
    /// </summary>
    public void Start() {
      this.Start(SnapshotRecordingStartedReason.User);
    }

    /// <summary>
    /// Starts recording with the specified reason.
    /// </summary>
    public void Start(SnapshotRecordingStartedReason reason) {
      if (this.Recording) {
        throw new SnapshotException("Recording has already been started");
      }

      if (this.modules.Count == 0) {
        throw new SnapshotException("Modules must be assigned before starting a recording.");
      }

      // Rebuilt on every start so later changes to Modules are picked up; with duplicate ids the
      // first module in the list wins.
      this.modulesDictionary.Clear();

      foreach (SnapshotModule module in this.modules) {
        if (!this.modulesDictionary.ContainsKey(module.Id)) {
          this.modulesDictionary.Add(module.Id, module);
        }
      }

      // A PreTrigger start only arms buffering: no file is opened and Recording stays false, so
      // only RecordParameter is accepted until a User start.
      if (reason == SnapshotRecordingStartedReason.User) {
        if (String.IsNullOrEmpty(this.RecordingName)) {
          throw new SnapshotException("The specified recording name is not valid.");
        }

        this.writer = new SnapshotWriter(this.RecordingName);

        this.writer.WriteHeader(this.Header);
        this.writer.WriteModules(this.Modules);
        this.writer.WriteCategories(this.Modules);
        this.writer.WriteParameterDetails(this.Modules);
        this.writer.WriteStartOfData();

        // Buffered pre-trigger readings go after the start-of-data marker and before any live
        // reading, so the file keeps time order.
        if (this.RecordingPreTrigger) {
          this.RecordingPreTrigger = false;
          foreach (SnapshotParameter parameter in this.preTriggerParameters) {
            this.writer.WriteParameter(parameter);
          }
        }

        // Cleared even when not pre-triggering so a later Save does not write stale readings.
        this.preTriggerParameters.Clear();

        this.Recording = true;
        this.startTicks = Environment.TickCount;

        // Due time 0 runs the length check at once, then every TimerResolution ms on a thread-pool
        // thread.
        this.timer = new Timer(this.TimerCallback, null, 0, SnapshotRecorder.TimerResolution);
      } else if (reason == SnapshotRecordingStartedReason.PreTrigger) {
        this.preTriggerParameters.Clear();

        this.RecordingPreTrigger = true;
        this.startTicks = Environment.TickCount;
      }

      // Raised for both reasons, so handlers must check the reason to tell armed buffering from
      // file recording.
      this.OnRecordingStarted(new SnapshotRecordingStartedEventArgs(reason));
    }

    /// <summary>
    /// Stops the recording.
    /// </summary>
    public void Stop() {
      this.Stop(SnapshotRecordingStoppedReason.User);
    }

    /// <summary>
    /// Stops the recording with the specified reason. 
    /// </summary>
    public void Stop(SnapshotRecordingStoppedReason reason) {
      // Stop does nothing when idle, which lets Dispose call it unconditionally. Of calls from
      // several threads (timer, caller) only the first stops; the lock is not held while the
      // events run, as handlers may record or wait on other threads.
      lock (this) {
        if (this.stopping || (!this.Recording && !this.RecordingPreTrigger)) {
          return;
        }
        this.stopping = true;
      }

      try {
        // Raised before the writer is closed, so handlers still see Recording as true.
        this.OnRecordingStopping(new SnapshotRecordingStoppedEventArgs(reason));

        // Taken as the Record methods take it, so the writer is not closed during a write.
        lock (this) {
          // Stopping a pre-trigger run only clears the flag; the buffered readings are kept so Save
          // can still write them.
          if (this.RecordingPreTrigger) {
            this.RecordingPreTrigger = false;
            this.endTicks = Environment.TickCount;
          } else if (this.Recording) {
            this.timer.Dispose();
            
            this.endTicks = Environment.TickCount;

            this.writer.Dispose();

            this.Recording = false;
          }
        }
      } finally {
        this.stopping = false;
      }

      this.OnRecordingStopped(new SnapshotRecordingStoppedEventArgs(reason));
    }

    /// <summary>
    /// Records the specified bookmark immediatly.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RecordBookmark(SnapshotBookmark bookmark) {
      if (!this.Recording) {
        throw new SnapshotException("The recording has not been started.");
      }

      try {
        this.writer.WriteBookmark(bookmark);

        // A size of 0 or less disables the limit; the check runs after the write, so the file can
        // pass the limit by one record.
        if (this.MaxRecordingSize > 0 && this.writer.Length >= this.MaxRecordingSize) {
          this.Stop(SnapshotRecordingStoppedReason.ReachedMaximumRecordingSize);
        }
      } catch (System.IO.IOException) {
        this.Stop(SnapshotRecordingStoppedReason.ReachedAvailableDiskSpace);
      }
    }

    /// <summary>
    /// Records the specified fault immediatly.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RecordFault(SnapshotFault fault) {
      if (!this.Recording) {
        throw new SnapshotException("The recording has not been started.");
      }

      if (!this.modulesDictionary.ContainsKey(fault.Module.Id)) {
        throw new SnapshotException("The fault doesn't belong to the recording.");
      }

      SnapshotModule module = this.modulesDictionary[fault.Module.Id];

      try {
        this.writer.WriteFault(fault);

        // Added to the module only after the write succeeded, so the module's faults match the
        // file.
        module.Faults.Add(fault);

        if (this.MaxRecordingSize > 0 && this.writer.Length >= this.MaxRecordingSize) {
          this.Stop(SnapshotRecordingStoppedReason.ReachedMaximumRecordingSize);
        }
      } catch (System.IO.IOException) {
        this.Stop(SnapshotRecordingStoppedReason.ReachedAvailableDiskSpace);
      }
    }

    /// <summary>
    /// Records the specified parameter immediatly.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RecordParameter(SnapshotParameter parameter) {
      if (!this.Recording && !this.RecordingPreTrigger) {
        throw new SnapshotException("The recording has not been started.");
      }

      if (!this.modulesDictionary.ContainsKey(parameter.ParameterDetail.Module.Id)) {
        throw new SnapshotException("The parameter doesn't belong to the recording.");
      }

      SnapshotModule module = this.modulesDictionary[parameter.ParameterDetail.Module.Id];

      if (!module.ParameterDetails.ContainsKey(parameter.ParameterDetail.Id)) {
        throw new SnapshotException("The parameter doesn't belong to the recording.");
      }

      if (this.RecordingPreTrigger) {
        if (this.preTriggerParameters.Count > 0) {
          Int32 index = 0;
          // Drops the oldest buffered readings older than PreTriggerDuration relative to the new
          // one, stopping at the first reading inside the window, so the buffer must stay in
          // timestamp order. Example: duration 5000, buffer 1000, 4000, 9000, new 10000: ages 9000
          // and 6000 exceed 5000, 1000 does not, so index is 2 and only 9000 stays.
          for (; index < this.preTriggerParameters.Count && parameter.Timestamp - this.preTriggerParameters[index].Timestamp > this.PreTriggerDuration; index++) {
            ;
          }
          this.preTriggerParameters.RemoveRange(0, index);
        }
        this.preTriggerParameters.Add(parameter);
      } else {
        try {
          this.writer.WriteParameter(parameter);

          if (this.MaxRecordingSize > 0 && this.writer.Length >= this.MaxRecordingSize) {
            this.Stop(SnapshotRecordingStoppedReason.ReachedMaximumRecordingSize);
          }
        } catch (System.IO.IOException) {
          this.Stop(SnapshotRecordingStoppedReason.ReachedAvailableDiskSpace);
        }
      }
    }

    /// <summary>
    /// Called when the recording has started.
    /// </summary>
    protected virtual void OnRecordingStarted(SnapshotRecordingStartedEventArgs e) {
      SnapshotRecordingStartedEventHandler handler = this.RecordingStarted;
      if (handler != null) {
        handler(this, e);
      }
    }

    /// <summary>
    /// Called when the recording has stopped.
    /// </summary>
    protected virtual void OnRecordingStopped(SnapshotRecordingStoppedEventArgs e) {
      SnapshotRecordingStoppedEventHandler handler = this.RecordingStopped;
      if (handler != null) {
        handler(this, e);
      }
    }

    /// <summary>
    /// Called when the recording is stopping.
    /// </summary>
    protected virtual void OnRecordingStopping(SnapshotRecordingStoppedEventArgs e) {
      SnapshotRecordingStoppedEventHandler handler = this.RecordingStopping;
      if (handler != null) {
        handler(this, e);
      }
    }

    /// <summary>
    /// The callback method of the timer used to limit the recording length.
    /// </summary>
    private void TimerCallback(object state) {
      // A length of 0 disables the limit; the timer keeps firing but does nothing.
      if (this.MaxRecordingLength == 0) {
        return;
      }

      // Both sides are milliseconds; the Stop below raises the stopping and stopped events on the
      // timer thread.
      if (this.Recording && Environment.TickCount - this.startTicks > this.MaxRecordingLength) {
        this.timer.Dispose();
        this.Stop(SnapshotRecordingStoppedReason.ReachedMaximumRecordingLength);
      }
    }

    #region IDisposable Members

    /// <summary>
    /// Releases all resources used by this instance.
    /// </summary>
    public void Dispose() {
      GC.SuppressFinalize(this);
      this.Dispose(true);
    }

    /// <summary>
    /// Releases the unmanaged resources used by this instance and optionally releases the managed resources.
    /// </summary>
    protected virtual void Dispose(Boolean disposing) {
      if (disposing) {
        // Stops with the User reason, closing the timer and writer if a recording is running.
        this.Stop();
      }
    }

    #endregion
  }
}
