namespace Dorvodor.IQ.AlphaControls
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// A control that draws itself (OnDraw) over its BackColor, or, on a parent that is an
    /// IAlphaContainer supporting transparency, over the parent's own drawing, so that the alpha
    /// of its images blends with what lies behind.
    /// </summary>
    public class AlphaControl : Control
    {
        public AlphaControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// The area to draw in.
        /// </summary>
        public Rectangle DrawBounds
        {
            get { return ClientRectangle; }
        }

        protected virtual void OnDraw(Graphics graphics)
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            IAlphaContainer container = Parent as IAlphaContainer;
            if (container != null && container.SupportTransparency)
            {
                GraphicsState state = e.Graphics.Save();
                e.Graphics.TranslateTransform(-Left, -Top);
                PaintEventArgs parentArgs = new PaintEventArgs(e.Graphics, Bounds);
                InvokePaintBackground(Parent, parentArgs);
                InvokePaint(Parent, parentArgs);
                e.Graphics.Restore(state);
            }
            else
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnDraw(e.Graphics);
            base.OnPaint(e);
        }
    }
}
