namespace Dorvodor.IQ.TouchControls
{
    public class TouchVScrollBar : TouchScrollBar
    {
        /// <summary>
        /// Fixed to true, so this bar is always vertical.
        /// </summary>
        protected override bool Vertical
        {
            get { return true; }
        }
    }
}
