namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtImageServiceReference {
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGraphicRequest))]
    public class ServiceRequest {
        
        private string sessionTicketField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SessionTicket {
            get {
                return this.sessionTicketField;
            }
            set {
                this.sessionTicketField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.CoreContent.Common")]
    public class GetGraphicRequest : ServiceRequest {
        
        private string graphicIdField;
        
        private string graphicTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GraphicId {
            get {
                return this.graphicIdField;
            }
            set {
                this.graphicIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GraphicType {
            get {
                return this.graphicTypeField;
            }
            set {
                this.graphicTypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGraphicResponse))]
    public class ServiceResponse {
        
        private int statusCodeField;
        
        private bool statusCodeFieldSpecified;
        
        private string statusMessageField;
        
        private string xmlDataField;
        
        public int StatusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusCodeSpecified {
            get {
                return this.statusCodeFieldSpecified;
            }
            set {
                this.statusCodeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string StatusMessage {
            get {
                return this.statusMessageField;
            }
            set {
                this.statusMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string XmlData {
            get {
                return this.xmlDataField;
            }
            set {
                this.xmlDataField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.CoreContent.Common")]
    public class GetGraphicResponse : ServiceResponse {
    }
}
