/*
 * Draws a bar histogram with a dashed percentage grid and labelled axes. Bars live in a
 * BarCollection that gives each bar a back-reference to the Histogram, so a change to a bar's
 * percentage or to the list recomputes highpercentage, the top of the y-axis rounded up to a
 * multiple of Resolution, and repaints the control. OnPaint renders to an offscreen bitmap, scales
 * each bar's height against highpercentage, and shows the LoadingData text while there are no
 * bars. The margins that hold the axis labels are set in the Font setter by measuring "100%".
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Collections = System.Collections.CollectionBase;

    public class Histogram : Control
    {
        /// <summary>
        /// Top of the y-axis in percent: the largest bar percentage rounded up to a whole multiple
        /// of resolution, or 0 when there are no bars or all are at zero. FindHighPercentage writes
        /// it; BarCollection reads it to decide whether an added bar needs a rescale.
        /// </summary>
        internal int highpercentage = 0;
        private BarCollection bars;
        /// <summary>
        /// Width of the y-axis label column and height of the strip under the x-axis; both stay 0
        /// until the Font setter measures them.
        /// </summary>
        private int leftMargin;
        private int bottomMargin;
        /// <summary>
        /// Step in percent between grid lines, which is also reused as the pixel length of the axis
        /// tick marks.
        /// </summary>
        private int resolution = 5;
        private string loadingdata = Strings.LoadingData;
        private Color barcolor = Color.DarkOrange;

        public Histogram()
        {
            this.bars = new BarCollection(this);
        }

        /// <summary>
        /// Bar width in whole pixels over the same width GraphBounds uses. It is read only inside
        /// OnPaint's non-empty branch, because a Count of 0 would divide by zero.
        /// </summary>
        private int DefaultWidthOfBar
        {
            get { return (this.Width - this.LeftMargin) / this.bars.Count; }
        }

        /// <summary>
        /// Client area minus the left label column and the bottom label strip; the top and right
        /// edges stay as they are.
        /// </summary>
        private Rectangle GraphBounds
        {
            get
            {
                Rectangle bounds = this.ClientRectangle;
                bounds.X += this.LeftMargin;
                bounds.Width -= this.LeftMargin;
                bounds.Height -= this.BottomMargin;
                return bounds;
            }
        }

        private int LeftMargin
        {
            get { return leftMargin; }
        }

        private int BottomMargin
        {
            get { return bottomMargin; }
        }

        /// <summary>
        /// Turns a percentage into a pixel height above the graph's bottom, scaled so that
        /// highpercentage reaches the top, and clamped at 0. Example: a 200-pixel graph with
        /// highpercentage 40 puts 15% at 75 pixels. It is called only in the grid loop, where
        /// highpercentage is positive.
        /// </summary>
        private int PixelForPercent(double Percentage)
        {
            int height = (int)(Percentage * this.GraphBounds.Height / this.highpercentage);
            if (height < 0)
                height = 0;
            return height;
        }

        public BarCollection Bars
        {
            get { return this.bars; }
        }

        /// <summary>
        /// Setting the font also sizes the label margins from "100%", the widest y-label the scale
        /// is measured for; the bottom strip gets 10 extra pixels under the text height.
        /// </summary>
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;

                using (Graphics g = this.CreateGraphics())
                {
                    SizeF size = g.MeasureString("100%", this.Font);
                    this.leftMargin = (int)size.Width;
                    this.bottomMargin = (int)size.Height + 10;
                }
            }
        }

        /// <summary>
        /// A change only repaints; highpercentage keeps the rounding of the earlier step until a
        /// bar change calls FindHighPercentage again.
        /// </summary>
        public int Resolution
        {
            get { return this.resolution; }
            set
            {
                if (this.resolution != value)
                {
                    this.resolution = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Text centred in the control while the collection is empty. The setter does not
        /// invalidate, so a new value shows at the next repaint.
        /// </summary>
        public string LoadingData
        {
            get { return this.loadingdata; }
            set { this.loadingdata = value; }
        }

        /// <summary>
        /// Fill colour of the bars; like LoadingData, it takes effect only at the next repaint.
        /// </summary>
        public Color BarColor
        {
            get { return this.barcolor; }
            set { this.barcolor = value; }
        }

        /// <summary>
        /// Runs the normal paint path against the bitmap's Graphics, so the histogram lands at the
        /// bitmap's top-left at the control's own size.
        /// </summary>
        public void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            if (bitmap == null) throw new ArgumentNullException("bitmap");

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Rectangle clipBounds = new Rectangle(0, 0, Width, Height);
                PaintEventArgs pe = new PaintEventArgs(g, clipBounds);
                this.OnPaint(pe);
            }
        }

        /// <summary>
        /// Finds the largest bar percentage, rounds it up to a whole number, then up to the next
        /// multiple of resolution. Example with resolution 5: a maximum of 37.2 becomes 38,
        /// remainder 3, so 40; a maximum of 35 stays 35; an empty list gives 0.
        /// </summary>
        internal void FindHighPercentage()
        {
            double temppercentage = 0;
            foreach (Histogram.Bar tempbar in this.bars)
            {
                if (tempbar.Percentage > temppercentage)
                    temppercentage = tempbar.Percentage;
            }

            // round it up to the nearest int
            double round = Math.Ceiling(temppercentage);

            // must adhere to resolution
            int remainder = (int)round % this.resolution;
            // Only a non-zero remainder is padded, so a value that is already a multiple is left
            // unchanged.
            if (remainder != 0)
            {
                round += this.resolution - remainder;
            }

            this.highpercentage = (int)round;
        }

        /// <summary>
        /// Pixel height of a bar as its share of highpercentage times the graph height, rounded up
        /// so any positive share draws at least one pixel. Example: 12.5% against 40 on a 200-pixel
        /// graph is 62.5, drawn as 63. Returns 0 when highpercentage is 0, which avoids dividing by
        /// it.
        /// </summary>
        protected int NormalHeightOfBar(Histogram.Bar bar)
        {
            // rounds percentage up if at least 1 pixel rather than truncuating it to 0
            if (this.highpercentage > 0)
            {
                double barpercentage = (double)bar.Percentage / this.highpercentage;
                double barheight = Math.Ceiling(barpercentage * this.GraphBounds.Height);
                return (int)barheight;
            }
            else
                return 0;

        }

        #region Overrides

        /// <summary>
        /// Repaints on every resize because bar widths, bar heights and margins all depend on the
        /// control size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        /// Draws in layers: bars first, then the horizontal grid with y labels, then x ticks with
        /// StartRange labels, and the two axes last so they lie over the bar outlines.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            SolidBrush textBrush = new SolidBrush(Color.White);
            Pen linePen = new Pen(Color.Black);
            Rectangle bounds = this.GraphBounds;

            //instead of painting directly onto the control, we will paint onto an offscreen bitmap, save it 
            //and then paint the bitmap to the control when completed
            Bitmap bitmap = new Bitmap(this.Width, this.Height);

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // The whole bitmap is cleared here because OnPaintBackground paints nothing.
                g.Clear(this.BackColor);

                if (this.bars.Count > 0)
                {
                    // One brush fills the bars in BarColor and is switched to black later for the
                    // labels.
                    textBrush.Color = this.barcolor;

                    //draw bars (rectangle with the normalheight scaled), data with non existent data is represented as null
                    bounds = this.GraphBounds;

                    // Integer division leaves the leftover pixels empty at the right. Example: 280
                    // pixels over 3 bars gives 93 each, leaving 1.
                    int DefaultWidthOfBar = bounds.Width / this.bars.Count;
                    int XCoor = bounds.Left;
                    int YCoor;
                    int Height;
                    Rectangle tempRect;

                    // Bars are drawn left to right in collection order, each filled and outlined
                    // in black, growing up from the graph's bottom edge.
                    foreach (Bar tempbar in this.bars)
                    {
                        // draw bar
                        Height = this.NormalHeightOfBar(tempbar);
                        YCoor = bounds.Bottom - Height;
                        tempRect = new Rectangle(XCoor, YCoor, DefaultWidthOfBar, Height);
                        g.FillRectangle(textBrush, tempRect);
                        g.DrawRectangle(linePen, tempRect);
                        XCoor += DefaultWidthOfBar;
                    }

                    // Draw lines and percentages for line locations, line placements are in direct coorelation with y-axis. (draw lines, then percentage)
                    int temppercentage = this.highpercentage;
                    int pixelheight = 0;
                    string percentage = "";
                    textBrush.Color = Color.Black;

                    // Walks down from highpercentage in Resolution steps; with 40 and 5 it draws
                    // lines at 40, 35, down to 5. The loop stops before 0, where the x-axis is
                    // drawn instead.
                    while (temppercentage > 0)
                    {
                        percentage = temppercentage + "%";

                        linePen.DashStyle = DashStyle.Dash;
                        linePen.Color = Color.DarkGray;

                        pixelheight = this.PixelForPercent(temppercentage);
                        // Dashed grey grid line across the full graph width at this percentage's
                        // height.
                        g.DrawLine(linePen, bounds.Left, bounds.Bottom - pixelheight, bounds.Right - 1, bounds.Bottom - pixelheight); //this draws the line

                        linePen.DashStyle = DashStyle.Solid;
                        linePen.Color = Color.Black;

                        // Short solid tick to the left of the y-axis, Resolution pixels long; the
                        // label is drawn from x 0 with its top edge at the line.
                        g.DrawLine(linePen, bounds.Left, bounds.Bottom - pixelheight, bounds.Left - this.resolution, bounds.Bottom - pixelheight);
                        g.DrawString(percentage, this.Font, textBrush, 0, bounds.Bottom - pixelheight); // this writes the percentage
                        temppercentage -= this.Resolution;
                    }

                    // Draw lines and range start for line locations on x-axis. (draw lines, then percentage)
                    string startrange = "";
                    textBrush.Color = Color.Black;

                    //print out x-axis data
                    linePen.DashStyle = DashStyle.Solid;
                    linePen.Color = Color.Black;

                    // One tick and one StartRange label at each bar's left edge; the tick is
                    // Resolution pixels long and the label starts 5 pixels below the axis.
                    for (int i = 0; i < this.bars.Count; i++)
                    {
                        startrange = this.bars[i].StartRange.ToString();
                        g.DrawLine(linePen, i * this.DefaultWidthOfBar + bounds.Left, bounds.Bottom, i * this.DefaultWidthOfBar + bounds.Left, bounds.Bottom + this.Resolution); //this draws the line
                        g.DrawString(startrange, this.Font, textBrush, i * this.DefaultWidthOfBar + bounds.Left, bounds.Bottom + 5); // this writes the percentage
                    }

                    // draws the x-axis
                    linePen.DashStyle = DashStyle.Solid;
                    linePen.Color = Color.Black;
                    // The x-axis starts Resolution pixels left of the graph so it meets the y-axis
                    // ticks.
                    g.DrawLine(linePen, bounds.Left - this.resolution, bounds.Bottom, bounds.Right - 1, bounds.Bottom);

                    // draws the y-axis
                    g.DrawLine(linePen, bounds.Left, bounds.Bottom, bounds.Left, bounds.Top);
                }
                else
                {
                    // With no bars only the LoadingData text is drawn, centred by its measured
                    // size.
                    textBrush.Color = Color.Black;
                    SizeF size = g.MeasureString(this.LoadingData, this.Font);
                    g.DrawString(this.LoadingData, this.Font, textBrush, this.Size.Width / 2 - size.Width / 2, this.Size.Height / 2 - size.Height / 2);
                }
            }

            // Copies the finished bitmap in one step, then frees the bitmap, pen and brush made
            // for this paint.
            pe.Graphics.DrawImage(bitmap, 0, 0);
            bitmap.Dispose();

            linePen.Dispose();
            textBrush.Dispose();
            base.OnPaint(pe);
        }

        /// <summary>
        /// Left empty so the background is not painted on its own; OnPaint clears and covers the
        /// whole control with its bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        { }

        #endregion

        /// <summary>
        /// One histogram bar. BarCollection sets owner while the bar is in a collection and clears
        /// it on removal; with a null owner the setters only store the value.
        /// </summary>
        public class Bar
        {
            private double percentage;
            private int startRange;
            private int range;

            internal Histogram owner;

            public Bar() { }

            public Bar(double percentage, int startRange, int range)
            {
                this.percentage = percentage;
                this.startRange = startRange;
                this.range = range;
            }

            /// <summary>
            /// A new percentage can change the scale of every bar, so the owner recomputes
            /// highpercentage before it repaints.
            /// </summary>
            public double Percentage
            {
                get { return this.percentage; }
                set
                {
                    if (this.percentage != value)
                    {
                        this.percentage = value;

                        if (this.owner != null)
                        {
                            this.owner.FindHighPercentage();
                            this.owner.Invalidate();
                        }
                    }
                }
            }

            /// <summary>
            /// StartRange only feeds the x-axis labels, so a change repaints without rescaling.
            /// </summary>
            public int StartRange
            {
                get { return this.startRange; }
                set
                {
                    if (this.startRange != value)
                    {
                        this.startRange = value;

                        if (this.owner != null)
                            this.owner.Invalidate();
                    }
                }
            }

            public int Range
            {
                get { return this.range; }
                set
                {
                    if (this.range != value)
                    {
                        this.range = value;

                        if (this.owner != null)
                            this.owner.Invalidate();
                    }
                }
            }

            /// <summary>
            /// Designer serialization hooks: each property is written only when it differs from 0.
            /// </summary>
            private bool ShouldSerializePercentage()
            {
                return this.percentage != 0;
            }

            private bool ShouldSerializeStartRange()
            {
                return this.startRange != 0;
            }

            private bool ShouldSerializeRange()
            {
                return this.range != 0;
            }

            /// <summary>
            /// The percentage is shown with three decimals, for example "Bar: {12.500, StartRange =
            /// 10, Range = 5}".
            /// </summary>
            public override string ToString()
            {
                return "Bar: {" + this.percentage.ToString("0.000") + ", StartRange = " + this.startRange + ", Range = " + this.range + "}";
            }
        }

        /// <summary>
        /// Keeps each bar's owner pointing at the Histogram while the bar is in the list, and after
        /// every change recomputes the scale and repaints. The owner passed in must be non-null,
        /// since every mutator calls into it.
        /// </summary>
        public class BarCollection : Collections
        {
            private Histogram owner;

            public BarCollection(Histogram owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hides the base indexer and adds range checks. Setting detaches the replaced bar,
            /// attaches the new one, which may be null, and recomputes the scale.
            /// </summary>
            public new virtual Bar this[int index]
            {
                get
                {
                    if (index < 0 || index >= this.InnerList.Count)
                        throw new ArgumentOutOfRangeException("index", index.ToString());

                    return (Bar)this.InnerList[index];
                }
                set
                {
                    if (index < 0 || index >= this.InnerList.Count)
                    {
                        throw new ArgumentOutOfRangeException("index", index.ToString());
                    }

                    Bar old = (Bar)this.InnerList[index];
                    if (old != null)
                        old.owner = null;

                    this.InnerList[index] = value;

                    if (value != null)
                        value.owner = this.owner;

                    this.owner.FindHighPercentage();
                    this.owner.Invalidate();
                }
            }

            /// <summary>
            /// Appends and attaches the bar. A new bar can only raise the maximum, so the scale is
            /// recomputed only when its percentage exceeds highpercentage.
            /// </summary>
            public Bar Add(Bar item)
            {
                this.InnerList.Add(item);

                if (item.Percentage > this.owner.highpercentage)
                    this.owner.FindHighPercentage();

                item.owner = this.owner;
                this.owner.Invalidate();
                return item;
            }

            public void AddRange(Bar[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("items");

                foreach (Bar item in items)
                {
                    this.Add(item);
                }
            }

            /// <summary>
            /// Removes from the end through RemoveAt so each bar is detached and the remaining
            /// indices stay valid; each removal recomputes and repaints.
            /// </summary>
            public new void Clear()
            {
               for (int index = this.InnerList.Count - 1; index > -1; index--)
                {
                    this.RemoveAt(index);
                }
            }

            public bool Contains(Bar item)
            {
                return this.InnerList.Contains(item);
            }

            public int IndexOf(Bar item)
            {
                return this.InnerList.IndexOf(item);
            }

            /// <summary>
            /// index may equal Count, which appends. A null item is stored but neither attached nor
            /// used for a rescale.
            /// </summary>
            public Bar Insert(int index, Bar item)
            {
                if (index < 0 || index > this.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                this.InnerList.Insert(index, item);

                if (item != null)
                {
                    item.owner = this.owner;
                    this.owner.FindHighPercentage();
                }

                this.owner.Invalidate();
                return item;
            }

            /// <summary>
            /// An item not in the list gives index -1, which the list indexer in RemoveAt rejects
            /// with ArgumentOutOfRangeException.
            /// </summary>
            public new void Remove(Bar item)
            {
                int index = this.InnerList.IndexOf(item);
                this.RemoveAt(index);
            }

            /// <summary>
            /// The bar is detached after removal and the scale recomputed, since the removed bar
            /// may have held the maximum.
            /// </summary>
            public new void RemoveAt(int index)
            {
                Bar bar = (Bar)this.InnerList[index];
                this.InnerList.RemoveAt(index);
                bar.owner = null;
                this.owner.FindHighPercentage();
                this.owner.Invalidate();
            }
        }
    }
}
