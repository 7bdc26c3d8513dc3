/*
 * SOAP client for the image service's GetGraphic operation. The constructor sets a default
 * endpoint, which callers may replace through Url before calling. GetGraphic blocks until the
 * reply arrives, while BeginGetGraphic and EndGetGraphic split the same call into a start and a
 * finish.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.MtImageServiceReference {
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicMtImage", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceResponse))]
    public class MtImageService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public MtImageService() {
            this.Url = "http://images.example/CoreContent/MtImageService.svc";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IMtImageService/GetGraphic", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetGraphicResponse GetGraphic([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] GetGraphicRequest request) {
            object[] results = this.Invoke("GetGraphic", new object[] {
                        request});
            // Invoke returns the response parts as an array, and the operation's single return
            // value sits at index 0.
            return ((GetGraphicResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetGraphic(GetGraphicRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetGraphic", new object[] {
                        request}, callback, asyncState);
        }
        
        public GetGraphicResponse EndGetGraphic(System.IAsyncResult asyncResult) {
            // Pass the IAsyncResult that BeginGetGraphic returned; EndInvoke waits for completion
            // and rethrows any SOAP fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((GetGraphicResponse)(results[0]));
        }
    }
}
