/*
 * Lays out and paints one rectangular region of a line graph: axes stacked to the left of and
 * below a plot area, grids, tick labels and plot lines. It also converts between axis values and
 * screen points. Draw is the entry point. A full pass measures every axis, shrinks plotBounds to
 * make room, stacks the axis rectangles around it and fills each axis's TickLabels list, and only
 * then draws axes, grids and plots, so the drawing helpers depend on bounds and labels set earlier
 * in the same pass. Plot lines go through the DrawPlot event, and DrawPlotInternal maps a plot's
 * ring-buffered points to pixels. Update rescales autoscaled or autoscrolling axes from plot data,
 * while UpdateInternal marks the area dirty so the next Draw redoes the full layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Dorvodor.IQ.Graph
{
    /// <summary>
    /// Represents a graph area in a LineGraph.
    /// </summary>
    public class GraphArea
    {
        // Fields
        private bool isDirty;
        private bool visible;
        private Color backColor;
        /// <summary>
        /// Outer rectangle of the area in the owner's client coordinates; the plot rectangle and
        /// every axis strip are laid out inside it.
        /// </summary>
        private Rectangle bounds;
        /// <summary>
        /// Inner rectangle where plots and grids are painted. The Bounds setter resets it to the
        /// full bounds, and a full Draw pass shrinks it for padding and axis space; the coordinate
        /// transforms read it, so they follow the last full layout.
        /// </summary>
        private Rectangle plotBounds;
        private PlotCollection plots;
        private AxisCollection axesX;
        private AxisCollection axesY;
        private GraphObjectCollection graphObjects;
        /// <summary>
        /// Owning graph, assigned from outside this class; while it is null, Index reports -1 and
        /// invalidation requests are dropped.
        /// </summary>
        internal LineGraph lineGraph;

        /// <summary>
        /// Initializes a new instance of the GraphArea class.
        /// </summary>
        public GraphArea()
        {
            // Culture supplies the number format for every tick label, and for the label
            // measurements that size axes and choose automatic tick counts.
            this.Culture = System.Globalization.CultureInfo.CurrentCulture;
            this.backColor = Color.White;
            this.visible = true;
            // The collections are created once here and exposed only through get-only properties,
            // so callers change their contents rather than replacing them.
            this.plots = new PlotCollection(this);
            this.axesX = new AxisCollection(this);
            this.axesY = new AxisCollection(this);
            this.graphObjects = new GraphObjectCollection(this);
        }

        /// <summary>
        /// Gets the axes for receiving values of x.
        /// </summary>
        public AxisCollection AxesX
        {
            get { return this.axesX; }
        }

        /// <summary>
        /// Gets the axes for receiving values of y.
        /// </summary>
        public AxisCollection AxesY
        {
            get { return this.axesY; }
        }

        /// <summary>
        /// Gets or sets the color of a graph area.
        /// </summary>
        public Color BackColor
        {
            get { return this.backColor; }
            set
            {
                // Assigning the same color is ignored, so no repaint is requested; a change
                // repaints the whole area because this color fills the plot background.
                if (this.backColor != value)
                {
                    this.backColor = value;
                    this.InvalidateGraphArea();
                }
            }
        }

        /// <summary>
        /// Gets or sets the bounds of the graph area.
        /// </summary>
        public Rectangle Bounds
        {
            get { return this.bounds; }
            set
            {
                if (this.bounds != value)
                {
                    // The union covers both the old and the new rectangle, so a move or shrink
                    // also repaints the region left behind. Example: old (0,0,100,100) and new
                    // (50,0,100,100) invalidate (0,0,150,100).
                    Rectangle unionRectangle = Rectangle.Union(this.bounds, value);
                    this.bounds = value;
                    // The plot rectangle falls back to the full bounds until the next full Draw
                    // pass subtracts padding and axis space again.
                    this.plotBounds = value;
                    this.InvalidateGraphArea(unionRectangle);
                }
            }
        }

        /// <summary>
        /// Gets settings for globalization.
        /// </summary>
        public CultureInfo Culture
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the collection of GraphObject objects in a graph area.
        /// </summary>
        public GraphObjectCollection GraphObjects
        {
            get { return this.graphObjects; }
        }

        /// <summary>
        /// Gets the index of a graph area.
        /// </summary>
        public int Index
        {
            get
            {
                // Found by searching the owner's GraphAreas on each call; a detached area reports
                // -1.
                if (this.lineGraph != null)
                    return this.lineGraph.GraphAreas.IndexOf(this);
                return -1;
            }
        }

        /// <summary>
        /// Gets the bounds of the area in a graph area where plots are driven.
        /// </summary>
        public Rectangle PlotBounds
        {
            get { return this.plotBounds; }
        }

        /// <summary>
        /// Gets the collection of Plot objects in a graph area.
        /// </summary>
        public PlotCollection Plots
        {
            get { return this.plots; }
        }

        /// <summary>
        /// Gets or sets whether the graph area is visible.
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                // Unchanged values are ignored; a change repaints the area's bounds.
                if (this.visible != value)
                {
                    this.visible = value;
                    this.InvalidateGraphArea();
                }
            }
        }

        // Methods
        internal void Draw(Graphics graphics)
        {
            // Shortcut: when the clip region is exactly the plot rectangle, as with the
            // invalidation Update requests, and no layout change is pending, the axes keep their
            // last painting and only the plot area is repainted.
            if (graphics.ClipBounds == this.plotBounds && isDirty == false)
            {
                this.DrawPlots(graphics);
            }
            else
            {
                // Full pass: the plot rectangle is rebuilt from the whole area, so shrinking from
                // an earlier pass is not applied twice.
                this.plotBounds = this.Bounds;

                // The padding is half the tallest tick-label line height among visible Y axes. It
                // leaves room for the lowest and highest Y tick labels, which are centered on
                // ticks at the plot's bottom and top edges.
                int horizontalPadding = 0;
                foreach (Axis axis in this.axesY)
                {
                    if (axis.Visible && axis.TickLabel.Visible)
                    {
                        // Only the line height of the tick font matters here; the single character
                        // is just a sample to measure.
                        SizeF size = graphics.MeasureString("T", axis.TickLabel.Font);
                        if (size.Height > horizontalPadding)
                            horizontalPadding = (int)size.Height;
                    }
                }
                // Negated so that Inflate shrinks the rectangle on every side. Example: a 13-pixel
                // line height gives 13 / 2 = 6, so bounds (0,0,300,200) become (6,6,288,188).
                horizontalPadding = (horizontalPadding / 2) * -1;
                this.plotBounds.Inflate(horizontalPadding, horizontalPadding);

                // bounds of x axes will be expanded backward (to left) due to y axes
                int expandedWidth = 0;
                // bounds of y axes will be expanded upward (to top) due to x axes
                int expandedHeight = 0;

                // This first pass only measures, totalling the width all Y axes need; positions
                // are assigned once the plot rectangle is final. A hidden axis measures zero and
                // takes no space.
                foreach (Axis axis in this.axesY)
                {
                    #region calculating axes'x bounds

                    Size size = this.MeasureYAxis(graphics, axis);
                    axis.bounds = new Rectangle(0, 0, size.Width, size.Height);
                    expandedWidth += size.Width;

                    #endregion
                }

                // X axes are measured the same way for their total height; the width measured here
                // is replaced once the plot rectangle is final.
                foreach (Axis axis in this.axesX)
                {
                    #region calculating axes'y bounds

                    Size size = this.MeasureXAxis(graphics, axis);
                    axis.bounds = new Rectangle(0, 0, size.Width, size.Height);
                    expandedHeight += size.Height;

                    #endregion
                }

                // Y axes take space from the left and X axes from the bottom, while the top edge
                // stays. Continuing the example with one 40-pixel Y axis and one 30-pixel X axis,
                // (6,6,288,188) becomes (46,6,248,158).
                this.plotBounds.X += expandedWidth;
                this.plotBounds.Width -= expandedWidth;
                this.plotBounds.Height -= expandedHeight;

                {
                    #region setting axes'x bounds
                    // Y axes stack outward from the plot's left edge: the first axis in the
                    // collection touches the plot, each later one sits further left, and all are
                    // as tall as the plot. In the example the Y axis gets (6,6,40,158).
                    int lastAxisYRight = this.plotBounds.X;
                    foreach (Axis axis in this.axesY)
                    {
                        axis.bounds = new Rectangle(lastAxisYRight - axis.bounds.Width, plotBounds.Y, axis.bounds.Width, this.plotBounds.Height);
                        lastAxisYRight -= axis.bounds.Width;
                    }
                    #endregion

                    #region setting axes'y bounds

                    // X axes stack downward from the plot's bottom edge in collection order, each
                    // as wide as the plot; in the example the X axis gets (46,164,248,30).
                    int lastAxisXBottom = this.plotBounds.Bottom;
                    foreach (Axis axis in this.axesX)
                    {
                        axis.bounds = new Rectangle(this.plotBounds.X, lastAxisXBottom, this.plotBounds.Width, axis.bounds.Height);
                        lastAxisXBottom += axis.bounds.Height;
                    }

                    #endregion

                    // Labels must be filled before any axis is drawn, because DrawXAxis and
                    // DrawYAxis only render what TickLabels already holds, and the automatic tick
                    // counts used to fill them depend on the axis bounds just assigned.
                    foreach (Axis axis in this.axesY)
                    {
                        this.PopulateYAxisLabels(graphics, axis);
                    }
                    foreach (Axis axis in this.axesX)
                    {
                        this.PopulateXAxisLabels(graphics, axis);
                    }
                    foreach (Axis axis in this.axesY)
                    {
                        this.DrawYAxis(graphics, axis);
                    }
                    foreach (Axis axis in this.axesX)
                    {
                        this.DrawXAxis(graphics, axis);
                    }

                    // Plots are clipped to the plot rectangle, so lines running outside the axis
                    // range, including the extra point kept before the visible range, do not paint
                    // over the axes; the caller's clip region is restored afterwards.
                    Region oldRegion = graphics.Clip;
                    graphics.Clip = new Region(this.plotBounds);
                    this.DrawPlots(graphics);
                    graphics.Clip = oldRegion;

                    // Clearing the flag lets later repaints of just the plot rectangle take the
                    // shortcut above.
                    isDirty = false;
                }
            }

            // Graph objects are painted last on both paths, so they lie on top of plots and axes.
            foreach (GraphObject graphObject in this.graphObjects)
            {
                graphObject.Draw(graphics);
            }
        }
        /// <summary>
        /// Converts one plot's buffered points to pixel positions on the axes it names by index,
        /// then strokes them with the plot's color, line width and step style.
        /// </summary>
        internal void DrawPlotInternal(Graphics graphics, Plot plot)
        {
            if (plot.Visible)
            {
                // Nothing is drawn for an empty plot, or for one whose axis indices do not name an
                // existing axis.
                if (plot.PlotPoints.Count == 0)
                    return;
                if (plot.AxisXIndex < 0 || plot.AxisXIndex >= this.axesX.Count)
                    return;
                if (plot.AxisYIndex < 0 || plot.AxisYIndex >= this.axesY.Count)
                    return;

                Axis axisX = this.axesX[plot.AxisXIndex];
                Axis axisY = this.axesY[plot.AxisYIndex];

                // Pixels per axis unit. Example: a 248-pixel-wide plot over an axis from 0 to 100
                // gives 2.48 pixels per unit.
                float xFactor = this.plotBounds.Width / (float)(axisX.Maximum - axisX.Minimum);
                float yFactor = this.plotBounds.Height / (float)(axisY.Maximum - axisY.Minimum);

                // The capacity is the full buffer length, since at most that many points can be
                // converted.
                List<Point> points = new List<Point>(plot.PlotPoints.Buffer.Length);

                // PlotPoints is read as a ring buffer: indexing uses raw buffer positions, and
                // reading starts at StartIndex, wraps from the last slot to slot 0, and stops at
                // EndIndex or after Count points.
                int sequentialIndex = plot.PlotPoints.StartIndex;
                int hisIndex = plot.PlotPoints.StartIndex;

                // On a text axis each point's X is used as a slot number, not as a value on the
                // axis range.
                if (axisX.Type == AxisType.Text)
                {
                    int autoXAxisTickCount = this.GetAutoXAxisTickCount(graphics, axisX);
                    // Each text label owns one equal slot of the plot width, and points sit at
                    // slot centers. Example: 200 pixels and 4 labels give 50-pixel slots, so X = 2
                    // lands 25 + 100 = 125 pixels right of the plot's left edge.
                    double xValueToXPixelFactor = this.plotBounds.Width / autoXAxisTickCount;
                    double xFactorHalved = xValueToXPixelFactor / 2.0;
                    for (int i = 0; i < plot.PlotPoints.Count; i++)
                    {
                        PlotPoint point = plot.PlotPoints[hisIndex];

                        int drawX = this.plotBounds.X + (int)(xFactorHalved) + (int)(point.X * xValueToXPixelFactor);
                        // Screen Y grows downward, so the value offset is subtracted from the last
                        // pixel row and the axis minimum maps to Bottom - 1. Example: with height
                        // 158 and range 0..100, Y = 50 is 79 pixels above that row.
                        int drawY = this.plotBounds.Bottom - 1 - (int)(yFactor * (point.Y - axisY.Minimum));

                        points.Add(new Point(drawX, drawY));
                        if (hisIndex == plot.PlotPoints.EndIndex)
                            break;
                        hisIndex++;
                        if (hisIndex >= plot.PlotPoints.Buffer.Length)
                            hisIndex = 0;
                    }
                }
                else
                {
                    #region setting sequentialIndex and hisIndex

                    // Finds where drawing starts on a numeric axis: the first stored point whose X
                    // exceeds the axis minimum, stepped back by one so the line enters from a
                    // point left of the visible range. If no point exceeds the minimum, drawing
                    // starts at StartIndex.
                    for (int i = 0; i < plot.PlotPoints.Count; i++)
                    {
                        if (plot.PlotPoints[sequentialIndex].X > axisX.Minimum)
                        {
                            // The oldest point is already past the minimum, so there is no earlier
                            // point to include.
                            if (sequentialIndex == plot.PlotPoints.StartIndex)
                                break;

                            hisIndex = sequentialIndex - 1;
                            // Stepping back from slot 0 gives -1, which is not a valid position. A
                            // full buffer wraps to its last slot; otherwise reading returns to
                            // slot 0.
                            if (hisIndex >= 0)
                                break;

                            if (plot.PlotPoints.Count == plot.PlotPoints.Buffer.Length)
                            {
                                hisIndex = plot.PlotPoints.Buffer.Length - 1;
                                break;
                            }
                            else
                            {
                                hisIndex++;
                                break;
                            }
                        }
                        sequentialIndex++;
                        if (sequentialIndex >= plot.PlotPoints.Buffer.Length)
                            sequentialIndex = 0;
                    }
                    #endregion

                    // Points from the chosen start up to EndIndex are converted; points before the
                    // start are skipped entirely.
                    for (int i = 0; i < plot.PlotPoints.Count; i++)
                    {
                        PlotPoint point = plot.PlotPoints[hisIndex];

                        // Example: with 2.48 pixels per unit, minimum 0 and plot X at 46, a point
                        // at X = 10 lands at 46 + 24 = 70.
                        int drawX = this.plotBounds.X + (int)(xFactor * (point.X - axisX.Minimum));
                        int drawY = this.plotBounds.Bottom - 1 - (int)(yFactor * (point.Y - axisY.Minimum));

                        points.Add(new Point(drawX, drawY));
                        if (hisIndex == plot.PlotPoints.EndIndex)
                            break;
                        hisIndex++;
                        if (hisIndex >= plot.PlotPoints.Buffer.Length)
                            hisIndex = 0;
                    }
                }

                #region drawing the plot

                // A single point forms no segment, so nothing is drawn.
                if (points.Count > 1)
                {

                    using (Pen pen = new Pen(plot.Color, plot.LineWidth))
                    {
                        if (plot.StepType == StepType.NonStep)
                        {
                            graphics.DrawLines(pen, points.ToArray());
                        }
                        else
                        {
                            for (int i = 0; i < points.Count - 1; i++)
                            {
                                Point p0 = points[i];
                                Point p1 = points[i + 1];
                                // Each step style replaces the straight segment from p0 to p1.
                                // Example with p0 (0,10) and p1 (20,30): ForwardStep goes
                                // (0,10),(20,10),(20,30); ForwardSegment draws only
                                // (0,10)-(20,10); RearwardSegment only (0,30)-(20,30);
                                // RearwardStep goes (0,10),(0,30),(20,30).
                                switch (plot.StepType)
                                {
                                    case StepType.ForwardStep:
                                        graphics.DrawLines(pen, new Point[] { new Point(p0.X, p0.Y), new Point(p1.X, p0.Y), new Point(p1.X, p1.Y) });
                                        break;
                                    case StepType.ForwardSegment:
                                        graphics.DrawLine(pen, p0.X, p0.Y, p1.X, p0.Y);
                                        break;
                                    case StepType.RearwardSegment:
                                        graphics.DrawLine(pen, p0.X, p1.Y, p1.X, p1.Y);
                                        break;
                                    case StepType.RearwardStep:
                                        graphics.DrawLines(pen, new Point[] { new Point(p0.X, p0.Y), new Point(p0.X, p1.Y), new Point(p1.X, p1.Y) });
                                        break;
                                }
                            }
                        }
                    }

                }
                #endregion
            }
        }

        /// <summary>
        /// Repaints the plot rectangle in three layers. First the background in the area's
        /// BackColor, then grids for the first visible X axis and the first visible Y axis only,
        /// then one DrawPlot event per plot, carrying the plot's index.
        /// </summary>
        private void DrawPlots(Graphics graphics)
        {
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                graphics.FillRectangle(brush, plotBounds);
            }

            Axis axisXForGrids = this.GetFirstVisibleXAxis();
            if (axisXForGrids != null)
                this.DrawXAxisGrids(graphics, axisXForGrids);

            Axis axisYForGrids = this.GetFirstVisibleYAxis();
            if (axisYForGrids != null)
                this.DrawYAxisGrids(graphics, axisYForGrids);

            // The plot lines themselves come from DrawPlot subscribers; with no subscriber, only
            // the background and grids appear.
            for (int i = 0; i < this.Plots.Count; i++)
                this.OnDrawPlot(new DrawPlotEventArgs(graphics, this.Plots[i], plotBounds, i));

        }

        /// <summary>
        /// Paints one X axis inside its bounds: background, minor and major ticks hanging down from
        /// the top edge, a line along that edge, the tick labels already held in TickLabels, and
        /// the centered title below them. A hidden axis paints nothing.
        /// </summary>
        private void DrawXAxis(Graphics graphics, Axis axis)
        {
            if (!axis.Visible)
                return;

            #region filling background rectangle

            // The axis strip is filled with the owning graph's BackColor, not the area's, so only
            // the plot rectangle carries the area color.
            using (SolidBrush brush = new SolidBrush(this.lineGraph.BackColor))
            {
                graphics.FillRectangle(brush, axis.bounds);
            }

            #endregion
            #region drawing ticks
            {
                // Pixels per axis unit across the axis width, which equals the plot width after
                // layout.
                double xFactor = (axis.bounds.Width) / (double)(axis.Maximum - axis.Minimum);

                #region drawing minor ticks

                // Text axes get no minor ticks.
                if (axis.MinorTick.Visible && axis.Type != AxisType.Text)
                {
                    int tickCount = 0;
                    double tickXInterval = 0.0;

                    if (axis.MinorTick.Interval > 0)
                    {
                        // An explicit minor interval sets the count by rounding. Example: range
                        // 0..100 with interval 15 gives 6.67, rounded to 7 intervals, so ticks are
                        // placed at 0, 15, and so on up to 105.
                        tickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MinorTick.Interval);
                        tickXInterval = axis.MinorTick.Interval * xFactor;
                    }
                    else
                    {
                        // Without a minor interval, minor ticks halve the major spacing. Example:
                        // range 0..100 with major interval 20 gives 5 major intervals and 10 minor
                        // ones, which on a 200-pixel axis is a tick every 20 pixels.
                        int axisTickCount = 0;
                        if (axis.MajorTick.Interval > 0)
                            axisTickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MajorTick.Interval);
                        else
                            axisTickCount = this.GetAutoXAxisTickCount(graphics, axis);

                        // multiply by two to show auto ticks between ticks of tickInterval
                        tickCount = axisTickCount * 2;

                        tickXInterval = (axis.bounds.Width) / (double)tickCount;
                    }

                    using (Pen pen = new Pen(axis.MinorTick.LineColor, axis.MinorTick.LineWidth))
                    {
                        for (int i = 0; i <= tickCount; i++)
                        {
                            // The loop bound is inclusive, so both ends of the axis get a tick.
                            // The 1-pixel shift left puts the last evenly spaced tick on the
                            // strip's final pixel column instead of just past it.
                            int drawX = axis.bounds.X + (int)(i * tickXInterval) - 1;
                            graphics.DrawLine(pen, drawX, axis.bounds.Y, drawX, axis.bounds.Y + axis.MinorTick.LineLength);
                        }
                    }
                }

                #endregion
                #region drawing major ticks

                if (axis.MajorTick.Visible)
                {
                    int tickCount = 0;
                    double tickXStart = 0.0;
                    double tickXInterval = 0.0;

                    // On a text axis the major ticks sit at the middle of each label's slot, which
                    // is where DrawPlotInternal places text points.
                    if (axis.Type == AxisType.Text)
                    {
                        tickCount = this.GetAutoXAxisTickCount(graphics, axis);
                        tickXInterval = axis.bounds.Width / (double)tickCount;
                        tickXStart = tickXInterval / 2.0;
                    }
                    else
                    {
                        if (axis.MajorTick.Interval > 0)
                        {
                            tickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MajorTick.Interval);
                            tickXInterval = axis.MajorTick.Interval * xFactor;
                        }
                        else
                        {
                            tickCount = this.GetAutoXAxisTickCount(graphics, axis);
                            tickXInterval = axis.bounds.Width / (double)tickCount;
                        }
                    }

                    // BetweenLabels shifts every major tick half an interval to the right, putting
                    // the ticks between label positions.
                    if (axis.MajorTick.BetweenLabels)
                        tickXStart += tickXInterval / 2.0;

                    using (Pen pen = new Pen(axis.MajorTick.LineColor, axis.MajorTick.LineWidth))
                    {
                        for (int i = 0; i <= tickCount; i++)
                        {
                            int drawX = axis.bounds.X + (int)tickXStart + (int)(i * tickXInterval) - 1;
                            graphics.DrawLine(pen, drawX, axis.bounds.Y, drawX, axis.bounds.Y + axis.MajorTick.LineLength);
                        }
                    }
                }

                #endregion
                #region tracing a major line

                // The axis line runs along the strip's top edge, directly under the plot, in the
                // minor tick color.
                using (Pen pen = new Pen(axis.MinorTick.LineColor))
                {
                    graphics.DrawLine(pen, axis.bounds.X, axis.bounds.Y, axis.bounds.Right - 1, axis.bounds.Y);
                }

                #endregion
                #region drawing tick labels

                // Label spacing repeats the major tick spacing but without the BetweenLabels
                // shift, so labels line up with unshifted tick positions.
                if (axis.TickLabel.Visible)
                {
                    double tickXStart = 0.0;
                    double tickXInterval = 0.0;

                    if (axis.Type == AxisType.Text)
                    {
                        int autoXAxisTickCount = this.GetAutoXAxisTickCount(graphics, axis);
                        tickXInterval = axis.bounds.Width / (double)autoXAxisTickCount;
                        tickXStart = tickXInterval / 2.0;
                    }
                    else
                    {
                        if (axis.MajorTick.Interval > 0)
                        {
                            tickXInterval = axis.MajorTick.Interval * xFactor;
                        }
                        else
                        {
                            int autoXAxisTickCount = this.GetAutoXAxisTickCount(graphics, axis);
                            tickXInterval = axis.bounds.Width / (double)autoXAxisTickCount;
                        }
                    }

                    using (SolidBrush axisLabelBrush = new SolidBrush(axis.TickLabel.Color))
                    {
                        for (int i = 0; i < axis.TickLabels.Count; i++)
                        {
                            string tickLabel = axis.TickLabels[i];
                            SizeF tickLabelSize = graphics.MeasureString(tickLabel, axis.TickLabel.Font);

                            // Each label is centered on its tick, and one that would pass the
                            // plot's right edge is pulled back to end there. Example: a 30-pixel
                            // label on a tick at x = 290 would span 275 to 305; with the plot
                            // ending at 294 it starts at 264.
                            float drawX = axis.bounds.X + (int)tickXStart + (int)(i * tickXInterval) - tickLabelSize.Width / 2.0f;
                            if (drawX + tickLabelSize.Width > this.plotBounds.Right)
                                drawX = this.plotBounds.Right - tickLabelSize.Width;

                            // Labels start just below the major tick length, whether or not major
                            // ticks are visible.
                            float drawY = axis.bounds.Y + axis.MajorTick.LineLength;

                            graphics.DrawString(tickLabel, axis.TickLabel.Font, axisLabelBrush, drawX, drawY);
                        }
                    }
                }
                #endregion
                #region drawing axis label

                if (axis.Label.Visible)
                {
                    SizeF labelSize = graphics.MeasureString(axis.Label.Text, axis.Label.Font);
                    // The title is centered horizontally, with its top one and a half title
                    // heights above the strip's bottom, inside the two title heights MeasureXAxis
                    // reserved.
                    float drawX = axis.bounds.X + (axis.bounds.Width - labelSize.Width) / 2;
                    float drawY = axis.bounds.Bottom - labelSize.Height - (labelSize.Height / 2);

                    using (SolidBrush labelBrush = new SolidBrush(axis.Label.Color))
                    {
                        graphics.DrawString(axis.Label.Text, axis.Label.Font, labelBrush, drawX, drawY);
                    }
                }
                #endregion
            }
            #endregion
        }
        /// <summary>
        /// Draws vertical grid lines across the plot rectangle for one X axis. The counting rules
        /// are the same as for the ticks, but read from MinorGrid and MajorGrid.
        /// </summary>
        private void DrawXAxisGrids(Graphics graphics, Axis axis)
        {
            // Pixels per axis unit across the plot width.
            double xFactor = plotBounds.Width / (double)(axis.Maximum - axis.Minimum);

            #region drawing minor grids
            if (axis.MinorGrid.Visible && axis.Type != AxisType.Text)
            {
                int tickCount = 0;
                double tickXInterval = 0.0;

                if (axis.MinorGrid.Interval > 0)
                {
                    tickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MinorGrid.Interval);
                    tickXInterval = axis.MinorGrid.Interval * xFactor;
                }
                else
                {
                    int axisTickCount = 0;
                    if (axis.MajorGrid.Interval > 0)
                        axisTickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MajorGrid.Interval);
                    else
                        axisTickCount = this.GetAutoXAxisTickCount(graphics, axis);

                    // multiply by two to show auto grids between grids of tickInterval
                    tickCount = axisTickCount * 2;

                    // The spacing uses the axis strip's width, which equals the plot width once
                    // Draw has laid out the axes.
                    tickXInterval = axis.bounds.Width / (double)tickCount;
                }

                using (Pen pen = new Pen(axis.MinorGrid.LineColor, axis.MinorGrid.LineWidth))
                {
                    // Counting from 1 leaves out a line at the plot's left edge, beside the Y axis
                    // line.
                    for (int i = 1; i <= tickCount; i++)
                    {
                        int drawX = this.plotBounds.X + (int)(i * tickXInterval) - 1;
                        graphics.DrawLine(pen, drawX, this.plotBounds.Y, drawX, this.plotBounds.Bottom);
                    }
                }
            }
            #endregion
            #region drawing major grids

            if (axis.MajorGrid.Visible)
            {
                int tickCount = 0;
                double tickXStart = 0.0;
                double tickXInterval = 0.0;

                if (axis.Type == AxisType.Text)
                {
                    tickCount = this.GetAutoXAxisTickCount(graphics, axis);
                    tickXInterval = axis.bounds.Width / (double)tickCount;
                    tickXStart = tickXInterval / 2.0;
                }
                else if (axis.MajorGrid.Interval > 0)
                {
                    tickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MajorGrid.Interval);
                    tickXInterval = axis.MajorGrid.Interval * xFactor;
                }
                else
                {
                    tickCount = this.GetAutoXAxisTickCount(graphics, axis);
                    tickXInterval = axis.bounds.Width / (double)tickCount;
                }

                if (axis.MajorGrid.BetweenLabels)
                    tickXStart += tickXInterval / 2.0;

                using (Pen pen = new Pen(axis.MajorGrid.LineColor, axis.MajorGrid.LineWidth))
                {
                    // Major grids use an exclusive bound, so with no start offset no line lands on
                    // the right end. With the text or BetweenLabels offset, lines fall at slot
                    // centers or midway between them.
                    for (int i = 0; i < tickCount; i++)
                    {
                        int drawX = plotBounds.X + (int)tickXStart + (int)(i * tickXInterval) - 1;
                        graphics.DrawLine(pen, drawX, plotBounds.Y, drawX, plotBounds.Bottom);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Paints one Y axis inside its bounds: background, ticks pointing left from the right edge
        /// and counted upward from the bottom, a vertical line on that edge, right-aligned tick
        /// labels, and a title turned 90 degrees.
        /// </summary>
        private void DrawYAxis(Graphics graphics, Axis axis)
        {
            if (!axis.Visible)
                return;

            #region filling background rectangle

            using (SolidBrush brush = new SolidBrush(this.lineGraph.BackColor))
            {
                graphics.FillRectangle(brush, axis.bounds);
            }

            #endregion
            #region drawing ticks
            {
                // Pixels per axis unit along the axis height, which equals the plot height after
                // layout.
                double yFactor = axis.bounds.Height / (double)(axis.Maximum - axis.Minimum);

                #region drawing minor ticks

                // Y axes have no text mode. Minor ticks follow the X rules: an explicit interval
                // is rounded to a count, otherwise there are twice as many minor intervals as
                // major ones.
                if (axis.MinorTick.Visible)
                {
                    int tickCount = 0;
                    double tickYInterval = 0.0;

                    if (axis.MinorTick.Interval > 0)
                    {
                        tickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MinorTick.Interval);
                        tickYInterval = axis.MinorTick.Interval * yFactor;
                    }
                    else
                    {
                        int axisTickCount = 0;
                        if (axis.MajorTick.Interval > 0)
                            axisTickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MajorTick.Interval);
                        else
                            axisTickCount = this.GetAutoYAxisTickCount(graphics, axis);

                        // multiply by two to show auto ticks between ticks of tickInterval
                        tickCount = axisTickCount * 2;

                        tickYInterval = axis.bounds.Height / (double)tickCount;
                    }

                    using (Pen pen = new Pen(axis.MinorTick.LineColor, axis.MinorTick.LineWidth))
                    {
                        for (int i = 0; i <= tickCount; i++)
                        {
                            // Ticks are measured up from the bottom edge. Example: with 15.8-pixel
                            // spacing, tick 3 lands 47 pixels above the bottom.
                            int drawY = axis.bounds.Bottom - (int)(i * tickYInterval);
                            graphics.DrawLine(pen, axis.bounds.Right - 1, drawY, axis.bounds.Right - axis.MinorTick.LineLength - 1, drawY);
                        }
                    }
                }

                #endregion
                #region drawing major ticks

                if (axis.MajorTick.Visible)
                {
                    int tickCount = 0;
                    double tickYInterval = 0.0;

                    if (axis.MajorTick.Interval > 0)
                    {
                        tickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MajorTick.Interval);
                        tickYInterval = axis.MajorTick.Interval * yFactor;
                    }
                    else
                    {
                        tickCount = this.GetAutoYAxisTickCount(graphics, axis);
                        tickYInterval = axis.bounds.Height / (double)tickCount;
                    }

                    using (Pen pen = new Pen(axis.MajorTick.LineColor, axis.MajorTick.LineWidth))
                    {
                        for (int i = 0; i <= tickCount; i++)
                        {
                            int drawY = axis.bounds.Bottom - (int)(i * tickYInterval);
                            graphics.DrawLine(pen, axis.bounds.Right - 1, drawY, axis.bounds.Right - axis.MajorTick.LineLength - 1, drawY);
                        }
                    }
                }

                #endregion
                #region tracing a major line

                // The axis line runs down the strip's right edge, next to the plot's left edge.
                using (Pen pen = new Pen(axis.MinorTick.LineColor))
                {
                    graphics.DrawLine(pen, axis.bounds.Right - 1, axis.bounds.Y, axis.bounds.Right - 1, axis.bounds.Bottom);
                }

                #endregion
                #region drawing tick labels

                if (axis.TickLabel.Visible)
                {
                    double tickYInterval = 0.0;

                    if (axis.MajorTick.Interval > 0)
                    {
                        tickYInterval = axis.MajorTick.Interval * yFactor;
                    }
                    else
                    {
                        int autoYAxisTickCount = this.GetAutoYAxisTickCount(graphics, axis);
                        tickYInterval = axis.bounds.Height / (double)autoYAxisTickCount;
                    }

                    using (SolidBrush axisLabelBrush = new SolidBrush(axis.TickLabel.Color))
                    {
                        for (int i = 0; i < axis.TickLabels.Count; i++)
                        {
                            string tickLabel = axis.TickLabels[i];
                            SizeF tickLabelSize = graphics.MeasureString(tickLabel, axis.TickLabel.Font);

                            // Labels end one pixel left of the major tick length, measured from
                            // the strip's right edge, and are centered vertically on their ticks.
                            // The bottom and top labels therefore overhang the strip by half a
                            // line, which the padding in Draw makes room for.
                            float drawX = axis.bounds.Right - axis.MajorTick.LineLength - tickLabelSize.Width - 1;
                            float drawY = axis.bounds.Bottom - (int)(i * tickYInterval) - tickLabelSize.Height / 2.0f;

                            graphics.DrawString(tickLabel, axis.TickLabel.Font, axisLabelBrush, drawX, drawY);
                        }
                    }
                }
                #endregion
                #region drawing axis label

                if (axis.Label.Visible)
                {
                    // Describes a font rotated for vertical text. Escapement and Orientation are
                    // in tenths of a degree, so 900 turns the baseline 90 degrees and the text
                    // reads from bottom to top.
                    Microsoft.WindowsCE.Forms.LogFont logFont = new Microsoft.WindowsCE.Forms.LogFont();

                    logFont.CharSet = Microsoft.WindowsCE.Forms.LogFontCharSet.Default;
                    logFont.ClipPrecision = Microsoft.WindowsCE.Forms.LogFontClipPrecision.Default;
                    logFont.Escapement = 900;
                    logFont.FaceName = axis.Label.Font.Name;
                    // LOGFONT takes its height in pixels, and a negative value asks for that
                    // character height rather than the cell height. Points convert at 72 per inch:
                    // 10 pt at 96 dpi is 13.33 pixels, which the +0.5 and the truncating cast turn
                    // into -13.
                    logFont.Height = (int)(((axis.Label.Font.Size * graphics.DpiY) / 72.0F + 0.5) * -1);
                    logFont.Orientation = logFont.Escapement;
                    logFont.OutPrecision = Microsoft.WindowsCE.Forms.LogFontPrecision.Default;
                    logFont.PitchAndFamily = Microsoft.WindowsCE.Forms.LogFontPitchAndFamily.Default;
                    logFont.Quality = Microsoft.WindowsCE.Forms.LogFontQuality.ClearType;

                    {
                        #region System.Drawing.Font based

                        // On Windows CE the managed font is built from the LOGFONT and drawn
                        // through Graphics; the return then skips the native block, which runs
                        // only on other platforms.
                        if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
                        {
                            Font font = Font.FromLogFont(logFont);
                            SizeF labelSize = graphics.MeasureString(axis.Label.Text, font);
                            // With the text turned 90 degrees, the measured width is its vertical
                            // run and the height its horizontal thickness. The anchor sits half a
                            // line right of the strip's left edge and (H - w) / 2 above its
                            // bottom, so rising text is centered: height 158 and width 60 put it
                            // 49 pixels up.
                            float drawX = axis.bounds.X + labelSize.Height / 2.0f;
                            float drawY = axis.bounds.Bottom - ((axis.bounds.Height - labelSize.Width) / 2.0f);

                            StringFormat drawFormat = new StringFormat();
                            // The title is drawn as one line that is not cut at any layout box.
                            drawFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

                            using (SolidBrush labelBrush = new SolidBrush(axis.Label.Color))
                            {
                                graphics.DrawString(axis.Label.Text, font, labelBrush, drawX, drawY, drawFormat);
                            }

                            // The font is created on each draw, so it is disposed here before
                            // returning.
                            font.Dispose();
                            return;
                        }

                        #endregion
                    }

                    {
                        #region P/Invoke based

                        // Native path: the managed LOGFONT fields are copied into the interop
                        // structure for CreateFontIndirect, with the byte-sized GDI fields cast
                        // down.
                        NativeMethods.LOGFONT nativeLogFont = new NativeMethods.LOGFONT();
                        nativeLogFont.lfCharSet = (byte)logFont.CharSet;
                        nativeLogFont.lfClipPrecision = (byte)logFont.ClipPrecision;
                        nativeLogFont.lfEscapement = logFont.Escapement;
                        nativeLogFont.lfFaceName = logFont.FaceName;
                        nativeLogFont.lfHeight = logFont.Height;
                        nativeLogFont.lfItalic = logFont.Italic;
                        nativeLogFont.lfOrientation = logFont.Orientation;
                        nativeLogFont.lfOutPrecision = (byte)logFont.OutPrecision;
                        nativeLogFont.lfPitchAndFamily = (byte)logFont.PitchAndFamily;
                        nativeLogFont.lfQuality = (byte)logFont.Quality;
                        nativeLogFont.lfStrikeOut = logFont.StrikeOut;
                        nativeLogFont.lfUnderline = logFont.Underline;
                        nativeLogFont.lfWeight = (int)logFont.Weight;
                        nativeLogFont.lfWidth = logFont.Width;

                        IntPtr font = NativeMethods.CreateFontIndirect(ref nativeLogFont);
                        // The device context stays tied to the Graphics until ReleaseHdc. Each
                        // setting changed on it returns the previous value, so that value can be
                        // put back before release.
                        IntPtr hDC = graphics.GetHdc();
                        IntPtr oldFontHandle = NativeMethods.SelectObject(hDC, font);
                        int oldBackColor = NativeMethods.SetBkColor(hDC, Dorvodor.CE.Drawing.ColorTranslator.ToWin32(this.lineGraph.BackColor));
                        // Opaque mode fills behind the text with the graph's BackColor, the same
                        // color as the axis strip fill.
                        int oldBkModeResult = NativeMethods.SetBkMode(hDC, NativeMethods.BackgroundMode.OPAQUE);
                        int oldForeColor = NativeMethods.SetTextColor(hDC, Dorvodor.CE.Drawing.ColorTranslator.ToWin32(axis.Label.Color));

                        NativeMethods.RECT labelRectangle = new NativeMethods.RECT();
                        // With CALCRECT, DrawText only measures, filling labelRectangle with the
                        // text's extent, and draws nothing.
                        NativeMethods.DrawText(hDC, axis.Label.Text, axis.Label.Text.Length, ref labelRectangle, (NativeMethods.DT)(NativeMethods.DT.SINGLELINE | NativeMethods.DT.NOCLIP | NativeMethods.DT.CALCRECT));

                        NativeMethods.RECT drawRectangle = new NativeMethods.RECT();
                        // The target box is the measured one turned on its side: its width is the
                        // line height and its height the text length. Example: strip (6,6,40,158),
                        // bottom 164, with text 60 long and 13 high gives bottom 164 + 13 - 49 =
                        // 128, top 68, left 6 + 6 = 12 and right 25.
                        drawRectangle.bottom = axis.bounds.Bottom + (labelRectangle.bottom - labelRectangle.top) - ((axis.bounds.Height - (labelRectangle.right - labelRectangle.left)) / 2);
                        drawRectangle.left = axis.bounds.Left + ((labelRectangle.bottom - labelRectangle.top) / 2);
                        drawRectangle.right = drawRectangle.left + (labelRectangle.bottom - labelRectangle.top);
                        drawRectangle.top = drawRectangle.bottom - (labelRectangle.right - labelRectangle.left);

                        // BOTTOM aligns the text to the bottom of this box, and NOCLIP lets it
                        // extend beyond the box.
                        NativeMethods.DrawText(hDC, axis.Label.Text, axis.Label.Text.Length, ref drawRectangle, NativeMethods.DT.BOTTOM | NativeMethods.DT.SINGLELINE | NativeMethods.DT.NOCLIP);

                        // State is restored in reverse order. The font is selected out before
                        // DeleteObject, because GDI does not free an object still selected into a
                        // device context, and the HDC is released before the Graphics is used
                        // again.
                        NativeMethods.SetTextColor(hDC, oldForeColor);
                        NativeMethods.SetBkColor(hDC, oldBackColor);
                        NativeMethods.SetBkMode(hDC, (NativeMethods.BackgroundMode)oldBkModeResult);
                        NativeMethods.SelectObject(hDC, oldFontHandle);
                        graphics.ReleaseHdc(hDC);
                        NativeMethods.DeleteObject(font);

                        #endregion
                    }
                }
                #endregion

            }
            #endregion
        }
        /// <summary>
        /// Draws horizontal grid lines across the plot rectangle for one Y axis, counted upward
        /// from the plot's bottom.
        /// </summary>
        private void DrawYAxisGrids(Graphics graphics, Axis axis)
        {
            double yFactor = plotBounds.Height / (double)(axis.Maximum - axis.Minimum);

            #region drawing minor grids
            if (axis.MinorGrid.Visible)
            {
                int tickCount = 0;
                double tickYInterval = 0.0;

                if (axis.MinorGrid.Interval > 0)
                {
                    tickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MinorGrid.Interval);
                    tickYInterval = axis.MinorGrid.Interval * yFactor;
                }
                else
                {
                    int axisTickCount = 0;
                    if (axis.MajorGrid.Interval > 0)
                        axisTickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MajorGrid.Interval);
                    else
                        axisTickCount = this.GetAutoYAxisTickCount(graphics, axis);

                    // multiply by two to show auto grids between grids of tickInterval
                    tickCount = axisTickCount * 2;

                    tickYInterval = axis.bounds.Height / (double)tickCount;
                }

                using (Pen pen = new Pen(axis.MinorGrid.LineColor, axis.MinorGrid.LineWidth))
                {
                    // Both grid loops start at 1, leaving out a line at the plot's bottom edge,
                    // where the X axis line is drawn.
                    for (int i = 1; i <= tickCount; i++)
                    {
                        int drawY = this.plotBounds.Bottom - (int)(i * tickYInterval);
                        graphics.DrawLine(pen, this.plotBounds.X, drawY, this.plotBounds.Right, drawY);
                    }
                }
            }
            #endregion
            #region drawing major grids

            if (axis.MajorGrid.Visible)
            {
                int tickCount = 0;
                double tickYInterval = 0.0;

                if (axis.MajorGrid.Interval > 0)
                {
                    tickCount = (int)Math.Round((axis.Maximum - axis.Minimum) / axis.MajorGrid.Interval);
                    tickYInterval = axis.MajorGrid.Interval * yFactor;
                }
                else
                {
                    tickCount = this.GetAutoYAxisTickCount(graphics, axis);
                    tickYInterval = axis.bounds.Height / (double)tickCount;
                }

                using (Pen pen = new Pen(axis.MajorGrid.LineColor, axis.MajorGrid.LineWidth))
                {
                    for (int i = 1; i <= tickCount; i++)
                    {
                        int drawY = plotBounds.Bottom - (int)(i * tickYInterval);
                        graphics.DrawLine(pen, plotBounds.X, drawY, plotBounds.Right, drawY);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Chooses how many tick intervals fit across an X axis. Text axes with labels use one
        /// interval per label. Otherwise the wider of the formatted minimum and maximum labels is
        /// doubled, leaving a label-wide gap, and the axis width is divided by that. Example: a
        /// 248-pixel axis with 30-pixel labels gives 248 / 60 = 4.
        /// </summary>
        private int GetAutoXAxisTickCount(Graphics graphics, Axis axis)
        {
            if (axis.Type == AxisType.Text && axis.TextLabels != null)
                return axis.TextLabels.Length;

            int autoXAxisTickCount = 0;
            string maximumXLabel = axis.Maximum.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
            string minimumXLabel = axis.Minimum.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
            SizeF maximumXLabelSize = graphics.MeasureString(maximumXLabel, axis.TickLabel.Font);
            double maximumXLabelWidth = Math.Max(maximumXLabelSize.Width, graphics.MeasureString(minimumXLabel, axis.TickLabel.Font).Width);
            int tickLabelWidth = (int)(maximumXLabelWidth = maximumXLabelWidth * 2.0);
            autoXAxisTickCount = axis.bounds.Width / tickLabelWidth;

            return autoXAxisTickCount;
        }
        /// <summary>
        /// The Y counterpart reserves twice the taller of the formatted minimum and maximum label
        /// heights per interval. Example: 13-pixel labels on a 158-pixel axis give 158 / 26 = 6
        /// intervals. Both counts read axis.bounds, so they follow the last full layout.
        /// </summary>
        private int GetAutoYAxisTickCount(Graphics graphics, Axis axis)
        {
            int autoXYAxisTickCount = 0;
            string maximumYLabel = axis.Maximum.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
            string minimumYLabel = axis.Minimum.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
            SizeF maximumYLabelSize = graphics.MeasureString(maximumYLabel, axis.TickLabel.Font);
            double maximumYLabelHeight = Math.Max(maximumYLabelSize.Height, graphics.MeasureString(minimumYLabel, axis.TickLabel.Font).Height);
            int labelHeight = (int)(maximumYLabelHeight = maximumYLabelHeight * 2.0);
            autoXYAxisTickCount = axis.bounds.Height / labelHeight;

            return autoXYAxisTickCount;
        }
        /// <summary>
        /// Grids follow only the first visible axis in each direction; null means none is visible,
        /// and DrawPlots then skips that direction's grids.
        /// </summary>
        private Axis GetFirstVisibleXAxis()
        {
            foreach (Axis axis in this.axesX)
            {
                if (axis.Visible)
                    return axis;
            }
            return null;
        }
        private Axis GetFirstVisibleYAxis()
        {
            foreach (Axis axis in this.axesY)
            {
                if (axis.Visible)
                    return axis;
            }
            return null;
        }

        /// <summary>
        /// Returns the physical point in a screen which corresponds to specified coordinate values.
        /// </summary>
        /// <param name="x">The x coordinate value of a logical point.</param>
        /// <param name="y">The y coordinate value of a logical point.</param>
        /// <param name="coordinateType">The type of specified values.</param>
        /// <returns>The point in a screen which corresponds to specified coordinate values.</returns>
        public Point GeneralTransform(double x, double y, CoordinateType coordinateType)
        {
            // Coordinate types other than the three handled here, and AxisXYScale without axes,
            // leave the point at the client origin before screen conversion.
            Point point = Point.Empty;

            switch (coordinateType)
            {
                case CoordinateType.PlotAreaFraction:
                    // Fractions are measured from the rectangle's top-left, so y = 0 is the top
                    // edge. Example: x = 0.5 on a plot at X 46 with width 248 gives 46 + 124 =
                    // 170.
                    point.X = this.PlotBounds.X + (int)(this.PlotBounds.Width * x);
                    point.Y = this.PlotBounds.Y + (int)(this.PlotBounds.Height * y);
                    break;

                case CoordinateType.GraphAreaFraction:
                    point.X = this.Bounds.X + (int)(this.Bounds.Width * x);
                    point.Y = this.Bounds.Y + (int)(this.Bounds.Height * y);
                    break;

                case CoordinateType.AxisXYScale:
                    if (this.AxesX.Count > 0 && this.AxesY.Count > 0)
                    {
                        // Scale values always use the first X and Y axes, regardless of their
                        // visibility or of which axes any plot uses.
                        Axis axisX = this.AxesX[0];
                        Axis axisY = this.AxesY[0];

                        float xFactor = this.PlotBounds.Width / (float)(axisX.Maximum - axisX.Minimum);
                        float yFactor = this.PlotBounds.Height / (float)(axisY.Maximum - axisY.Minimum);

                        point.X = this.PlotBounds.X + (int)(xFactor * (x - axisX.Minimum));
                        // As in the plot drawing, this Y offset is measured up from the last pixel row.
                        point.Y = this.PlotBounds.Bottom - 1 - (int)(yFactor * (y - axisY.Minimum));
                    }
                    break;

                default:
                    break;
            }

            // Results are in screen coordinates, converted through the owning graph.
            return this.lineGraph.PointToScreen(point);
        }

        /// <summary>
        /// Returns the coordinate values which corresponds to a specified physical point in a screen.
        /// </summary>
        /// <param name="point">The point which indicates a logical point.</param>
        /// <param name="x">The x coordinate value of a specified physical point.</param>
        /// <param name="y">The y coordinate value of a specified physical point.</param>
        public void ReverseTransform(Point point, out double x, out double y)
        {
            // Points outside the plot area give NaN for both values. Inside it, the values are
            // read linearly from the first X axis and the first Y axis, with Y measured up from
            // the bottom.
            Point clientPoint = this.lineGraph.PointToClient(point);

            if (!PlotBounds.Contains(clientPoint))
            {
                x = double.NaN;
                y = double.NaN;
                return;
            }

            // Both axis collections must hold at least one axis here.
            Axis axisX = this.AxesX[0];
            Axis axisY = this.AxesY[0];

            // Fractions use the same Bottom - 1 origin as the forward transform. Example: plot X
            // 46, width 248 and axis 0..100: a client X of 170 gives 124 / 248 = 0.5, so x = 50.
            float xFactor = (clientPoint.X - this.PlotBounds.X) / (float)this.PlotBounds.Width;
            float yFactor = (this.PlotBounds.Bottom - 1 - clientPoint.Y) / (float)this.PlotBounds.Height;

            x = axisX.Minimum + (xFactor * (axisX.Maximum - axisX.Minimum));
            y = axisY.Minimum + (yFactor * (axisY.Maximum - axisY.Minimum));
        }

        /// <summary>
        /// Returns the maximum value to receive in specified x axis.
        /// </summary>
        /// <param name="axis">A x axis.</param>
        /// <returns>The maximum value to receive in specified x axis.</returns>
        public double GetMaximumXValue(Axis axis)
        {
            // Takes the largest MaxX over the plots assigned to this axis. With no such plot the
            // result stays Double.MinValue, so Math.Max in Update keeps the current maximum. The
            // axis position is looked up for each plot, and an axis not in AxesX yields -1.
            double maximumXValue = Double.MinValue;

            foreach (Plot plot in this.plots)
            {
                if (plot.AxisXIndex == this.axesX.IndexOf(axis) && plot.PlotPoints.MaxX > maximumXValue)
                {
                    maximumXValue = plot.PlotPoints.MaxX;
                }
            }

            return maximumXValue;
        }

        /// <summary>
        /// Returns the maximum value to receive in specified y axis.
        /// </summary>
        /// <param name="axis">A y axis.</param>
        /// <returns>The maximum value to receive in specified y axis.</returns>
        public double GetMaximumYValue(Axis axis)
        {
            // The same search over the Y values; Double.MinValue means no plot uses this axis.
            double maximumYValue = Double.MinValue;

            foreach (Plot plot in this.plots)
            {
                if (plot.AxisYIndex == this.axesY.IndexOf(axis) && plot.PlotPoints.MaxY > maximumYValue)
                {
                    maximumYValue = plot.PlotPoints.MaxY;
                }
            }

            return maximumYValue;
        }

        /// <summary>
        /// Returns the minimum value to receive in specified x axis.
        /// </summary>
        /// <param name="axis">A x axis.</param>
        /// <returns>The minimum value to receive in specified x axis.</returns>
        public double GetMinimumXValue(Axis axis)
        {
            // Takes the smallest MinX over the plots assigned to this axis; Double.MaxValue means
            // none, so Math.Min in Update leaves the current minimum.
            double minimumXValue = Double.MaxValue;

            foreach (Plot plot in this.plots)
            {
                if (plot.AxisXIndex == this.axesX.IndexOf(axis) && plot.PlotPoints.MinX < minimumXValue)
                {
                    minimumXValue = plot.PlotPoints.MinX;
                }
            }

            return minimumXValue;
        }

        /// <summary>
        /// Returns the minimum value to receive in specified y axis.
        /// </summary>
        /// <param name="axis">A y axis.</param>
        /// <returns>The minimum value to receive in specified y axis.</returns>
        public double GetMinimumYValue(Axis axis)
        {
            // Takes the smallest MinY; Double.MaxValue means none, which makes the minimum exceed
            // the maximum and lets Update skip an empty Y axis.
            double minimumYValue = Double.MaxValue;

            foreach (Plot plot in this.plots)
            {
                if (plot.AxisYIndex == this.axesY.IndexOf(axis) && plot.PlotPoints.MinY < minimumYValue)
                {
                    minimumYValue = plot.PlotPoints.MinY;
                }
            }

            return minimumYValue;
        }
        /// <summary>
        /// Asks the owner to repaint the whole area; does nothing while the area is detached.
        /// </summary>
        private void InvalidateGraphArea()
        {
            if (this.lineGraph != null)
                this.lineGraph.Invalidate(this.bounds);
        }
        /// <summary>
        /// Repaints only the given rectangle, for regions that differ from the current bounds.
        /// </summary>
        private void InvalidateGraphArea(Rectangle rectangle)
        {
            if (this.lineGraph != null)
                this.lineGraph.Invalidate(rectangle);
        }
        /// <summary>
        /// Height one X axis needs below the plot: the taller formatted end label, plus the longer
        /// visible tick, plus two title heights, or 2 pixels when there is no title. Example:
        /// 13-pixel labels, 5-pixel ticks and a 13-pixel title give 13 + 5 + 26 = 44.
        /// </summary>
        private Size MeasureXAxis(Graphics graphics, Axis axis)
        {
            // A hidden axis takes no space.
            if (!axis.Visible)
                return Size.Empty;

            int axisHeight = 0;

            if (axis.TickLabel.Visible)
            {
                string maximumXLabel = axis.Maximum.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
                string minimumXLabel = axis.Minimum.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
                axisHeight += Math.Max((int)graphics.MeasureString(maximumXLabel, axis.TickLabel.Font).Height, (int)graphics.MeasureString(minimumXLabel, axis.TickLabel.Font).Height);
            }

            int xLength = axis.MajorTick.Visible ? axis.MajorTick.LineLength : 0;
            int yLength = axis.MinorTick.Visible ? axis.MinorTick.LineLength : 0;
            axisHeight += Math.Max(xLength, yLength);

            if (axis.Label.Visible && axis.Label.Text != String.Empty)
            {
                float fontHeight = graphics.MeasureString(axis.Label.Text, axis.Label.Font).Height;
                axisHeight += (int)(fontHeight * 2);
            }
            else
                axisHeight += 2;

            // The width is provisional; Draw replaces it with the final plot width.
            int axisWidth = this.plotBounds.Width;

            return new Size(axisWidth, axisHeight);
        }
        /// <summary>
        /// Width one Y axis needs left of the plot: the widest formatted end label plus 2, the
        /// longer visible tick, and two title line heights, since the rotated title's line height
        /// runs horizontally. Example: 30-pixel labels, 5-pixel ticks and a 13-pixel title give 32
        /// + 5 + 26 = 63.
        /// </summary>
        private Size MeasureYAxis(Graphics graphics, Axis axis)
        {
            if (!axis.Visible)
                return Size.Empty;

            int axisWidth = 0;

            if (axis.TickLabel.Visible)
            {
                string maximumYLabel = axis.Maximum.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
                string minimumYLabel = axis.Minimum.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
                axisWidth += Math.Max((int)graphics.MeasureString(maximumYLabel, axis.TickLabel.Font).Width, (int)graphics.MeasureString(minimumYLabel, axis.TickLabel.Font).Width);
                axisWidth += 2;
            }

            int xLength = axis.MajorTick.Visible ? axis.MajorTick.LineLength : 0;
            int yLength = axis.MinorTick.Visible ? axis.MinorTick.LineLength : 0;
            axisWidth += Math.Max(xLength, yLength);

            if (axis.Label.Visible && axis.Label.Text != String.Empty)
            {
                SizeF fontSize = graphics.MeasureString(axis.Label.Text, axis.Label.Font);
                axisWidth += (int)(fontSize.Height * 2);
            }
            else
                axisWidth += 2;

            // The height is provisional; Draw replaces it with the final plot height.
            int axisHeight = this.plotBounds.Height;

            return new Size(axisWidth, axisHeight);
        }

        private void OnDrawPlot(DrawPlotEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            DrawPlotEventHandler drawPlot = this.DrawPlot;
            if (drawPlot != null)
                drawPlot(this, e);
        }
        /// <summary>
        /// Raised once per plot while the plot rectangle is painted; being internal, it can only be
        /// subscribed from within this assembly.
        /// </summary>
        internal event DrawPlotEventHandler DrawPlot;
        /// <summary>
        /// Refills the X axis TickLabels list for the coming draw. Labels exist only while major
        /// ticks are visible; otherwise the list stays empty and no tick labels are drawn. Numeric
        /// labels are the minimum plus whole multiples of the interval, formatted with the axis
        /// format and Culture.
        /// </summary>
        private void PopulateXAxisLabels(Graphics graphics, Axis axis)
        {
            axis.TickLabels.Clear();

            if (axis.MajorTick != null && axis.MajorTick.Visible)
            {
                int tickCount = 0;
                double tickXInterval = 0.0;

                if (axis.MajorTick.Interval > 0)
                {
                    // Floor keeps every label inside the range. Example: range 0..100 with
                    // interval 30 gives 3 intervals and the labels 0, 30, 60 and 90.
                    tickCount = (int)Math.Floor((axis.Maximum - axis.Minimum) / axis.MajorTick.Interval);
                    tickXInterval = axis.MajorTick.Interval;
                }
                else
                {
                    tickCount = this.GetAutoXAxisTickCount(graphics, axis);
                    // Automatic mode splits the range evenly. Example: range 0..100 with 4
                    // automatic intervals gives the labels 0, 25, 50, 75 and 100.
                    tickXInterval = (axis.Maximum - axis.Minimum) / tickCount;
                }

                if (axis.Type == AxisType.Text)
                {
                    // Text axes take their labels as given; a null label array leaves the list
                    // empty.
                    if (axis.TextLabels != null)
                        axis.TickLabels.AddRange(axis.TextLabels);
                }
                else
                {
                    for (int i = 0; i <= tickCount; i++)
                    {
                        double tickX = axis.Minimum + i * tickXInterval;
                        string tickLabel = tickX.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
                        axis.TickLabels.Add(tickLabel);
                    }
                }
            }
        }
        /// <summary>
        /// Y counterpart with the same rules but no text mode. Labels are listed from the minimum
        /// upward, matching how DrawYAxis places them from the bottom.
        /// </summary>
        private void PopulateYAxisLabels(System.Drawing.Graphics graphics, Axis axis)
        {
            axis.TickLabels.Clear();

            if (axis.MajorTick != null && axis.MajorTick.Visible)
            {
                int tickCount = 0;
                double tickYInterval = 0.0;

                if (axis.MajorTick.Interval > 0)
                {
                    tickCount = (int)Math.Floor((axis.Maximum - axis.Minimum) / axis.MajorTick.Interval);
                    tickYInterval = axis.MajorTick.Interval;
                }
                else
                {
                    tickCount = this.GetAutoYAxisTickCount(graphics, axis);
                    tickYInterval = (axis.Maximum - axis.Minimum) / tickCount;
                }

                for (int i = 0; i <= tickCount; i++)
                {
                    double tickY = axis.Minimum + i * tickYInterval;
                    string tickLabel = tickY.ToString(axis.TickLabel.Format, this.Culture.NumberFormat);
                    axis.TickLabels.Add(tickLabel);
                }
            }
        }

        /// <summary>
        /// Sychronizes the display in a graph area with the values of data points in a graph area.
        /// </summary>
        public void Update()
        {
            #region fixing x axes

            // For X axes, AutoScale only widens the range through these assignments, so it always
            // covers all data. AutoScroll keeps the current span and slides it so the right end
            // sits on the newest data maximum.
            foreach (Axis axis in this.axesX)
            {
                if (axis.AutoScale)
                {
                    axis.Maximum = Math.Max(this.GetMaximumXValue(axis), axis.Maximum);
                    axis.Minimum = Math.Min(this.GetMinimumXValue(axis), axis.Minimum);

                    axis.Update();
                }
                else if (axis.AutoScroll)
                {
                    // Example: a range of 0..100 with data now reaching 130 becomes 30..130.
                    double diff = axis.Maximum - axis.Minimum;
                    double max = this.GetMaximumXValue(axis);
                    double min = max - diff;

                    // The order of the two assignments keeps the minimum at or below the maximum
                    // after each step. When the new window starts at or past the old maximum, the
                    // maximum moves first; otherwise the minimum does.
                    if (min >= axis.Maximum)
                    {
                        axis.Maximum = max;
                        axis.Minimum = min;
                    }
                    else
                    {
                        axis.Minimum = min;
                        axis.Maximum = max;
                    }
                    axis.Update();
                }
            }

            #endregion
            #region fixing y axes

            // Y AutoScale fits the data on each call and adds 10% headroom above the maximum. The
            // minimum tracks the data exactly, while these assignments never lower the maximum.
            foreach (Axis axis in this.axesY)
            {
                if (axis.AutoScale)
                {
                    double min = this.GetMinimumYValue(axis);
                    double max = this.GetMaximumYValue(axis);
                    // With no plot on this axis, the sentinels leave min above max, and the axis
                    // is left untouched.
                    if (min > max)
                        continue;
                    // Example: data from 0 to 50 gives a maximum of 50 + 5 = 55.
                    double correctedMax = max + (max - min) * 0.1;

                    axis.Maximum = Math.Max(correctedMax, axis.Maximum);
                    axis.Minimum = min;

                    axis.Update();
                }
                else if (axis.AutoScroll)
                {
                    // Y AutoScroll keeps the span and aligns its top with the data maximum,
                    // ordering the two assignments as for X.
                    double diff = axis.Maximum - axis.Minimum;
                    double max = this.GetMaximumYValue(axis);
                    double min = max - diff;

                    if (min >= axis.Maximum)
                    {
                        axis.Maximum = max;
                        axis.Minimum = min;
                    }
                    else
                    {
                        axis.Minimum = min;
                        axis.Maximum = max;
                    }
                    axis.Update();
                }
            }

            #endregion

            // Only the plot rectangle is invalidated; if no full layout is pending, Draw's
            // shortcut then repaints just the plots.
            this.InvalidateGraphArea(this.plotBounds);
        }

        /// <summary>
        /// Marks the layout stale so the next Draw recomputes axis sizes, positions and labels,
        /// then asks for a repaint of the whole area.
        /// </summary>
        internal void UpdateInternal()
        {
            this.isDirty = true;
            this.InvalidateGraphArea();
        }
        /// <summary>
        /// Reset and ShouldSerialize methods follow the naming pattern the Windows Forms designer
        /// finds by reflection, to reset BackColor and to decide whether to persist it; White
        /// counts as the default.
        /// </summary>
        private void ResetBackColor()
        {
            this.BackColor = Color.White;
        }
        private bool ShouldSerializeBackColor()
        {
            // Comparing ARGB values treats any color with White's channel values as the default,
            // even one not created as the named color.
            return !(this.backColor.ToArgb() == Color.White.ToArgb());
        }
    }
}
