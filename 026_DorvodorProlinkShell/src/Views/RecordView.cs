/*
 * Records live datapoints and fault codes from the connected modules into one snapshot file, and
 * gives the user buttons to start and stop a recording, add bookmarks, open live graphs and open
 * the results. A recording starts from the record button. StartRecording builds a SnapshotModule
 * for each module that needs GUI support, attaches the service event handlers and starts the
 * recorder. The recorder's started and stopping events write a full set of parameter values and
 * subscribe or unsubscribe the modules. Between them, DatapointReceived and FaultCodeReceived
 * append samples and faults. All recorder writes share the recorderAccess lock. The static
 * RecordingSessionId ties the Results button to the connection session in which the last recording
 * was stopped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Shell.Properties;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    internal class RecordView : ProlinkView
    {
        /// <summary>
        /// Maximum recording length in milliseconds
        /// </summary>
        private const int MaxRecordingLength = 30 * 60 * 1000; // 30 minutes
        /// <summary>
        /// Every recording uses this one file name under Paths.Recordings, so a new recording
        /// replaces the previous one; buttonExRecord_Click asks before that happens.
        /// </summary>
        private const string DefaultRecordingName = "default.rec";
        /// <summary>
        /// Static, so it outlives any single view instance. StopRecording sets it, and UpdateView
        /// compares it with the current connection session to decide whether Results can be opened.
        /// </summary>
        private static Guid RecordingSessionId = Guid.Empty;

        /// <summary>
        /// Filled only through the Datapoints setter and passed unchanged to the GraphLiveData
        /// view.
        /// </summary>
        private List<Datapoint> datapoints = null;
        /// <summary>
        /// Lock shared by the UI thread (bookmarks) and the recorder and client event handlers,
        /// which marshal back with Invoke; it keeps their recorder writes from interleaving.
        /// </summary>
        private object recorderAccess;


        public RecordView()
        {
            // For a non-default culture the designer texts are replaced by the custom resource
            // manager's strings.
            InitializeComponent();
            if (!CustomResourceManager.Instance.IsDefaultCulture)
                CustomResourceManager.Instance.UpdateControls(this);

            // Created here so the lock exists before StartRecording can attach any handler that
            // uses it.
            recorderAccess = new object();
        }


        #region Service Dependencies

        /// <summary>
        /// These properties are filled by the OpenNETCF IoC container; OnActivated and every
        /// handler depend on them already being set.
        /// </summary>
        [ServiceDependency]
        private IConnectionService ConnectionService { get; set; }

        [ServiceDependency]
        private IModuleService ModuleService { get; set; }

        [ServiceDependency]
        private SnapshotRecorder Recorder { get; set; }

        [ServiceDependency]
        private XvdsClient XvdsClient { get; set; }

        #endregion Service Dependencies


        #region Public Properties

        /// <summary>
        /// The live data datapoints to be viewed
        /// </summary>
        public IEnumerable<Datapoint> Datapoints {
            // Returns the internal list itself, not a copy.
            get { return datapoints; }
            // Copies the sequence into a new list, so later changes to the caller's collection
            // don't reach this view; a null value makes the List constructor throw.
            set { datapoints = new List<Datapoint>(value); }
        }

        /// <summary>
        /// True if the default recording file exists; false otherwise.
        /// </summary>
        public static bool DefaultRecordingExists {
            get { return File.Exists(DefaultRecording); }
        }

        /// <summary>
        /// The default recording file path.
        /// </summary>
        public static string DefaultRecording {
            // Example: with Paths.Recordings "X", the result is "X" joined with "default.rec" by
            // the platform separator.
            get { return Path.Combine(Paths.Recordings, DefaultRecordingName); }
        }

        #endregion Public Properties


        #region ProlinkView Methods

        /// <summary>
        /// The recorder service can keep running while another view is shown, so buttons and labels
        /// are rebuilt from its state on each activation.
        /// </summary>
        public override void OnActivated()
        {
            UpdateView();
            base.OnActivated();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Stretches the gray bar bitmap across the full width at the bottom of the client
            // area, keeping its height; the bitmap is disposed after drawing.
            using (Bitmap graybar = Resources.GrayBar)
                e.Graphics.DrawImage(graybar,
                    new Rectangle(0, ClientRectangle.Bottom - graybar.Height, Width, graybar.Height),
                    new Rectangle(0, 0, graybar.Width, graybar.Height), GraphicsUnit.Pixel);
            base.OnPaint(e);
        }

        #endregion ProlinkView Methods


        #region Helper Methods

        /// <summary>
        /// Called only from StartRecording, so the view gets events only while a recording is set
        /// up; RemoveEventHandlers undoes exactly this set.
        /// </summary>
        private void AddEventHandlers()
        {
            ConnectionService.ConnectionTypeChanged += ConnectionService_ConnectionTypeChanged;
            Recorder.RecordingStarted += SnapshotRecorder_RecordingStarted;
            Recorder.RecordingStopped += SnapshotRecorder_RecordingStopped;
            Recorder.RecordingStopping += SnapshotRecorder_RecordingStopping;
            XvdsClient.DatapointReceived += XvdsClient_DatapointReceived;
            XvdsClient.FaultCodeReceived += XvdsClient_FaultCodeReceived;
        }

        /// <summary>
        /// Removing a delegate that isn't attached leaves a C# event unchanged, so this may run
        /// from StopRecording and again from Dispose.
        /// </summary>
        private void RemoveEventHandlers()
        {
            ConnectionService.ConnectionTypeChanged -= ConnectionService_ConnectionTypeChanged;
            Recorder.RecordingStarted -= SnapshotRecorder_RecordingStarted;
            Recorder.RecordingStopped -= SnapshotRecorder_RecordingStopped;
            Recorder.RecordingStopping -= SnapshotRecorder_RecordingStopping;
            XvdsClient.DatapointReceived -= XvdsClient_DatapointReceived;
            XvdsClient.FaultCodeReceived -= XvdsClient_FaultCodeReceived;
        }

        /// <summary>
        /// Gets all datapoints that should be recorded.
        /// </summary>
        /// <param name="module">The module to retrieve the recordable datapoints from.</param>
        /// <returns>A list of recordable datapoints for the module.</returns>
        private List<Datapoint> GetRecordableDatapoints(Module module)
        {
            // Walks the module's enum categories and gathers the datapoints of every category
            // whose symbolic name begins with "RecordablePids" (ordinal, case-sensitive); returns
            // an empty list when none match.
            List<Datapoint> recordableDatapoints = new List<Datapoint>();
            // Only identity, mask, descriptions and units are loaded here; StartRecording and the
            // recorder handlers request the further attributes they need.
            DatapointAttributes attributes = DatapointAttributes.Id | DatapointAttributes.Mask |
                DatapointAttributes.Description | DatapointAttributes.LongDescription |
                DatapointAttributes.MetricUnits | DatapointAttributes.EnglishUnits;

            foreach (Category category in module.GetCategories(CategoryType.Enum))
                if (category.SymbolicName.StartsWith("RecordablePids", StringComparison.Ordinal))
                {
                    IList<Datapoint> datapoints = category.GetDatapoints(attributes);

                    recordableDatapoints.AddRange(datapoints);
                }

            return recordableDatapoints;
        }

        private void RecordBookmark()
        {
            // Recording is checked inside the lock so a bookmark can't be written while a stop
            // handler is writing the final values.
            lock (recorderAccess) {
                if (Recorder.Recording) {
                    Recorder.RecordBookmark(new SnapshotBookmark(Environment.TickCount));
                    // The button briefly shows a confirmation; timerRestoreButton_Tick later calls
                    // UpdateView to put back the "take bookmark" text.
                    buttonExRecord.Text = Strings.Record_BookmarkTaken;

                    // Disabling then re-enabling restarts the 1000 ms timer, so each tap shows the
                    // confirmation for a full second from the latest bookmark.
                    timerRestoreButton.Enabled = false;
                    timerRestoreButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns at once if a recording is already running. Handlers are attached before
        /// Recorder.Start so that the RecordingStarted event is caught.
        /// </summary>
        private void StartRecording()
        {
            if (Recorder.Recording)
                return;

            AddEventHandlers();

            // Length, file name, header and modules must all be set before Start; the header
            // carries an empty first field and the VIN from the module service.
            Recorder.MaxRecordingLength = MaxRecordingLength;
            Recorder.RecordingName = DefaultRecording;
            Recorder.Header = new SnapshotHeader(string.Empty, ModuleService.Vin);
            // The recorder is a shared service, so modules from the previous recording are cleared
            // first.
            Recorder.Modules.Clear();

            bool hasRecordableDatapoints = false;

            // Configure modules
            foreach (Module module in XvdsClient.Modules)
                if (module.NeedsGuiSupport)
                {
                    // The module handle becomes the snapshot module's id; the event handlers find
                    // this entry by comparing Id with a datapoint's or fault's Module.Handle.
                    SnapshotModule snapshotModule = new SnapshotModule(module.Handle, module.ModuleId,
                        module.EcuId, module.Name, module.ShortName, module.ApplicationName);
                    // The module's symbolic categories filter each datapoint's container
                    // categories below.
                    IList<Category> symbolicCategories = module.GetCategories(CategoryType.Symbolic);
                    List<Datapoint> recordableDatapoints = GetRecordableDatapoints(module);

                    // Configure datapoints
                    foreach (Datapoint datapoint in recordableDatapoints)
                    {
                        hasRecordableDatapoints = true;
                        // Categories and enumerations weren't loaded by GetRecordableDatapoints
                        // and are needed for the parameter detail.
                        datapoint.UpdateAttributes(DatapointAttributes.Categories | DatapointAttributes.Enumerations);
                        datapoint.UpdateEnumerations();

                        IList<Category> categories = datapoint.GetContainerCategories(CategoryType.Symbolic);
                        List<SnapshotCategory> snapshotCategories = new List<SnapshotCategory>();

                        // A container category is kept only if the module lists a symbolic
                        // category with the same name. Each parameter gets its own
                        // SnapshotCategory object, but the module dictionary stores only the first
                        // one per category id.
                        foreach (Category category in categories)
                            if (symbolicCategories.Any(c => c.SymbolicName == category.SymbolicName))
                            {
                                SnapshotCategory snapshotCategory = new SnapshotCategory(snapshotModule,
                                    category.CategoryId, category.Description);
                                
                                snapshotCategories.Add(snapshotCategory);
                                
                                if (!snapshotModule.Categories.ContainsKey(snapshotCategory.Id))
                                    snapshotModule.Categories.Add(snapshotCategory.Id, snapshotCategory);
                            }
                        
                        // Keyed by the datapoint id as int; XvdsClient_DatapointReceived looks up
                        // live samples with the same key.
                        SnapshotParameterDetail parameterDetail = new SnapshotParameterDetail(snapshotModule,
                            (int)datapoint.Id) {
                            Description = datapoint.LongDescription,
                            EnglishUnits = datapoint.EnglishUnits,
                            MetricUnits = datapoint.MetricUnits
                        };
                        
                        parameterDetail.Categories.AddRange(snapshotCategories);

                        // Add parameter enumerations
                        foreach (DatapointEnum datapointEnum in datapoint.Enumerations)
                            parameterDetail.Enumerations.Add(new SnapshotParameterEnumeration(datapointEnum.Value,
                                datapointEnum.Description));

                        snapshotModule.ParameterDetails.Add(parameterDetail.Id, parameterDetail);
                    }

                    Recorder.Modules.Add(snapshotModule);
                }

            // The recording file is written inside this directory, so it is created before Start.
            if (!Directory.Exists(Paths.Recordings))
                Directory.CreateDirectory(Paths.Recordings);

            // The recorder starts only if at least one module added a datapoint. Otherwise the
            // handlers attached above are detached and an error is shown; the configured modules
            // remain in Recorder.Modules.
            if (hasRecordableDatapoints)
                Recorder.Start();
            else
            {
                RemoveEventHandlers();
                MessageBoxEx.Show(Strings.Record_NoRecordableDatapoints, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void StopRecording()
        {
            // The duration timer stops first so no further tick reads the recording length after
            // the stop.
            timerUpdateDuration.Enabled = false;

            // The guard lets this run both from the user's stop and from the RecordingStopped
            // handler.
            if (Recorder.Recording)
                Recorder.Stop();

            RemoveEventHandlers();

            // Ties the file just written to the current connection session; UpdateView enables
            // Results only while that session lasts.
            RecordingSessionId = ConnectionService.SessionId;
        }

        private void UpdateView()
        {
            // The Exit and Record buttons change meaning with recorder state: Exit becomes Stop
            // and Record becomes Bookmark while recording.
            if (Recorder.Recording)
            {
                buttonExit.Text = Strings.Record_StopRecording;
                buttonViewRealTime.Enabled = true;
                buttonViewResults.Enabled = (RecordingSessionId == ConnectionService.SessionId);
                buttonExRecord.Text = Strings.Record_TakeBookmark;
                labelExMessage.Text = Strings.Record_Recording;
                timerUpdateDuration.Enabled = true;
            }
            else 
            {
                buttonExit.Text = Strings.Record_ExitRecording;
                buttonViewRealTime.Enabled = false;
                buttonViewResults.Enabled = (RecordingSessionId == ConnectionService.SessionId);
                buttonExRecord.Text = Strings.Record_StartRecording;
                labelExMessage.Text = string.Empty;
                timerUpdateDuration.Enabled = false;
            }

            // Totals the faults of every configured snapshot module, e.g. modules with 3 and 1
            // faults give 4. After a stop the count of the last recording stays shown until the
            // next start clears the modules.
            labelExFaults.Text = string.Format(CustomResourceManager.Instance.Culture, Strings.Record_RecordedFaults,
                Recorder.Modules.Sum(s => s.Faults.Count));
        }

        private void ViewResults()
        {
            // Passes the recording file path to the Results view.
            ApplicationController.NavigateTo("Results", DefaultRecording);
        }


        #endregion Helper Methods


        #region Event Handling Methods

        /// <summary>
        /// While recording, Exit acts as Stop and the view stays open after stopping; otherwise it
        /// returns to the main view.
        /// </summary>
        private void buttonExit_Click(object sender, EventArgs e)
        {
            if (Recorder.Recording) {
                if (MessageBoxEx.Show(Strings.Record_PromptStopRecording, MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question) == DialogResult.Yes)
                    StopRecording();
            }
            else
                ApplicationController.NavigateTo("Main");
        }

        /// <summary>
        /// Handlers stay attached while the graph view is shown, so the recording carries on in the
        /// background.
        /// </summary>
        private void buttonViewRealTime_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBoxEx.Show(Strings.Record_PromptViewRealTime, MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes)
                ApplicationController.NavigateTo("GraphLiveData", datapoints);
        }

        private void buttonViewResults_Click(object sender, EventArgs e)
        {
            // Results are only viewable from a finished file, so an active recording is stopped
            // first after confirmation.
            if (Recorder.Recording) {
                DialogResult result = MessageBoxEx.Show(Strings.Record_PromptViewResults, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Yes) {
                    StopRecording();
                    ViewResults();
                }
            }
            else
                ViewResults();
        }

        private void buttonExRecord_Click(object sender, EventArgs e)
        {
            // While recording the button takes a bookmark; otherwise it starts a recording after
            // an overwrite check.
            if (Recorder.Recording)
                RecordBookmark();
            else
            {
                if (DefaultRecordingExists)
                {
                    FileInfo info = new FileInfo(DefaultRecording);
                    // The existing file is read only to show its VIN in the overwrite prompt,
                    // together with its last write date and time formatted in the custom culture.
                    SnapshotReader reader = new SnapshotReader();
                    reader.Load(DefaultRecording);

                    string dateFormat = CustomResourceManager.Instance.Culture.DateTimeFormat.ShortDatePattern;
                    string timeFormat = CustomResourceManager.Instance.Culture.DateTimeFormat.LongTimePattern;
                    string lastWriteDate = info.LastWriteTime.ToString(dateFormat, CustomResourceManager.Instance.Culture);
                    string lastWriteTime = info.LastWriteTime.ToString(timeFormat, CustomResourceManager.Instance.Culture);
                    string message = string.Format(CustomResourceManager.Instance.Culture, Strings.Record_PromptOverwrite,
                        lastWriteDate, lastWriteTime, reader.Header.Vin);
                    DialogResult result = MessageBoxEx.Show(message, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    // Any answer other than Yes keeps the old file and does not start.
                    if (result != DialogResult.Yes)
                        return;
                }

                StartRecording();
            }
        }

        /// <summary>
        /// Shifts the two labels drawn over the record button one pixel down and right so they look
        /// pressed with it; MouseUp shifts them back, so the two handlers must stay paired.
        /// </summary>
        private void buttonExRecord_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = labelExFaults.Location;
            p.X += 1;
            p.Y += 1;
            labelExFaults.Location = p;

            p = labelExDuration.Location;
            p.X += 1;
            p.Y += 1;
            labelExDuration.Location = p;
        }

        private void buttonExRecord_MouseUp(object sender, MouseEventArgs e)
        {
            Point p = labelExFaults.Location;
            p.X -= 1;
            p.Y -= 1;
            labelExFaults.Location = p;

            p = labelExDuration.Location;
            p.X -= 1;
            p.Y -= 1;
            labelExDuration.Location = p;
        }

        private void ConnectionService_ConnectionTypeChanged(object sender, EventArgs e)
        {
            // A switch to vehicle emulation ends an active recording.
            if ((ConnectionService.ConnectionType == ConnectionType.VehicleEmulation) && Recorder.Recording)
                StopRecording();
        }

        /// <summary>
        /// For each GUI module, reads the current values, writes them with one shared timestamp as
        /// the recording's initial values, then subscribes the datapoints so live samples follow.
        /// Single relies on StartRecording having registered exactly one snapshot module per handle
        /// and one detail per id.
        /// </summary>
        private void SnapshotRecorder_RecordingStarted(object sender, SnapshotRecordingStartedEventArgs e)
        {
            foreach (Module module in XvdsClient.Modules)
                if (module.NeedsGuiSupport)
                {
                    // Record initial parameter values
                    int time = Environment.TickCount;
                    List<Datapoint> recordableDatapoints = GetRecordableDatapoints(module);

                    foreach (Datapoint datapoint in recordableDatapoints)
                    {
                        datapoint.UpdateAttributes(DatapointAttributes.EnglishValue | DatapointAttributes.MetricValue);

                        SnapshotModule snapshotModule = Recorder.Modules.Single(m => m.Id == datapoint.Module.Handle);
                        IDictionary<int, SnapshotParameterDetail> parameterDetails = snapshotModule.ParameterDetails;
                        SnapshotParameterDetail parameterDetail = parameterDetails.Single(p => p.Value.Id == datapoint.Id).Value;
                        SnapshotParameter parameter = new SnapshotParameter(parameterDetail, time) {
                            EnglishValue = datapoint.EnglishValue,
                            MetricValue = datapoint.MetricValue
                        };

                        // Held for the write only, as in the live-sample handler, not across the
                        // native reads above.
                        lock (recorderAccess)
                            Recorder.RecordParameter(parameter);
                    }

                    // Subscribing after the initial values are written keeps live samples from
                    // arriving ahead of them.
                    module.SubscribeDatapoints(recordableDatapoints);

                    // UpdateView touches controls, so it is marshalled to the UI thread with
                    // Invoke.
                    Invoke(new Action(() => {
                        UpdateView();
                    }));
                }
        }

        private void SnapshotRecorder_RecordingStopped(object sender, SnapshotRecordingStoppedEventArgs e)
        {
            // The whole stop sequence runs on the UI thread: the handlers are detached, the
            // session recorded and the view refreshed. Only the size and length limits produce a
            // warning; other reasons show nothing.
            Invoke(new Action(() => {
                StopRecording();
                UpdateView();

                switch (e.Reason) {
                    case SnapshotRecordingStoppedReason.MaxSizeReached:
                        MessageBoxEx.Show(Strings.Record_ReachedMaxSize, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    case SnapshotRecordingStoppedReason.MaxLengthReached:
                        MessageBoxEx.Show(Strings.Record_ReachedMaxLength, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                }
            }));
        }

        private void SnapshotRecorder_RecordingStopping(object sender, SnapshotRecordingStoppedEventArgs e)
        {
            // Held across the entire loop so no live sample is written between the final values;
            // all modules share one timestamp.
            lock (recorderAccess) {
                // Record final parameter values
                int time = Environment.TickCount;

                foreach (Module module in XvdsClient.Modules)
                    if (module.NeedsGuiSupport)
                    {
                        List<Datapoint> recordableDatapoints = GetRecordableDatapoints(module);

                        foreach (Datapoint datapoint in recordableDatapoints)
                        {
                            datapoint.UpdateAttributes(DatapointAttributes.EnglishValue | DatapointAttributes.MetricValue);

                            SnapshotModule snapshotModule = Recorder.Modules.Single(m => m.Id == datapoint.Module.Handle);
                            IDictionary<int, SnapshotParameterDetail> parameterDetails = snapshotModule.ParameterDetails;
                            SnapshotParameterDetail parameterDetail = parameterDetails.Single(p => p.Value.Id == datapoint.Id).Value;
                            SnapshotParameter parameter = new SnapshotParameter(parameterDetail, time) {
                                EnglishValue = datapoint.EnglishValue,
                                MetricValue = datapoint.MetricValue
                            };

                            Recorder.RecordParameter(parameter);
                        }

                        // Unsubscribing each module ends the live samples that feed
                        // XvdsClient_DatapointReceived.
                        module.UnsubscribeDatapoints();
                    }
            }
        }

        private void timerRestoreButton_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer disables itself and restores the button texts.
            timerRestoreButton.Enabled = false;
            UpdateView();
        }

        private void timerUpdateDuration_Tick(object sender, EventArgs e)
        {
            // Duration is shown only for a live connection. Example: RecordingLength 754000 ms
            // added to midnight formats as "00:12:34".
            if (ConnectionService.ConnectionType == ConnectionType.Live) {
                DateTime duration = DateTime.Today.AddMilliseconds(Recorder.RecordingLength);
                string s = duration.ToString("HH:mm:ss", CustomResourceManager.Instance.Culture);

                labelExDuration.Text = s;
            }
        }

        private void XvdsClient_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            lock (recorderAccess)
            {
                // Samples arriving before the start or after the stop are dropped inside the lock.
                if (!Recorder.Recording)
                    return;

                // Samples from modules or datapoints not configured in StartRecording are ignored.
                SnapshotModule snapshotModule = Recorder.Modules.SingleOrDefault(m => m.Id == e.Datapoint.Module.Handle);

                if (snapshotModule == null)
                    return;

                SnapshotParameterDetail parameterDetail;
                snapshotModule.ParameterDetails.TryGetValue((int)e.Datapoint.Id, out parameterDetail);

                if (parameterDetail == null)
                    return;

                SnapshotParameter parameter = new SnapshotParameter(parameterDetail, Environment.TickCount) {
                    EnglishValue = e.Datapoint.EnglishValue,
                    MetricValue = e.Datapoint.MetricValue
                };

                // A SnapshotException from one sample is ignored so it doesn't propagate into the
                // client's event.
                try {
                    Recorder.RecordParameter(parameter);
                }
                catch (SnapshotException) { /* just eat it */ }
            }
        }

        private void XvdsClient_FaultCodeReceived(object sender, FaultCodeReceivedEventArgs e)
        {
            SnapshotModule snapshotModule;

            lock (recorderAccess)
            {
                if (!Recorder.Recording)
                    return;

                snapshotModule = Recorder.Modules.SingleOrDefault(m => m.Id == e.FaultCode.Module.Handle);

                if (snapshotModule == null)
                    return;

                // Fault fields are copied as they are and timestamped on arrival; the fault is
                // linked to the snapshot module found above.
                SnapshotFault snapshotFault = new SnapshotFault(Environment.TickCount, e.FaultCode.Description) {
                    FlashCode = e.FaultCode.FlashCode.Value,
                    FlashCodeType = e.FaultCode.FlashCode.Description,
                    Fmi = e.FaultCode.Fmi.Value,
                    FmiDescription = e.FaultCode.FmiDescription.Value,
                    Id = e.FaultCode.Id.Value,
                    IdType = e.FaultCode.IdType.Value,
                    IsActive = e.FaultCode.IsActive,
                    IsEvent = e.FaultCode.IsEvent,
                    Module = snapshotModule,
                    Occurrences = e.FaultCode.Occurrences.Value,
                    Status = e.FaultCode.Status.Value
                };

                // Configure associated datapoints
                foreach (Datapoint datapoint in e.FaultCode.AssociatedDatapoints)
                    if (snapshotModule.ParameterDetails.ContainsKey((int)datapoint.Id))
                        snapshotFault.AssociatedParameters.Add(snapshotModule.ParameterDetails[(int)datapoint.Id]);

                Recorder.RecordFault(snapshotFault);
            }

            // Runs after the lock is released, so the UI thread, which takes the same lock in
            // RecordBookmark, is never waited on while the lock is held.
            Invoke(new Action(() => {
                UpdateView();
            }));
        }

        #endregion Event Handling Methods


        #region Dispose/Component Designer generated code
        /// <summary>
        /// Detaches the service handlers, since the services can outlive the view, and stops both
        /// timers before the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
                timerRestoreButton.Enabled = false;
                timerUpdateDuration.Enabled = false;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the restore timer runs at 1000 ms and the duration timer at 500 ms; both
        /// start disabled, and their Enabled state is controlled by UpdateView, RecordBookmark and
        /// StopRecording.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordView));
            this.buttonExRecord = new Dorvodor.CE.Windows.Forms.ButtonEx();
            this.labelExMessage = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.buttonExit = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonViewRealTime = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonViewResults = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelExFaults = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.timerRestoreButton = new System.Windows.Forms.Timer();
            this.labelExDuration = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.timerUpdateDuration = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // buttonExRecord
            // 
            resources.ApplyResources(this.buttonExRecord, "buttonExRecord");
            this.buttonExRecord.BackColor = System.Drawing.Color.OrangeRed;
            this.buttonExRecord.ForeColor = System.Drawing.Color.White;
            this.buttonExRecord.Name = "buttonExRecord";
            this.buttonExRecord.Click += new System.EventHandler(this.buttonExRecord_Click);
            this.buttonExRecord.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonExRecord_MouseDown);
            this.buttonExRecord.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonExRecord_MouseUp);
            // 
            // labelExMessage
            // 
            resources.ApplyResources(this.labelExMessage, "labelExMessage");
            this.labelExMessage.BackColor = System.Drawing.SystemColors.Window;
            this.labelExMessage.Name = "labelExMessage";
            // 
            // buttonExit
            // 
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonViewRealTime
            // 
            resources.ApplyResources(this.buttonViewRealTime, "buttonViewRealTime");
            this.buttonViewRealTime.Name = "buttonViewRealTime";
            this.buttonViewRealTime.Click += new System.EventHandler(this.buttonViewRealTime_Click);
            // 
            // buttonViewResults
            // 
            resources.ApplyResources(this.buttonViewResults, "buttonViewResults");
            this.buttonViewResults.Name = "buttonViewResults";
            this.buttonViewResults.Click += new System.EventHandler(this.buttonViewResults_Click);
            // 
            // labelExFaults
            // 
            resources.ApplyResources(this.labelExFaults, "labelExFaults");
            this.labelExFaults.BackColor = System.Drawing.Color.OrangeRed;
            this.labelExFaults.ForeColor = System.Drawing.Color.White;
            this.labelExFaults.Name = "labelExFaults";
            // 
            // timerRestoreButton
            // 
            this.timerRestoreButton.Interval = 1000;
            this.timerRestoreButton.Tick += new System.EventHandler(this.timerRestoreButton_Tick);
            // 
            // labelExDuration
            // 
            resources.ApplyResources(this.labelExDuration, "labelExDuration");
            this.labelExDuration.BackColor = System.Drawing.Color.OrangeRed;
            this.labelExDuration.ForeColor = System.Drawing.Color.White;
            this.labelExDuration.Name = "labelExDuration";
            // 
            // timerUpdateDuration
            // 
            this.timerUpdateDuration.Interval = 500;
            this.timerUpdateDuration.Tick += new System.EventHandler(this.timerUpdateDuration_Tick);
            // 
            // RecordView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.labelExDuration);
            this.Controls.Add(this.labelExFaults);
            this.Controls.Add(this.buttonViewResults);
            this.Controls.Add(this.buttonViewRealTime);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.labelExMessage);
            this.Controls.Add(this.buttonExRecord);
            this.Name = "RecordView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private Dorvodor.CE.Windows.Forms.ButtonEx buttonExRecord;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExMessage;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonExit;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonViewRealTime;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonViewResults;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExFaults;
        private System.Windows.Forms.Timer timerRestoreButton;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExDuration;
        private System.Windows.Forms.Timer timerUpdateDuration;
        #endregion
    }
}
