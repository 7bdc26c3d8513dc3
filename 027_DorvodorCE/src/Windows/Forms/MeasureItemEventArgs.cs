namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;

    public delegate void MeasureItemEventHandler(object sender, MeasureItemEventArgs e);

    /// <summary>
    /// Adds nothing; an instance can be passed wherever System.Windows.Forms.MeasureItemEventArgs
    /// is taken.
    /// </summary>
    public class MeasureItemEventArgs : System.Windows.Forms.MeasureItemEventArgs
    {
        public MeasureItemEventArgs(Graphics graphics, int index, int itemHeight)
            : base(graphics, index, itemHeight)
        {
        }
    }
}
