using System.Collections.Generic;
using System.IO;
using Dorvodor.IQ.Common;
using Microsoft.Win32;

namespace Dorvodor.IQ.Platform.InstallHelper
{
    /// <summary>
    /// A storage card or USB disk, mounted as a folder at the root ("\USB Hard Disk",
    /// "\Storage Card", ...): the Folder of each storage manager profile
    /// (HKLM\System\StorageManager\Profiles) whose folder exists, read under RegistryHelper.SyncRoot.
    /// </summary>
    public class StorageCard
    {
        private StorageCard(DirectoryInfo directoryInfo)
        {
            DirectoryInfo = directoryInfo;
        }

        public DirectoryInfo DirectoryInfo { get; private set; }

        public static StorageCard[] GetStorageCards()
        {
            var cards = new List<StorageCard>();
            lock (RegistryHelper.SyncRoot)
            {
                using (RegistryKey profiles = Registry.LocalMachine.OpenSubKey(@"System\StorageManager\Profiles"))
                {
                    foreach (string name in profiles == null ? new string[0] : profiles.GetSubKeyNames())
                    {
                        using (RegistryKey profile = profiles.OpenSubKey(name))
                        {
                            string folder = profile == null ? null : profile.GetValue("Folder") as string;
                            string path = Path.DirectorySeparatorChar + folder;
                            if (!string.IsNullOrEmpty(folder) && Directory.Exists(path))
                            {
                                cards.Add(new StorageCard(new DirectoryInfo(path)));
                            }
                        }
                    }
                }
            }

            return cards.ToArray();
        }
    }
}
