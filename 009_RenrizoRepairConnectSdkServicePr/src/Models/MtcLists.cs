namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Models
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// As with the code lists, the root name and namespace must match the document exactly.
    /// </summary>
    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/YearsList.xsd", IsNullable = false, ElementName = "Years")]
    public class MtcYears
    {
        [XmlElement(ElementName = "Year")]
        public List<Year> Years { get; set; }
    }

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/MakesList.xsd", IsNullable = false, ElementName = "Makes")]
    public class MtcMakes
    {
        [XmlElement(ElementName = "Make")]
        public List<Make> Makes { get; set; }
    }

    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/EnginesList.xsd", IsNullable = false, ElementName = "Engines")]
    public class MtcEngines
    {
        [XmlElement(ElementName = "Engine")]
        public List<Engine> Engines { get; set; }
    }

    /// <summary>
    /// A decoded VIN; each vehicle carries its chassis and engines, each engine its ECMs.
    /// </summary>
    [XmlRoot(Namespace = "http://Renrizo.com/RenrizoService/VehiclesList.xsd", IsNullable = false, ElementName = "Vehicles")]
    public class MtcVehicles
    {
        [XmlElement(ElementName = "Vehicle")]
        public List<Vehicle> Vehicles { get; set; }
    }

    public class Year
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }

    public class Make
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }

    public class Ecm
    {
        [XmlAttribute(AttributeName = "ID")]
        public int Id { get; set; }

        [XmlAttribute(AttributeName = "NM")]
        public string Name { get; set; }
    }

    /// <summary>
    /// As Engine.Ecms it appears as an Ecms element wrapping the Ecm items.
    /// </summary>
    public class MtEcms
    {
        [XmlElement(ElementName = "Ecm")]
        public List<Ecm> EcmList { get; set; }
    }

    public class Engine
    {
        /// <summary>
        /// Year and Make come as child elements named after the property, each carrying ID and NM
        /// attributes.
        /// </summary>
        public Year Year { get; set; }

        public Make Make { get; set; }

        public Model Model { get; set; }

        public MtEcms Ecms { get; set; }
    }

    public class Chassis
    {
        public Year Year { get; set; }

        public Make Make { get; set; }

        public Model Model { get; set; }
    }

    public class Vehicle
    {
        public Chassis Chassis { get; set; }

        /// <summary>
        /// Unlike Ecms, engines have no wrapper: Engine elements repeat directly under Vehicle.
        /// </summary>
        [XmlElement(ElementName = "Engine")]
        public List<Engine> Engines { get; set; }
    }
}
