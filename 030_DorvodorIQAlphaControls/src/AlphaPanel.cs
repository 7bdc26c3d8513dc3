namespace Dorvodor.IQ.AlphaControls
{
    using System.Windows.Forms;

    /// <summary>
    /// A container that draws itself (OnDraw) double-buffered and shows through its alpha
    /// children.
    /// </summary>
    public class AlphaPanel : Panel, IAlphaContainer
    {
        public AlphaPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public bool SupportTransparency
        {
            get { return true; }
        }

        protected virtual void OnDraw(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnDraw(e);
            base.OnPaint(e);
        }
    }
}
