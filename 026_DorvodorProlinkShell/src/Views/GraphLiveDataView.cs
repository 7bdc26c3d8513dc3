/*
 * Shows a live list of up to eight datapoints beside a line graph with one plot per datapoint, and
 * keeps both current while the view is active. OnActivated loads the datapoints handed in through
 * Datapoints and trims them to what the plots and visible list rows can hold. It then sets up the
 * axes and list, and subscribes the datapoints unless a snapshot recording already holds them.
 * Received values are marshalled onto the UI thread and written into the list row and the shared
 * xValues and yValues arrays, while the timer extends every plot with its latest value.
 * OnDeactivated and Dispose undo the event hookups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OpenNETCF.IoC;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Shell.Views
{
    #region Class: GraphLiveDataView
    internal class GraphLiveDataView : ProlinkView
    {
        /// <summary>
        /// Used by StartGraphing as the width of the X axis; X values are Environment.TickCount
        /// readings, so the unit is milliseconds.
        /// </summary>
        private const int Timespan = 10000; // 10 seconds

        private System.ComponentModel.IContainer components;
        private GraphList graphList1;
        private ListColumnHeader listColumnHeader1;
        private ListColumnHeader listColumnHeader2;
        private ListPanel listPanel1;
        private ProlinkButton buttonChangeParameters;
        private Timer timerUpdateUI;
        private IQ.Graph.LineGraph lineGraph1;
        private ProlinkButton buttonTakeBookmark;
        private ProlinkBackButton buttonBack;
        /// <summary>
        /// Latest X and Y per plot, indexed like datapoints. LoadDatapoints sizes them, and both
        /// the timer and the received-value handler read and write them on the UI thread.
        /// </summary>
        private double[] xValues;
        private double[] yValues;
        /// <summary>
        /// The trimmed working list whose positions match list rows and plot indexes.
        /// startingDatapoints holds the full list passed in through Datapoints.
        /// </summary>
        private List<Datapoint> datapoints;
        private List<Datapoint> startingDatapoints;
        /// <summary>
        /// Font for the value label that lineGraph1_DrawPlot draws next to the selected plot; it is
        /// disposed in Dispose.
        /// </summary>
        private System.Drawing.Font graphFont;
        private Dorvodor.Prolink.Controls.ToolTip toolTip;

        /// <summary>
        /// Stops the timer and detaches from the recorder and client events so no handler runs
        /// against a disposed view. This repeats what OnDeactivated does, in case the view is
        /// disposed while still active.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timerUpdateUI.Enabled = false;
                graphFont.Dispose();

                Recorder.RecordingStopped -= SnapshotRecorder_RecordingStopped;
                XvdsClient.DatapointReceived -= XvdsClient_DatapointReceived;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds one graph area with a single hidden X axis and eight hidden Y axes. Each of the
        /// eight plots gets its own Y axis index from 0 to 7, so the plot count limits how many
        /// datapoints LoadDatapoints keeps.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphLiveDataView));
			Dorvodor.IQ.Graph.GraphArea graphArea1 = new Dorvodor.IQ.Graph.GraphArea();
			Dorvodor.IQ.Graph.Axis axis5 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Axis axis6 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Axis axis7 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Axis axis8 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Axis axis9 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Axis axis10 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Axis axis11 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Axis axis12 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Axis axis13 = new Dorvodor.IQ.Graph.Axis();
			Dorvodor.IQ.Graph.Plot plot1 = new Dorvodor.IQ.Graph.Plot();
			Dorvodor.IQ.Graph.Plot plot2 = new Dorvodor.IQ.Graph.Plot();
			Dorvodor.IQ.Graph.Plot plot3 = new Dorvodor.IQ.Graph.Plot();
			Dorvodor.IQ.Graph.Plot plot4 = new Dorvodor.IQ.Graph.Plot();
			Dorvodor.IQ.Graph.Plot plot5 = new Dorvodor.IQ.Graph.Plot();
			Dorvodor.IQ.Graph.Plot plot6 = new Dorvodor.IQ.Graph.Plot();
			Dorvodor.IQ.Graph.Plot plot7 = new Dorvodor.IQ.Graph.Plot();
			Dorvodor.IQ.Graph.Plot plot8 = new Dorvodor.IQ.Graph.Plot();
			this.graphList1 = new GraphList();
			this.listColumnHeader1 = new ListColumnHeader();
			this.listColumnHeader2 = new ListColumnHeader();
			this.listPanel1 = new Dorvodor.Prolink.Controls.ListPanel();
			this.buttonTakeBookmark = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.lineGraph1 = new Dorvodor.IQ.Graph.LineGraph();
			this.buttonChangeParameters = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.timerUpdateUI = new System.Windows.Forms.Timer();
			this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
			this.listPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// graphList1
			// 
			this.graphList1.Activation = System.Windows.Forms.ItemActivation.OneClick;
			resources.ApplyResources(this.graphList1, "graphList1");
			this.graphList1.BackColor = System.Drawing.Color.White;
			this.graphList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.graphList1.Columns.Add(this.listColumnHeader1);
			this.graphList1.Columns.Add(this.listColumnHeader2);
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
			// listPanel1
			// 
			resources.ApplyResources(this.listPanel1, "listPanel1");
			this.listPanel1.BackColor = System.Drawing.Color.LightGray;
			this.listPanel1.Controls.Add(this.buttonTakeBookmark);
			this.listPanel1.Controls.Add(this.lineGraph1);
			this.listPanel1.Name = "listPanel1";
			// 
			// buttonTakeBookmark
			// 
			resources.ApplyResources(this.buttonTakeBookmark, "buttonTakeBookmark");
			this.buttonTakeBookmark.Name = "buttonTakeBookmark";
			this.buttonTakeBookmark.Shading = true;
			this.buttonTakeBookmark.Click += new System.EventHandler(this.buttonTakeBookmark_Click);
			// 
			// lineGraph1
			// 
			resources.ApplyResources(this.lineGraph1, "lineGraph1");
			this.lineGraph1.BackColor = System.Drawing.Color.White;
			axis5.AutoScroll = true;
			axis5.Visible = false;
			graphArea1.AxesX.Add(axis5);
			axis6.Visible = false;
			axis7.Visible = false;
			axis8.Visible = false;
			axis9.Visible = false;
			axis10.Visible = false;
			axis11.Visible = false;
			axis12.Visible = false;
			axis13.Visible = false;
			graphArea1.AxesY.Add(axis6);
			graphArea1.AxesY.Add(axis7);
			graphArea1.AxesY.Add(axis8);
			graphArea1.AxesY.Add(axis9);
			graphArea1.AxesY.Add(axis10);
			graphArea1.AxesY.Add(axis11);
			graphArea1.AxesY.Add(axis12);
			graphArea1.AxesY.Add(axis13);
			graphArea1.Bounds = new System.Drawing.Rectangle(0, 0, 467, 439);
			graphArea1.Culture = new System.Globalization.CultureInfo("en-US");
			plot1.AxisXIndex = 0;
			plot1.AxisYIndex = 0;
			plot1.BufferSize = 400;
			plot1.Color = System.Drawing.Color.Red;
			plot1.StepType = Dorvodor.IQ.Graph.StepType.Right;
			plot2.AxisXIndex = 0;
			plot2.AxisYIndex = 1;
			plot2.BufferSize = 400;
			plot2.Color = System.Drawing.Color.Green;
			plot2.StepType = Dorvodor.IQ.Graph.StepType.Right;
			plot3.AxisXIndex = 0;
			plot3.AxisYIndex = 2;
			plot3.BufferSize = 400;
			plot3.StepType = Dorvodor.IQ.Graph.StepType.Right;
			plot4.AxisXIndex = 0;
			plot4.AxisYIndex = 3;
			plot4.BufferSize = 400;
			plot4.Color = System.Drawing.Color.DarkOrange;
			plot4.StepType = Dorvodor.IQ.Graph.StepType.Right;
			plot5.AxisXIndex = 0;
			plot5.AxisYIndex = 4;
			plot5.BufferSize = 400;
			plot5.Color = System.Drawing.Color.Purple;
			plot5.StepType = Dorvodor.IQ.Graph.StepType.Right;
			plot6.AxisXIndex = 0;
			plot6.AxisYIndex = 5;
			plot6.BufferSize = 400;
			plot6.Color = System.Drawing.Color.Brown;
			plot6.StepType = Dorvodor.IQ.Graph.StepType.Right;
			plot7.AxisXIndex = 0;
			plot7.AxisYIndex = 6;
			plot7.BufferSize = 400;
			plot7.Color = System.Drawing.Color.Gold;
			plot7.StepType = Dorvodor.IQ.Graph.StepType.Right;
			plot8.AxisXIndex = 0;
			plot8.AxisYIndex = 7;
			plot8.BufferSize = 400;
			plot8.Color = System.Drawing.Color.DarkBlue;
			plot8.StepType = Dorvodor.IQ.Graph.StepType.Right;
			graphArea1.Plots.Add(plot1);
			graphArea1.Plots.Add(plot2);
			graphArea1.Plots.Add(plot3);
			graphArea1.Plots.Add(plot4);
			graphArea1.Plots.Add(plot5);
			graphArea1.Plots.Add(plot6);
			graphArea1.Plots.Add(plot7);
			graphArea1.Plots.Add(plot8);
			this.lineGraph1.GraphAreas.Add(graphArea1);
			this.lineGraph1.Name = "lineGraph1";
			this.lineGraph1.DrawPlot += new Dorvodor.IQ.Graph.DrawPlotEventHandler(lineGraph1_DrawPlot);
			// 
			// buttonChangeParameters
			// 
			resources.ApplyResources(this.buttonChangeParameters, "buttonChangeParameters");
			this.buttonChangeParameters.Name = "buttonChangeParameters";
			this.buttonChangeParameters.Shading = true;
			this.buttonChangeParameters.Click += new System.EventHandler(this.buttonChangeParameters_Click);
			// 
			// timerUpdateUI
			// 
			this.timerUpdateUI.Tick += new System.EventHandler(this.timerUpdateUI_Tick);
			// 
			// buttonBack
			// 
			resources.ApplyResources(this.buttonBack, "buttonBack");
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// GraphLiveDataView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonChangeParameters);
			this.Controls.Add(this.listPanel1);
			this.Controls.Add(this.graphList1);
			this.Name = "GraphLiveDataView";
			this.listPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:GraphLiveDataView"/> class.
        /// </summary>
        public GraphLiveDataView()
        {
            SupportTransparency = true;
            InitializeComponent();
            // Controls only need relabeling when the current culture differs from the default one
            // baked into the resources.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }
            // An empty list lets the received-value handler and UpdateGraph run safely before
            // LoadDatapoints replaces it.
            datapoints = new List<Datapoint>();
            graphFont = new System.Drawing.Font("Tahoma", 14, System.Drawing.FontStyle.Regular);
        }

        #endregion

        #region Dependency Service Properties

        /// <summary>
        /// The four properties below are marked for injection by OpenNETCF.IoC and are used from
        /// OnActivated onward without null checks.
        /// </summary>
        [ServiceDependency]
        private IConnectionService ConnectionService
        {
            get;
            set;
        }

        [ServiceDependency]
        private SnapshotRecorder Recorder
        {
            get;
            set;
        }

        [ServiceDependency]
        private ISettings Settings
        {
            get;
            set;
        }

        [ServiceDependency]
        private XvdsClient XvdsClient
        {
            get;
            set;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting stores a new list copied from the value, or an empty list for null. OnActivated
        /// passes startingDatapoints to LoadDatapoints, which throws if this property was never
        /// set.
        /// </summary>
        public IEnumerable<Datapoint> Datapoints
        {
            get { return startingDatapoints; }
            set
            {
                if (value == null)
                {
                    startingDatapoints = new List<Datapoint>();
                }
                else
                {
                    startingDatapoints = new List<Datapoint>(value);
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Order matters: LoadDatapoints sizes xValues and yValues before StartGraphing fills them.
        /// Subscriptions are made on the trimmed list. While a recording is running, the recorder
        /// keeps its own subscriptions, so none are added here.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            Recorder.RecordingStopped += SnapshotRecorder_RecordingStopped;
            XvdsClient.DatapointReceived += XvdsClient_DatapointReceived;

            // Button visibility is refreshed first so it reflects the recorder state on every
            // activation.
            this.UpdateView();
            this.LoadDatapoints(startingDatapoints);
            // Only a vehicle connection starts the graph with initial values; the timer still runs
            // for other connections but its tick returns early.
            if (ConnectionService.ConnectionType == ConnectionType.Vehicle)
            {
                this.StartGraphing();
            }
            timerUpdateUI.Enabled = true;
            if (!Recorder.Recording)
            {
                this.SubscribeDatapoints(datapoints);
            }
        }

        /// <summary>
        /// Mirrors OnActivated. The timer stops and the events are detached before unsubscribing,
        /// so no update arrives for a view that is leaving.
        /// </summary>
        public override void OnDeactivated()
        {
            base.OnDeactivated();

            timerUpdateUI.Enabled = false;

            Recorder.RecordingStopped -= SnapshotRecorder_RecordingStopped;
            XvdsClient.DatapointReceived -= XvdsClient_DatapointReceived;

            this.HideToolTip();

            // Unsubscribes the datapoints of every module known to XvdsClient, not only this
            // view's. It is skipped while recording so the recording keeps receiving values.
            if (!Recorder.Recording)
            {
                UnsubscribeCurrentDatapoints();
            }
        }

        #endregion

        #region Event-handling Methods

        protected override void OnDraw(System.Windows.Forms.PaintEventArgs e)
        {
            using (var image = Dorvodor.Prolink.Shell.Properties.Resources.GrayBar)
            {
                // Stretches the bar image across the full width along the bottom edge at its
                // natural height.
                var dest = new System.Drawing.Rectangle(0, this.ClientRectangle.Bottom - image.Height, this.Width, image.Height);
                var src = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
                e.Graphics.DrawImage(image, dest, src, System.Drawing.GraphicsUnit.Pixel);
            }
            base.OnDraw(e);
        }

        private void ClearGraph()
        {
            foreach (Dorvodor.IQ.Graph.GraphArea graphArea in lineGraph1.GraphAreas)
            {
                foreach (Dorvodor.IQ.Graph.Plot plot in graphArea.Plots)
                {
                    // Each area is redrawn only when a plot actually lost points.
                    if (plot.PlotPoints.Count > 0)
                    {
                        plot.PlotPoints.Clear();
                        graphArea.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Outside a vehicle connection the buttons keep whatever visibility the designer resources
        /// gave them. RecordingStopped calls this again so the buttons hide once recording ends.
        /// </summary>
        private void UpdateView()
        {
            if (ConnectionService.ConnectionType == ConnectionType.Vehicle)
            {
                buttonChangeParameters.Visible = Recorder.Recording;
                buttonTakeBookmark.Visible = Recorder.Recording;
            }
        }

        /// <summary>
        /// Axis i belongs to datapoint i. AutoScale is switched on when either bound for the
        /// module's unit type is missing, and off when both are present, which is when
        /// GetNormalizedValue can map the value into 0..1. Ascii and Hex leave AutoScale as it was.
        /// </summary>
        private void ConfigureGraphAxes()
        {
            for (int i = 0; i < datapoints.Count; i++)
            {
                Datapoint datapoint = datapoints[i];
                switch (datapoint.Module.UnitType)
                {
                    case UnitType.English:
                        if (String.IsNullOrEmpty(datapoint.EnglishValueMinimum) ||
                        String.IsNullOrEmpty(datapoint.EnglishValueMaximum))
                        {
                            lineGraph1.GraphAreas[0].AxesY[i].AutoScale = true;
                        }
                        else
                        {
                            lineGraph1.GraphAreas[0].AxesY[i].AutoScale = false;
                        }
                        break;
                    case UnitType.Metric:
                        if (String.IsNullOrEmpty(datapoint.MetricValueMinimum) ||
                        String.IsNullOrEmpty(datapoint.MetricValueMaximum))
                        {
                            lineGraph1.GraphAreas[0].AxesY[i].AutoScale = true;
                        }
                        else
                        {
                            lineGraph1.GraphAreas[0].AxesY[i].AutoScale = false;
                        }
                        break;
                    case UnitType.Ascii:
                    case UnitType.Hex:
                        break;
                }
                // Every axis is given the range 0..1 whatever its AutoScale setting.
                lineGraph1.GraphAreas[0].AxesY[i].Minimum = 0;
                lineGraph1.GraphAreas[0].AxesY[i].Maximum = 1;
            }
        }

        /// <summary>
        /// Maps a value onto 0..1 within the datapoint's minimum and maximum for the module's unit
        /// type. For example, min 0, max 8000 and value 2000 give 0.25. Values outside the range
        /// give results below 0 or above 1. While a recording holds the subscriptions, the sample
        /// is the recorder's instance of the datapoint, which has no minimum and maximum read.
        /// </summary>
        private static double GetNormalizedValue(Datapoint datapoint, Datapoint sample)
        {
            double min = 0;
            double max = 0;
            double value = 0;
            double normalizedValue = 0;

            switch (datapoint.Module.UnitType)
            {
                // With no minimum or maximum text, min and max stay as ParseHelper leaves them;
                // when max is not above min the result stays 0.
                case UnitType.Metric:
                    ParseHelper.TryParse(datapoint.MetricValueMinimum, out min);
                    ParseHelper.TryParse(datapoint.MetricValueMaximum, out max);
                    // An unparsable sample is treated as the minimum, so it plots at 0.
                    if (!ParseHelper.TryParse(sample.MetricValue, out value))
                    {
                        value = min;
                    }
                    break;
                case UnitType.English:
                    ParseHelper.TryParse(datapoint.EnglishValueMinimum, out min);
                    ParseHelper.TryParse(datapoint.EnglishValueMaximum, out max);
                    if (!ParseHelper.TryParse(sample.EnglishValue, out value))
                    {
                        value = min;
                    }
                    break;
            }

            if (max > min)
            {
                double range = max - min;
                if (range != 0)
                {
                    double normalizedRange = value - min;
                    normalizedValue = normalizedRange / range;
                }
            }

            return normalizedValue;
        }

        private void HideToolTip()
        {
            if (toolTip != null)
            {
                toolTip.Hide();
            }
        }

        /// <summary>
        /// Sets the first Y value of each plot from the datapoints' current values: a raw parsed
        /// number on auto-scaled axes, a 0..1 fraction otherwise. A value that fails to parse on an
        /// auto-scaled axis leaves the previous entry, which is 0 for a fresh array. Requires no
        /// more datapoints than plots, which LoadDatapoints ensures.
        /// </summary>
        private void InitializeGraphValues(Datapoint[] datapoints)
        {
            if (datapoints != null)
            {
                UpdateXValues();
                for (int i = 0; i < datapoints.Length; i++)
                {
                    Datapoint datapoint = datapoints[i];
                    Dorvodor.IQ.Graph.Plot plot = lineGraph1.GraphAreas[0].Plots[i];
                    if (lineGraph1.GraphAreas[0].AxesY[plot.AxisYIndex].AutoScale)
                    {
                        double value;
                        if (ParseHelper.TryParse(datapoint.Value, out value))
                        {
                            yValues[i] = value;
                        }
                    }
                    else
                    {
                        yValues[i] = GraphLiveDataView.GetNormalizedValue(datapoint, datapoint);
                    }
                }
            }
        }

        /// <summary>
        /// Each row shows the long description and the value with unit, and keeps the datapoint in
        /// Tag. Null entries are skipped, so row positions can differ from datapoint positions; the
        /// received-value handler checks Tag before writing.
        /// </summary>
        private void PopulateGraphList(IList<Datapoint> datapoints)
        {
            graphList1.BeginUpdate();
            graphList1.Items.Clear();

            for (int i = 0; i < datapoints.Count; i++)
            {
                Datapoint datapoint = datapoints[i];
                if (datapoint != null)
                {
                    ListItem item = new ListItem(datapoint.LongDescription);
                    item.SubItems.Add(datapoint.ValueWithUnit);
                    item.Tag = datapoint;
                    graphList1.Items.Add(item);
                }
            }
            graphList1.EndUpdate();
        }

        /// <summary>
        /// Restores thin lines on all plots and makes the first row active, so the label drawn by
        /// lineGraph1_DrawPlot follows plot 0.
        /// </summary>
        private void ResetSelectedPlot()
        {
            foreach (Dorvodor.IQ.Graph.GraphArea graphArea in lineGraph1.GraphAreas)
            {
                foreach (Dorvodor.IQ.Graph.Plot plot in graphArea.Plots)
                {
                    plot.LineWidth = 1;
                }
            }

            if (graphList1.Items.Count > 0)
            {
                graphList1.ActiveItem = graphList1.Items[0];
            }
        }

        /// <summary>
        /// Example: 8 plots, 6 viewable rows and 10 datapoints give a count of 6. The first 6 are
        /// kept and the other 4 are neither shown, graphed nor subscribed.
        /// </summary>
        private void LoadDatapoints(List<Datapoint> datapoints)
        {
            if (datapoints == null)
            {
                throw new ArgumentNullException("datapoints");
            }

            int plotCount = lineGraph1.GraphAreas[0].Plots.Count;
            int index1 = Math.Min(plotCount, graphList1.ViewableItemCount);
            int index2 = Math.Min(plotCount, index1);
            int count = Math.Min(datapoints.Count, index2);

            this.datapoints = new List<Datapoint>(count);
            for (int i = 0; i < count; i++)
            {
                this.datapoints.Add(datapoints[i]);
            }

            xValues = new double[count];
            yValues = new double[count];

            // Runs after the new list is in place, since the axis setup and list rows read
            // this.datapoints by index.
            ClearGraph();
            ConfigureGraphAxes();
            PopulateGraphList(this.datapoints);
            ResetSelectedPlot();
        }

        /// <summary>
        /// Clears old points, sets the X span, and adds one starting point per plot at the current
        /// tick.
        /// </summary>
        private void StartGraphing()
        {
            this.ClearGraph();
            foreach (Dorvodor.IQ.Graph.Axis axis in lineGraph1.GraphAreas[0].AxesX)
            {
                axis.Maximum = GraphLiveDataView.Timespan;
                axis.Minimum = 0;
            }
            InitializeGraphValues(this.datapoints.ToArray());
            UpdateGraph();
        }

        private void SubscribeDatapoints(IList<Datapoint> datapoints)
        {
            foreach (Datapoint datapoint in datapoints)
            {
                datapoint.Subscribe();
            }
        }

        private void UnsubscribeCurrentDatapoints()
        {
            foreach (Module module in XvdsClient.Modules)
            {
                module.UnsubscribeDatapoints();
            }
        }

        /// <summary>
        /// Adds one point per plot at the current tick with the last known Y value, so lines keep
        /// extending between samples. Both the timer and StartGraphing call this.
        /// </summary>
        private void UpdateGraph()
        {
            UpdateXValues();

            Dorvodor.IQ.Graph.GraphArea area = lineGraph1.GraphAreas[0];
            for (int i = 0; i < datapoints.Count; i++)
            {
                Dorvodor.IQ.Graph.PlotPoint plot = new Dorvodor.IQ.Graph.PlotPoint(xValues[i], yValues[i]);
                area.Plots[i].PlotPoints.Add(plot);
            }
            area.Update();
        }

        /// <summary>
        /// All plots share one X value, so the points added together line up vertically.
        /// </summary>
        private void UpdateXValues()
        {
            int value = Environment.TickCount;
            for (int i = 0; i < xValues.Length; i++)
            {
                xValues[i] = value;
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void buttonChangeParameters_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ChangeLiveParameters");
        }

        private void buttonTakeBookmark_Click(object sender, EventArgs e)
        {
            // The bookmark is stamped with the same tick clock used for the graph's X values.
            Recorder.RecordBookmark(new SnapshotBookmark(Environment.TickCount));
        }

        /// <summary>
        /// The active row's position is used directly as the plot index, so only that plot is drawn
        /// three pixels wide and the rest go back to one.
        /// </summary>
        private void graphList1_ItemActivate(object sender, EventArgs e)
        {
            foreach (Dorvodor.IQ.Graph.GraphArea graphArea in lineGraph1.GraphAreas)
            {
                foreach (Dorvodor.IQ.Graph.Plot plot in graphArea.Plots)
                {
                    plot.LineWidth = 1;
                }
            }

            if (graphList1.ActiveItem != null)
            {
                int index = graphList1.ActiveItem.Index;
                lineGraph1.GraphAreas[0].Plots[index].LineWidth = 3;
            }
            lineGraph1.UpdateGraphAreas();
        }

        private void graphList1_Resize(object sender, EventArgs e)
        {
            if (graphList1.Columns.Count > 1)
            {
                // The first column takes whatever width the second leaves, keeping both within the
                // list.
                graphList1.Columns[0].Width = graphList1.Width - graphList1.Columns[1].Width;
            }
        }

        private void graphList1_TapAndHoldDetected(object sender, MouseEventArgs e)
        {
            // The tooltip is created on first use and reused afterwards; HideToolTip checks for
            // null because it may never have been created.
            if (toolTip == null)
            {
                toolTip = new Dorvodor.Prolink.Controls.ToolTip();
                toolTip.BackColor = System.Drawing.Color.FromArgb(156, 190, 255);
                toolTip.Font = new System.Drawing.Font("Tahoma", 14, System.Drawing.FontStyle.Regular);
                toolTip.TitleFont = new System.Drawing.Font("Tahoma", 14, System.Drawing.FontStyle.Bold);
            }

            ListItem hitItem = graphList1.GetItemAt(e.X, e.Y);
            if (hitItem != null)
            {
                Datapoint hitDatapoint = hitItem.Tag as Datapoint;
                if (hitDatapoint != null)
                {
                    // The title reads "module name - ECU id" formatted with the resource manager's
                    // culture, and the body is the long description.
                    toolTip.Title = String.Format(CustomResourceManager.Instance.Culture, "{0} - {1}", hitDatapoint.Module.Name, hitDatapoint.Module.EcuId);
                    toolTip.Show(hitDatapoint.LongDescription, graphList1, e.X, e.Y, Settings.ToolTipDuration);
                }
            }
        }

        /// <summary>
        /// The default plot drawing always runs. For the active row's plot it also draws that row's
        /// value-and-unit text in the plot's color near the right edge, just above the height of
        /// the latest Y value.
        /// </summary>
        private void lineGraph1_DrawPlot(object sender, Dorvodor.IQ.Graph.DrawPlotEventArgs e)
        {
            e.DrawDefault = true;
            if (graphList1.ActiveItem != null)
            {
                if (e.Index == graphList1.ActiveItem.Index)
                {
                    double value = yValues[e.Index];
                    // Sub item 0 is the cell that PopulateGraphList fills with ValueWithUnit and
                    // that the received-value handler updates.
                    string unit = graphList1.ActiveItem.SubItems[0].Text;
                    System.Drawing.SizeF size = e.Graphics.MeasureString(unit, graphFont);

                    float y1Offset = 0;
                    double range = e.Plot.GraphArea.AxesY[e.Plot.AxisYIndex].Maximum - e.Plot.GraphArea.AxesY[e.Plot.AxisYIndex].Minimum;
                    if (range > 0)
                    {
                        double displacement = (value - e.Plot.GraphArea.AxesY[e.Plot.AxisYIndex].Minimum);
                        // Example: axis 0..1, value 0.25 and bounds 400 high give an offset of
                        // 100, so the text sits 100 pixels up plus its own height and 3 pixels of
                        // margin.
                        y1Offset = (float)((displacement / range) * e.Bounds.Height);
                    }
                    float x = e.Bounds.Right - size.Width - 3;
                    float y = e.Bounds.Bottom - y1Offset - size.Height - 3;
                    // When the text would rise above the plot area, it is placed just below the
                    // line instead.
                    if (y < e.Bounds.Top)
                    {
                        y = e.Bounds.Top + y1Offset + 1;
                    }
                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(e.Plot.Color))
                    {
                        e.Graphics.DrawString(unit, graphFont, brush, x, y);
                    }
                }
            }
        }

        /// <summary>
        /// Invoke runs UpdateView on the view's own thread, since it touches control visibility.
        /// </summary>
        private void SnapshotRecorder_RecordingStopped(object sender, SnapshotRecordingStoppedEventArgs e)
        {
            this.Invoke(new Action(() =>
            {
                this.UpdateView();
            }));
        }

        private void timerUpdateUI_Tick(object sender, EventArgs e)
        {
            ConnectionType connectionType = ConnectionService.ConnectionType;
            // Without a vehicle connection the graph does not advance on its own; received values
            // still add points.
            if (connectionType != ConnectionType.Vehicle)
            {
                return;
            }
            UpdateGraph();
        }

        /// <summary>
        /// The sample's position in datapoints picks both the list row and the plot. Samples for
        /// datapoints not in the trimmed list are ignored.
        /// </summary>
        private void XvdsClient_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            Action action = null;
            if (datapoints != null && datapoints.Count > 0)
            {
                int index = datapoints.IndexOf(e.Datapoint);
                if (index >= 0)
                {
                    try
                    {
                        if (action == null)
                        {
                            action = new Action(() =>
                            {
                                if (index < graphList1.Items.Count)
                                {
                                    ListItem item = graphList1.Items[index];
                                    Datapoint itemDatapoint = (Datapoint)item.Tag;
                                    // The Tag check keeps a value from landing in the wrong row
                                    // when row and datapoint positions differ.
                                    if (itemDatapoint.Equals(e.Datapoint))
                                    {
                                        item.SubItems[0].Text = e.Datapoint.ValueWithUnit;
                                    }
                                }

                                if (index < lineGraph1.GraphAreas[0].Plots.Count)
                                {
                                    Dorvodor.IQ.Graph.Plot plot = lineGraph1.GraphAreas[0].Plots[index];
                                    if (lineGraph1.GraphAreas[0].AxesY[plot.AxisYIndex].AutoScale)
                                    {
                                        double value;
                                        if (ParseHelper.TryParse(e.Datapoint.Value, out value))
                                        {
                                            yValues[index] = value;
                                        }
                                    }
                                    else
                                    {
                                        // The view's own datapoint supplies the minimum and
                                        // maximum; the received sample supplies only the value.
                                        yValues[index] = GraphLiveDataView.GetNormalizedValue(datapoints[index], e.Datapoint);
                                    }
                                    // Only this plot's X moves to now, so its new point lands at
                                    // the sample's arrival time rather than at the last timer
                                    // tick.
                                    xValues[index] = Environment.TickCount;
                                    Dorvodor.IQ.Graph.PlotPoint plotPoint = new Dorvodor.IQ.Graph.PlotPoint(xValues[index], yValues[index]);
                                    lineGraph1.GraphAreas[0].Plots[index].PlotPoints.Add(plotPoint);
                                }
                            });
                        }
                        // Invoke runs the update on the UI thread and waits, keeping xValues,
                        // yValues and the controls on the same thread as the timer tick.
                        this.Invoke(action);
                    }
                    catch (ObjectDisposedException)
                    {
                        // Ignore this exception. It means we tried to update the UI after the
                        // control had been disposed (which could happen if the view was closed
                        // after queueing up the action).
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}
