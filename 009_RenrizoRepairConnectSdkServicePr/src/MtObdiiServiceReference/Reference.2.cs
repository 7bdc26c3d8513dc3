namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Request for a fault-code facet. XmlSerializer writes the inherited ServiceRequest members
    /// first, then these in declaration order, so reordering the properties changes the element
    /// sequence the service receives.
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

        public bool ApplyXslt {
            get {
                return this.applyXsltField;
            }
            set {
                this.applyXsltField = value;
            }
        }

        /// <summary>
        /// ApplyXslt is written only when this flag is true, so assigning the value alone sends
        /// nothing. XmlIgnore keeps the flag itself out of the message.
        /// </summary>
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

        /// <summary>
        /// If this stays false, UniqueFaultCodeId is left out of the request entirely. Without the
        /// flag, an id of 0 cannot be told apart from one that was never set.
        /// </summary>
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

        /// <summary>
        /// Every int in these requests follows the same pattern: set the value and its Specified
        /// flag together, or the service gets no element.
        /// </summary>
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
    /// Carries the same id pair as GetFacetDtcRequest but has no ApplyXslt. Each id still needs its
    /// Specified flag set to reach the wire.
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
    /// Has the same two ids and the same rule: an id whose Specified flag is false is omitted.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetObdiiFromUniqueFaultCodeIdRequest : ServiceRequest {
        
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
    /// Looks a code up by strings instead of by id. IsNullable makes a null string go out as an
    /// xsi:nil element rather than being dropped. The int id, by contrast, is dropped unless
    /// UniqueVehicleIdSpecified is true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetObdiiFaultCodeDetailsRequest : ServiceRequest {
        
        private string systemIdCodeField;

        private string troubleCodeField;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SystemIdCode {
            get {
                return this.systemIdCodeField;
            }
            set {
                this.systemIdCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TroubleCode {
            get {
                return this.troubleCodeField;
            }
            set {
                this.troubleCodeField = value;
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
    /// A null SystemIdCode is sent as xsi:nil. Omit the vehicle id by leaving
    /// UniqueVehicleIdSpecified false.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetTroubleCodesRequest : ServiceRequest {
        
        private string systemIdCodeField;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SystemIdCode {
            get {
                return this.systemIdCodeField;
            }
            set {
                this.systemIdCodeField = value;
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
