namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtJ1587ServiceReference {
    
    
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
