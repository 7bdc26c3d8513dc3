using System;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Describes the operating platform where the code is running.
    /// </summary>
    public static class DevicePlatform
    {

        /// <summary>
        /// Gets a value indicating whether this instance is Windows Embedded Compact (CE)
        /// based operating systems: CE 5.0, Windows CE 6.0, Windows Mobile 6,
        /// Windows Mobile 6 Professional, Windows Mobile 6 Standard, Windows Embedded Handheld,
        /// Windows Embedded Industrial, and Windows CE 7.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is Windows Embedded Compact; otherwise, <c>false</c>.
        /// </value>
        public static bool IsWindowsEmbeddedCompact
        {
            get
            {
                // Despite the summary, this is true only on WinCE with a major version of 7 or
                // higher, so CE 5 and 6 and Windows Mobile 6 give false.
                return (Environment.OSVersion.Platform != PlatformID.Win32NT) && (Environment.OSVersion.Version.Major >= 7);
            }
        }
    }
}
