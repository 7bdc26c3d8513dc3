/*
 * Serializable record of one manifest entry: application id, cab type, a version split into four
 * Int16 parts, links, descriptions and dates. Version is computed from those parts and marked
 * XmlIgnore, so XML serialization carries only Major, Minor, Build and Revision.
 */
using System;
using Dorvodor.IQ.Platform;
using Dorvodor.IQ.Platform.InstallHelper;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    [Serializable]
    public class ManifestItem
    {
        public CabType CabType { get; set; }
        public Int32 ApplicationId { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public Version Version
        {
            get
            {
                if (Build >= 0)
                {
                    if (Revision >= 0)
                    {
                        return new Version(Major, Minor, Build, Revision);
                    }
                    else
                    {
                        return new Version(Major, Minor, Build);
                    }
                }
                return new Version(Major, Math.Max((int)Minor, 0));
            }
        }
        public Int16 Major { get; set; }
        public Int16 Minor { get; set; }
        public Int16 Build { get; set; }
        public Int16 Revision { get; set; }
        public Boolean IsUpcoming { get; set; }
        public Boolean IsManditory { get; set; }
        public Int32 MinimumSystemBundle { get; set; }
        public Version MinimumSystemBundleVersion { get; set; }
        public String Link { get; set; }
        public String Description { get; set; }
        public DateTime PublicationDate { get; set; }
        public String LogoLink { get; set; }
        public DateTime LogoModifiedDate { get; set; }
        public String GuideLink { get; set; }
        public DateTime GuideModifiedDate { get; set; }

        public override String ToString()
        {
            return String.Format("AppID={0}, CabType={1}, Description={2}, Version={3}", ApplicationId, CabType, Description, Version);
        }

        /// <summary>
        /// Returns the cab type's name for the four listed types and null for any other value.
        /// </summary>
        public String GetFileType()
        {
            switch (CabType)
            {
                case CabType.OS: return "OS";
                case CabType.PT: return "PT";
                case CabType.SB: return "SB";
                case CabType.AP: return "AP";
            }
            return null;
        }
    }
}
