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
        Event = 4,
        // Names the pages and panels also use, by the kind of page they draw.
        General = None,
        LeftBottom = None,
        Outlining = Fault,
        Tab2 = Fault,
        Parameters = Param,
        Menu = Param,
        Neutral = Test,
        RightSingle = Test,
        Events = Event,
        PageTab = Event
    }
}
