namespace Dorvodor.Prolink.Main
{
    using System;
    using System.Collections.Generic;
    using Infrastructure.Entities;

    /// <summary>
    /// Orders cab items by their manifest items as <see cref="ManifestItemComparer"/> does, and
    /// items of the same rank by description, then version.
    /// </summary>
    internal class CabItemComparer : IComparer<ICabItem>
    {
        private readonly ManifestItemComparer manifestItemComparer = new ManifestItemComparer();

        public int Compare(ICabItem x, ICabItem y)
        {
            ManifestItem a = x == null ? null : x.ManifestItem;
            ManifestItem b = y == null ? null : y.ManifestItem;
            int compare = manifestItemComparer.Compare(a, b);
            if (compare != 0 || a == null || b == null)
            {
                return compare;
            }

            compare = String.Compare(a.Description, b.Description, StringComparison.OrdinalIgnoreCase);
            return compare != 0 ? compare : a.Version.CompareTo(b.Version);
        }
    }
}
