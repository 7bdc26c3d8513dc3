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
}
