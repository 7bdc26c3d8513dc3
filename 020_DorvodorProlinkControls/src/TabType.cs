namespace Dorvodor.Prolink.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// Explicit values 0 to 4; None is the value of an unset field.
    /// </summary>
    public enum TabType
    {
        // Fields
        None = 0,
        Fault = 1,
        Param = 2,
        Test = 3,
        Event = 4
    }
}
