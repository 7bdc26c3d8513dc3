namespace Dorvodor.CE.Windows.Win32
{
    /// <summary>
    /// Relations asked of Win32Window.GetWindow.
    /// </summary>
    public enum GW
    {
        CHILD = 5,
    }
}
