namespace Dorvodor.IQ.TouchControls
{
    public class TouchHScrollBar : TouchScrollBar
    {
        protected override bool Vertical
        {
            get { return false; }
        }
    }
}
