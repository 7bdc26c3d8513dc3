using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A slider from Minimum to Maximum. A tap or drag puts the thumb under the finger: the value
    /// follows the position along the track, rounded to the nearest step and kept in range.
    /// </summary>
    public class ProlinkTrackBar : Control
    {
        private const int TrackHeight = 6;
        private const int ThumbWidth = 12;

        private int minimum;
        private int maximum = 10;
        private int value;
        private bool tracking;

        public event EventHandler ValueChanged;

        public ProlinkTrackBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                if (minimum > maximum) minimum = maximum;
                if (this.value > maximum) Value = maximum;
                Invalidate();
            }
        }

        public int Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                if (maximum < minimum) maximum = minimum;
                if (this.value < minimum) Value = minimum;
                Invalidate();
            }
        }

        /// <summary>
        /// Kept within Minimum and Maximum; a change raises ValueChanged.
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                int newValue = Math.Max(minimum, Math.Min(maximum, value));
                if (this.value != newValue)
                {
                    this.value = newValue;
                    Invalidate();
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush back = new SolidBrush(BackColor))
                g.FillRectangle(back, ClientRectangle);

            Rectangle track = TrackBounds;
            Rectangle bar = new Rectangle(track.X, (Height - TrackHeight) / 2, track.Width, TrackHeight);
            int x = XFromValue(value);
            g.FillRectangle(SystemBrushes.ControlDark, bar);
            g.FillRectangle(SystemBrushes.Highlight, new Rectangle(bar.X, bar.Y, x - bar.X, bar.Height));
            g.FillRectangle(SystemBrushes.ControlText, new Rectangle(x - ThumbWidth / 2, 0, ThumbWidth, Height));
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            tracking = true;
            Value = ValueFromX(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (tracking)
                Value = ValueFromX(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            tracking = false;
        }

        /// <summary>
        /// The thumb's centre runs from half a thumb in from the left edge to half a thumb in
        /// from the right, so the thumb stays whole at both ends.
        /// </summary>
        private Rectangle TrackBounds
        {
            get { return new Rectangle(ThumbWidth / 2, 0, Math.Max(1, Width - ThumbWidth), Height); }
        }

        private int ValueFromX(int x)
        {
            Rectangle track = TrackBounds;
            long range = (long)maximum - minimum;
            long offset = Math.Max(0, Math.Min(track.Width, x - track.X));
            return minimum + (int)((range * offset + track.Width / 2) / track.Width);
        }

        private int XFromValue(int v)
        {
            Rectangle track = TrackBounds;
            long range = (long)maximum - minimum;
            return track.X + (range == 0 ? 0 : (int)(track.Width * ((long)v - minimum) / range));
        }
    }
}
