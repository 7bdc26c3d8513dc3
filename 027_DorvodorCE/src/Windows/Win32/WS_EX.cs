namespace Dorvodor.CE.Windows.Win32
{
    /// <summary>
    /// Extended window style bits (Windows CE values).
    /// </summary>
    public enum WS_EX
    {
        WINDOWEDGE = 0x00000100,
        NOANIMATION = 0x04000000,
    }
}
