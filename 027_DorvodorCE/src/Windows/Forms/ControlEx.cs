namespace Dorvodor.CE.Windows.Forms
{
    using System.Windows.Forms;

    /// <summary>
    /// Base of owner-drawn controls: painted by the control itself, double buffered, repainted
    /// when resized.
    /// </summary>
    public class ControlEx : Control
    {
        public ControlEx()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
    }
}
