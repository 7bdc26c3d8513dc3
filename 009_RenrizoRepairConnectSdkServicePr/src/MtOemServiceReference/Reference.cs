/*
 * Calls a SOAP web service over HTTP and defines the request and response types it exchanges. Each
 * operation is a synchronous method plus a Begin/End pair, and all three hand the single request
 * object to the SoapHttpClientProtocol base. That base serializes the object with XmlSerializer,
 * posts it to Url with the action string from the method's attribute, and reads the reply back
 * into a ServiceResponse subclass. Every request derives from ServiceRequest and every reply from
 * ServiceResponse, and the XmlInclude lists on the proxy and both bases let the serializer handle
 * the derived types. Value-type fields are sent only while their Specified flag is true.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtOemServiceReference {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Calls made on one instance share its Url and the other connection settings it inherits from
    /// SoapHttpClientProtocol, such as Timeout and Credentials. The two XmlInclude attributes
    /// register the base types with the serializer that every operation here uses.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicMtOemService", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceRequest))]
    public class MtOemService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Only sets the default endpoint. Url is read at each call, so assigning a new Url after
        /// construction redirects every later call made with this instance.
        /// </summary>
        public MtOemService() {
            this.Url = "http://meds.example/Core/MtOemService.svc";
        }

        /// <summary>
        /// Document/literal, wrapped: the request is written as an element named request inside a
        /// wrapper element named after the operation, and the first argument becomes the SOAPAction
        /// header. Every operation below repeats this shape with its own action, name and types.
        /// IsNullable on the return means a nil reply element is read as null rather than as an
        /// empty object.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetOemCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetOemCodesResponse GetOemCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetOemCodesRequest request) {
            // Invoke finds this operation's metadata by the string name, so the string must match
            // the C# method name exactly. The call blocks until the reply arrives. A SOAP fault is
            // thrown as SoapException and a transport failure as WebException, so neither shows up
            // as a status code.
            object[] results = this.Invoke("GetOemCodes", new object[] {
                        request});
            // Index 0 holds the return value, and no out parameters follow it. A nil reply casts
            // to null, so check for null before reading StatusCode or XmlData.
            return ((GetOemCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. The callback runs when the reply is in, and
        /// asyncState comes back on the returned IAsyncResult so the caller can tell calls apart.
        /// </summary>
        public System.IAsyncResult BeginGetOemCodes(GetOemCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOemCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Pass the IAsyncResult from BeginGetOemCodes on this same instance. This waits if the
        /// call is still running, and any fault or transport error from the call is thrown here,
        /// not from Begin.
        /// </summary>
        public GetOemCodesResponse EndGetOemCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetOemCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// The method and its request type are named differently: GetFaultCodeDetails takes a
        /// GetOemFaultCodeDetailsRequest, which names the fault code as a string, and returns
        /// GetFaultCodeDetailsResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetFaultCodeDetails", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFaultCodeDetailsResponse GetFaultCodeDetails([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetOemFaultCodeDetailsRequest request) {
            // Same blocking call as GetOemCodes. The string must match this method's own name,
            // because Invoke looks the operation up by it.
            object[] results = this.Invoke("GetFaultCodeDetails", new object[] {
                        request});
            return ((GetFaultCodeDetailsResponse)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start for GetFaultCodeDetails; call EndGetFaultCodeDetails to collect the
        /// result or the error.
        /// </summary>
        public System.IAsyncResult BeginGetFaultCodeDetails(GetOemFaultCodeDetailsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFaultCodeDetails", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFaultCodeDetailsResponse EndGetFaultCodeDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFaultCodeDetailsResponse)(results[0]));
        }
        
        /// <summary>
        /// Takes a numeric fault code id and a vehicle id, and answers with its own
        /// GetOemFromUniqueFaultCodeIdResponse, which adds nothing to ServiceResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetOemFromUniqueFaultCodeId", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetOemFromUniqueFaultCodeIdResponse GetOemFromUniqueFaultCodeId([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetOemFromUniqueFaultCodeIdRequest request) {
            object[] results = this.Invoke("GetOemFromUniqueFaultCodeId", new object[] {
                        request});
            return ((GetOemFromUniqueFaultCodeIdResponse)(results[0]));
        }
        
        /// <summary>
        /// Begin/End pair for the same operation. The callback may run on a different thread from
        /// the one that called Begin.
        /// </summary>
        public System.IAsyncResult BeginGetOemFromUniqueFaultCodeId(GetOemFromUniqueFaultCodeIdRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOemFromUniqueFaultCodeId", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetOemFromUniqueFaultCodeIdResponse EndGetOemFromUniqueFaultCodeId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetOemFromUniqueFaultCodeIdResponse)(results[0]));
        }
        
        /// <summary>
        /// From here on, every operation returns the shared GetFacetResponse, so a reply object
        /// alone does not say which operation produced it. Keep track of that on the caller's side.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetComponents", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetComponents([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetComponentsRequest request) {
            object[] results = this.Invoke("GetComponents", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Begin/End for GetComponents. As with every async pair here, calling End is the only way
        /// to learn whether the call failed.
        /// </summary>
        public System.IAsyncResult BeginGetComponents(GetComponentsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetComponents", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetComponents(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// GetDescription and GetTestingStepsForFaultCode both take GetFacetDtcRequest, so one
        /// request object, with its ApplyXslt choice, can be passed to either.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetDescription", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetDescription([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetDtcRequest request) {
            object[] results = this.Invoke("GetDescription", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDescription(GetFacetDtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDescription", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetDescription(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// GetConnector, GetLocator, GetRemoveInstall, GetSpecification and
        /// GetTestingStepsForComponent all take GetFacetComponentRequest. The same instance can be
        /// sent to each of these five in turn to ask each operation about the same ids.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetConnector", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetConnector([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetConnector", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetConnector(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetConnector", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetConnector(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Same request type and reply type as GetConnector; only the action string and operation
        /// name differ. The compiler therefore cannot catch a call to the wrong one of these five.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetLocator", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetLocator([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetLocator", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLocator(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLocator", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetLocator(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Another GetFacetComponentRequest operation. The request is serialized during each call,
        /// so changing it between synchronous calls to these methods changes what the next call
        /// sends.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetRemoveInstall", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetRemoveInstall([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetRemoveInstall", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetRemoveInstall(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRemoveInstall", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetRemoveInstall(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// GetSpecification follows the same pattern. The reply content for all five component
        /// operations comes back only through the inherited XmlData string and status fields.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetSpecification", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetSpecification([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetSpecification", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetSpecification(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSpecification", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetSpecification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// GetWiringParents sends only the base fields plus a vehicle id; there is no fault code or
        /// component to set.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetWiringParents", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetWiringParents([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetWiringParentsRequest request) {
            object[] results = this.Invoke("GetWiringParents", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetWiringParents(GetWiringParentsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetWiringParents", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetWiringParents(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// GetWiringComponent identifies a component by ComponentId and vehicle, but it uses its
        /// own request type, so a GetFacetComponentRequest cannot be passed here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetWiringComponent", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetWiringComponent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetWiringComponentRequest request) {
            object[] results = this.Invoke("GetWiringComponent", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetWiringComponent(GetWiringComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetWiringComponent", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetWiringComponent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Takes the same GetFacetDtcRequest as GetDescription. Set UniqueFaultCodeIdSpecified and
        /// UniqueVehicleIdSpecified, or those ids are left out of the call.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetTestingStepsForFaultCode", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetTestingStepsForFaultCode([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetDtcRequest request) {
            object[] results = this.Invoke("GetTestingStepsForFaultCode", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTestingStepsForFaultCode(GetFacetDtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTestingStepsForFaultCode", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetTestingStepsForFaultCode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Component-level counterpart of GetTestingStepsForFaultCode, taking
        /// GetFacetComponentRequest. It is the last operation, and any new operation follows this
        /// same attribute, Invoke and Begin/End shape.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtOemService/GetTestingStepsForComponent", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetTestingStepsForComponent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            object[] results = this.Invoke("GetTestingStepsForComponent", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTestingStepsForComponent(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTestingStepsForComponent", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetTestingStepsForComponent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
    }

    /// <summary>
    /// Base of every request in this file. Its members are written in the Renrizo.Services.Common
    /// namespace and come before subclass members, which use their own namespace. A subclass
    /// missing from the XmlInclude list cannot be serialized where ServiceRequest is expected.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOemCodesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWiringComponentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetComponentsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetComponentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetDtcRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOemFromUniqueFaultCodeIdRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOemFaultCodeDetailsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWiringParentsRequest))]
    public class ServiceRequest {
        
        /// <summary>
        /// Backing fields for the two strings every request carries. Neither has a Specified flag,
        /// because null already marks a missing value.
        /// </summary>
        private string sessionTicketField;

        private string vehicleTypeField;

        /// <summary>
        /// IsNullable means a null ticket is still written, as an empty element marked xsi:nil,
        /// rather than left out.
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
        /// Also written as nil when null. Every operation receives it, because every request type
        /// inherits it.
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
    /// Body for GetOemCodes, adding only a vehicle id to the base fields.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetOemCodesRequest : ServiceRequest {
        
        private int uniqueVehicleIdField;

        /// <summary>
        /// Starts false, so a new request leaves UniqueVehicleId out until the caller sets this
        /// flag to true.
        /// </summary>
        private bool uniqueVehicleIdFieldSpecified;

        /// <summary>
        /// Setting only this value has no effect on the wire. With UniqueVehicleId = 42 and
        /// UniqueVehicleIdSpecified still false, XmlSerializer drops the element and the service
        /// gets no vehicle id.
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
        /// XmlIgnore keeps the flag itself out of the XML. XmlSerializer still finds it through the
        /// member-name-plus-Specified pattern and uses it to decide whether to write
        /// UniqueVehicleId.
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
    /// Shape of every reply: status fields plus a string payload. The four XmlInclude types are the
    /// only subclasses the serializer can read where a ServiceResponse is expected; an xsi:type
    /// naming any other type fails to deserialize.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOemCodesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOemFromUniqueFaultCodeIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFaultCodeDetailsResponse))]
    public class ServiceResponse {
        
        private int statusCodeField;

        /// <summary>
        /// Set by the serializer when it reads a reply: true only if a StatusCode element was
        /// present.
        /// </summary>
        private bool statusCodeFieldSpecified;

        private string statusMessageField;

        private RequestValidationStatus validationStatusField;

        private bool validationStatusFieldSpecified;

        private string xmlDataField;

        /// <summary>
        /// Read this together with StatusCodeSpecified. A missing element and an explicit 0 both
        /// leave StatusCode at 0, and only the flag tells them apart.
        /// </summary>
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

        /// <summary>
        /// A nil element reads as null, so handle null as well as text.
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
        /// Holds the default RequestValidationStatus value when the element is missing.
        /// ValidationStatusSpecified says whether the reply actually set it.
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
        /// Read as the element's text and kept as a string; nothing in these classes parses it. The
        /// four response subclasses declare no members, so this string and the status fields are
        /// everything an operation returns.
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
    /// Declares nothing of its own. It differs from ServiceResponse only in type name and
    /// namespace, and it is what the ten facet operations return.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFacetResponse : ServiceResponse {
    }
    
    /// <summary>
    /// Returned only by GetOemFromUniqueFaultCodeId; it has no members beyond the base.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetOemFromUniqueFaultCodeIdResponse : ServiceResponse {
    }
    
    /// <summary>
    /// Returned only by GetOemCodes; it has no members beyond the base.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetOemCodesResponse : ServiceResponse {
    }
    
    /// <summary>
    /// Returned only by GetFaultCodeDetails; it has no members beyond the base.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFaultCodeDetailsResponse : ServiceResponse {
    }
}
