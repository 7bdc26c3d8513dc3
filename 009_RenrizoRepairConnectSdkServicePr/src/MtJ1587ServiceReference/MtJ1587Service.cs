/*
 * Client proxy for a remote SOAP service, plus the XML-serialized request and response classes it
 * sends and receives. Each operation has three methods on the proxy. One is a blocking call that
 * passes the request to SoapHttpClientProtocol.Invoke and casts the first result to the response
 * type. The other two are a Begin/End pair that runs the same call through BeginInvoke and
 * EndInvoke. Every response type derives from ServiceResponse, whose status fields and XmlData
 * string hold the reply. An int member goes onto the wire only when its paired ...Specified flag
 * is true, so callers must set those flags as well as the values.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtJ1587ServiceReference {
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members. The two XmlInclude
    /// attributes make ServiceRequest and ServiceResponse known to the XmlSerializer that the base
    /// class builds for this proxy type. WebServiceBinding names the binding the operations belong
    /// to; it does not set the address, which comes from Url.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceRequest))]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicMtJ1587Service", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceResponse))]
    public class MtJ1587Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Sets only the default endpoint. Each call reads Url when it builds its web request, so
        /// assigning Url after construction sends all later calls to another server.
        /// </summary>
        public MtJ1587Service() {
            this.Url = "http://meds.renrizo.com/Core/MtJ1587Service.svc";
        }

        /// <summary>
        /// The action becomes the SOAPAction header and the namespaces qualify the wrapper
        /// elements. Literal use with the Wrapped style puts the request inside an element named
        /// after this method, with a child element named after the parameter. Renaming the method
        /// or the parameter request therefore changes the message on the wire. IsNullable on the
        /// parameter and the return value means a null request goes out as a nil element, and a nil
        /// reply comes back as null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetMidCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetMidCodesResponse GetMidCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetMidCodesRequest request) {
            // Invoke looks up this method's SOAP attributes by the name passed, so the string must
            // equal the C# method name. It serializes the request, posts it and waits for the
            // reply. A SOAP fault is thrown as a SoapException rather than returned.
            object[] results = this.Invoke("GetMidCodes", new object[] {
                        request});
            // Invoke returns the return value first and then any out parameters. This method
            // declares none, so index 0 is the only entry and may be null.
            return ((GetMidCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// Starts the same exchange without blocking. callback runs when the reply arrives, and
        /// asyncState is handed back on the returned IAsyncResult, which must later be passed to
        /// EndGetMidCodes.
        /// </summary>
        public System.IAsyncResult BeginGetMidCodes(GetMidCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMidCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult from BeginGetMidCodes. The cast below can only check that
        /// the result really is a GetMidCodesResponse.
        /// </summary>
        public GetMidCodesResponse EndGetMidCodes(System.IAsyncResult asyncResult) {
            // Blocks until the call finishes if it has not already done so. Any fault or transport
            // error from the call is thrown here, not from the Begin method.
            object[] results = this.EndInvoke(asyncResult);
            return ((GetMidCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// Same three-method pattern as GetMidCodes. Only the operation name, the action and the
        /// request and response types differ, and the Invoke string again matches the method name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetPidCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetPidCodesResponse GetPidCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetPidCodesRequest request) {
            // The string must keep matching GetPidCodes if the method is renamed; otherwise Invoke
            // cannot find the method's SOAP settings.
            object[] results = this.Invoke("GetPidCodes", new object[] {
                        request});
            return ((GetPidCodesResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPidCodes(GetPidCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPidCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Receives the reply started by BeginGetPidCodes and rethrows any error from that call.
        /// </summary>
        public GetPidCodesResponse EndGetPidCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetPidCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// GetSidCodes follows the identical synchronous and Begin/End layout, with its own request
        /// and response classes.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetSidCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetSidCodesResponse GetSidCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetSidCodesRequest request) {
            object[] results = this.Invoke("GetSidCodes", new object[] {
                        request});
            return ((GetSidCodesResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetSidCodes(GetSidCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSidCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// The cast to GetSidCodesResponse works because the serializer builds the concrete type
        /// named in the reply.
        /// </summary>
        public GetSidCodesResponse EndGetSidCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetSidCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// The request class carries a J1587 prefix that the operation and response names lack. The
        /// wrapper element is still named after the method, GetFmiCodes.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetFmiCodes", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFmiCodesResponse GetFmiCodes([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FmiCodesRequest request) {
            object[] results = this.Invoke("GetFmiCodes", new object[] {
                        request});
            return ((GetFmiCodesResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetFmiCodes(GetJ1587FmiCodesRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFmiCodes", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a GetFmiCodes call; any fault raised by the service surfaces here.
        /// </summary>
        public GetFmiCodesResponse EndGetFmiCodes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFmiCodesResponse)(results[0]));
        }
        
        /// <summary>
        /// Takes GetJ1587FaultCodeDetailsRequest and returns its own ServiceResponse subclass,
        /// GetFaultCodeDetailsResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetFaultCodeDetails", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFaultCodeDetailsResponse GetFaultCodeDetails([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FaultCodeDetailsRequest request) {
            object[] results = this.Invoke("GetFaultCodeDetails", new object[] {
                        request});
            return ((GetFaultCodeDetailsResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetFaultCodeDetails(GetJ1587FaultCodeDetailsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFaultCodeDetails", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginGetFaultCodeDetails and returns null when the reply element is nil.
        /// </summary>
        public GetFaultCodeDetailsResponse EndGetFaultCodeDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFaultCodeDetailsResponse)(results[0]));
        }
        
        /// <summary>
        /// The action is built by joining a literal with an empty string, so its value is just the
        /// first literal. The reply has its own subclass, GetJ1587FromUniqueFaultCodeIdResponse,
        /// rather than the shared GetFacetResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetJ1587FromUniqueFaultCodeId" +
            "", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetJ1587FromUniqueFaultCodeIdResponse GetJ1587FromUniqueFaultCodeId([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FromUniqueFaultCodeIdRequest request) {
            object[] results = this.Invoke("GetJ1587FromUniqueFaultCodeId", new object[] {
                        request});
            return ((GetJ1587FromUniqueFaultCodeIdResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetJ1587FromUniqueFaultCodeId(GetJ1587FromUniqueFaultCodeIdRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetJ1587FromUniqueFaultCodeId", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the asynchronous GetJ1587FromUniqueFaultCodeId call started by the matching
        /// Begin method.
        /// </summary>
        public GetJ1587FromUniqueFaultCodeIdResponse EndGetJ1587FromUniqueFaultCodeId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetJ1587FromUniqueFaultCodeIdResponse)(results[0]));
        }
        
        /// <summary>
        /// From here to the end of the class, every operation returns GetFacetResponse. A response
        /// object alone therefore does not show which operation produced it; the caller has to
        /// track that.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetComponents", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetComponents([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587ComponentsRequest request) {
            object[] results = this.Invoke("GetComponents", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetComponents(GetJ1587ComponentsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetComponents", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Because many operations return GetFacetResponse, this cast cannot detect an IAsyncResult
        /// that came from a different Begin method with the same return type.
        /// </summary>
        public GetFacetResponse EndGetComponents(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// GetDescription and GetTestingStepsForFaultCode are the two operations that take
        /// GetJ1587FacetDtcRequest. Only the action and the wrapper element tell the two calls
        /// apart on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetDescription", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetDescription([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FacetDtcRequest request) {
            object[] results = this.Invoke("GetDescription", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDescription(GetJ1587FacetDtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDescription", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes GetDescription and yields the shared GetFacetResponse type.
        /// </summary>
        public GetFacetResponse EndGetDescription(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// GetConnector, GetLocator, GetRemoveInstall, GetSpecification and
        /// GetTestingStepsForComponent all take GetJ1587FacetComponentRequest. The same request
        /// object can be passed to each of them, and the operation chosen determines the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetConnector", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetConnector([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FacetComponentRequest request) {
            object[] results = this.Invoke("GetConnector", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetConnector(GetJ1587FacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetConnector", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BeginGetConnector. One from BeginGetLocator would still pass
        /// the cast, because both operations return GetFacetResponse.
        /// </summary>
        public GetFacetResponse EndGetConnector(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Same request type as GetConnector; only the action and the wrapper element name differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetLocator", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetLocator([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FacetComponentRequest request) {
            object[] results = this.Invoke("GetLocator", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLocator(GetJ1587FacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLocator", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a GetLocator call; errors from the request are rethrown here.
        /// </summary>
        public GetFacetResponse EndGetLocator(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Uses the shared component request and facet response, like the four other
        /// component-facet operations.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetRemoveInstall", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetRemoveInstall([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FacetComponentRequest request) {
            object[] results = this.Invoke("GetRemoveInstall", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetRemoveInstall(GetJ1587FacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRemoveInstall", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes GetRemoveInstall; the result may be null when the service replies with a nil
        /// element.
        /// </summary>
        public GetFacetResponse EndGetRemoveInstall(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Another component-facet operation, identical in form to GetConnector apart from its
        /// action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetSpecification", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetSpecification([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FacetComponentRequest request) {
            object[] results = this.Invoke("GetSpecification", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetSpecification(GetJ1587FacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSpecification", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes GetSpecification, started by BeginGetSpecification.
        /// </summary>
        public GetFacetResponse EndGetSpecification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Takes GetWiringParentsRequest. Its only own member is UniqueVehicleId, so the vehicle id
        /// is sent only when UniqueVehicleIdSpecified is true.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetWiringParents", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        
        /// <summary>
        /// Ends GetWiringParents; the reply is again a GetFacetResponse.
        /// </summary>
        public GetFacetResponse EndGetWiringParents(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// Takes GetWiringComponentRequest, which carries both a component id and a vehicle id,
        /// each gated by its own Specified flag.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetWiringComponent", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        
        /// <summary>
        /// Completes GetWiringComponent and returns the shared facet response.
        /// </summary>
        public GetFacetResponse EndGetWiringComponent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetTestingStepsForFaultCode" +
            "", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetTestingStepsForFaultCode([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FacetDtcRequest request) {
            object[] results = this.Invoke("GetTestingStepsForFaultCode", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTestingStepsForFaultCode(GetJ1587FacetDtcRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTestingStepsForFaultCode", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginGetTestingStepsForFaultCode; faults from the service are raised here.
        /// </summary>
        public GetFacetResponse EndGetTestingStepsForFaultCode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
        
        /// <summary>
        /// The last of the five operations that take GetJ1587FacetComponentRequest.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtJ1587Service/GetTestingStepsForComponent", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetFacetResponse GetTestingStepsForComponent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetJ1587FacetComponentRequest request) {
            object[] results = this.Invoke("GetTestingStepsForComponent", new object[] {
                        request});
            return ((GetFacetResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTestingStepsForComponent(GetJ1587FacetComponentRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTestingStepsForComponent", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends GetTestingStepsForComponent; like every operation from GetComponents on, it returns
        /// GetFacetResponse.
        /// </summary>
        public GetFacetResponse EndGetTestingStepsForComponent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFacetResponse)(results[0]));
        }
    }
    
    /// <summary>
    /// Base for the request classes. The XmlInclude list names the subclasses the serializer must
    /// recognise when a value is typed as ServiceRequest, and such a value is written with an
    /// xsi:type naming the concrete class. XmlType places this base in a different namespace from
    /// its subclasses.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPidCodesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1587FaultCodeDetailsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWiringComponentRequest))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1587FacetComponentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1587FacetDtcRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1587ComponentsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1587FromUniqueFaultCodeIdRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWiringParentsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1587FmiCodesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSidCodesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMidCodesRequest))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ServiceRequest {
        
        private string sessionTicketField;

        private string vehicleTypeField;
        
        /// <summary>
        /// IsNullable makes a null ticket go out as an element marked nil instead of being left
        /// out, and a nil element read back becomes null.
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
        /// Follows the same nil rule as SessionTicket. Both members belong to every subclass, so
        /// they are set on each request object, not on the proxy.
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
    /// Request for GetMidCodes. On top of the inherited ticket and vehicle type, it adds one
    /// optional vehicle id.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetMidCodesRequest : ServiceRequest {
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// An int cannot be null, so whether it is present is tracked by UniqueVehicleIdSpecified.
        /// The default 0 is an ordinary value here, not a sign that the id is absent.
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
        /// XmlSerializer writes UniqueVehicleId only while this flag is true, and sets the flag
        /// when it reads the element. XmlIgnore keeps the flag itself out of the XML. For example,
        /// setting UniqueVehicleId to 42 but leaving the flag false sends no vehicle id at all.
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
    /// Base of every response class here. The XmlInclude list lets the serializer build the
    /// concrete subclass named in the reply. None of the subclasses adds members, so all returned
    /// data sits in these fields.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMidCodesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFaultCodeDetailsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJ1587FromUniqueFaultCodeIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPidCodesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSidCodesResponse))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFmiCodesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFacetResponse))]
    public class ServiceResponse {
        
        private int statusCodeField;
        
        private bool statusCodeFieldSpecified;
        
        private string statusMessageField;
        
        private RequestValidationStatus validationStatusField;
        
        private bool validationStatusFieldSpecified;
        
        private string xmlDataField;
        
        /// <summary>
        /// Check StatusCodeSpecified first. When the reply has no StatusCode element, the flag
        /// stays false and this property keeps its default of 0.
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
        /// Set by the serializer when StatusCode is present in the reply, and read by it to decide
        /// whether to write StatusCode.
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
        /// A nil element in the reply leaves this null rather than empty.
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
        /// Like StatusCode, this holds the enum's default value whenever ValidationStatusSpecified
        /// is false, so test the flag before acting on the value.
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
        /// The presence flag for ValidationStatus; XmlIgnore keeps it off the wire.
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
        /// The payload arrives as a single string, not as typed members, and is returned unchanged.
        /// Callers parse it themselves and must allow for null when the reply is nil.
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
    /// Adds nothing to ServiceResponse. Ten operations share it, and its XmlType maps the reply
    /// onto its own XML type name.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFacetResponse : ServiceResponse {
    }
    
    /// <summary>
    /// An empty subclass. Only its XML type name separates it from the other responses, which is
    /// what lets the proxy cast each reply to a distinct type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetJ1587FromUniqueFaultCodeIdResponse : ServiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFaultCodeDetailsResponse : ServiceResponse {
    }
    
    /// <summary>
    /// Empty like the other response subclasses; its status and data come from the inherited
    /// ServiceResponse members.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetFmiCodesResponse : ServiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetSidCodesResponse : ServiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetPidCodesResponse : ServiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetMidCodesResponse : ServiceResponse {
    }
    
    /// <summary>
    /// Carries two optional ids, each with its own Specified flag. For example, ComponentId = 7
    /// with ComponentIdSpecified = true and UniqueVehicleIdSpecified left false sends only the
    /// component id.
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
        /// Written only when ComponentIdSpecified is true; otherwise the element is left out even
        /// if a value was set.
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
        /// Presence flag for ComponentId, read and written by the serializer and never sent itself.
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
        /// Gated in the same way by UniqueVehicleIdSpecified, independently of the component id.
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
        /// Presence flag for UniqueVehicleId; it must be set by hand when building a request.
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
    /// Same shape as GetMidCodesRequest: one optional vehicle id on top of the inherited session
    /// ticket and vehicle type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.MtFaultCode.Common")]
    public class GetWiringParentsRequest : ServiceRequest {
        
        private int uniqueVehicleIdField;
        
        private bool uniqueVehicleIdFieldSpecified;
        
        /// <summary>
        /// The value travels only when UniqueVehicleIdSpecified is true; 0 is sent as 0 if the flag
        /// is set.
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
        /// Set this to true after assigning UniqueVehicleId, or the serializer omits the id from
        /// the request.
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
