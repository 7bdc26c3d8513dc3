using System.Collections.Generic;
using System.IO;

namespace Dorvodor.IQ.Platform.InstallHelper
{
    /// <summary>
    /// A storage card or USB disk, mounted as a folder at the root ("\USB Hard Disk",
    /// "\SDMemory", ...).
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
            foreach (DirectoryInfo directory in new DirectoryInfo(Path.DirectorySeparatorChar.ToString()).GetDirectories())
            {
                if (directory.Name.StartsWith("USB Hard Disk", System.StringComparison.OrdinalIgnoreCase) ||
                    directory.Name.StartsWith("SDMemory", System.StringComparison.OrdinalIgnoreCase))
                {
                    cards.Add(new StorageCard(directory));
                }
            }

            return cards.ToArray();
        }
    }
}
