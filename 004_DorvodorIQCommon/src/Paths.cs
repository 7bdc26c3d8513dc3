namespace Dorvodor.IQ.Common
{
    /// <summary>
    /// Folders on the device. The program and the vehicle data server share the xVDS folder.
    /// </summary>
    public static class Paths
    {
        public const string RootDirectory = @"\Hard Disk";

        public const string XvdsDirectory = @"\Hard Disk\Dorvodor\xVDS";

        public const string ApplicationDirectory = XvdsDirectory;

        public const string Logs = XvdsDirectory + @"\Logs";

        public const string Recordings = ApplicationDirectory + @"\Recordings";

        public const string Reports = ApplicationDirectory + @"\Reports";

        public const string VehicleHealthReports = XvdsDirectory + @"\VehicleHealthReports";

        public const string VehicleHealthReportsToTransfer = XvdsDirectory + @"\VehicleHealthReportsToTransfer";

        /// <summary>
        /// Downloaded CAB files waiting to be installed.
        /// </summary>
        public const string InstallFiles = @"\Hard Disk\Dorvodor\InstallFiles";

        /// <summary>
        /// Backups of the application manager files of full installs, restored by an uninstall.
        /// </summary>
        public const string UninstallFiles = @"\Hard Disk\Dorvodor\UninstallFiles";

        public const string Windows = @"\Windows";

        public const string AppMgr = @"\Windows\AppMgr";

        public const string Install = @"\Program Files";
    }
}
