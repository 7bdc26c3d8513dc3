namespace Dorvodor.IQ.Platform.UsbDev
{
    /// <summary>
    /// The vehicle interface's USB controller; this machine has none, so it has no firmware
    /// version.
    /// </summary>
    public static class UsbDevManager
    {
        public static string FirmwareVersion
        {
            get { return string.Empty; }
        }
    }
}
