namespace Dorvodor.IQ.Urs.VehicleSummaryService {
    using System.Web.Services;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client proxy for the URS Vehicle Summary Service (document/literal wrapped SOAP).
    /// It has no default address: the wrapper's Url (from the settings) must be set before a call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IVehicleSummary", Namespace="http://tempuri.org/")]
    public class VehicleSummary : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IVehicleSummary/HealthReportUpload", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void HealthReportUpload([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_HealthReport report, out int HealthReportUploadResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool HealthReportUploadResultSpecified) {
            object[] results = this.Invoke("HealthReportUpload", new object[] {
                        report});
            HealthReportUploadResult = ((int)(results[0]));
            HealthReportUploadResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginHealthReportUpload(SO_HealthReport report, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HealthReportUpload", new object[] {
                        report}, callback, asyncState);
        }
        
        public void EndHealthReportUpload(System.IAsyncResult asyncResult, out int HealthReportUploadResult, out bool HealthReportUploadResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            HealthReportUploadResult = ((int)(results[0]));
            HealthReportUploadResultSpecified = ((bool)(results[1]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_HealthReport {
        private string accessKeyField;
        private string deviceDetailField;
        private int productIdField;
        private bool productIdFieldSpecified;
        private string reportField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AccessKey {
            get { return accessKeyField; }
            set { accessKeyField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeviceDetail {
            get { return deviceDetailField; }
            set { deviceDetailField = value; }
        }
        
        public int ProductId {
            get { return productIdField; }
            set { productIdField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProductIdSpecified {
            get { return productIdFieldSpecified; }
            set { productIdFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Report {
            get { return reportField; }
            set { reportField = value; }
        }
    }
}
