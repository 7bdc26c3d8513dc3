using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A panel painted in one pass through OnDraw, double-buffered so it does not flicker. The
    /// base OnDraw fills the background; subclasses draw over it.
    /// </summary>
    public class ProlinkPanel : Panel
    {
        public ProlinkPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected virtual void OnDraw(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnDraw(e);
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty: OnDraw covers the whole client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }
}
