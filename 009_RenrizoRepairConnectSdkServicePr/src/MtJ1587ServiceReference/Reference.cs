namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtJ1587ServiceReference {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public partial class GetJ1587FacetComponentRequest : ServiceRequest {
        
        private bool applyXsltField;

        private bool applyXsltFieldSpecified;

        private int componentIdField;

        private bool componentIdFieldSpecified;

        private bool isPidField;

        private bool isPidFieldSpecified;

        private int uniqueFaultCodeIdField;

        private bool uniqueFaultCodeIdFieldSpecified;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;
        
        /// <remarks/>
        public bool ApplyXslt {
            get {
                return this.applyXsltField;
            }
            set {
                this.applyXsltField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ApplyXsltSpecified {
            get {
                return this.applyXsltFieldSpecified;
            }
            set {
                this.applyXsltFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ComponentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ComponentIdSpecified {
            get {
                return this.componentIdFieldSpecified;
            }
            set {
                this.componentIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsPid {
            get {
                return this.isPidField;
            }
            set {
                this.isPidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPidSpecified {
            get {
                return this.isPidFieldSpecified;
            }
            set {
                this.isPidFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueFaultCodeId {
            get {
                return this.uniqueFaultCodeIdField;
            }
            set {
                this.uniqueFaultCodeIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueFaultCodeIdSpecified {
            get {
                return this.uniqueFaultCodeIdFieldSpecified;
            }
            set {
                this.uniqueFaultCodeIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueVehicleIdSpecified {
            get {
                return this.uniqueVehicleIdFieldSpecified;
            }
            set {
                this.uniqueVehicleIdFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public partial class GetJ1587FacetDtcRequest : ServiceRequest {
        
        private bool applyXsltField;

        private bool applyXsltFieldSpecified;

        private bool isPidField;

        private bool isPidFieldSpecified;

        private int uniqueFaultCodeIdField;

        private bool uniqueFaultCodeIdFieldSpecified;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;
        
        /// <remarks/>
        public bool ApplyXslt {
            get {
                return this.applyXsltField;
            }
            set {
                this.applyXsltField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ApplyXsltSpecified {
            get {
                return this.applyXsltFieldSpecified;
            }
            set {
                this.applyXsltFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsPid {
            get {
                return this.isPidField;
            }
            set {
                this.isPidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPidSpecified {
            get {
                return this.isPidFieldSpecified;
            }
            set {
                this.isPidFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueFaultCodeId {
            get {
                return this.uniqueFaultCodeIdField;
            }
            set {
                this.uniqueFaultCodeIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueFaultCodeIdSpecified {
            get {
                return this.uniqueFaultCodeIdFieldSpecified;
            }
            set {
                this.uniqueFaultCodeIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueVehicleIdSpecified {
            get {
                return this.uniqueVehicleIdFieldSpecified;
            }
            set {
                this.uniqueVehicleIdFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public partial class GetJ1587ComponentsRequest : ServiceRequest {
        
        private bool isPidField;

        private bool isPidFieldSpecified;

        private int uniqueFaultCodeIdField;

        private bool uniqueFaultCodeIdFieldSpecified;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;
        
        /// <remarks/>
        public bool IsPid {
            get {
                return this.isPidField;
            }
            set {
                this.isPidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPidSpecified {
            get {
                return this.isPidFieldSpecified;
            }
            set {
                this.isPidFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueFaultCodeId {
            get {
                return this.uniqueFaultCodeIdField;
            }
            set {
                this.uniqueFaultCodeIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueFaultCodeIdSpecified {
            get {
                return this.uniqueFaultCodeIdFieldSpecified;
            }
            set {
                this.uniqueFaultCodeIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueVehicleIdSpecified {
            get {
                return this.uniqueVehicleIdFieldSpecified;
            }
            set {
                this.uniqueVehicleIdFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public partial class GetJ1587FromUniqueFaultCodeIdRequest : ServiceRequest {
        
        private bool isPidField;

        private bool isPidFieldSpecified;

        private int uniqueFaultCodeIdField;

        private bool uniqueFaultCodeIdFieldSpecified;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;
        
        /// <remarks/>
        public bool IsPid {
            get {
                return this.isPidField;
            }
            set {
                this.isPidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPidSpecified {
            get {
                return this.isPidFieldSpecified;
            }
            set {
                this.isPidFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueFaultCodeId {
            get {
                return this.uniqueFaultCodeIdField;
            }
            set {
                this.uniqueFaultCodeIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueFaultCodeIdSpecified {
            get {
                return this.uniqueFaultCodeIdFieldSpecified;
            }
            set {
                this.uniqueFaultCodeIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueVehicleIdSpecified {
            get {
                return this.uniqueVehicleIdFieldSpecified;
            }
            set {
                this.uniqueVehicleIdFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public partial class GetJ1587FaultCodeDetailsRequest : ServiceRequest {
        
        private int fmiCodeField;

        private bool fmiCodeFieldSpecified;

        private bool isPidField;

        private bool isPidFieldSpecified;

        private int midCodeField;

        private bool midCodeFieldSpecified;

        private int pidOrSidCodeField;

        private bool pidOrSidCodeFieldSpecified;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;
        
        /// <remarks/>
        public int FmiCode {
            get {
                return this.fmiCodeField;
            }
            set {
                this.fmiCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FmiCodeSpecified {
            get {
                return this.fmiCodeFieldSpecified;
            }
            set {
                this.fmiCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsPid {
            get {
                return this.isPidField;
            }
            set {
                this.isPidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPidSpecified {
            get {
                return this.isPidFieldSpecified;
            }
            set {
                this.isPidFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int MidCode {
            get {
                return this.midCodeField;
            }
            set {
                this.midCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MidCodeSpecified {
            get {
                return this.midCodeFieldSpecified;
            }
            set {
                this.midCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int PidOrSidCode {
            get {
                return this.pidOrSidCodeField;
            }
            set {
                this.pidOrSidCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PidOrSidCodeSpecified {
            get {
                return this.pidOrSidCodeFieldSpecified;
            }
            set {
                this.pidOrSidCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueVehicleIdSpecified {
            get {
                return this.uniqueVehicleIdFieldSpecified;
            }
            set {
                this.uniqueVehicleIdFieldSpecified = value;
            }
        }
    }
    
    
    /// <summary>
    /// Request for the FMI codes of one MID and one PID or SID; XmlSerializer writes each int or
    /// bool value only when its matching Specified flag is true, so a value set without its flag is
    /// left out of the message.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetJ1587FmiCodesRequest : ServiceRequest {
        
        /// <summary>
        /// Selects how PidOrSidCode is read: true treats it as a PID, false as a SID.
        /// </summary>
        private bool isPidField;
        
        /// <summary>
        /// Must be set to true along with IsPid, otherwise a false IsPid is indistinguishable from
        /// an omitted one on the wire.
        /// </summary>
        private bool isPidFieldSpecified;
        
        private int midCodeField;
        
        private bool midCodeFieldSpecified;
        
        private int pidOrSidCodeField;
        
        private bool pidOrSidCodeFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        public bool IsPid {
            get {
                return this.isPidField;
            }
            set {
                this.isPidField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself off the wire; XmlSerializer reads it only to decide
        /// whether IsPid is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPidSpecified {
            get {
                return this.isPidFieldSpecified;
            }
            set {
                this.isPidFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// An unspecified MidCode would go out as absent rather than 0, so setting MidCodeSpecified
        /// matters even for a code of 0.
        /// </summary>
        public int MidCode {
            get {
                return this.midCodeField;
            }
            set {
                this.midCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MidCodeSpecified {
            get {
                return this.midCodeFieldSpecified;
            }
            set {
                this.midCodeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Holds either a PID or a SID depending on IsPid; both values share this one element.
        /// </summary>
        public int PidOrSidCode {
            get {
                return this.pidOrSidCodeField;
            }
            set {
                this.pidOrSidCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PidOrSidCodeSpecified {
            get {
                return this.pidOrSidCodeFieldSpecified;
            }
            set {
                this.pidOrSidCodeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Sent only when UniqueVehicleIdSpecified is true; a default of 0 is otherwise omitted
        /// rather than sent.
        /// </summary>
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueVehicleIdSpecified {
            get {
                return this.uniqueVehicleIdFieldSpecified;
            }
            set {
                this.uniqueVehicleIdFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Request for the SID codes of one MID; each value needs its Specified flag set to true or
    /// XmlSerializer leaves it out.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSidCodesRequest : ServiceRequest {
        
        private int midCodeField;
        
        private bool midCodeFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// With MidCodeSpecified false this element is omitted, so the service sees no MID at all.
        /// </summary>
        public int MidCode {
            get {
                return this.midCodeField;
            }
            set {
                this.midCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MidCodeSpecified {
            get {
                return this.midCodeFieldSpecified;
            }
            set {
                this.midCodeFieldSpecified = value;
            }
        }
        
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueVehicleIdSpecified {
            get {
                return this.uniqueVehicleIdFieldSpecified;
            }
            set {
                this.uniqueVehicleIdFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Request for the PID codes of one MID; same Specified-flag rule as the SID request.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetPidCodesRequest : ServiceRequest {
        
        private int midCodeField;
        
        private bool midCodeFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        public int MidCode {
            get {
                return this.midCodeField;
            }
            set {
                this.midCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MidCodeSpecified {
            get {
                return this.midCodeFieldSpecified;
            }
            set {
                this.midCodeFieldSpecified = value;
            }
        }
        
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueVehicleIdSpecified {
            get {
                return this.uniqueVehicleIdFieldSpecified;
            }
            set {
                this.uniqueVehicleIdFieldSpecified = value;
            }
        }
    }
}
