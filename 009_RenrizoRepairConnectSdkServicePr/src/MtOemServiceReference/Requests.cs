/*
 * Request bodies for the proxy's operations. Each one extends ServiceRequest, so the session
 * ticket and vehicle type travel with it. Every int and bool here is paired with an XmlIgnore'd
 * Specified flag, and XmlSerializer writes the value only while that flag is true. A caller must
 * therefore set both, for example UniqueFaultCodeId = 315 and UniqueFaultCodeIdSpecified = true;
 * otherwise the element is left out and the service gets no fault code id. OemCode in
 * GetOemFaultCodeDetailsRequest is the only string, and it is sent as nil when null.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtOemServiceReference {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Body for GetComponents: a fault code id and a vehicle id, with no ApplyXslt flag, unlike the
    /// two facet request types.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetComponentsRequest : ServiceRequest {
        
        private int uniqueFaultCodeIdField;
        
        /// <summary>
        /// Each Specified flag starts false, so a request built by setting only the int values
        /// sends neither id.
        /// </summary>
        private bool uniqueFaultCodeIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// Sent only while UniqueFaultCodeIdSpecified is true. With the flag set, 0 goes out as an
        /// explicit 0, which differs from leaving the element out.
        /// </summary>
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
        
        /// <summary>
        /// The vehicle id pair follows the fault code pair and works the same way; each flag covers
        /// only its own value.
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
    /// Shared by GetDescription and GetTestingStepsForFaultCode. It identifies a fault code and a
    /// vehicle and adds ApplyXslt.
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
        /// If this is left at false with ApplyXsltSpecified false, nothing is sent, which is not
        /// the same as sending false. Set the flag to send either value.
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
        
        /// <summary>
        /// Same send-only-when-specified rule as ApplyXslt; set UniqueFaultCodeIdSpecified
        /// alongside it.
        /// </summary>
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
    /// Taken by GetConnector, GetLocator, GetRemoveInstall, GetSpecification and
    /// GetTestingStepsForComponent. It has the fields of GetFacetDtcRequest plus ComponentId, but
    /// it is a separate type, so neither can be passed where the other is expected.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFacetComponentRequest : ServiceRequest {
        
        private bool applyXsltField;
        
        private bool applyXsltFieldSpecified;
        
        /// <summary>
        /// There are four value-and-flag pairs here. A request that should carry every id and
        /// ApplyXslt sets all eight properties.
        /// </summary>
        private int componentIdField;
        
        private bool componentIdFieldSpecified;
        
        private int uniqueFaultCodeIdField;
        
        private bool uniqueFaultCodeIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// ApplyXslt behaves as in GetFacetDtcRequest: leaving ApplyXsltSpecified false omits it
        /// from the call.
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
        
        /// <summary>
        /// Setting ComponentIdSpecified marks only ComponentId for sending; the fault code and
        /// vehicle ids still need their own flags.
        /// </summary>
        public int ComponentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ComponentIdSpecified {
            get {
                return this.componentIdFieldSpecified;
            }
            set {
                this.componentIdFieldSpecified = value;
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
        
        /// <summary>
        /// Last pair in this type. A request with only the vehicle id specified sends just that id
        /// and the base fields.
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
    /// Body for GetWiringParents. Like GetOemCodesRequest it holds only a vehicle id, yet the two
    /// types are distinct and not interchangeable.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetWiringParentsRequest : ServiceRequest {
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// Without UniqueVehicleIdSpecified = true, this request carries only the base
        /// SessionTicket and VehicleType.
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
    /// Body for GetWiringComponent: a component id and a vehicle id, without the fault code id or
    /// ApplyXslt that GetFacetComponentRequest has.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetWiringComponentRequest : ServiceRequest {
        
        private int componentIdField;
        
        private bool componentIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// Sent only while ComponentIdSpecified is true, as with every int in this file.
        /// </summary>
        public int ComponentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ComponentIdSpecified {
            get {
                return this.componentIdFieldSpecified;
            }
            set {
                this.componentIdFieldSpecified = value;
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
    /// Body for GetOemFromUniqueFaultCodeId. It has the same fields as GetComponentsRequest but is
    /// a distinct type, so one cannot be sent in place of the other.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetOemFromUniqueFaultCodeIdRequest : ServiceRequest {
        
        private int uniqueFaultCodeIdField;

        private bool uniqueFaultCodeIdFieldSpecified;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;

        /// <summary>
        /// Both ids follow the same pattern; leave a flag false to omit that id from the call.
        /// </summary>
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
        /// Body for GetFaultCodeDetails, naming the fault code by the string OemCode rather than by
        /// a numeric id.
        /// </summary>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetOemFaultCodeDetailsRequest : ServiceRequest {
        
        private string oemCodeField;

        private int uniqueVehicleIdField;

        private bool uniqueVehicleIdFieldSpecified;

        /// <summary>
        /// As a reference type it needs no Specified flag. IsNullable makes a null OemCode go out
        /// as a nil element instead of being left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OemCode {
            get {
                return this.oemCodeField;
            }
            set {
                this.oemCodeField = value;
            }
        }

        /// <summary>
        /// The only value-type member here, and so the only one with a Specified flag.
        /// </summary>
        public int UniqueVehicleId {
            get {
                return this.uniqueVehicleIdField;
            }
            set {
                this.uniqueVehicleIdField = value;
            }
        }

        /// <summary>
        /// Must be true for UniqueVehicleId to be sent at all.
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
}
