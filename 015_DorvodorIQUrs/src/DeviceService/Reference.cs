namespace Dorvodor.IQ.Urs.DeviceService {
    using System.Web.Services;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client proxy for the URS Device Service (document/literal wrapped SOAP). Each operation returns its
    /// response code first, then its out values.
    /// It has no default address: the wrapper's Url (from the settings) must be set before a call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IDevice", Namespace="http://tempuri.org/")]
    public class Device : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/GetCloudItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetCloudItems([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string itemType, out int GetCloudItemsResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetCloudItemsResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] out CloudItem[] cloudItems) {
            object[] results = this.Invoke("GetCloudItems", new object[] {
                        itemType});
            GetCloudItemsResult = ((int)(results[0]));
            GetCloudItemsResultSpecified = ((bool)(results[1]));
            cloudItems = ((CloudItem[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/GetDeviceStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetDeviceStatus([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceAuth deviceAuthorization, out int GetDeviceStatusResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetDeviceStatusResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_DeviceStatus deviceStatus) {
            object[] results = this.Invoke("GetDeviceStatus", new object[] {
                        deviceAuthorization});
            GetDeviceStatusResult = ((int)(results[0]));
            GetDeviceStatusResultSpecified = ((bool)(results[1]));
            deviceStatus = ((SO_DeviceStatus)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/GetManifest", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetManifest([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_ManifestReq request, out int GetManifestResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetManifestResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_ManifestResp response) {
            object[] results = this.Invoke("GetManifest", new object[] {
                        request});
            GetManifestResult = ((int)(results[0]));
            GetManifestResultSpecified = ((bool)(results[1]));
            response = ((SO_ManifestResp)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/GetRegisteredApplications", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetRegisteredApplications([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceAuth deviceAuthorization, out int GetRegisteredApplicationsResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetRegisteredApplicationsResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] out AppRegistered[] registeredApplications) {
            object[] results = this.Invoke("GetRegisteredApplications", new object[] {
                        deviceAuthorization});
            GetRegisteredApplicationsResult = ((int)(results[0]));
            GetRegisteredApplicationsResultSpecified = ((bool)(results[1]));
            registeredApplications = ((AppRegistered[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/GetServerTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetServerTime(out int GetServerTimeResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetServerTimeResultSpecified, out System.DateTime serverDateTime) {
            object[] results = this.Invoke("GetServerTime", new object[] {});
            GetServerTimeResult = ((int)(results[0]));
            GetServerTimeResultSpecified = ((bool)(results[1]));
            serverDateTime = ((System.DateTime)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/IdentifyApplication", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void IdentifyApplication([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string productKey, out int IdentifyApplicationResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool IdentifyApplicationResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_DeviceAppIdentifyResp application) {
            object[] results = this.Invoke("IdentifyApplication", new object[] {
                        productKey});
            IdentifyApplicationResult = ((int)(results[0]));
            IdentifyApplicationResultSpecified = ((bool)(results[1]));
            application = ((SO_DeviceAppIdentifyResp)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/LogSoftwareInstall", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogSoftwareInstall([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceSoftwareInstall install, out int LogSoftwareInstallResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool LogSoftwareInstallResultSpecified) {
            object[] results = this.Invoke("LogSoftwareInstall", new object[] {
                        install});
            LogSoftwareInstallResult = ((int)(results[0]));
            LogSoftwareInstallResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginLogSoftwareInstall(SO_DeviceSoftwareInstall install, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LogSoftwareInstall", new object[] {
                        install}, callback, asyncState);
        }
        
        public void EndLogSoftwareInstall(System.IAsyncResult asyncResult, out int LogSoftwareInstallResult, out bool LogSoftwareInstallResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            LogSoftwareInstallResult = ((int)(results[0]));
            LogSoftwareInstallResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/RegisterApplication", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RegisterApplication([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceAppRegisterReq registerApp, out int RegisterApplicationResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool RegisterApplicationResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string activationCode) {
            object[] results = this.Invoke("RegisterApplication", new object[] {
                        registerApp});
            RegisterApplicationResult = ((int)(results[0]));
            RegisterApplicationResultSpecified = ((bool)(results[1]));
            activationCode = ((string)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/RegisterDevice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RegisterDevice([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceRegister deviceRegister, out int RegisterDeviceResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool RegisterDeviceResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_DeviceDetails deviceDetails) {
            object[] results = this.Invoke("RegisterDevice", new object[] {
                        deviceRegister});
            RegisterDeviceResult = ((int)(results[0]));
            RegisterDeviceResultSpecified = ((bool)(results[1]));
            deviceDetails = ((SO_DeviceDetails)(results[2]));
        }
        
        public System.IAsyncResult BeginRegisterDevice(SO_DeviceRegister deviceRegister, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RegisterDevice", new object[] {
                        deviceRegister}, callback, asyncState);
        }
        
        public void EndRegisterDevice(System.IAsyncResult asyncResult, out int RegisterDeviceResult, out bool RegisterDeviceResultSpecified, out SO_DeviceDetails deviceDetails) {
            object[] results = this.EndInvoke(asyncResult);
            RegisterDeviceResult = ((int)(results[0]));
            RegisterDeviceResultSpecified = ((bool)(results[1]));
            deviceDetails = ((SO_DeviceDetails)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/VerifyLoaner", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void VerifyLoaner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceLoaner loaner, out int VerifyLoanerResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool VerifyLoanerResultSpecified) {
            object[] results = this.Invoke("VerifyLoaner", new object[] {
                        loaner});
            VerifyLoanerResult = ((int)(results[0]));
            VerifyLoanerResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginVerifyLoaner(SO_DeviceLoaner loaner, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("VerifyLoaner", new object[] {
                        loaner}, callback, asyncState);
        }
        
        public void EndVerifyLoaner(System.IAsyncResult asyncResult, out int VerifyLoanerResult, out bool VerifyLoanerResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            VerifyLoanerResult = ((int)(results[0]));
            VerifyLoanerResultSpecified = ((bool)(results[1]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AppRegistered {
        private int appIdField;
        
        public int AppId {
            get { return appIdField; }
            set { appIdField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CloudItem {
        private string downloadUrlField;
        private string itemTitleField;
        private System.DateTime modifiedDtField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DownloadUrl {
            get { return downloadUrlField; }
            set { downloadUrlField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ItemTitle {
            get { return itemTitleField; }
            set { itemTitleField = value; }
        }
        
        public System.DateTime ModifiedDt {
            get { return modifiedDtField; }
            set { modifiedDtField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ManifestItem {
        private int appIdField;
        private string appLinkField;
        private System.DateTime appModifiedDtField;
        private string fileTitleField;
        private string fileTypeField;
        private int fourthField;
        private string guideLinkField;
        private System.DateTime guideModifiedDtField;
        private bool isUpcomingField;
        private string logoLinkField;
        private System.DateTime logoModifiedDtField;
        private int majorField;
        private bool mandatoryField;
        private int minorField;
        private int thirdField;
        
        public int AppId {
            get { return appIdField; }
            set { appIdField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AppLink {
            get { return appLinkField; }
            set { appLinkField = value; }
        }
        
        public System.DateTime AppModifiedDt {
            get { return appModifiedDtField; }
            set { appModifiedDtField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileTitle {
            get { return fileTitleField; }
            set { fileTitleField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileType {
            get { return fileTypeField; }
            set { fileTypeField = value; }
        }
        
        public int Fourth {
            get { return fourthField; }
            set { fourthField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GuideLink {
            get { return guideLinkField; }
            set { guideLinkField = value; }
        }
        
        public System.DateTime GuideModifiedDt {
            get { return guideModifiedDtField; }
            set { guideModifiedDtField = value; }
        }
        
        public bool IsUpcoming {
            get { return isUpcomingField; }
            set { isUpcomingField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LogoLink {
            get { return logoLinkField; }
            set { logoLinkField = value; }
        }
        
        public System.DateTime LogoModifiedDt {
            get { return logoModifiedDtField; }
            set { logoModifiedDtField = value; }
        }
        
        public int Major {
            get { return majorField; }
            set { majorField = value; }
        }
        
        public bool Mandatory {
            get { return mandatoryField; }
            set { mandatoryField = value; }
        }
        
        public int Minor {
            get { return minorField; }
            set { minorField = value; }
        }
        
        public int Third {
            get { return thirdField; }
            set { thirdField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceAppIdentifyResp {
        private int appIdField;
        
        public int AppId {
            get { return appIdField; }
            set { appIdField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceAppRegisterReq {
        private int productIdField;
        private bool productIdFieldSpecified;
        private string productKeyField;
        private int serialNumberField;
        private bool serialNumberFieldSpecified;
        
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
        public string ProductKey {
            get { return productKeyField; }
            set { productKeyField = value; }
        }
        
        public int SerialNumber {
            get { return serialNumberField; }
            set { serialNumberField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberSpecified {
            get { return serialNumberFieldSpecified; }
            set { serialNumberFieldSpecified = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceAuth {
        private int productIdField;
        private bool productIdFieldSpecified;
        private string productKeyField;
        private int serialNumberField;
        private bool serialNumberFieldSpecified;
        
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
        public string ProductKey {
            get { return productKeyField; }
            set { productKeyField = value; }
        }
        
        public int SerialNumber {
            get { return serialNumberField; }
            set { serialNumberField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberSpecified {
            get { return serialNumberFieldSpecified; }
            set { serialNumberFieldSpecified = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceDetails {
        private string usernameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Username {
            get { return usernameField; }
            set { usernameField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceLoaner {
        private int businessPartnerIdField;
        private bool businessPartnerIdFieldSpecified;
        private int productIdField;
        private bool productIdFieldSpecified;
        private string productKeyField;
        private int serialNumberField;
        private bool serialNumberFieldSpecified;
        
        public int BusinessPartnerId {
            get { return businessPartnerIdField; }
            set { businessPartnerIdField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BusinessPartnerIdSpecified {
            get { return businessPartnerIdFieldSpecified; }
            set { businessPartnerIdFieldSpecified = value; }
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
        public string ProductKey {
            get { return productKeyField; }
            set { productKeyField = value; }
        }
        
        public int SerialNumber {
            get { return serialNumberField; }
            set { serialNumberField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberSpecified {
            get { return serialNumberFieldSpecified; }
            set { serialNumberFieldSpecified = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceRegister {
        private int productIdField;
        private bool productIdFieldSpecified;
        private string productKeyField;
        private int serialNumberField;
        private bool serialNumberFieldSpecified;
        private string usernameField;
        private string deviceNicknameField;
        private string franchiseIdField;
        private string orgReferenceField;
        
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
        public string ProductKey {
            get { return productKeyField; }
            set { productKeyField = value; }
        }
        
        public int SerialNumber {
            get { return serialNumberField; }
            set { serialNumberField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberSpecified {
            get { return serialNumberFieldSpecified; }
            set { serialNumberFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Username {
            get { return usernameField; }
            set { usernameField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeviceNickname {
            get { return deviceNicknameField; }
            set { deviceNicknameField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FranchiseId {
            get { return franchiseIdField; }
            set { franchiseIdField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get { return orgReferenceField; }
            set { orgReferenceField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceSoftwareInstall {
        private int appIdField;
        private bool appIdFieldSpecified;
        private string fileTypeField;
        private int fourthField;
        private bool fourthFieldSpecified;
        private int majorField;
        private bool majorFieldSpecified;
        private int minorField;
        private bool minorFieldSpecified;
        private int productIdField;
        private bool productIdFieldSpecified;
        private string productKeyField;
        private int serialNumberField;
        private bool serialNumberFieldSpecified;
        private int thirdField;
        private bool thirdFieldSpecified;
        
        public int AppId {
            get { return appIdField; }
            set { appIdField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppIdSpecified {
            get { return appIdFieldSpecified; }
            set { appIdFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileType {
            get { return fileTypeField; }
            set { fileTypeField = value; }
        }
        
        public int Fourth {
            get { return fourthField; }
            set { fourthField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FourthSpecified {
            get { return fourthFieldSpecified; }
            set { fourthFieldSpecified = value; }
        }
        
        public int Major {
            get { return majorField; }
            set { majorField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MajorSpecified {
            get { return majorFieldSpecified; }
            set { majorFieldSpecified = value; }
        }
        
        public int Minor {
            get { return minorField; }
            set { minorField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinorSpecified {
            get { return minorFieldSpecified; }
            set { minorFieldSpecified = value; }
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
        public string ProductKey {
            get { return productKeyField; }
            set { productKeyField = value; }
        }
        
        public int SerialNumber {
            get { return serialNumberField; }
            set { serialNumberField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberSpecified {
            get { return serialNumberFieldSpecified; }
            set { serialNumberFieldSpecified = value; }
        }
        
        public int Third {
            get { return thirdField; }
            set { thirdField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThirdSpecified {
            get { return thirdFieldSpecified; }
            set { thirdFieldSpecified = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceStatus {
        private bool isRegisteredField;
        private string usernameField;
        private string deviceNicknameField;
        private bool isLockedField;
        
        public bool IsRegistered {
            get { return isRegisteredField; }
            set { isRegisteredField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Username {
            get { return usernameField; }
            set { usernameField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeviceNickname {
            get { return deviceNicknameField; }
            set { deviceNicknameField = value; }
        }
        
        public bool IsLocked {
            get { return isLockedField; }
            set { isLockedField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_ManifestReq {
        private System.DateTime lastUpdateDtField;
        private bool lastUpdateDtFieldSpecified;
        private int productIdField;
        private bool productIdFieldSpecified;
        private string zoneCodeField;
        
        public System.DateTime LastUpdateDt {
            get { return lastUpdateDtField; }
            set { lastUpdateDtField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastUpdateDtSpecified {
            get { return lastUpdateDtFieldSpecified; }
            set { lastUpdateDtFieldSpecified = value; }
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
        public string ZoneCode {
            get { return zoneCodeField; }
            set { zoneCodeField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_ManifestResp {
        private ManifestItem[] manifestField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public ManifestItem[] Manifest {
            get { return manifestField; }
            set { manifestField = value; }
        }
    }
}
