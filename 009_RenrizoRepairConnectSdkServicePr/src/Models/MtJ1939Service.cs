/*
 * Maps an XML document whose root is FmiCodes in its own namespace to objects: each FmiCode child
 * element becomes an FmiCode, with its ID attribute read as an int and its NM attribute as the
 * name.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Models
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/FmiCodesList.xsd",
             IsNullable = false, ElementName = "FmiCodes")]
    public class MtFmiCodes
    {
        [XmlElement(ElementName = "FmiCode")]
        public List<FmiCode> FmiCodes { get; set; }
    }

    public class FmiCode
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }
}
