/*
 * Maps a FaultCodeDetails XML document to objects for XmlSerializer. Each FaultCodeDetail child
 * element becomes one FaultCodeDetail, with Id read from the ID attribute and Name from NM.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Models
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/FaultCodeDetails.xsd", IsNullable = false,
        ElementName = "FaultCodeDetails")]
    public class MtFaultCodeDetails
    {
        /// <summary>
        /// With XmlElement on a list, the items repeat directly under the root, with no wrapping
        /// list element.
        /// </summary>
        [XmlElement(ElementName = "FaultCodeDetail")]
        public List<FaultCodeDetail> FaultCodeDetails { get; set; }
    }

    public class FaultCodeDetail
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }
}
