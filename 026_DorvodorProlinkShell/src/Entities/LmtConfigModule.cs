/*
 * Describes one module entry of an LMT configuration, serialized as a "Module" element with every
 * property stored as an XML attribute. The constructor defaults match the DefaultValue attributes.
 * As a result, XmlSerializer leaves out attributes whose values equal the defaults, and a missing
 * attribute reads back as the constructor value.
 */
using System.Xml;
using OpenNETCF.IoC;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Common;
using System.Xml.Serialization;
using Dorvodor.IQ.Xvds;
using System.ComponentModel;

namespace Dorvodor.Prolink.Shell.Entities
{
    [XmlType("Module")]
    public class LmtConfigModule : LmtConfigItem, ILmtConfigModule
    {
        #region Constructors

        public LmtConfigModule()
        {
            // Matches DefaultValue(6) on ModuleId, so an omitted ModuleId attribute deserializes
            // as 6 rather than 0.
            ModuleId = 6;
            CanChannel = 1;
            Protocol = Protocol.Unknown;
            AutoIdScanMode = AutoIdScanMode.ByProtocol;
        }
        #endregion

        #region Properties

        [XmlAttribute()]
        [DefaultValue(6)]
        public int ModuleId { get; set; }

        [XmlAttribute()]
        [DefaultValue(Protocol.Unknown)]
        public Protocol Protocol { get; set; }

        /// <summary>
        /// BinFile and EcuId have no default, so each stays null when its attribute is absent.
        /// </summary>
        [XmlAttribute()]
        public string BinFile { get; set; }

        [XmlAttribute()]
        public string EcuId { get; set; }

        /// <summary>
        /// The constructor sets this to match [DefaultValue(1)], so an omitted attribute
        /// deserializes as 1.
        /// </summary>
        [XmlAttribute()]
        [DefaultValue(1)]
        public int CanChannel { get; set; }

        [XmlAttribute()]
        [DefaultValue(AutoIdScanMode.ByProtocol)]
        public AutoIdScanMode AutoIdScanMode { get; set; }

        #endregion
    }
}
