namespace Dorvodor.Prolink.Main
{
    using System;
    using System.Collections.Generic;
    using IQ.Platform.InstallHelper;
    using Infrastructure.Entities;

    /// <summary>
    /// Compares <see cref="ManifestItem"/>s to determine their sorting order.
    /// </summary>
    internal class ManifestItemComparer : IComparer<ManifestItem>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>Returns less than zero if x is less than y, zero if x is equal to y or greater than zero if x is greater than y</returns>
        public int Compare(ManifestItem x, ManifestItem y)
        {
            // Nulls sort before any item and are equal to each other.
            if(x == null && y == null)
            {
                return 0;
            }
            if(y == null)
            {
                return 1;
            }
            if(x == null)
            {
                return -1;
            }
            // Type order from lowest to highest: Undefined or any unlisted type, SoftwareUpgrade,
            // ApplicationUpgrade, SystemBundle, IQInstall.
            switch(x.CabType)
            {
                case CabType.IQInstall:
                    if(y.CabType == CabType.IQInstall) return x.Version.CompareTo(y.Version);
                    return 1;
                case CabType.SystemBundle:
                    if(y.CabType == CabType.IQInstall) return -1;
                    if(y.CabType == CabType.SystemBundle) return x.Version.CompareTo(y.Version);
                    return 1;
                case CabType.ApplicationUpgrade:
                    if((y.CabType == CabType.IQInstall) || (y.CabType == CabType.SystemBundle)) return -1;
                    if(y.CabType == CabType.ApplicationUpgrade)
                    {
                        // Application upgrades sort first by their minimum system bundle version
                        // and then by their own version.
                        if(x.MinimumSystemBundleVersion == y.MinimumSystemBundleVersion)
                        {
                            return x.Version.CompareTo(y.Version);
                        }
                        return x.MinimumSystemBundleVersion.CompareTo(y.MinimumSystemBundleVersion);
                    }
                    return 1;
                case CabType.SoftwareUpgrade:
                    if((y.CabType == CabType.IQInstall) || (y.CabType == CabType.SystemBundle) || (y.CabType == CabType.ApplicationUpgrade)) return -1;
                    if(y.CabType == CabType.SoftwareUpgrade)
                    {
                        // The arguments are swapped, so descriptions sort in descending order,
                        // ignoring case, before the version is compared.
                        int compare = String.Compare(y.Description, x.Description, StringComparison.OrdinalIgnoreCase);
                        if(compare != 0) return compare;
                        return x.Version.CompareTo(y.Version);
                    }
                    return 1;
            }
            // Types not listed above equal each other and sort below all listed types.
            if(y.CabType == CabType.Undefined) return 0;
            return -1;
        }
    }
}
