namespace Dorvodor.CE.Windows.Forms
{
    using System.Windows.Forms;

    public delegate void ControlEventHandler(object sender, ControlEventArgs e);

    /// <summary>
    /// Adds nothing; an instance can be passed wherever System.Windows.Forms.ControlEventArgs is
    /// taken.
    /// </summary>
    public class ControlEventArgs : System.Windows.Forms.ControlEventArgs
    {
        public ControlEventArgs(Control control)
            : base(control)
        {
        }
    }
}
