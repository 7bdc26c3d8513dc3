namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicMtObdiiService", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceResponse))]
    public class MtObdiiService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public MtObdiiService() {
            this.Url = "http://obdii-service.example/Core/MtObdiiService.svc";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetSystemIdCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetSystemIdCodesResponse GetSystemIdCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetSystemIdCodesRequest request) {
            object[] results = this.Invoke("GetSystemIdCodes", new object[] {
                        request});
            return ((GetSystemIdCodesResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetSystemIdCodes(GetSystemIdCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSystemIdCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetSystemIdCodesResponse EndGetSystemIdCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetSystemIdCodesResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetTroubleCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetTroubleCodesResponse GetTroubleCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetTroubleCodesRequest request) {
            object[] results = this.Invoke("GetTroubleCodes", new object[] {
                        request});
            return ((GetTroubleCodesResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetTroubleCodes(GetTroubleCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTroubleCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetTroubleCodesResponse EndGetTroubleCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetTroubleCodesResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetFaultCodeDetails", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFaultCodeDetailsResponse GetFaultCodeDetails([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetObdiiFaultCodeDetailsRequest request) {
            object[] results = this.Invoke("GetFaultCodeDetails", new object[] {
                        request});
            return ((GetFaultCodeDetailsResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetFaultCodeDetails(GetObdiiFaultCodeDetailsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFaultCodeDetails", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFaultCodeDetailsResponse EndGetFaultCodeDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFaultCodeDetailsResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetObdiiFromUniqueFaultCode" +
            "Id", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetObdiiFromUniqueFaultCodeIdResponse GetObdiiFromUniqueFaultCodeId([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetObdiiFromUniqueFaultCodeIdRequest request) {
            object[] results = this.Invoke("GetObdiiFromUniqueFaultCodeId", new object[] {
                        request});
            return ((GetObdiiFromUniqueFaultCodeIdResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetObdiiFromUniqueFaultCodeId(GetObdiiFromUniqueFaultCodeIdRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetObdiiFromUniqueFaultCodeId", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetObdiiFromUniqueFaultCodeIdResponse EndGetObdiiFromUniqueFaultCodeId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetObdiiFromUniqueFaultCodeIdResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetComponents", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetComponents([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetComponentsRequest request) {
            object[] results = this.Invoke("GetComponents", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetComponents(GetComponentsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetComponents", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetComponents(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetDescription", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetDescription([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetDtcRequest request) {
            object[] results = this.Invoke("GetDescription", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDescription(GetFacetDtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDescription", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetDescription(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetConnector", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetConnector([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetConnector", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetConnector(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetConnector", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetConnector(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetLocator", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetLocator([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetLocator", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetLocator(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLocator", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetLocator(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetRemoveInstall", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetRemoveInstall([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetRemoveInstall", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRemoveInstall(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRemoveInstall", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetRemoveInstall(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetSpecification", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetSpecification([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetSpecification", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetSpecification(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSpecification", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetSpecification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetWiringParents", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetWiringParents([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetWiringParentsRequest request) {
            object[] results = this.Invoke("GetWiringParents", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetWiringParents(GetWiringParentsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetWiringParents", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetWiringParents(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetWiringComponent", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetWiringComponent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetWiringComponentRequest request) {
            object[] results = this.Invoke("GetWiringComponent", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetWiringComponent(GetWiringComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetWiringComponent", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetWiringComponent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetTestingStepsForFaultCode", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetTestingStepsForFaultCode([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetDtcRequest request) {
            object[] results = this.Invoke("GetTestingStepsForFaultCode", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetTestingStepsForFaultCode(GetFacetDtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTestingStepsForFaultCode", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetTestingStepsForFaultCode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtObdiiService/GetTestingStepsForComponen" +
            "t", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetTestingStepsForComponent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetTestingStepsForComponent", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetTestingStepsForComponent(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTestingStepsForComponent", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetFacetResponse EndGetTestingStepsForComponent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetObdiiFromUniqueFaultCodeIdRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetObdiiFaultCodeDetailsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetComponentsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWiringComponentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetDtcRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSystemIdCodesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTroubleCodesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWiringParentsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetComponentRequest))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    public class ServiceRequest {
        
        private string sessionTicketField;
        
        private string vehicleTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SessionTicket {
            get {
                return this.sessionTicketField;
            }
            set {
                this.sessionTicketField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string VehicleType {
            get {
                return this.vehicleTypeField;
            }
            set {
                this.vehicleTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSystemIdCodesRequest : ServiceRequest {
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFaultCodeDetailsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSystemIdCodesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetObdiiFromUniqueFaultCodeIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTroubleCodesResponse))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    public class ServiceResponse {
        
        private int statusCodeField;
        
        private bool statusCodeFieldSpecified;
        
        private string statusMessageField;
        
        private RequestValidationStatus validationStatusField;
        
        private bool validationStatusFieldSpecified;
        
        private string xmlDataField;
        
        /// <remarks/>
        public int StatusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusCodeSpecified {
            get {
                return this.statusCodeFieldSpecified;
            }
            set {
                this.statusCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string StatusMessage {
            get {
                return this.statusMessageField;
            }
            set {
                this.statusMessageField = value;
            }
        }
        
        /// <remarks/>
        public RequestValidationStatus ValidationStatus {
            get {
                return this.validationStatusField;
            }
            set {
                this.validationStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidationStatusSpecified {
            get {
                return this.validationStatusFieldSpecified;
            }
            set {
                this.validationStatusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFacetResponse : ServiceResponse {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetObdiiFromUniqueFaultCodeIdResponse : ServiceResponse {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFaultCodeDetailsResponse : ServiceResponse {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetTroubleCodesResponse : ServiceResponse {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSystemIdCodesResponse : ServiceResponse {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetWiringComponentRequest : ServiceRequest {
        
        private int componentIdField;
        
        private bool componentIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetWiringParentsRequest : ServiceRequest {
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFacetComponentRequest : ServiceRequest {
        
        private bool applyXsltField;
        
        private bool applyXsltFieldSpecified;
        
        private int componentIdField;
        
        private bool componentIdFieldSpecified;
        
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
