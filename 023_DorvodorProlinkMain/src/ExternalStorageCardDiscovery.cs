namespace Dorvodor.Prolink.Main
{
    using System.IO;
    using IQ.Platform.InstallHelper;

    /// <summary>
    /// Finds the logo folder of an application module, on a storage card holding the vehicle
    /// data if one has it, else on the hard disk.
    /// </summary>
    internal static class ExternalStorageCardDiscovery
    {
        private const string OemFolderFormat = @"dorvodor\xvds\oem\cc00{0:D4}\";

        public static string UpdateLogoPath(int moduleId)
        {
            string folder = string.Format(OemFolderFormat, moduleId);
            foreach (StorageCard storageCard in StorageCard.GetStorageCards())
            {
                string path = Path.Combine(storageCard.DirectoryInfo.FullName, folder);
                if (Directory.Exists(path))
                {
                    return path;
                }
            }

            return @"\hard disk\" + folder;
        }
    }
}
