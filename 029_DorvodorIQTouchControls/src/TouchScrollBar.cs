namespace Dorvodor.IQ.TouchControls
{
    using System;
    using System.Drawing;

    /// <summary>
    /// A scroll position indicator that its owner draws: a thumb whose length is LargeChange (the
    /// visible part) against Maximum (the whole), placed by Value (the offset of the visible part).
    /// </summary>
    public abstract class TouchScrollBar
    {
        private const int MinimumThumb = 8;

        public Rectangle Bounds { get; set; }
        public int Value { get; set; }
        public int Maximum { get; set; }
        public int LargeChange { get; set; }
        public int SmallChange { get; set; }
        public bool Visible { get; set; }

        public int Width
        {
            get { return Bounds.Width; }
        }

        public Size Size
        {
            get { return Bounds.Size; }
        }

        protected abstract bool Vertical { get; }

        /// <summary>
        /// The thumb's bounds within Bounds.
        /// </summary>
        public Rectangle ThumbBounds
        {
            get
            {
                int track = Vertical ? Bounds.Height : Bounds.Width;
                int thumb = Maximum <= 0 ? track : Math.Min(track, Math.Max(MinimumThumb, (int)((long)track * LargeChange / Maximum)));
                int range = Maximum - LargeChange;
                int offset = range <= 0 ? 0 : (int)((long)(track - thumb) * Math.Max(0, Math.Min(Value, range)) / range);
                return Vertical
                    ? new Rectangle(Bounds.X, Bounds.Y + offset, Bounds.Width, thumb)
                    : new Rectangle(Bounds.X + offset, Bounds.Y, thumb, Bounds.Height);
            }
        }

        public void Draw(Graphics graphics)
        {
            graphics.FillRectangle(SystemBrushes.ControlLight, Bounds);
            graphics.FillRectangle(SystemBrushes.ControlDarkDark, ThumbBounds);
        }
    }
}
