namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtJ1939ServiceReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <summary>
    /// This request uses the fault-code contract namespace. Each int is written only when its
    /// Specified flag is true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetJ1939FmiCodesRequest : ServiceRequest {
        
        private int saCodeField;
        
        private bool saCodeFieldSpecified;
        
        private int spnCodeField;
        
        private bool spnCodeFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        public int SaCode {
            get {
                return this.saCodeField;
            }
            set {
                this.saCodeField = value;
            }
        }
        
        /// <summary>
        /// Defaults to false. SaCode is left out of the message until this flag is set, even when
        /// SaCode holds a non-zero value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaCodeSpecified {
            get {
                return this.saCodeFieldSpecified;
            }
            set {
                this.saCodeFieldSpecified = value;
            }
        }
        
        public int SpnCode {
            get {
                return this.spnCodeField;
            }
            set {
                this.spnCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpnCodeSpecified {
            get {
                return this.spnCodeFieldSpecified;
            }
            set {
                this.spnCodeFieldSpecified = value;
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
    /// This request carries FmiCode, SaCode, SpnCode and UniqueVehicleId. Each one needs its own
    /// Specified flag set, or it is omitted.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetJ1939FaultCodeDetailsRequest : ServiceRequest {
        
        private int fmiCodeField;
        
        private bool fmiCodeFieldSpecified;
        
        private int saCodeField;
        
        private bool saCodeFieldSpecified;
        
        private int spnCodeField;
        
        private bool spnCodeFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        public int FmiCode {
            get {
                return this.fmiCodeField;
            }
            set {
                this.fmiCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FmiCodeSpecified {
            get {
                return this.fmiCodeFieldSpecified;
            }
            set {
                this.fmiCodeFieldSpecified = value;
            }
        }
        
        public int SaCode {
            get {
                return this.saCodeField;
            }
            set {
                this.saCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaCodeSpecified {
            get {
                return this.saCodeFieldSpecified;
            }
            set {
                this.saCodeFieldSpecified = value;
            }
        }
        
        public int SpnCode {
            get {
                return this.spnCodeField;
            }
            set {
                this.spnCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpnCodeSpecified {
            get {
                return this.spnCodeFieldSpecified;
            }
            set {
                this.spnCodeFieldSpecified = value;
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
    /// The lookup is keyed by UniqueFaultCodeId and UniqueVehicleId. Both are int fields guarded by
    /// Specified flags.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetJ1939FromUniqueFaultCodeIdRequest : ServiceRequest {
        
        private int uniqueFaultCodeIdField;
        
        private bool uniqueFaultCodeIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        public int UniqueFaultCodeId {
            get {
                return this.uniqueFaultCodeIdField;
            }
            set {
                this.uniqueFaultCodeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueFaultCodeIdSpecified {
            get {
                return this.uniqueFaultCodeIdFieldSpecified;
            }
            set {
                this.uniqueFaultCodeIdFieldSpecified = value;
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
    /// This request has the same two fields and flags as the unique fault code request, with a
    /// distinct XML type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetComponentsRequest : ServiceRequest {
        
        private int uniqueFaultCodeIdField;
        
        private bool uniqueFaultCodeIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        public int UniqueFaultCodeId {
            get {
                return this.uniqueFaultCodeIdField;
            }
            set {
                this.uniqueFaultCodeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueFaultCodeIdSpecified {
            get {
                return this.uniqueFaultCodeIdFieldSpecified;
            }
            set {
                this.uniqueFaultCodeIdFieldSpecified = value;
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
    /// SaCode and UniqueVehicleId are sent only when their Specified flags are true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSpnCodesRequest : ServiceRequest {
        
        private int saCodeField;
        
        private bool saCodeFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        public int SaCode {
            get {
                return this.saCodeField;
            }
            set {
                this.saCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaCodeSpecified {
            get {
                return this.saCodeFieldSpecified;
            }
            set {
                this.saCodeFieldSpecified = value;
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
    /// ApplyXslt is a bool with its own Specified flag. Without the flag, the element is not
    /// written and the server never sees the value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFacetDtcRequest : ServiceRequest {
        
        private bool applyXsltField;
        
        private bool applyXsltFieldSpecified;
        
        private int uniqueFaultCodeIdField;
        
        private bool uniqueFaultCodeIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// A false value here cannot be told apart from an unset field unless ApplyXsltSpecified is
        /// true.
        /// </summary>
        public bool ApplyXslt {
            get {
                return this.applyXsltField;
            }
            set {
                this.applyXsltField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ApplyXsltSpecified {
            get {
                return this.applyXsltFieldSpecified;
            }
            set {
                this.applyXsltFieldSpecified = value;
            }
        }
        
        public int UniqueFaultCodeId {
            get {
                return this.uniqueFaultCodeIdField;
            }
            set {
                this.uniqueFaultCodeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueFaultCodeIdSpecified {
            get {
                return this.uniqueFaultCodeIdFieldSpecified;
            }
            set {
                this.uniqueFaultCodeIdFieldSpecified = value;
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
