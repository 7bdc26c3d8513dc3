namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Models
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Each list is its own XML root. An XmlSerializer for MtMidCodes accepts only a MidCodes root
    /// in this exact namespace, and any other root makes Deserialize throw.
    /// </summary>
    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/MidCodesList.xsd", IsNullable = false, ElementName = "MidCodes")]
    public class MtMidCodes
    {
        /// <summary>
        /// There is no wrapper element: MidCode entries repeat directly under the root.
        /// </summary>
        [XmlElement(ElementName = "MidCode")]
        public List<MidCode> MidCodes { get; set; }
    }

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/PidCodesList.xsd", IsNullable = false, ElementName = "PidCodes")]
    public class MtPidCodes
    {
        [XmlElement(ElementName = "PidCode")]
        public List<PidCode> PidCodes { get; set; }
    }

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/SidCodesList.xsd", IsNullable = false, ElementName = "SidCodes")]
    public class MtSidCodes
    {
        [XmlElement(ElementName = "SidCode")]
        public List<SidCode> SidCodes { get; set; }
    }

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/FaultCodeTypesList.xsd", IsNullable = false, ElementName = "FaultCodeTypes")]
    public class MtFaultCodeTypes
    {
        [XmlElement(ElementName = "FaultCodeType")]
        public List<FaultCodeType> FaultCodeTypes { get; set; }
    }

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/ComponentsList.xsd", IsNullable = false, ElementName = "Components")]
    public class MtComponents
    {
        [XmlElement(ElementName = "Component")]
        public List<Component> Components { get; set; }
    }

    public class MidCode
    {
        /// <summary>
        /// Read from the attributes ID and NM, not from child elements. A missing ID leaves Id at
        /// 0, and a non-numeric one makes deserialization fail.
        /// </summary>
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }

    public class PidCode
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }

    public class SidCode
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }

    public class FaultCodeType
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }

    public class Component
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }
}
