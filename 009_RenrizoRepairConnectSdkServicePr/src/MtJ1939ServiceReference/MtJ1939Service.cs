/*
 * Defines a SOAP client for a remote service, plus the request and response classes that
 * XmlSerializer maps to its messages. Each operation on MtJ1939Service comes as a blocking method
 * and a Begin/End pair. All three hand the single request object to the SoapHttpClientProtocol
 * base, which serializes it into a wrapped, literal SOAP body, posts it to Url and turns the first
 * result back into the declared response type. Every request derives from ServiceRequest and every
 * response from ServiceResponse, whose status fields and XmlData string carry all returned
 * content. Numeric and boolean request values go on the wire only when their matching Specified
 * flag is true.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtJ1939ServiceReference {
    using System.Xml.Serialization;
    using System.Web.Services;
    using Renrizo.RepairConnect.Sdk.ServiceProxy;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <summary>
    /// The debugger steps over these members. The XmlInclude attributes register the two base
    /// message types with the serializer built for this client, so it can handle them wherever they
    /// appear. The binding name and namespace name the SOAP binding that the operations below
    /// belong to.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicMtJ1939Service", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceRequest))]
    public class MtJ1939Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Only the default endpoint is set here. Callers can assign Url, and other base-class
        /// settings such as Timeout or Credentials, before the first call; a call uses whatever the
        /// properties hold when it starts.
        /// </summary>
        public MtJ1939Service() {
            this.Url = "http://meds.renrizo.example/Core/MtJ1939Service.svc";
        }
        
        /// <summary>
        /// The first attribute argument is the SOAPAction header sent with the call. Wrapped means
        /// the request object is written inside an element named after the operation in
        /// RequestNamespace, and the reply is read from a matching wrapper in ResponseNamespace.
        /// Literal means the types are written by their XML schema mapping, not SOAP encoding.
        /// IsNullable on the parameter means a null request is sent as a nil element, not left out.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetSaCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetSaCodesResponse GetSaCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetSaCodesRequest request) {
            // The string passed to Invoke must equal this C# method's name, because the base class
            // uses it to find this method's SOAP metadata. Renaming the method without changing
            // the string makes every call fail. The call blocks until the reply arrives. A SOAP
            // fault from the server surfaces as a SoapException, and a transport failure as a
            // WebException.
            object[] results = this.Invoke("GetSaCodes", new object[] {
                        request});
            // Index 0 holds the deserialized return element. Because the return is marked
            // IsNullable, a nil response element comes back as null, so callers should check for
            // null before reading status fields.
            return ((GetSaCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// This starts the same GetSaCodes exchange without blocking. It reuses the metadata of the
        /// synchronous method through the shared operation name. The callback runs when the reply
        /// is complete. asyncState is handed back unchanged through IAsyncResult.AsyncState, so a
        /// caller can use it to tell concurrent calls apart.
        /// </summary>
        public System.IAsyncResult BeginGetSaCodes(GetSaCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSaCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// This must receive the IAsyncResult returned by BeginGetSaCodes. It blocks if the call is
        /// still running. Any SOAP fault or transport error raised during the call is thrown here
        /// rather than from the Begin method.
        /// </summary>
        public GetSaCodesResponse EndGetSaCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetSaCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// GetSpnCodesRequest adds SaCode on top of the vehicle id that GetSaCodesRequest carries.
        /// GetJ1939FmiCodesRequest then adds SpnCode, and GetJ1939FaultCodeDetailsRequest adds
        /// FmiCode, so these four request types form a growing chain of code values.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetSpnCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetSpnCodesResponse GetSpnCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetSpnCodesRequest request) {
            // This is the same Invoke pattern as GetSaCodes. The operation name string is the only
            // thing that selects the server operation and the SOAP metadata.
            object[] results = this.Invoke("GetSpnCodes", new object[] {
                        request});
            // The cast succeeds only when the deserialized element maps to GetSpnCodesResponse. A
            // nil element yields null.
            return ((GetSpnCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// The asynchronous form shares the operation name with GetSpnCodes. Pair each call with
        /// exactly one EndGetSpnCodes.
        /// </summary>
        public System.IAsyncResult BeginGetSpnCodes(GetSpnCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSpnCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// This rethrows any error from the asynchronous call and otherwise returns the response or
        /// null, like the blocking method.
        /// </summary>
        public GetSpnCodesResponse EndGetSpnCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetSpnCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// The operation and the wrapper element are named GetFmiCodes, while the request class is
        /// GetJ1939FmiCodesRequest. The class name never appears on the wire, so the two names can
        /// differ without effect.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetFmiCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFmiCodesResponse GetFmiCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1939FmiCodesRequest request) {
            // The name passed to Invoke is the method name GetFmiCodes, not the request class
            // name.
            object[] results = this.Invoke("GetFmiCodes", new object[] {
                        request});
            return ((GetFmiCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// This must be paired with EndGetFmiCodes on the same IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetFmiCodes(GetJ1939FmiCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFmiCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFmiCodesResponse EndGetFmiCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFmiCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// This operation takes the full set of code values from GetJ1939FaultCodeDetailsRequest.
        /// Any value whose Specified flag is false is left out of the body entirely.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetFaultCodeDetails", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFaultCodeDetailsResponse GetFaultCodeDetails([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1939FaultCodeDetailsRequest request) {
            // This sends the request and blocks for the reply, as in the methods above.
            object[] results = this.Invoke("GetFaultCodeDetails", new object[] {
                        request});
            return ((GetFaultCodeDetailsResponse)(results[0]));
        }
        
        /// <summary>
        /// This starts the fault-code-details call without blocking. Its result is read with
        /// EndGetFaultCodeDetails.
        /// </summary>
        public System.IAsyncResult BeginGetFaultCodeDetails(GetJ1939FaultCodeDetailsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFaultCodeDetails", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFaultCodeDetailsResponse EndGetFaultCodeDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFaultCodeDetailsResponse)(results[0]));
        }
        
        /// <summary>
        /// The SOAPAction string is split across two literals joined with an empty string. The
        /// concatenated value is identical to the single-literal form used by the other operations.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetJ1939FromUniqueFaultCodeId" +
            "", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetJ1939FromUniqueFaultCodeIdResponse GetJ1939FromUniqueFaultCodeId([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1939FromUniqueFaultCodeIdRequest request) {
            // The request carries UniqueFaultCodeId and UniqueVehicleId. The operation name given
            // here must match this method's name.
            object[] results = this.Invoke("GetJ1939FromUniqueFaultCodeId", new object[] {
                        request});
            return ((GetJ1939FromUniqueFaultCodeIdResponse)(results[0]));
        }
        
        /// <summary>
        /// This is the asynchronous counterpart of GetJ1939FromUniqueFaultCodeId and returns
        /// immediately.
        /// </summary>
        public System.IAsyncResult BeginGetJ1939FromUniqueFaultCodeId(GetJ1939FromUniqueFaultCodeIdRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetJ1939FromUniqueFaultCodeId", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// This blocks until the matching Begin call finishes and then casts index 0 just as the
        /// synchronous path does.
        /// </summary>
        public GetJ1939FromUniqueFaultCodeIdResponse EndGetJ1939FromUniqueFaultCodeId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetJ1939FromUniqueFaultCodeIdResponse)(results[0]));
        }
        
        /// <summary>
        /// From this operation on, every method returns the shared GetFacetResponse instead of a
        /// type of its own. The only difference between the results is what the server places in
        /// XmlData.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetComponents", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetComponents([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetComponentsRequest request) {
            // GetComponentsRequest has the same two fields as
            // GetJ1939FromUniqueFaultCodeIdRequest. The operation name sent here is what makes the
            // server treat the call differently.
            object[] results = this.Invoke("GetComponents", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// This is the non-blocking form of GetComponents. Complete it with EndGetComponents.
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
        /// GetFacetDtcRequest is shared with GetTestingStepsForFaultCode. It carries an ApplyXslt
        /// flag next to the fault-code and vehicle ids.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetDescription", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetDescription([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetDtcRequest request) {
            // This sends the request and blocks until the description reply arrives.
            object[] results = this.Invoke("GetDescription", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// This starts GetDescription asynchronously. The callback fires when the reply has been
        /// received.
        /// </summary>
        public System.IAsyncResult BeginGetDescription(GetFacetDtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDescription", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetDescription(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// GetFacetComponentRequest is the parameter type for this operation and for GetLocator,
        /// GetRemoveInstall, GetSpecification and GetTestingStepsForComponent. One request object
        /// can be filled once and passed to any of them; only the operation name and SOAPAction
        /// change.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetConnector", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetConnector([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            // This is the same exchange pattern; the string must stay equal to the method name
            // GetConnector.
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
        /// This uses the same request type as GetConnector and differs only in the operation name
        /// and SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetLocator", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetLocator([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            // The reply is deserialized into GetFacetResponse, and the cast below relies on that.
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
        /// This also takes GetFacetComponentRequest. ComponentId and the other ids are sent only
        /// where their Specified flags are set.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetRemoveInstall", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetRemoveInstall([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            // This sends the GetRemoveInstall operation with the shared component request.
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
        /// This is another operation over GetFacetComponentRequest, with the same serialization
        /// rules as GetConnector.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetSpecification", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetSpecification([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            // This blocks until the specification reply arrives or an exception is thrown.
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
        /// GetWiringParentsRequest carries only the vehicle id beyond the base session fields. If
        /// UniqueVehicleIdSpecified is left false, the body holds nothing but SessionTicket and
        /// VehicleType.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetWiringParents", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetWiringParents([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetWiringParentsRequest request) {
            // This invokes GetWiringParents by name and blocks.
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
        /// GetWiringComponentRequest carries ComponentId and UniqueVehicleId but, unlike
        /// GetFacetComponentRequest, has no ApplyXslt or UniqueFaultCodeId.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetWiringComponent", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetWiringComponent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetWiringComponentRequest request) {
            // This sends the wiring-component request and waits for the shared facet response.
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
        /// Like the GetJ1939FromUniqueFaultCodeId attribute, the SOAPAction here is joined from two
        /// literals into one unchanged string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetTestingStepsForFaultCode" +
            "", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetTestingStepsForFaultCode([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetDtcRequest request) {
            // This shares GetFacetDtcRequest with GetDescription, so the same request instance can
            // be reused for both calls.
            object[] results = this.Invoke("GetTestingStepsForFaultCode", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// This starts GetTestingStepsForFaultCode without blocking. The result is read with the
        /// matching End method.
        /// </summary>
        public System.IAsyncResult BeginGetTestingStepsForFaultCode(GetFacetDtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTestingStepsForFaultCode", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetFacetResponse EndGetTestingStepsForFaultCode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// This is the component-based counterpart of GetTestingStepsForFaultCode and takes
        /// GetFacetComponentRequest instead of the DTC request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1939Service/GetTestingStepsForComponent", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetTestingStepsForComponent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetFacetComponentRequest request) {
            // This invokes the operation by its method name and blocks until the reply is
            // complete.
            object[] results = this.Invoke("GetTestingStepsForComponent", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// This is the asynchronous start for GetTestingStepsForComponent.
        /// </summary>
        public System.IAsyncResult BeginGetTestingStepsForComponent(GetFacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTestingStepsForComponent", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// This is the last End method. It rethrows call failures and returns the deserialized
        /// facet response or null.
        /// </summary>
        public GetFacetResponse EndGetTestingStepsForComponent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
    }
    
    /// <summary>
    /// This is the base of every request class. XmlInclude lists each derived request so the
    /// serializer can write or read any of them where this base type is expected, marking the
    /// concrete type with xsi:type. Its XmlType namespace differs from the one on the derived
    /// requests, so the inherited elements and the subclass elements are qualified by different
    /// namespaces.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSaCodesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSpnCodesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetComponentsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetDtcRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetComponentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWiringParentsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWiringComponentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1939FromUniqueFaultCodeIdRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1939FaultCodeDetailsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1939FmiCodesRequest))]
    public class ServiceRequest {
        
        /// <summary>
        /// This is the backing value for SessionTicket, which is copied into every request body
        /// because all request types inherit it.
        /// </summary>
        private string sessionTicketField;
        
        private string vehicleTypeField;
        
        /// <summary>
        /// With IsNullable, a null ticket is written as an element marked nil instead of being left
        /// out, so the server always sees a SessionTicket element.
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
        /// This follows the same nil rule as SessionTicket. The serializer writes the base-class
        /// elements, SessionTicket then VehicleType, before any subclass elements.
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
    /// This is the request for GetSaCodes. It adds only the vehicle id and its Specified flag to
    /// the base fields.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSaCodesRequest : ServiceRequest {
        
        private int uniqueVehicleIdField;
        
        /// <summary>
        /// The serializer pairs this flag with UniqueVehicleId by the name pattern XSpecified. When
        /// it is false, the value is not written at all.
        /// </summary>
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// Setting this alone does nothing on the wire. For example, UniqueVehicleId = 42 with
        /// UniqueVehicleIdSpecified still false sends no UniqueVehicleId element; setting the flag
        /// to true sends 42.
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
        /// XmlIgnore keeps the flag itself out of the XML. The serializer reads it only to decide
        /// whether UniqueVehicleId is emitted.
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
    /// This is the base of every response type. Its XmlInclude list names each derived response so
    /// a reply typed as any of them can be read through this class. Its status fields and XmlData
    /// are the whole readable content of every reply.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSpnCodesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1939FromUniqueFaultCodeIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFaultCodeDetailsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFmiCodesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSaCodesResponse))]
    public class ServiceResponse {
        
        /// <summary>
        /// This holds the server status code. It stays 0 when the reply has no StatusCode element.
        /// </summary>
        private int statusCodeField;
        
        /// <summary>
        /// The deserializer sets this to true only when a StatusCode element was actually present
        /// in the reply.
        /// </summary>
        private bool statusCodeFieldSpecified;
        
        private string statusMessageField;
        
        private RequestValidationStatus validationStatusField;
        
        private bool validationStatusFieldSpecified;
        
        private string xmlDataField;
        
        /// <summary>
        /// A value of 0 is ambiguous on its own: it is either a real zero or a missing element.
        /// Check StatusCodeSpecified to tell the two apart.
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
        /// When the client reads a reply, this flag is an output of deserialization. Callers should
        /// read it, not set it.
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
        /// A nil or missing StatusMessage element leaves this null, so callers must handle null
        /// before using the text.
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
        /// If the reply omits this element, the property keeps the default value of
        /// RequestValidationStatus, which is zero, and ValidationStatusSpecified stays false.
        /// </summary>
        public RequestValidationStatus ValidationStatus {
            get {
                return this.validationStatusField;
            }
            set {
                this.validationStatusField = value;
            }
        }
        
        /// <summary>
        /// This is true only when ValidationStatus was present in the reply, so it separates a real
        /// zero-valued status from an absent one.
        /// </summary>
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
        /// This string is the only payload the response classes expose. No derived response adds
        /// fields, so every operation's data beyond status comes through here, and it may be null
        /// when the element is nil or absent.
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
    /// This class declares no members. Ten operations, from GetComponents to
    /// GetTestingStepsForComponent, return it, so their results can only be told apart by which
    /// method produced them and by the contents of XmlData.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFacetResponse : ServiceResponse {
    }
    
    /// <summary>
    /// This is the result type of GetJ1939FromUniqueFaultCodeId. It adds nothing to
    /// ServiceResponse, so all values are read from the inherited members.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetJ1939FromUniqueFaultCodeIdResponse : ServiceResponse {
    }
    
    /// <summary>
    /// This is the result of GetFaultCodeDetails. It has no extra members, and its details arrive
    /// in the inherited XmlData.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFaultCodeDetailsResponse : ServiceResponse {
    }
    
    /// <summary>
    /// This is the result of GetFmiCodes. Its status and data come entirely from ServiceResponse.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFmiCodesResponse : ServiceResponse {
    }
    
    /// <summary>
    /// This is the result of GetSpnCodes and declares no members of its own.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSpnCodesResponse : ServiceResponse {
    }
    
    /// <summary>
    /// This is the result of GetSaCodes. It is an empty subclass whose own XmlType lets the
    /// serializer map the reply element to a distinct CLR type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSaCodesResponse : ServiceResponse {
    }
    
    /// <summary>
    /// This is the request for GetWiringComponent. Each of its two ids is paired with a Specified
    /// flag and is sent only when that flag is true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetWiringComponentRequest : ServiceRequest {
        
        /// <summary>
        /// The serializer writes this class's elements in declaration order after the base
        /// elements: ComponentId, then UniqueVehicleId.
        /// </summary>
        private int componentIdField;
        
        private bool componentIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// This is emitted only when ComponentIdSpecified is true. A value of 0 is sent only if the
        /// flag is set.
        /// </summary>
        public int ComponentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
        
        /// <summary>
        /// This gates the ComponentId element and is itself never serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ComponentIdSpecified {
            get {
                return this.componentIdFieldSpecified;
            }
            set {
                this.componentIdFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// This is sent only when UniqueVehicleIdSpecified is true, the same rule as in every other
        /// request class.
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
    /// This is the request for GetWiringParents and holds just the vehicle id and its flag.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetWiringParentsRequest : ServiceRequest {
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// With the flag unset, this value is dropped and the request carries only SessionTicket
        /// and VehicleType.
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
    /// This is shared by GetConnector, GetLocator, GetRemoveInstall, GetSpecification and
    /// GetTestingStepsForComponent. Its four values are declared alphabetically, and the serializer
    /// writes elements in declaration order. Moving a property changes the element order on the
    /// wire.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFacetComponentRequest : ServiceRequest {
        
        /// <summary>
        /// This is a plain bool, so without its flag there is no way to send an explicit false as
        /// opposed to sending nothing.
        /// </summary>
        private bool applyXsltField;
        
        private bool applyXsltFieldSpecified;
        
        private int componentIdField;
        
        private bool componentIdFieldSpecified;
        
        private int uniqueFaultCodeIdField;
        
        private bool uniqueFaultCodeIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// ApplyXslt = true with ApplyXsltSpecified left false sends no ApplyXslt element, so the
        /// server sees the same body as when the flag was never touched.
        /// </summary>
        public bool ApplyXslt {
            get {
                return this.applyXsltField;
            }
            set {
                this.applyXsltField = value;
            }
        }
        
        /// <summary>
        /// This is the gate for ApplyXslt; the serializer consults it on every write.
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
        
        /// <summary>
        /// This is written only when ComponentIdSpecified is true. The same request object can
        /// carry a component id for any of the five operations that share this type.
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
        
        /// <summary>
        /// This is written only when UniqueFaultCodeIdSpecified is true. It is declared between
        /// ComponentId and UniqueVehicleId, and the elements follow that order.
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
        /// This is written last among this class's elements, and only when UniqueVehicleIdSpecified
        /// is true.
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
    /// This is the request for GetFmiCodes. It carries SaCode and SpnCode, each gated by its own
    /// Specified flag, along with the vehicle id.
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
        
        /// <summary>
        /// This is emitted only when SaCodeSpecified is true. For example, SaCode = 0 with the flag
        /// set sends a zero element, while an unset flag sends none.
        /// </summary>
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
        
        /// <summary>
        /// This is emitted only when SpnCodeSpecified is true and is written after SaCode.
        /// </summary>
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
        
        /// <summary>
        /// This is the last element of this class on the wire and is gated by
        /// UniqueVehicleIdSpecified.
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
    /// This is the request for GetFaultCodeDetails and carries all three code values plus the
    /// vehicle id. Each value needs its own Specified flag set, or that element is left out of the
    /// body.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetJ1939FaultCodeDetailsRequest : ServiceRequest {
        
        /// <summary>
        /// This is the first of this class's elements in declaration order, so it is written before
        /// SaCode and SpnCode.
        /// </summary>
        private int fmiCodeField;
        
        private bool fmiCodeFieldSpecified;
        
        private int saCodeField;
        
        private bool saCodeFieldSpecified;
        
        private int spnCodeField;
        
        private bool spnCodeFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// This is sent only when FmiCodeSpecified is true. Leaving that flag false while setting
        /// SaCode and SpnCode sends a body without any FmiCode element.
        /// </summary>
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
        
        /// <summary>
        /// This is gated by SaCodeSpecified, the same as in GetSpnCodesRequest and
        /// GetJ1939FmiCodesRequest.
        /// </summary>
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
        
        /// <summary>
        /// This is gated by SpnCodeSpecified and written between SaCode and UniqueVehicleId.
        /// </summary>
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
    /// This is the request for GetJ1939FromUniqueFaultCodeId. It holds a fault-code id and a
    /// vehicle id, each with its own Specified flag.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetJ1939FromUniqueFaultCodeIdRequest : ServiceRequest {
        
        private int uniqueFaultCodeIdField;
        
        private bool uniqueFaultCodeIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// This is sent only when UniqueFaultCodeIdSpecified is true. Without the flag, the request
        /// carries no fault-code id at all.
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
    /// This has the same fields as GetJ1939FromUniqueFaultCodeIdRequest but is a separate type with
    /// its own XmlType name, and only GetComponents accepts it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetComponentsRequest : ServiceRequest {
        
        private int uniqueFaultCodeIdField;
        
        private bool uniqueFaultCodeIdFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// This is emitted only when UniqueFaultCodeIdSpecified is true and is written before
        /// UniqueVehicleId.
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
    /// This is the request for GetSpnCodes. It carries SaCode and the vehicle id, each written only
    /// when its flag is set.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSpnCodesRequest : ServiceRequest {
        
        private int saCodeField;
        
        private bool saCodeFieldSpecified;
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// This is gated by SaCodeSpecified. An SaCode from an earlier GetSaCodes result reaches
        /// the server only if that flag is set too.
        /// </summary>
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
    /// This is shared by GetDescription and GetTestingStepsForFaultCode. It has the fields of
    /// GetFacetComponentRequest minus ComponentId, in the same alphabetical order.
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
        /// As in GetFacetComponentRequest, this bool reaches the server only when
        /// ApplyXsltSpecified is true, so an unset flag and an explicit false are different bodies.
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
        /// This is written only when UniqueFaultCodeIdSpecified is true and sits between ApplyXslt
        /// and UniqueVehicleId on the wire.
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
        
        /// <summary>
        /// This is the final gate in the file. Setting UniqueVehicleId without setting this flag to
        /// true leaves the vehicle id out of both operations that use this request.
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
