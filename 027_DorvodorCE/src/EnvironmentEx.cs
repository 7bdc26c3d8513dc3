namespace Dorvodor.CE
{
    /// <summary>
    /// Environment values that the compact framework does not provide.
    /// </summary>
    public static class EnvironmentEx
    {
        /// <summary>
        /// The line break used in texts shown by the device: carriage return and line feed.
        /// </summary>
        public const string NewLine = "\r\n";
    }
}
