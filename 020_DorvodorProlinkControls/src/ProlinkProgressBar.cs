using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A progress bar from Minimum to Maximum, drawn by ProlinkProgressBarRenderer.
    /// </summary>
    public class ProlinkProgressBar : Control
    {
        private int minimum;
        private int maximum = 100;
        private int value;

        public ProlinkProgressBar()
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
                if (this.value > maximum) this.value = maximum;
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
                if (this.value < minimum) this.value = minimum;
                Invalidate();
            }
        }

        /// <summary>
        /// Kept within Minimum and Maximum.
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(minimum, Math.Min(maximum, value));
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The renderer divides the value by the range, so both are passed counted from Minimum.
            // An empty range draws an empty bar.
            int range = maximum - minimum;
            ProlinkProgressBarRenderer.DrawProgressBar(e.Graphics, ClientRectangle, range == 0 ? 0 : value - minimum, 0, range == 0 ? 1 : range, Color.LimeGreen, BackColor);
            base.OnPaint(e);
        }
    }
}
