namespace Dorvodor.CE.Windows.Win32
{
    /// <summary>
    /// Extended window style bits, for Win32Window.UpdateWindowStyleExtended.
    /// </summary>
    public enum WindowStyleExtended
    {
        WS_EX_CLIENTEDGE = 0x00000200,
    }
}
