namespace Dorvodor.IQ.Common
{
    using System.IO;

    /// <summary>
    /// Folders on the device. The program and the vehicle data server share the xVDS folder.
    /// </summary>
    public static class Paths
    {
        public static readonly string RootDirectory = @"\Hard Disk";

        public static readonly string XvdsDirectory = Path.Combine(RootDirectory, @"Dorvodor\xVDS");

        public static readonly string ApplicationDirectory = XvdsDirectory;

        public static readonly string Logs = Path.Combine(XvdsDirectory, "Logs");

        public static readonly string Recordings = Path.Combine(ApplicationDirectory, "Recordings");

        public static readonly string Reports = Path.Combine(ApplicationDirectory, "Reports");

        public static readonly string VehicleHealthReports = Path.Combine(XvdsDirectory, "VehicleHealthReports");

        public static readonly string VehicleHealthReportsToTransfer = Path.Combine(XvdsDirectory, "VehicleHealthReportsToTransfer");

        /// <summary>
        /// Downloaded CAB files waiting to be installed.
        /// </summary>
        public static readonly string InstallFiles = Path.Combine(RootDirectory, @"Dorvodor\InstallFiles");

        /// <summary>
        /// Backups of the application manager files of full installs, restored by an uninstall.
        /// </summary>
        public static readonly string UninstallFiles = Path.Combine(RootDirectory, @"Dorvodor\UninstallFiles");

        public static readonly string Windows = @"\Windows";

        public static readonly string AppMgr = Path.Combine(Windows, "AppMgr");

        public static readonly string Install = @"\Program Files";
    }
}
