namespace Dorvodor.CE.Drawing
{
    using System.Drawing;

    /// <summary>
    /// Sets colours of the system palette for the running application. SystemColors cannot be
    /// changed on the desktop, so the colour set is kept here and read back from here.
    /// </summary>
    public static class SystemColorsHelper
    {
        private static Color control = SystemColors.Control;

        public static Color Control
        {
            get { return control; }
            set { control = value; }
        }
    }
}
