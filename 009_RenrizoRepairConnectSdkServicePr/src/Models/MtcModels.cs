/*
 * Maps an XML document rooted at Models to objects: each Model child element becomes a Model, with
 * its ID attribute read as an int and its NM attribute as the name.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Models
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/ModelsList.xsd",
             IsNullable = false, ElementName = "Models")]
    public class MtcModels
    {
        [XmlElement(ElementName = "Model")]
        public List<Model> Models { get; set; }
    }

    public class Model
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }
}
