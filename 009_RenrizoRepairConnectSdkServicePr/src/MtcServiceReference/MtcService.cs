/*
 * Calls a remote SOAP service over HTTP, with one synchronous method and one Begin/End pair per
 * operation, each sending one request object and returning one response object. Requests derive
 * from ServiceRequest, which adds a session ticket and vehicle type to the keys each operation
 * takes: a year for GetMakes, a make and year for GetModels, a model for GetEngines, a VIN for
 * DecodeVin, all four IDs for GetUniqueVehicleIdFromMtc, and nothing more for GetYears. Responses
 * derive from ServiceResponse and carry a status, a validation status and the result as an XML
 * string. Integer keys are serialized only when their paired Specified flag is true.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtcServiceReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <summary>
    /// SoapHttpClientProtocol supplies the HTTP transport, SOAP envelope building and XmlSerializer
    /// mapping, so this class only declares the operations. DebuggerStepThrough makes the debugger
    /// step over these wrappers, and the XmlInclude attributes register the request and response
    /// base types with the serializer used for each call. An instance carries its own Url and other
    /// transport settings, and these apply to every call made through it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicMtc", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceRequest))]
    public class MtcService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Sets a fixed default endpoint; assign Url after construction to send calls elsewhere,
        /// since Invoke and BeginInvoke post to whatever Url holds at the moment of the call.
        /// </summary>
        public MtcService() {
            this.Url = "http://vehicle-identification.example/VehicleIdentification/MtcService.svc";
        }
        
        /// <summary>
        /// The SOAPAction value plus the wrapped, literal style mean the request is written inside
        /// an element named for the operation in the request namespace, and the reply is read from
        /// the response namespace; IsNullable=true lets a null request go out as an xsi:nil element
        /// instead of being dropped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtcService/GetMakes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetMakesResponse GetMakes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetMakesRequest request) {
            // Invoke serializes the arguments array into the SOAP body in parameter order, posts
            // it synchronously and deserializes the reply; a SOAP fault from the server surfaces
            // as a SoapException, not as a response object.
            object[] results = this.Invoke("GetMakes", new object[] {
                        request});
            // Invoke puts the return value first in its results array, so element 0 is the
            // deserialized response, which is null when the reply element is nil.
            return ((GetMakesResponse)(results[0]));
        }
        
        /// <summary>
        /// Starts the same GetMakes call without blocking; callback runs when the reply arrives,
        /// and asyncState is handed back through the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetMakes(GetMakesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMakes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult from BeginGetMakes; it waits if the call has not
        /// finished, rethrows any fault or transport error from it, then unpacks element 0 as
        /// GetMakes does.
        /// </summary>
        public GetMakesResponse EndGetMakes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetMakesResponse)(results[0]));
        }
        
        /// <summary>
        /// Same call shape as GetMakes, keyed on the make and year IDs in GetModelsRequest.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtcService/GetModels", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetModelsResponse GetModels([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetModelsRequest request) {
            // The name passed to Invoke must match the method it sits in, because Invoke finds the
            // SOAP mapping for the call by that method name.
            object[] results = this.Invoke("GetModels", new object[] {
                        request});
            return ((GetModelsResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetModels(GetModelsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetModels", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginGetModels the way EndGetMakes pairs with BeginGetMakes.
        /// </summary>
        public GetModelsResponse EndGetModels(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetModelsResponse)(results[0]));
        }
        
        /// <summary>
        /// GetYears sends only the session ticket and vehicle type inherited from ServiceRequest,
        /// since GetYearsRequest adds no keys.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtcService/GetYears", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetYearsResponse GetYears([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetYearsRequest request) {
            object[] results = this.Invoke("GetYears", new object[] {
                        request});
            return ((GetYearsResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetYears(GetYearsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetYears", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetYearsResponse EndGetYears(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetYearsResponse)(results[0]));
        }
        
        /// <summary>
        /// GetEngines sends one model ID; if ModelIdSpecified is left false, the request carries no
        /// ModelId element at all.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtcService/GetEngines", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetEnginesResponse GetEngines([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetEnginesRequest request) {
            object[] results = this.Invoke("GetEngines", new object[] {
                        request});
            return ((GetEnginesResponse)(results[0]));
        }
        
        /// <summary>
        /// Like every Begin method here, it returns at once; the reply is obtained only by passing
        /// this IAsyncResult to the matching End method.
        /// </summary>
        public System.IAsyncResult BeginGetEngines(GetEnginesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetEngines", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetEnginesResponse EndGetEngines(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetEnginesResponse)(results[0]));
        }
        
        /// <summary>
        /// DecodeVin sends the VIN as a string element, nil when Vin is null, and returns the
        /// outcome in a DecodeVinResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtcService/DecodeVin", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DecodeVinResponse DecodeVin([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] DecodeVinRequest request) {
            object[] results = this.Invoke("DecodeVin", new object[] {
                        request});
            return ((DecodeVinResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginDecodeVin(DecodeVinRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DecodeVin", new object[] {
                        request}, callback, asyncState);
        }
        
        public DecodeVinResponse EndDecodeVin(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DecodeVinResponse)(results[0]));
        }
        
        /// <summary>
        /// GetUniqueVehicleIdFromMtc takes engine, make, model and year IDs together; each is sent
        /// only if its Specified flag is set, so a partly filled request reaches the server with
        /// the unset elements absent, not as zeros.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtcService/GetUniqueVehicleIdFromMtc", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetUniqueVehicleIdFromMtcResponse GetUniqueVehicleIdFromMtc([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetUniqueVehicleIdFromMtcRequest request) {
            object[] results = this.Invoke("GetUniqueVehicleIdFromMtc", new object[] {
                        request});
            return ((GetUniqueVehicleIdFromMtcResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUniqueVehicleIdFromMtc(GetUniqueVehicleIdFromMtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUniqueVehicleIdFromMtc", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetUniqueVehicleIdFromMtcResponse EndGetUniqueVehicleIdFromMtc(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetUniqueVehicleIdFromMtcResponse)(results[0]));
        }
    }
    
    /// <summary>
    /// Base of every request type. XmlType places the elements it declares, SessionTicket and
    /// VehicleType, in its own data-contract namespace, while subclasses put their elements in a
    /// different one, so moving a property between base and subclass changes its namespace on the
    /// wire. The XmlInclude list lets the serializer accept each subclass where a ServiceRequest is
    /// expected and write the matching xsi:type; a new request type needs an entry here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DecodeVinRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetYearsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModelsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMakesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEnginesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUniqueVehicleIdFromMtcRequest))]
    public class ServiceRequest {
        
        private string sessionTicketField;
        
        private string vehicleTypeField;
        
        /// <summary>
        /// Sent in every request; IsNullable=true makes a null ticket go out as an element marked
        /// xsi:nil rather than being left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SessionTicket {
            get {
                return this.sessionTicketField;
            }
            set {
                this.sessionTicketField = value;
            }
        }
        
        /// <summary>
        /// Also part of every operation's request because it is declared on the base type, and sent
        /// as nil when unset.
        /// </summary>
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
    
    /// <summary>
    /// Request for GetMakes, carrying a year ID.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetMakesRequest : ServiceRequest {
        
        private int yearIdField;
        
        /// <summary>
        /// Backing field for YearIdSpecified; it starts false, so a new request omits YearId until
        /// the flag is set.
        /// </summary>
        private bool yearIdFieldSpecified;
        
        /// <summary>
        /// Serialized only when YearIdSpecified is true: setting YearId = 2 alone sends no YearId
        /// element, while also setting YearIdSpecified = true sends YearId with value 2.
        /// </summary>
        public int YearId {
            get {
                return this.yearIdField;
            }
            set {
                this.yearIdField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; XmlSerializer finds it by the property
        /// name plus Specified, and on deserialization sets it true when the element was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YearIdSpecified {
            get {
                return this.yearIdFieldSpecified;
            }
            set {
                this.yearIdFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Base of every response type, with the same namespace split as ServiceRequest. Every response
    /// subclass is empty, so all reply data arrives through the members declared here, and the
    /// XmlInclude list lets the serializer map each subclass onto them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMakesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetYearsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModelsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DecodeVinResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEnginesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUniqueVehicleIdFromMtcResponse))]
    public class ServiceResponse {
        
        private int statusCodeField;
        
        private bool statusCodeFieldSpecified;
        
        private string statusMessageField;
        
        private RequestValidationStatus validationStatusField;
        
        private bool validationStatusFieldSpecified;
        
        private string xmlDataField;
        
        /// <summary>
        /// Non-nullable int: when the reply has no StatusCode element it stays 0, so check
        /// StatusCodeSpecified before treating 0 as a real code.
        /// </summary>
        public int StatusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        /// <summary>
        /// Set true by the serializer only when StatusCode was present in the reply.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusCodeSpecified {
            get {
                return this.statusCodeFieldSpecified;
            }
            set {
                this.statusCodeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Null both when the element is absent and when it is sent as nil.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string StatusMessage {
            get {
                return this.statusMessageField;
            }
            set {
                this.statusMessageField = value;
            }
        }
        
        /// <summary>
        /// Its presence is tracked by ValidationStatusSpecified; an absent element leaves the
        /// type's default value here.
        /// </summary>
        public RequestValidationStatus ValidationStatus {
            get {
                return this.validationStatusField;
            }
            set {
                this.validationStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidationStatusSpecified {
            get {
                return this.validationStatusFieldSpecified;
            }
            set {
                this.validationStatusFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Holds the operation's result as one XML string; the proxy does not parse it, so callers
        /// deserialize it themselves into the shape that operation returns.
        /// </summary>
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
    
    /// <summary>
    /// Response types add no members; each one gives its operation a distinct return type that the
    /// base's XmlInclude list registers, and all data is read through ServiceResponse.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetMakesResponse : ServiceResponse {
    }
    
    /// <summary>
    /// Request for GetModels; both IDs follow the Specified-flag rule, so a caller who fills only
    /// MakeId and MakeIdSpecified sends a request with no YearId element.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetModelsRequest : ServiceRequest {
        
        private int makeIdField;
        
        private bool makeIdFieldSpecified;
        
        private int yearIdField;
        
        private bool yearIdFieldSpecified;
        
        public int MakeId {
            get {
                return this.makeIdField;
            }
            set {
                this.makeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MakeIdSpecified {
            get {
                return this.makeIdFieldSpecified;
            }
            set {
                this.makeIdFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Declared after MakeId, so YearId follows MakeId in the XML; XmlSerializer writes
        /// elements in declaration order, after the inherited SessionTicket and VehicleType.
        /// </summary>
        public int YearId {
            get {
                return this.yearIdField;
            }
            set {
                this.yearIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YearIdSpecified {
            get {
                return this.yearIdFieldSpecified;
            }
            set {
                this.yearIdFieldSpecified = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetModelsResponse : ServiceResponse {
    }
    
    /// <summary>
    /// No fields of its own: a GetYears request holds only SessionTicket and VehicleType.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetYearsRequest : ServiceRequest {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetYearsResponse : ServiceResponse {
    }
    
    /// <summary>
    /// Request for GetEngines, keyed on one model ID.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetEnginesRequest : ServiceRequest {
        
        private int modelIdField;
        
        private bool modelIdFieldSpecified;
        
        /// <summary>
        /// ModelIdSpecified must also be set to true, or this value is never sent.
        /// </summary>
        public int ModelId {
            get {
                return this.modelIdField;
            }
            set {
                this.modelIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModelIdSpecified {
            get {
                return this.modelIdFieldSpecified;
            }
            set {
                this.modelIdFieldSpecified = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetEnginesResponse : ServiceResponse {
    }
    
    /// <summary>
    /// The only request type keyed on a string rather than integer IDs, so it has no Specified
    /// flag.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class DecodeVinRequest : ServiceRequest {
        
        private string vinField;
        
        /// <summary>
        /// A null Vin is sent as a nil element; the proxy applies no length or format check to the
        /// string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Vin {
            get {
                return this.vinField;
            }
            set {
                this.vinField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class DecodeVinResponse : ServiceResponse {
    }
    
    /// <summary>
    /// Carries all four IDs; the properties are declared in alphabetical order, which is also their
    /// element order on the wire, so reordering them changes the request XML.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetUniqueVehicleIdFromMtcRequest : ServiceRequest {
        
        private int engineIdField;
        
        private bool engineIdFieldSpecified;
        
        private int makeIdField;
        
        private bool makeIdFieldSpecified;
        
        private int modelIdField;
        
        private bool modelIdFieldSpecified;
        
        private int yearIdField;
        
        private bool yearIdFieldSpecified;
        
        /// <summary>
        /// Each of these four values needs its own Specified flag set to true; a flag left false
        /// omits that element even when the value is non-zero.
        /// </summary>
        public int EngineId {
            get {
                return this.engineIdField;
            }
            set {
                this.engineIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EngineIdSpecified {
            get {
                return this.engineIdFieldSpecified;
            }
            set {
                this.engineIdFieldSpecified = value;
            }
        }
        
        public int MakeId {
            get {
                return this.makeIdField;
            }
            set {
                this.makeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MakeIdSpecified {
            get {
                return this.makeIdFieldSpecified;
            }
            set {
                this.makeIdFieldSpecified = value;
            }
        }
        
        public int ModelId {
            get {
                return this.modelIdField;
            }
            set {
                this.modelIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModelIdSpecified {
            get {
                return this.modelIdFieldSpecified;
            }
            set {
                this.modelIdFieldSpecified = value;
            }
        }
        
        public int YearId {
            get {
                return this.yearIdField;
            }
            set {
                this.yearIdField = value;
            }
        }
        
        /// <summary>
        /// Same rule as the other flags: ignored as XML, read by the serializer to decide whether
        /// YearId is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YearIdSpecified {
            get {
                return this.yearIdFieldSpecified;
            }
            set {
                this.yearIdFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Empty like the other response types; the reply to GetUniqueVehicleIdFromMtc is read entirely
    /// through ServiceResponse members, with XmlData holding the result.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.VIS.Mtc.Common")]
    public class GetUniqueVehicleIdFromMtcResponse : ServiceResponse {
    }
}
