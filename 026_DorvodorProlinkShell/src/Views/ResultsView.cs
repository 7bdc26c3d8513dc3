/*
 * Shows a recorded snapshot as a scrolling multi-line graph beside a list of parameter values at
 * the playback cursor, with play, pause, rewind and bookmark navigation. The recording is read on
 * a thread-pool thread, and the completion step, passed to RootWorkItem.Invoke, builds list items
 * and one plot per displayed parameter, both in the order of listDisplayedParameters, so list
 * index, plot index and color index must stay aligned. Playback moves a ten-second x-axis window
 * whose right edge is the cursor; a 100 ms timer scrolls it, and each position change ends in
 * UpdateView, which syncs the playback bar, the value column and the buttons. The SnapshotReader
 * and SnapshotPlayer are registered as root services after loading and removed again on exit,
 * dispose or a failed load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Dorvodor.IQ.Common;
using Dorvodor.IQ.Graph;
using Dorvodor.IQ.Snapshot;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Shell.Properties;

using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    internal class ResultsView : ProlinkView
    {
        /// <summary>
        /// Width of the visible x window; x values are timestamps treated as milliseconds (see
        /// SynchronizePlaybackBarWithGraph), so 10,000 shows the ten seconds ending at the cursor.
        /// </summary>
        private const int GraphTimeRange = 10 * 1000;
        /// <summary>
        /// Timer period in milliseconds, and also the target spacing for the drift correction in
        /// timerUpdateUI_Tick.
        /// </summary>
        private const int UpdateUIInterval = 100;

        private IContainer components;
        private GraphList graphList1;
        private ListColumnHeader listColumnHeader1;
        private ListColumnHeader listColumnHeader2;
        private ProlinkButton buttonExit;
        private ListPanel listPanel1;
        private ProlinkButton buttonChangeParameters;
        private ProlinkButton buttonPlay;
        private ProlinkButton buttonRewind;
        private PlaybackBar playbackBar1;
        private ProlinkButton buttonNextBookmark;
        private ProlinkButton buttonPreviousBookmark;
        private ImageList imageList1;
        private System.Windows.Forms.Timer timerUpdateUI;
        private LineGraph lineGraph1;

        /// <summary>
        /// Positions of the bookmark and fault markers, bookmarks first and then faults, not
        /// sorted; NextBookmarkExists and PreviousBookmarkExists scan the whole list.
        /// </summary>
        private List<int> bookmarkValues;
        /// <summary>
        /// Parameters currently shown; position i here is list item i and plot i, and picks color i
        /// from listPlotColors.
        /// </summary>
        private List<SnapshotParameterDetail> listDisplayedParameters;
        /// <summary>
        /// Font for the value label drawn over the selected plot; released in Dispose.
        /// </summary>
        private Font graphFont;
        private Dorvodor.Prolink.Controls.ToolTip toolTip;
        /// <summary>
        /// Set on the loading thread only when the reader loaded a non-empty recording; cleared
        /// when RecordingName changes so the next activation reloads.
        /// </summary>
        private bool recordingLoaded;
        private string recordingName;
        private List<Color> listPlotColors;
        /// <summary>
        /// Timestamp of the earliest sample, stored by SetXAxisMinAndMax as the zero point of the
        /// elapsed-time text.
        /// </summary>
        private double xAxisMinimum;
        private SnapshotReader snapshotReader;
        private SnapshotPlayer snapshotPlayer;

        /// <summary>
        /// Index of the emphasised plot; -1 until ResetSelectedPlot or an item activation sets it.
        /// </summary>
        private int selectedPlotIndex = - 1;
        /// <summary>
        /// Environment.TickCount at which the next timer tick is expected, used to absorb timer
        /// lateness.
        /// </summary>
        private int nextTimerTick;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Stops the timer first so no further Tick handler runs during teardown, then drops
            // the services that LoadRecordingThread registered.
            if (disposing)
            {
                timerUpdateUI.Enabled = false;
                graphFont.Dispose();

                if (RootWorkItem.Services.Contains<SnapshotPlayer>())
                    RootWorkItem.Services.Remove(snapshotPlayer);

                if (RootWorkItem.Services.Contains<SnapshotReader>())
                    RootWorkItem.Services.Remove(snapshotReader);
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultsView));
            Dorvodor.IQ.Graph.GraphArea graphArea1 = new Dorvodor.IQ.Graph.GraphArea();
            this.graphList1 = new Dorvodor.Prolink.Controls.GraphList();
            this.listColumnHeader1 = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.listColumnHeader2 = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.buttonExit = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.listPanel1 = new Dorvodor.Prolink.Controls.ListPanel();
            this.lineGraph1 = new Dorvodor.IQ.Graph.LineGraph();
            this.buttonNextBookmark = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonPreviousBookmark = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonPlay = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonRewind = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.playbackBar1 = new Dorvodor.Prolink.Controls.PlaybackBar();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.buttonChangeParameters = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.timerUpdateUI = new System.Windows.Forms.Timer();
            this.listPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // graphList1
            // 
            this.graphList1.Activation = System.Windows.Forms.ItemActivation.OneClick;
            resources.ApplyResources(this.graphList1, "graphList1");
            this.graphList1.BackColor = System.Drawing.Color.White;
            this.graphList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.graphList1.Columns.AddRange(new Dorvodor.Prolink.Controls.ListColumnHeader[] {
            this.listColumnHeader1,
            this.listColumnHeader2});
            this.graphList1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.graphList1.ItemHeight = 50;
            this.graphList1.Name = "graphList1";
            this.graphList1.TapAndHold = true;
            this.graphList1.ItemActivate += new System.EventHandler(this.graphList1_ItemActivate);
            this.graphList1.TapAndHoldDetected += new System.Windows.Forms.MouseEventHandler(this.graphList1_TapAndHoldDetected);
            this.graphList1.Resize += new System.EventHandler(this.graphList1_Resize);
            // 
            // listColumnHeader2
            // 
            resources.ApplyResources(this.listColumnHeader2, "listColumnHeader2");
            // 
            // buttonExit
            // 
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // listPanel1
            // 
            resources.ApplyResources(this.listPanel1, "listPanel1");
            this.listPanel1.BackColor = System.Drawing.Color.LightGray;
            this.listPanel1.Controls.Add(this.lineGraph1);
            this.listPanel1.Controls.Add(this.buttonNextBookmark);
            this.listPanel1.Controls.Add(this.buttonPreviousBookmark);
            this.listPanel1.Controls.Add(this.buttonPlay);
            this.listPanel1.Controls.Add(this.buttonRewind);
            this.listPanel1.Controls.Add(this.playbackBar1);
            this.listPanel1.Name = "listPanel1";
            // 
            // lineGraph1
            // 
            resources.ApplyResources(this.lineGraph1, "lineGraph1");
            this.lineGraph1.BackColor = System.Drawing.Color.White;
            graphArea1.Bounds = new System.Drawing.Rectangle(0, 0, 467, 439);
            graphArea1.Culture = new System.Globalization.CultureInfo("en-US");
            this.lineGraph1.GraphAreas.Add(graphArea1);
            this.lineGraph1.Name = "lineGraph1";
            this.lineGraph1.DrawPlot += new Dorvodor.IQ.Graph.DrawPlotEventHandler(this.lineGraph1_DrawPlot);
            // 
            // buttonNextBookmark
            // 
            resources.ApplyResources(this.buttonNextBookmark, "buttonNextBookmark");
            this.buttonNextBookmark.Name = "buttonNextBookmark";
            this.buttonNextBookmark.Click += new System.EventHandler(this.buttonNextBookmark_Click);
            // 
            // buttonPreviousBookmark
            // 
            resources.ApplyResources(this.buttonPreviousBookmark, "buttonPreviousBookmark");
            this.buttonPreviousBookmark.Name = "buttonPreviousBookmark";
            this.buttonPreviousBookmark.Click += new System.EventHandler(this.buttonPreviousBookmark_Click);
            // 
            // buttonPlay
            // 
            resources.ApplyResources(this.buttonPlay, "buttonPlay");
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
            // 
            // buttonRewind
            // 
            resources.ApplyResources(this.buttonRewind, "buttonRewind");
            this.buttonRewind.Name = "buttonRewind";
            this.buttonRewind.Click += new System.EventHandler(this.buttonRewind_Click);
            // 
            // playbackBar1
            // 
            resources.ApplyResources(this.playbackBar1, "playbackBar1");
            this.playbackBar1.ImageList = this.imageList1;
            this.playbackBar1.Name = "playbackBar1";
            this.playbackBar1.ValueChanged += new System.EventHandler(this.playbackBar1_ValueChanged);
            // 
            // imageList1
            // 
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // buttonChangeParameters
            // 
            this.buttonChangeParameters.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.buttonChangeParameters, "buttonChangeParameters");
            this.buttonChangeParameters.Name = "buttonChangeParameters";
            this.buttonChangeParameters.Shading = true;
            this.buttonChangeParameters.Click += new System.EventHandler(this.buttonChangeParameters_Click);
            // 
            // timerUpdateUI
            // 
            this.timerUpdateUI.Tick += new System.EventHandler(this.timerUpdateUI_Tick);
            // 
            // ResultsView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonChangeParameters);
            this.Controls.Add(this.listPanel1);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.graphList1);
            this.Name = "ResultsView";
            this.listPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Injected by the OpenNETCF.IoC container; Units picks metric or English values for plots
        /// and labels, and ToolTipDuration is passed to the tap-and-hold tool tip.
        /// </summary>
        [ServiceDependency]
        private Dorvodor.Prolink.Common.ISettings Settings
        {
            get; set;
        }

        /// <summary>
        /// Injected service that shows and hides the loading dialog around the background read.
        /// </summary>
        [ServiceDependency]
        ITaskDialogService TaskDialogService
        {
            get; set;
        }

        public ResultsView()
        {
            InitializeComponent();

            // Controls get culture-specific text only when the current culture differs from the
            // default one.
            if(!CustomResourceManager.Instance.IsDefaultCulture)
                CustomResourceManager.Instance.UpdateControls(this);

            bookmarkValues = new List<int>();
            listDisplayedParameters = new List<SnapshotParameterDetail>();
            graphFont = new Font("Tahoma", 14.0f, FontStyle.Regular);
            // Plot colors by display position; AddPlot and RemovePlot index this list with the
            // plot's position, so each shown parameter needs an entry.
            listPlotColors = new List<Color>()
            {
                Color.Red,
                Color.Green,
                Color.Blue,
                Color.DarkOrange,
                Color.Purple,
                Color.Brown,
                Color.Gold,
                Color.DarkBlue,
            };

            // Starting period; timerUpdateUI_Tick later shortens it to stay on schedule.
            timerUpdateUI.Interval = UpdateUIInterval;
        }

        public List<SnapshotParameterDetail> Parameters
        {
            get { return listDisplayedParameters; }
            set
            {
                // Playback is paused while plots are rebuilt and resumed afterwards only if it was
                // running on entry.
                bool updateUIEnabled = timerUpdateUI.Enabled;

                if(updateUIEnabled)
                    Pause();

                // Plots are removed from last to first, each before its entry leaves the list,
                // because RemovePlot finds the plot index through listDisplayedParameters.IndexOf;
                // going backwards means no remaining plot is shifted or recolored in between.
                for(int i = listDisplayedParameters.Count - 1; i >= 0; i--)
                {
                    SnapshotParameterDetail parameterDetail = listDisplayedParameters[i];
                    RemovePlot(parameterDetail);
                    listDisplayedParameters.RemoveAt(i);
                }

                // The caller's list object itself is kept, not a copy, so the caller and this view
                // share one list.
                listDisplayedParameters = value;
                LoadDisplayedParameters(listDisplayedParameters);
                LoadGraphedParameters(listDisplayedParameters);
                // Selection falls back to the first item with all plots at normal width.
                ResetSelectedPlot();

                if(updateUIEnabled)
                    Play();

                UpdateView();
            }
        }

        public string RecordingName
        {
            get { return recordingName; }
            set
            {
                // Assigning the same name keeps the loaded state, so reactivating the view does
                // not read the file again.
                if(recordingName != value)
                {
                    recordingName = value;
                    recordingLoaded = false;
                }
            }
        }

        public override void OnActivated()
        {
            // Loading happens on activation rather than construction, so a new RecordingName takes
            // effect the next time the view is shown.
            if(!recordingLoaded)
                BeginLoadRecording();

            base.OnActivated();
        }

        public override void OnDeactivated()
        {
            // A tool tip opened by tap-and-hold is closed when the view is left.
            HideToolTip();
            base.OnDeactivated();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using(Bitmap image = Resources.GrayBar)
            {
                // The bar image keeps its native height and is stretched across the full width
                // along the bottom of the client area.
                Rectangle destinationRect = new Rectangle(0, ClientRectangle.Bottom - image.Height, Width, image.Height);
                Rectangle sourceRect = new Rectangle(0, 0, image.Width, image.Height);

                e.Graphics.DrawImage(image, destinationRect, sourceRect, GraphicsUnit.Pixel);
            }

            base.OnPaint(e);
        }

        private void Exit()
        {
            // Playback stops before the reader and player are unregistered.
            Pause();

            if(RootWorkItem.Services.Contains<SnapshotPlayer>())
                RootWorkItem.Services.Remove(snapshotPlayer);

            if(RootWorkItem.Services.Contains<SnapshotReader>())
                RootWorkItem.Services.Remove(snapshotReader);

            QuickList.Instance.Clear();

            // The parameter-selection view is looked up by its SmartPart name and closed only if
            // it exists.
            var changeSnapshotParametersView = RootWorkItem.SmartParts.Get<ChangeSnapshotParametersView>("view:ChangeSnapshotParameters");

            if(changeSnapshotParametersView != null)
                Workspace.Close(changeSnapshotParametersView);
        }

        private void BeginLoadRecording()
        {
            // The dialog stays up until LoadRecordingComplete hides it, on both the success and
            // the error path.
            TaskDialogService.Show(Strings.LoadingRecording);
            // Reading runs on a thread-pool thread; controls are touched only after the hand-back
            // at the end of LoadRecordingThread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(LoadRecordingThread));
        }

        private void LoadRecordingThread(object state)
        {
            string errorMessage = null;

            try
            {
                // If Load or the player constructor throws, nothing is registered as a service and
                // the catch below reports an invalid file.
                snapshotReader = new SnapshotReader();
                snapshotReader.Load(RecordingName);
                snapshotPlayer = new SnapshotPlayer(snapshotReader);

                // An empty recording is still added as a service, but recordingLoaded stays false,
                // so the completion step removes it, shows the error and navigates back.
                if(snapshotReader.Parameters.Count == 0 || snapshotReader.RecordingLength == 0)
                    errorMessage = Strings.RecordingContainsNoData;

                RootWorkItem.Services.Add(snapshotReader);
	            RootWorkItem.Services.Add(snapshotPlayer);
            }
            catch(Exception)
            {
                errorMessage = Strings.RecordingFileInvalid;
            }

            // Written on the pool thread and read by LoadRecordingComplete after the hand-back;
            // false for both an empty and an unreadable recording.
            recordingLoaded = string.IsNullOrEmpty(errorMessage);

            // Completion is passed to RootWorkItem.Invoke because it creates plots and list items
            // and shows dialogs, which belong to the UI thread.
            RootWorkItem.Invoke((Action)delegate()
            {
                LoadRecordingComplete(errorMessage);
            });
        }

        private void LoadRecordingComplete(string errorMessage)
        {
            if(recordingLoaded)
            {
                // Only the first module and the first category, in Categories.Values order, are
                // shown at first.
                SnapshotModule module = snapshotReader.Modules[0];
                List<SnapshotCategory> listOfCategories = new List<SnapshotCategory>(module.Categories.Values);
                SnapshotCategory category = listOfCategories[0];
                List<SnapshotParameterDetail> listOfParameterDetails = new List<SnapshotParameterDetail>(category.ParameterDetails.Values);
                // Shown parameters are capped by how many rows the list can display; for example
                // 12 parameter details and 6 viewable rows show the first 6.
                int count = Math.Min(category.ParameterDetails.Count, graphList1.ViewableItemCount);

                listDisplayedParameters = new List<SnapshotParameterDetail>();

                for(int i = 0; i < count; i++)
                    listDisplayedParameters.Add(listOfParameterDetails[i]);

                // Order matters: InitializeGraph clears old plots and creates the x axis that
                // SetXAxisMinAndMax reads, the plots must exist before SetXAxisMinAndMax takes
                // their minimum and maximum timestamps, and list items must exist before
                // ResetSelectedPlot selects the first one.
                InitializeGraph();
                LoadBookmarks();
                LoadDisplayedParameters(listDisplayedParameters);
                LoadGraphedParameters(listDisplayedParameters);
                SetXAxisMinAndMax();
                ResetSelectedPlot();
                UpdateView();
            }

            TaskDialogService.Hide();

            // Services registered on the pool thread for an empty recording are removed here
            // before navigating back.
            if(!string.IsNullOrEmpty(errorMessage))
            {
                if(RootWorkItem.Services.Contains<SnapshotPlayer>())
                    RootWorkItem.Services.Remove(snapshotPlayer);

                if(RootWorkItem.Services.Contains<SnapshotReader>())
                    RootWorkItem.Services.Remove(snapshotReader);

                MessageBoxEx.Show(errorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplicationController.NavigateBack();
            }
        }

        private void AddPlot(SnapshotParameterDetail parameterDetail)
        {
            // Retrieve the current index of the parameter detail.
            int index = listDisplayedParameters.IndexOf(parameterDetail);

            // Retrieve the single graph area.
            GraphArea graphArea = lineGraph1.GraphAreas[0];

            // Create and add a new y axis.
            Axis axisY = new Axis();
            // Each plot gets its own hidden autoscaled y axis, so parameters with very different
            // ranges each use the full graph height.
            axisY.AutoScale = true;
            axisY.Visible = false;
            graphArea.AxesY.Add(axisY);

            // Create and add a new plot.
            Plot plot = new Plot();
            // AxisYIndex is the new axis' position in AxesY, which depends on how many axes,
            // including the one InitializeGraph adds, are already there.
            plot.AxisYIndex = graphArea.AxesY.IndexOf(axisY);
            // Color follows the parameter's position in listDisplayedParameters, which must
            // already contain it.
            plot.Color = listPlotColors[index];
            plot.StepType = StepType.LeftPoint;
            graphArea.Plots.Add(plot);

            plot.BufferSize = parameterDetail.Parameters.Count;

            // Add plot points to the plot using the value retrieved from the response item.
            foreach(SnapshotParameter parameter in parameterDetail.Parameters)
            {
                double y = 0;

                // Values are plotted in the unit system chosen in Settings; any setting other than
                // Metric uses the English value.
                switch(Settings.Units)
                {
                    case UnitOfMeasure.Metric:
                        {
                            ParseHelper.TryParse(parameter.MetricValue, out y);
                        }
                        break;

                    case UnitOfMeasure.English:
                    default:
                        {
                            ParseHelper.TryParse(parameter.EnglishValue, out y);
                        }
                        break;
                }

                // X is the sample timestamp, the same scale as the playback bar and the x-axis
                // window.
                plot.PlotPoints.Add(new PlotPoint(parameter.Timestamp, y));
            }

            // Rebuild the graph.
            graphArea.Update();
        }

        private void RemovePlot(SnapshotParameterDetail parameterDetail)
        {
            // Retrieve the current index of the parameter detail.
            int index = listDisplayedParameters.IndexOf(parameterDetail);

            // A detail not in the displayed list leaves the graph unchanged.
            if(index != -1)
            {
                // Retrieve the single graph area.
                GraphArea graphArea = lineGraph1.GraphAreas[0];

                // Remove the plot and axle from the graph area.
                graphArea.Plots.RemoveAt(index);
                graphArea.AxesY.RemoveAt(index);

                // Loop through and update the plots so that they use the correct color and y axis.
                for(int i = index; i < graphArea.Plots.Count; i++)
                {
                    // Plots after the removed one shift down one position and take that position's
                    // axis index and color; for example removing plot 1 of four makes the old
                    // plots 2 and 3 become 1 and 2, drawn Green and Blue.
                    graphArea.Plots[i].AxisYIndex = i;
                    graphArea.Plots[i].Color = listPlotColors[i];
                }
            }
        }

        private void InitializeGraph()
        {
            // Retrieve the single graph area.
            GraphArea graphArea = lineGraph1.GraphAreas[0];

            // Clear the plots and axes from the graph area.
            graphArea.Plots.Clear();
            // Everything is cleared because this runs on each load and AddPlot later appends to
            // AxesY.
            graphArea.GraphObjects.Clear();
            graphArea.AxesX.Clear();
            graphArea.AxesY.Clear();

            // Create and add a new x axis.
            Axis axisX = new Axis();
            axisX.Visible = false;
            graphArea.AxesX.Add(axisX);

            // Create and add a new y axis.
            Axis axisY = new Axis();
            // A fixed hidden 0 to 1 axis occupies position 0 of AxesY before any plot axis is
            // added.
            axisY.Maximum = 1.0;
            axisY.Minimum = 0.0;
            axisY.Visible = false;
            graphArea.AxesY.Add(axisY);
        }

        private void HideToolTip()
        {
            // toolTip is null until the first tap-and-hold creates it.
            if(toolTip != null)
                toolTip.Hide();
        }

        private void LoadBookmarks()
        {
            playbackBar1.BookmarkItems.Clear();

            foreach(SnapshotBookmark bookmark in snapshotReader.Bookmarks)
            {
                // Each marker's Tag keeps the source bookmark or fault; the bookmark buttons read
                // it back as ISnapshotData for its timestamp.
                BookmarkItem item = new BookmarkItem(bookmark.Timestamp, 0);
                item.Tag = bookmark;
                playbackBar1.BookmarkItems.Add(item);

                // The marker's own Value is recorded, so bookmarkValues uses the same scale as
                // playbackBar1.Value.
                bookmarkValues.Add(item.Value);
            }

            foreach(SnapshotFault fault in snapshotReader.Faults)
            {
                BookmarkItem item = new BookmarkItem(fault.Timestamp, 1);
                item.Tag = fault;
                playbackBar1.BookmarkItems.Add(item);

                bookmarkValues.Add(item.Value);
            }

            // Update the button states.
            UpdatePlaybackControls();
        }

        private void ResetSelectedPlot()
        {
            // Every plot returns to normal width, so no plot stays emphasised after the list
            // changes.
            foreach(GraphArea graphArea in lineGraph1.GraphAreas)
            {
                foreach(Plot plot in graphArea.Plots)
                    plot.LineWidth = 1;
            }

            // With an empty list the active item and selectedPlotIndex are left unchanged.
            if(graphList1.Items.Count > 0)
            {
                graphList1.ActiveItem = graphList1.Items[0];
                selectedPlotIndex = 0;
            }
        }

        private void LoadDisplayedParameters(List<SnapshotParameterDetail> parameters)
        {
            graphList1.BeginUpdate();
            graphList1.Items.Clear();

            foreach(SnapshotParameterDetail parameterDetail in parameters)
            {
                ListItem item = new ListItem(parameterDetail.Description);
                // The Tag links the row back to its parameter detail, read by
                // SynchronizeValuesWithCursor and the tap-and-hold tool tip.
                item.Tag = parameterDetail;
                item.SubItems.Add(string.Empty);
                graphList1.Items.Add(item);
            }

            graphList1.EndUpdate();
        }

        private void LoadGraphedParameters(IEnumerable<SnapshotParameterDetail> parameters)
        {
            // Plots are added in list order, so plot i matches list item i.
            foreach(SnapshotParameterDetail parameterDetail in parameters)
                AddPlot(parameterDetail);
        }

        private void SetPlaybackPosition(int position)
        {
            GraphArea graphArea = lineGraph1.GraphAreas[0];
            Axis axisX = graphArea.AxesX[0];

            // The cursor is the right edge of the window; for position 25000 the x axis shows
            // 15000 to 25000.
            axisX.Maximum = position;
            axisX.Minimum = position - GraphTimeRange;

            UpdateView();
        }

        private void SetXAxisMinAndMax()
        {
            GraphArea graphArea = lineGraph1.GraphAreas[0];

            // Minimum and maximum values of the time series.
            double min = graphArea.GetMinimumXValue(graphArea.AxesX[0]);
            double max = graphArea.GetMaximumXValue(graphArea.AxesX[0]);

            // Set the range of the playback slider.
            xAxisMinimum = min;
            // The window first ends at the earliest sample, so playback fills in from the right;
            // for a first timestamp of 2000 the axis shows -8000 to 2000.
            graphArea.AxesX[0].Minimum = min - GraphTimeRange;
            graphArea.AxesX[0].Maximum = min;
            graphArea.Update();

            // The bar spans the first to the last sample timestamp, truncated to int.
            playbackBar1.Minimum = (int)min;
            playbackBar1.Maximum = (int)max;
        }

        private bool NextBookmarkExists(int value)
        {
            // True when any marker lies strictly after value; a marker exactly at the cursor
            // counts for neither direction, and because bookmarkValues is unsorted each entry may
            // need checking.
            for(int i = bookmarkValues.Count - 1; i >= 0; i--)
            {
                if(bookmarkValues[i] > value)
                    return true;
            }

            return false;
        }

        private bool PreviousBookmarkExists(int value)
        {
            for(int i = 0; i < bookmarkValues.Count; i++)
            {
                // Mirror of NextBookmarkExists: true when any marker lies strictly before value.
                if(bookmarkValues[i] < value)
                    return true;
            }

            return false;
        }

        private void SynchronizePlaybackBarWithGraph()
        {
            GraphArea graphArea = lineGraph1.GraphAreas[0];

            // Reposition short cut bar cursor if values are out of sync.
            int maximum = (int)graphArea.AxesX[0].Maximum;
            // The bar follows the graph: its value becomes the window's right edge, truncated to
            // int.
            playbackBar1.Value = maximum;

            // Elapsed time is measured from the first sample, not from zero; a cursor at 95000
            // with a first sample at 2000 gives 93000 ms, shown as 1:33.
            TimeSpan currentSpan = TimeSpan.FromMilliseconds(playbackBar1.Value - xAxisMinimum);
            TimeSpan endSpan = TimeSpan.FromMilliseconds(snapshotReader.RecordingLength);
            // Minutes and Seconds are TimeSpan components, so whole hours are not included in the
            // text; a 300000 ms recording shows its end as 5:00.
            playbackBar1.EndText = string.Format("{0}:{1:00} / {2}:{3:00}",
                currentSpan.Minutes, currentSpan.Seconds,
                endSpan.Minutes, endSpan.Seconds);
        }

        private void SynchronizeValuesWithCursor()
        {
            // The cursor is the window's right edge.
            double maximum = lineGraph1.GraphAreas[0].AxesX[0].Maximum;

            foreach(ListItem item in graphList1.Items)
            {
                var parameterDetail = (SnapshotParameterDetail) item.Tag;

                // A parameter with no samples shows the NA text.
                if(parameterDetail.Parameters.Count == 0)
                    item.SubItems[0].Text = Strings.NA;
                else
                {
                    double minTimestamp = parameterDetail.Parameters[0].Timestamp;
                    double maxTimestamp = parameterDetail.Parameters[parameterDetail.Parameters.Count - 1].Timestamp;

                    // Outside the first-to-last sample range the value is NA rather than the
                    // nearest sample.
                    if(maximum >= minTimestamp && maximum <= maxTimestamp)
                    {
                        // Shows the last sample at or before the cursor.
                        int parameterIndex = FindForwardStepIndex(parameterDetail.Parameters, 0, parameterDetail.Parameters.Count - 1, maximum);
                        item.SubItems[0].Text = GetDisplayValue(parameterDetail.Parameters[parameterIndex]);
                    }
                    else
                        item.SubItems[0].Text = Strings.NA;
                }
            }
        }

        private void UpdatePlaybackControls()
        {
            bool nextBookmarkExists = NextBookmarkExists(playbackBar1.Value);
            bool previousBookmarkExists = PreviousBookmarkExists(playbackBar1.Value);

            // Bookmark buttons are enabled only when a marker lies beyond the cursor in that
            // direction; rewind is enabled in every state.
            if(timerUpdateUI.Enabled == true)
            {
                buttonPlay.Text = Strings.Results_Pause;
                buttonPreviousBookmark.Enabled = previousBookmarkExists;
                buttonNextBookmark.Enabled = nextBookmarkExists;
                buttonRewind.Enabled = true;
            }
            else
            {
                buttonPlay.Text = Strings.Results_Play;
                buttonPreviousBookmark.Enabled = previousBookmarkExists;
                buttonNextBookmark.Enabled = nextBookmarkExists;
                buttonRewind.Enabled = true;
            }
        }

        private void UpdateView()
        {
            if(timerUpdateUI.Enabled == true)
                buttonPlay.Text = Strings.Results_Pause;
            else
                buttonPlay.Text = Strings.Results_Play;

            // The bar is synced to the graph first, so UpdatePlaybackControls tests bookmarks
            // against the new bar value.
            SynchronizePlaybackBarWithGraph();
            SynchronizeValuesWithCursor();
            UpdatePlaybackControls();
        }

        /// <summary>
        /// Binary search for the last sample whose timestamp is at most x, assuming ascending
        /// timestamps. Trace for [0,100,200,300] and x=250: 300 &gt; 250, middle 1 has 100 ≤ 250
        /// but also 200 ≤ 250, so it recurses on 1..3; middle 2 has 200 ≤ 250 &lt; 300 and returns
        /// 2. An x before the first sample narrows down to startIndex and returns it.
        /// </summary>
        private int FindForwardStepIndex(List<SnapshotParameter> parameters, int startIndex, int endIndex, double x)
        {
            // Callers pass Count - 1 as endIndex, so an empty list would arrive here with -1; they
            // check Count first.
            if(endIndex < startIndex)
                throw new InvalidOperationException("Ending index must be greater than or equal to starting index.");

            if(startIndex == endIndex)
                return startIndex;

            // An x at or beyond the last sample returns the last index without searching.
            if(parameters[endIndex].Timestamp <= x)
                return endIndex;

            int middleIndex = startIndex + (endIndex - startIndex) / 2;

            // middleIndex + 1 exists because middleIndex is below endIndex whenever startIndex is
            // below endIndex.
            if(parameters[middleIndex].Timestamp <= x && parameters[middleIndex + 1].Timestamp > x)
                return middleIndex;

            if(parameters[middleIndex].Timestamp <= x)
                return FindForwardStepIndex(parameters, middleIndex, endIndex, x);

            return FindForwardStepIndex(parameters, startIndex, middleIndex, x);
        }

        private string GetDisplayValue(SnapshotParameter parameter)
        {
            // Enumerated parameters show the description whose value matches the English value as
            // an integer; with no match the NA text is shown.
            if(parameter.ParameterDetail.IsEnum)
            {
                int enumParameterValue = 0;
                ParseHelper.TryParse(parameter.EnglishValue, out enumParameterValue);

                foreach(SnapshotParameterEnumeration valueEnumeration in parameter.ParameterDetail.Enumerations)
                {
                    if(valueEnumeration.Value == enumParameterValue)
                        return valueEnumeration.Description;
                }

                return Strings.NA;
            }

            string parameterValue = null;
            string parameterUnits = null;

            // Any unit setting other than Metric shows English value and units.
            switch(Settings.Units)
            {
                case UnitOfMeasure.Metric:
                {
                    parameterValue = parameter.MetricValue;
                    parameterUnits = parameter.ParameterDetail.MetricUnits;
                }
                break;

                default:
                {
                    parameterValue = parameter.EnglishValue;
                    parameterUnits = parameter.ParameterDetail.EnglishUnits;
                }
                break;
            }

            // Empty values and values without units are returned as they are.
            if(string.IsNullOrEmpty(parameterValue))
                return parameterValue;

            if(string.IsNullOrEmpty(parameterUnits))
                return parameterValue;

            double result;
            // Units are appended only to numeric text: '12.5' with units 'psi' gives '12.5 psi',
            // while non-numeric text such as 'OFF' is returned without units.
            if(ParseHelper.TryParse(parameterValue, out result))
                return string.Format("{0} {1}", parameterValue, parameterUnits);

            return parameterValue;
        }

        private double GetValue(SnapshotParameter parameter, SnapshotParameterDetail parameterDetail)
        {
            double result;

            // Enumerated values are placed from the English value whatever the unit setting; this
            // is the y used for the label position in lineGraph1_DrawPlot.
            if(parameterDetail.IsEnum)
            {
                ParseHelper.TryParse(parameter.EnglishValue, out result);
                return result;
            }

            switch(Settings.Units)
            {
                case UnitOfMeasure.Metric:
                {
                    ParseHelper.TryParse(parameter.MetricValue, out result);
                    return result;
                }

                case UnitOfMeasure.English:
                default:
                {
                    ParseHelper.TryParse(parameter.EnglishValue, out result);
                    return result;
                }
            }
        }

        private void Pause()
        {
            // Does nothing while already paused, so callers may call it freely.
            if(timerUpdateUI.Enabled)
            {
                timerUpdateUI.Enabled = false;
                snapshotPlayer.Pause();
            }
        }

        private void Play()
        {
            if(!timerUpdateUI.Enabled)
            {
                double max = playbackBar1.Maximum;
                double maximum = lineGraph1.GraphAreas[0].AxesX[0].Maximum;

                // If the window already ends at the last sample, playback restarts from the
                // beginning; otherwise the first tick would stop the timer at once.
                if(maximum == max)
                    SetXAxisMinAndMax();

                // Baseline for the drift correction: the first tick is expected one interval from
                // now.
                nextTimerTick = Environment.TickCount + UpdateUIInterval;

                timerUpdateUI.Enabled = true;
                snapshotPlayer.Start();
            }
        }

        #region Event Handlers

        private void buttonChangeParameters_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ChangeSnapshotParameters");
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Exit runs before navigating back so services and the quick list are cleared first.
            Exit();
            ApplicationController.NavigateBack();
        }

        private void buttonNextBookmark_Click(object sender, EventArgs e)
        {
            BookmarkItem bookmarkItem = playbackBar1.GoToNextBookmark();

            // A null result leaves the position unchanged.
            if(bookmarkItem != null)
            {
                // The Tag holds the SnapshotBookmark or SnapshotFault set in LoadBookmarks, both
                // read through ISnapshotData.
                var data = (ISnapshotData) bookmarkItem.Tag;
                SetPlaybackPosition(data.Timestamp);
            }
        }

        private void buttonPlay_Click(object sender, EventArgs e)
        {
            if(timerUpdateUI.Enabled)
                Pause();
            else
                Play();

            // UpdateView refreshes the button text after the state change.
            UpdateView();
        }

        private void buttonPreviousBookmark_Click(object sender, EventArgs e)
        {
            BookmarkItem bookmarkItem = playbackBar1.GoToPreviousBookmark();

            if(bookmarkItem != null)
            {
                var data = (ISnapshotData) bookmarkItem.Tag;
                SetPlaybackPosition(data.Timestamp);
            }
        }

        private void buttonRewind_Click(object sender, EventArgs e)
        {
            // Unlike Pause, the player is stopped rather than paused, and the window returns to
            // end at the first sample, the same start that SetXAxisMinAndMax sets.
            timerUpdateUI.Enabled = false;
            snapshotPlayer.Stop();
            SetPlaybackPosition(playbackBar1.Minimum);
        }

        private void graphList1_ItemActivate(object sender, EventArgs e)
        {
            // Remove the thick lines in any plots.
            foreach(GraphArea graphArea in lineGraph1.GraphAreas)
            {
                foreach(Plot plot in graphArea.Plots)
                    plot.LineWidth = 1;
            }

            if(graphList1.ActiveItem != null)
            {
                // Set thick lines on the plot which corresponds to the selected item.
                selectedPlotIndex = graphList1.ActiveItem.Index;
                // The list item index is used as the plot index, which holds because both are
                // built from listDisplayedParameters in the same order.
                lineGraph1.GraphAreas[0].Plots[selectedPlotIndex].LineWidth = 3;
            }

            lineGraph1.UpdateGraphAreas();
        }

        private void graphList1_Resize(object sender, EventArgs e)
        {
            // The first column takes whatever width the second leaves.
            if(graphList1.Columns.Count > 1)
                graphList1.Columns[0].Width = graphList1.Width - graphList1.Columns[1].Width;
        }

        private void graphList1_TapAndHoldDetected(object sender, MouseEventArgs e)
        {
            // The tool tip is created once and reused for later tap-and-holds.
            if(toolTip == null)
            {
                toolTip = new Dorvodor.Prolink.Controls.ToolTip();
                toolTip.BackColor = Color.FromArgb(156, 190, 255);
                toolTip.Font = new Font("Tahoma", 14.0f, FontStyle.Regular);
                toolTip.TitleFont = new Font("Tahoma", 14.0f, FontStyle.Bold);
            }

            ListItem item = graphList1.GetItemAt(e.X, e.Y);

            // A hold on empty space below the items shows nothing.
            if(item != null)
            {
                var parameterDetail = (SnapshotParameterDetail) item.Tag;

                // Create the tool tip title.
                toolTip.Title = string.Format(CustomResourceManager.Instance.Culture, "{0} - {1}", parameterDetail.Module.Name, parameterDetail.Module.Id);

                // Create the tool tip description.
                toolTip.Show(parameterDetail.Description, graphList1, e.X, e.Y, Settings.ToolTipDuration);
            }
        }

        private void lineGraph1_DrawPlot(object sender, DrawPlotEventArgs e)
        {
            // The plot line itself is always drawn by the graph; the value label is only added
            // while playing, and only for the selected plot.
            e.DrawDefault = true;

            if(!timerUpdateUI.Enabled)
                return;

            if(graphList1.ActiveItem != null && e.Index == graphList1.ActiveItem.Index)
            {
                double maximum = lineGraph1.GraphAreas[0].AxesX[0].Maximum;
                var parameterDetail = listDisplayedParameters[e.Index];

                // A parameter without samples has no value to label.
                if(parameterDetail.Parameters.Count == 0)
                    return;

                // Determine x index of step value for maximum.
                int xIndex = FindForwardStepIndex(parameterDetail.Parameters, 0, parameterDetail.Parameters.Count - 1, maximum);

                // Retrieve the y value for the given x index.
                double yValue = GetValue(parameterDetail.Parameters[xIndex], parameterDetail);

                // Retrieve the selected item's text to display on graph.
                string displayValue = graphList1.ActiveItem.SubItems[0].Text;

                // Measure the size of the string.
                SizeF textSize = e.Graphics.MeasureString(displayValue, graphFont);

                // Locate the position of the plot point using the current data point.
                float offsetY = 0.0f;
                double yAxisRange = e.Plot.GraphArea.AxesY[e.Plot.AxisYIndex].Maximum - e.Plot.GraphArea.AxesY[e.Plot.AxisYIndex].Minimum;

                // offsetY is the value's height above the bottom as a share of the axis range;
                // axis 0 to 200, value 50 and a 400-pixel area give 100 pixels. With a zero range
                // the label sits at the bottom.
                if(yAxisRange > 0)
                {
                    double yAxisValue = yValue - e.Plot.GraphArea.AxesY[e.Plot.AxisYIndex].Minimum;
                    offsetY = (float)((yAxisValue / yAxisRange) * e.Bounds.Height);
                }

                // Determine the position to draw the value for the plot point.
                float drawX = e.Bounds.Right - textSize.Width - 3;
                // The label ends 3 pixels left of the right edge and sits just above the point.
                float drawY = e.Bounds.Bottom - offsetY - textSize.Height - 3;

                // A label that would start above the area is moved down so it starts inside it.
                if(drawY < e.Bounds.Top)
                    drawY = e.Bounds.Top + offsetY + 1;

                // Draw the selected item's value using the matching color and current data point.
                using(SolidBrush brush = new SolidBrush(e.Plot.Color))
                {
                    e.Graphics.DrawString(displayValue, graphFont, brush, drawX, drawY);
                }
            }
        }

        private void playbackBar1_ValueChanged(object sender, EventArgs e)
        {
            // Any change of the bar's value moves the graph window to match.
            SetPlaybackPosition(playbackBar1.Value);
        }

        private void timerUpdateUI_Tick(object sender, EventArgs e)
        {
            int now = Environment.TickCount;
            GraphArea graphArea = lineGraph1.GraphAreas[0];
            Axis axisX = graphArea.AxesX[0];
            double groupTimestamp = playbackBar1.Maximum;
            double maximum;

            // Advances 100 x units (milliseconds) per 100 ms tick, so playback runs at real time;
            // near the end only the remaining distance is scrolled, and with nothing left the
            // timer stops. For a right edge at 29950 and an end at 30000 this tick scrolls 50, and
            // the next one stops.
            if(axisX.Maximum + 100 < groupTimestamp)
                axisX.Scroll(100);
            else
            {
                maximum = groupTimestamp - axisX.Maximum;

                if(maximum > 0)
                    axisX.Scroll(maximum);
                else
                    timerUpdateUI.Enabled = false;
            }

            UpdateView();

            // Drift correction: this tick's lateness and the time spent in it are taken off the
            // next interval, which is at least 1 ms; a tick 30 ms late that spends 20 ms sets the
            // next interval to 50 ms.
            int ticksLate = now - nextTimerTick;
            nextTimerTick += UpdateUIInterval;
            int ticksElapsed = Environment.TickCount - now;
            timerUpdateUI.Interval = Math.Max(UpdateUIInterval - ticksLate - ticksElapsed, 1);
        }

        #endregion
    }
}
