using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Shell.Entities
{
    /// <summary>
    /// Vehicle specific data in the LMT configuration file.
    /// </summary>
    [XmlType("Vehicle")]
    public class LmtConfigVehicle : LmtConfigItem, ILmtConfigVehicle
    {
        /// <summary>
        /// Gets or sets the modules available in this configuration.
        /// </summary>
        [XmlElement("Item")]
        public List<LmtConfigModule> ModulesImpl { get; set; }

        /// <summary>
        /// Gets the modules available in this configuration.
        /// </summary>
        [XmlIgnore]
        public List<ILmtConfigModule> Modules
        {
            // Builds a new list on each get, so adding to or removing from the returned list does
            // not change ModulesImpl; it throws if ModulesImpl is null.
            get { return this.ModulesImpl.Select(mod => (ILmtConfigModule)mod).ToList(); }
        }
    }
}
