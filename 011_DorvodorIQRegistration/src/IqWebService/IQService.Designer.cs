namespace Dorvodor.IQ.Registration.IqWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IIQService", Namespace="http://tempuri.org/")]
    public class IQService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public IQService() {
            this.Url = "https://registration.example/iqws/Service.svc";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetUser([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userId, int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIDSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int GetUserResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetUserResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string fullName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string companyName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string address1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string address2, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string city, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string state, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string zip, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string phone, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string email, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string country, out byte isActive, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool isActiveSpecified) {
            object[] results = this.Invoke("GetUser", new object[] {
                        userId,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key});
            GetUserResult = ((int)(results[0]));
            GetUserResultSpecified = ((bool)(results[1]));
            fullName = ((string)(results[2]));
            companyName = ((string)(results[3]));
            address1 = ((string)(results[4]));
            address2 = ((string)(results[5]));
            city = ((string)(results[6]));
            state = ((string)(results[7]));
            zip = ((string)(results[8]));
            phone = ((string)(results[9]));
            email = ((string)(results[10]));
            country = ((string)(results[11]));
            isActive = ((byte)(results[12]));
            isActiveSpecified = ((bool)(results[13]));
        }
        
        public System.IAsyncResult BeginGetUser(string userId, int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductID, bool deviceProductIDSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUser", new object[] {
                        userId,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndGetUser(System.IAsyncResult asyncResult, out int GetUserResult, out bool GetUserResultSpecified, out string fullName, out string companyName, out string address1, out string address2, out string city, out string state, out string zip, out string phone, out string email, out string country, out byte isActive, out bool isActiveSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            GetUserResult = ((int)(results[0]));
            GetUserResultSpecified = ((bool)(results[1]));
            fullName = ((string)(results[2]));
            companyName = ((string)(results[3]));
            address1 = ((string)(results[4]));
            address2 = ((string)(results[5]));
            city = ((string)(results[6]));
            state = ((string)(results[7]));
            zip = ((string)(results[8]));
            phone = ((string)(results[9]));
            email = ((string)(results[10]));
            country = ((string)(results[11]));
            isActive = ((byte)(results[12]));
            isActiveSpecified = ((bool)(results[13]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetUser2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetUser2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userId, int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIDSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int GetUser2Result, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetUser2ResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out User user) {
            object[] results = this.Invoke("GetUser2", new object[] {
                        userId,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key});
            GetUser2Result = ((int)(results[0]));
            GetUser2ResultSpecified = ((bool)(results[1]));
            user = ((User)(results[2]));
        }
        
        public System.IAsyncResult BeginGetUser2(string userId, int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductID, bool deviceProductIDSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUser2", new object[] {
                        userId,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndGetUser2(System.IAsyncResult asyncResult, out int GetUser2Result, out bool GetUser2ResultSpecified, out User user) {
            object[] results = this.EndInvoke(asyncResult);
            GetUser2Result = ((int)(results[0]));
            GetUser2ResultSpecified = ((bool)(results[1]));
            user = ((User)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetDeviceStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetDeviceStatus(int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int GetDeviceStatusResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetDeviceStatusResultSpecified, out int statusFlags, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool statusFlagsSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string ownerUserId) {
            object[] results = this.Invoke("GetDeviceStatus", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        key});
            GetDeviceStatusResult = ((int)(results[0]));
            GetDeviceStatusResultSpecified = ((bool)(results[1]));
            statusFlags = ((int)(results[2]));
            statusFlagsSpecified = ((bool)(results[3]));
            ownerUserId = ((string)(results[4]));
        }
        
        public System.IAsyncResult BeginGetDeviceStatus(int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductId, bool deviceProductIdSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDeviceStatus", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndGetDeviceStatus(System.IAsyncResult asyncResult, out int GetDeviceStatusResult, out bool GetDeviceStatusResultSpecified, out int statusFlags, out bool statusFlagsSpecified, out string ownerUserId) {
            object[] results = this.EndInvoke(asyncResult);
            GetDeviceStatusResult = ((int)(results[0]));
            GetDeviceStatusResultSpecified = ((bool)(results[1]));
            statusFlags = ((int)(results[2]));
            statusFlagsSpecified = ((bool)(results[3]));
            ownerUserId = ((string)(results[4]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/RegisterDevice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RegisterDevice(int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int RegisterDeviceResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool RegisterDeviceResultSpecified) {
            object[] results = this.Invoke("RegisterDevice", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        userId,
                        key});
            RegisterDeviceResult = ((int)(results[0]));
            RegisterDeviceResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginRegisterDevice(int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductId, bool deviceProductIdSpecified, string userId, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RegisterDevice", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        userId,
                        key}, callback, asyncState);
        }
        
        public void EndRegisterDevice(System.IAsyncResult asyncResult, out int RegisterDeviceResult, out bool RegisterDeviceResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            RegisterDeviceResult = ((int)(results[0]));
            RegisterDeviceResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/VerifyLoaner", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void VerifyLoaner(int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string businessPartnerCode, out int VerifyLoanerResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool VerifyLoanerResultSpecified) {
            object[] results = this.Invoke("VerifyLoaner", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        key,
                        businessPartnerCode});
            VerifyLoanerResult = ((int)(results[0]));
            VerifyLoanerResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginVerifyLoaner(int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductId, bool deviceProductIdSpecified, string key, string businessPartnerCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("VerifyLoaner", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        key,
                        businessPartnerCode}, callback, asyncState);
        }
        
        public void EndVerifyLoaner(System.IAsyncResult asyncResult, out int VerifyLoanerResult, out bool VerifyLoanerResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            VerifyLoanerResult = ((int)(results[0]));
            VerifyLoanerResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/CreateUserNormal", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateUserNormal([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string companyName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string country, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fullName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string address1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string address2, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string city, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string state, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string zip, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string phone, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string email, int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIDSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int CreateUserNormalResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool CreateUserNormalResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string userId) {
            object[] results = this.Invoke("CreateUserNormal", new object[] {
                        companyName,
                        country,
                        fullName,
                        address1,
                        address2,
                        city,
                        state,
                        zip,
                        phone,
                        email,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key});
            CreateUserNormalResult = ((int)(results[0]));
            CreateUserNormalResultSpecified = ((bool)(results[1]));
            userId = ((string)(results[2]));
        }
        
        public System.IAsyncResult BeginCreateUserNormal(string companyName, string country, string fullName, string address1, string address2, string city, string state, string zip, string phone, string email, int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductID, bool deviceProductIDSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateUserNormal", new object[] {
                        companyName,
                        country,
                        fullName,
                        address1,
                        address2,
                        city,
                        state,
                        zip,
                        phone,
                        email,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndCreateUserNormal(System.IAsyncResult asyncResult, out int CreateUserNormalResult, out bool CreateUserNormalResultSpecified, out string userId) {
            object[] results = this.EndInvoke(asyncResult);
            CreateUserNormalResult = ((int)(results[0]));
            CreateUserNormalResultSpecified = ((bool)(results[1]));
            userId = ((string)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/UpdateUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUser([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string companyName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fullName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string address1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string address2, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string city, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string state, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string zip, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string country, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string phone, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string email, int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIDSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int UpdateUserResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool UpdateUserResultSpecified) {
            object[] results = this.Invoke("UpdateUser", new object[] {
                        userId,
                        companyName,
                        fullName,
                        address1,
                        address2,
                        city,
                        state,
                        zip,
                        country,
                        phone,
                        email,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key});
            UpdateUserResult = ((int)(results[0]));
            UpdateUserResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginUpdateUser(string userId, string companyName, string fullName, string address1, string address2, string city, string state, string zip, string country, string phone, string email, int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductID, bool deviceProductIDSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUser", new object[] {
                        userId,
                        companyName,
                        fullName,
                        address1,
                        address2,
                        city,
                        state,
                        zip,
                        country,
                        phone,
                        email,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndUpdateUser(System.IAsyncResult asyncResult, out int UpdateUserResult, out bool UpdateUserResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            UpdateUserResult = ((int)(results[0]));
            UpdateUserResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/UpdateUser2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUser2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] User user, int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIDSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int UpdateUser2Result, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool UpdateUser2ResultSpecified) {
            object[] results = this.Invoke("UpdateUser2", new object[] {
                        user,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key});
            UpdateUser2Result = ((int)(results[0]));
            UpdateUser2ResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginUpdateUser2(User user, int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductID, bool deviceProductIDSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUser2", new object[] {
                        user,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndUpdateUser2(System.IAsyncResult asyncResult, out int UpdateUser2Result, out bool UpdateUser2ResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            UpdateUser2Result = ((int)(results[0]));
            UpdateUser2ResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GenerateActivationCode", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GenerateActivationCode(int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string productKey, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userId, out int GenerateActivationCodeResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GenerateActivationCodeResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string activationCode) {
            object[] results = this.Invoke("GenerateActivationCode", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        productKey,
                        key,
                        userId});
            GenerateActivationCodeResult = ((int)(results[0]));
            GenerateActivationCodeResultSpecified = ((bool)(results[1]));
            activationCode = ((string)(results[2]));
        }
        
        public System.IAsyncResult BeginGenerateActivationCode(int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductId, bool deviceProductIdSpecified, string productKey, string key, string userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GenerateActivationCode", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        productKey,
                        key,
                        userId}, callback, asyncState);
        }
        
        public void EndGenerateActivationCode(System.IAsyncResult asyncResult, out int GenerateActivationCodeResult, out bool GenerateActivationCodeResultSpecified, out string activationCode) {
            object[] results = this.EndInvoke(asyncResult);
            GenerateActivationCodeResult = ((int)(results[0]));
            GenerateActivationCodeResultSpecified = ((bool)(results[1]));
            activationCode = ((string)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/IdentifyApplication", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void IdentifyApplication([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string productKey, int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIDSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int IdentifyApplicationResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool IdentifyApplicationResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string appPartNumber, out short appId, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool appIdSpecified, out byte appMajorVersion, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool appMajorVersionSpecified, out byte appMinorVersion, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool appMinorVersionSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string appDescription, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string appStatus) {
            object[] results = this.Invoke("IdentifyApplication", new object[] {
                        productKey,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key});
            IdentifyApplicationResult = ((int)(results[0]));
            IdentifyApplicationResultSpecified = ((bool)(results[1]));
            appPartNumber = ((string)(results[2]));
            appId = ((short)(results[3]));
            appIdSpecified = ((bool)(results[4]));
            appMajorVersion = ((byte)(results[5]));
            appMajorVersionSpecified = ((bool)(results[6]));
            appMinorVersion = ((byte)(results[7]));
            appMinorVersionSpecified = ((bool)(results[8]));
            appDescription = ((string)(results[9]));
            appStatus = ((string)(results[10]));
        }
        
        public System.IAsyncResult BeginIdentifyApplication(string productKey, int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductID, bool deviceProductIDSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IdentifyApplication", new object[] {
                        productKey,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndIdentifyApplication(System.IAsyncResult asyncResult, out int IdentifyApplicationResult, out bool IdentifyApplicationResultSpecified, out string appPartNumber, out short appId, out bool appIdSpecified, out byte appMajorVersion, out bool appMajorVersionSpecified, out byte appMinorVersion, out bool appMinorVersionSpecified, out string appDescription, out string appStatus) {
            object[] results = this.EndInvoke(asyncResult);
            IdentifyApplicationResult = ((int)(results[0]));
            IdentifyApplicationResultSpecified = ((bool)(results[1]));
            appPartNumber = ((string)(results[2]));
            appId = ((short)(results[3]));
            appIdSpecified = ((bool)(results[4]));
            appMajorVersion = ((byte)(results[5]));
            appMajorVersionSpecified = ((bool)(results[6]));
            appMinorVersion = ((byte)(results[7]));
            appMinorVersionSpecified = ((bool)(results[8]));
            appDescription = ((string)(results[9]));
            appStatus = ((string)(results[10]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetRegisteredApps", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetRegisteredApps(int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIDSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int GetRegisteredAppsResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetRegisteredAppsResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/")] out RegisteredApp[] regApps) {
            object[] results = this.Invoke("GetRegisteredApps", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key});
            GetRegisteredAppsResult = ((int)(results[0]));
            GetRegisteredAppsResultSpecified = ((bool)(results[1]));
            regApps = ((RegisteredApp[])(results[2]));
        }
        
        public System.IAsyncResult BeginGetRegisteredApps(int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductID, bool deviceProductIDSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRegisteredApps", new object[] {
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndGetRegisteredApps(System.IAsyncResult asyncResult, out int GetRegisteredAppsResult, out bool GetRegisteredAppsResultSpecified, out RegisteredApp[] regApps) {
            object[] results = this.EndInvoke(asyncResult);
            GetRegisteredAppsResult = ((int)(results[0]));
            GetRegisteredAppsResultSpecified = ((bool)(results[1]));
            regApps = ((RegisteredApp[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetApplicationStart", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetApplicationStart([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string activationCode, out int GetApplicationStartResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetApplicationStartResultSpecified, out System.DateTime applicationStartDate, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool applicationStartDateSpecified) {
            object[] results = this.Invoke("GetApplicationStart", new object[] {
                        activationCode});
            GetApplicationStartResult = ((int)(results[0]));
            GetApplicationStartResultSpecified = ((bool)(results[1]));
            applicationStartDate = ((System.DateTime)(results[2]));
            applicationStartDateSpecified = ((bool)(results[3]));
        }
        
        public System.IAsyncResult BeginGetApplicationStart(string activationCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetApplicationStart", new object[] {
                        activationCode}, callback, asyncState);
        }
        
        public void EndGetApplicationStart(System.IAsyncResult asyncResult, out int GetApplicationStartResult, out bool GetApplicationStartResultSpecified, out System.DateTime applicationStartDate, out bool applicationStartDateSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            GetApplicationStartResult = ((int)(results[0]));
            GetApplicationStartResultSpecified = ((bool)(results[1]));
            applicationStartDate = ((System.DateTime)(results[2]));
            applicationStartDateSpecified = ((bool)(results[3]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/authenticateUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void authenticateUser([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password, out int authenticateUserResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool authenticateUserResultSpecified) {
            object[] results = this.Invoke("authenticateUser", new object[] {
                        userID,
                        password});
            authenticateUserResult = ((int)(results[0]));
            authenticateUserResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginauthenticateUser(string userID, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("authenticateUser", new object[] {
                        userID,
                        password}, callback, asyncState);
        }
        
        public void EndauthenticateUser(System.IAsyncResult asyncResult, out int authenticateUserResult, out bool authenticateUserResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            authenticateUserResult = ((int)(results[0]));
            authenticateUserResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/createUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void createUser([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string newUserID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string companyName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string country, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fullName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string address1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string address2, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string city, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string state, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string zip, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string phone, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string email, out int createUserResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool createUserResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string userID) {
            object[] results = this.Invoke("createUser", new object[] {
                        newUserID,
                        password,
                        companyName,
                        country,
                        fullName,
                        address1,
                        address2,
                        city,
                        state,
                        zip,
                        phone,
                        email});
            createUserResult = ((int)(results[0]));
            createUserResultSpecified = ((bool)(results[1]));
            userID = ((string)(results[2]));
        }
        
        public System.IAsyncResult BegincreateUser(string newUserID, string password, string companyName, string country, string fullName, string address1, string address2, string city, string state, string zip, string phone, string email, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createUser", new object[] {
                        newUserID,
                        password,
                        companyName,
                        country,
                        fullName,
                        address1,
                        address2,
                        city,
                        state,
                        zip,
                        phone,
                        email}, callback, asyncState);
        }
        
        public void EndcreateUser(System.IAsyncResult asyncResult, out int createUserResult, out bool createUserResultSpecified, out string userID) {
            object[] results = this.EndInvoke(asyncResult);
            createUserResult = ((int)(results[0]));
            createUserResultSpecified = ((bool)(results[1]));
            userID = ((string)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/CreateUser2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateUser2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] User user, int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int CreateUser2Result, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool CreateUser2ResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out string userId) {
            object[] results = this.Invoke("CreateUser2", new object[] {
                        user,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        key});
            CreateUser2Result = ((int)(results[0]));
            CreateUser2ResultSpecified = ((bool)(results[1]));
            userId = ((string)(results[2]));
        }
        
        public System.IAsyncResult BeginCreateUser2(User user, int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductId, bool deviceProductIdSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateUser2", new object[] {
                        user,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductId,
                        deviceProductIdSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndCreateUser2(System.IAsyncResult asyncResult, out int CreateUser2Result, out bool CreateUser2ResultSpecified, out string userId) {
            object[] results = this.EndInvoke(asyncResult);
            CreateUser2Result = ((int)(results[0]));
            CreateUser2ResultSpecified = ((bool)(results[1]));
            userId = ((string)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetManifest", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetManifest(int productID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool productIDSpecified, System.DateTime date, [System.Xml.Serialization.XmlIgnoreAttribute()] bool dateSpecified, out int GetManifestResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetManifestResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/")] out manifestItem[] updates) {
            object[] results = this.Invoke("GetManifest", new object[] {
                        productID,
                        productIDSpecified,
                        date,
                        dateSpecified});
            GetManifestResult = ((int)(results[0]));
            GetManifestResultSpecified = ((bool)(results[1]));
            updates = ((manifestItem[])(results[2]));
        }
        
        public System.IAsyncResult BeginGetManifest(int productID, bool productIDSpecified, System.DateTime date, bool dateSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetManifest", new object[] {
                        productID,
                        productIDSpecified,
                        date,
                        dateSpecified}, callback, asyncState);
        }
        
        public void EndGetManifest(System.IAsyncResult asyncResult, out int GetManifestResult, out bool GetManifestResultSpecified, out manifestItem[] updates) {
            object[] results = this.EndInvoke(asyncResult);
            GetManifestResult = ((int)(results[0]));
            GetManifestResultSpecified = ((bool)(results[1]));
            updates = ((manifestItem[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetManifest34", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetManifest34(int ProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool ProductIdSpecified, System.DateTime Date, [System.Xml.Serialization.XmlIgnoreAttribute()] bool DateSpecified, out int GetManifest34Result, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetManifest34ResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/")] out UpdateItem[] Updates) {
            object[] results = this.Invoke("GetManifest34", new object[] {
                        ProductId,
                        ProductIdSpecified,
                        Date,
                        DateSpecified});
            GetManifest34Result = ((int)(results[0]));
            GetManifest34ResultSpecified = ((bool)(results[1]));
            Updates = ((UpdateItem[])(results[2]));
        }
        
        public System.IAsyncResult BeginGetManifest34(int ProductId, bool ProductIdSpecified, System.DateTime Date, bool DateSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetManifest34", new object[] {
                        ProductId,
                        ProductIdSpecified,
                        Date,
                        DateSpecified}, callback, asyncState);
        }
        
        public void EndGetManifest34(System.IAsyncResult asyncResult, out int GetManifest34Result, out bool GetManifest34ResultSpecified, out UpdateItem[] Updates) {
            object[] results = this.EndInvoke(asyncResult);
            GetManifest34Result = ((int)(results[0]));
            GetManifest34ResultSpecified = ((bool)(results[1]));
            Updates = ((UpdateItem[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetAppGuideManifest", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetAppGuideManifest(int ProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool ProductIdSpecified, out int GetAppGuideManifestResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetAppGuideManifestResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/")] out AppGuideItem[] AppGuides) {
            object[] results = this.Invoke("GetAppGuideManifest", new object[] {
                        ProductId,
                        ProductIdSpecified});
            GetAppGuideManifestResult = ((int)(results[0]));
            GetAppGuideManifestResultSpecified = ((bool)(results[1]));
            AppGuides = ((AppGuideItem[])(results[2]));
        }
        
        public System.IAsyncResult BeginGetAppGuideManifest(int ProductId, bool ProductIdSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAppGuideManifest", new object[] {
                        ProductId,
                        ProductIdSpecified}, callback, asyncState);
        }
        
        public void EndGetAppGuideManifest(System.IAsyncResult asyncResult, out int GetAppGuideManifestResult, out bool GetAppGuideManifestResultSpecified, out AppGuideItem[] AppGuides) {
            object[] results = this.EndInvoke(asyncResult);
            GetAppGuideManifestResult = ((int)(results[0]));
            GetAppGuideManifestResultSpecified = ((bool)(results[1]));
            AppGuides = ((AppGuideItem[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetLogoManifest", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetLogoManifest(int ProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool ProductIdSpecified, out int GetLogoManifestResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetLogoManifestResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/")] out LogoItem[] Logos) {
            object[] results = this.Invoke("GetLogoManifest", new object[] {
                        ProductId,
                        ProductIdSpecified});
            GetLogoManifestResult = ((int)(results[0]));
            GetLogoManifestResultSpecified = ((bool)(results[1]));
            Logos = ((LogoItem[])(results[2]));
        }
        
        public System.IAsyncResult BeginGetLogoManifest(int ProductId, bool ProductIdSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLogoManifest", new object[] {
                        ProductId,
                        ProductIdSpecified}, callback, asyncState);
        }
        
        public void EndGetLogoManifest(System.IAsyncResult asyncResult, out int GetLogoManifestResult, out bool GetLogoManifestResultSpecified, out LogoItem[] Logos) {
            object[] results = this.EndInvoke(asyncResult);
            GetLogoManifestResult = ((int)(results[0]));
            GetLogoManifestResultSpecified = ((bool)(results[1]));
            Logos = ((LogoItem[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/updatePassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void updatePassword([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string newPassword, out int updatePasswordResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool updatePasswordResultSpecified) {
            object[] results = this.Invoke("updatePassword", new object[] {
                        userID,
                        password,
                        newPassword});
            updatePasswordResult = ((int)(results[0]));
            updatePasswordResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginupdatePassword(string userID, string password, string newPassword, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updatePassword", new object[] {
                        userID,
                        password,
                        newPassword}, callback, asyncState);
        }
        
        public void EndupdatePassword(System.IAsyncResult asyncResult, out int updatePasswordResult, out bool updatePasswordResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            updatePasswordResult = ((int)(results[0]));
            updatePasswordResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/getServerTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void getServerTime(out System.DateTime getServerTimeResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool getServerTimeResultSpecified) {
            object[] results = this.Invoke("getServerTime", new object[0]);
            getServerTimeResult = ((System.DateTime)(results[0]));
            getServerTimeResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BegingetServerTime(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getServerTime", new object[0], callback, asyncState);
        }
        
        public void EndgetServerTime(System.IAsyncResult asyncResult, out System.DateTime getServerTimeResult, out bool getServerTimeResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            getServerTimeResult = ((System.DateTime)(results[0]));
            getServerTimeResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/getWSVer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string getWSVer() {
            object[] results = this.Invoke("getWSVer", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetWSVer(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWSVer", new object[0], callback, asyncState);
        }
        
        public string EndgetWSVer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/getWSStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string getWSStatus() {
            object[] results = this.Invoke("getWSStatus", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetWSStatus(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getWSStatus", new object[0], callback, asyncState);
        }
        
        public string EndgetWSStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/resetPassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void resetPassword([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userID, int deviceSerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceSerialNumberSpecified, short deviceProductID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool deviceProductIDSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string key, out int resetPasswordResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool resetPasswordResultSpecified) {
            object[] results = this.Invoke("resetPassword", new object[] {
                        userID,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key});
            resetPasswordResult = ((int)(results[0]));
            resetPasswordResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginresetPassword(string userID, int deviceSerialNumber, bool deviceSerialNumberSpecified, short deviceProductID, bool deviceProductIDSpecified, string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resetPassword", new object[] {
                        userID,
                        deviceSerialNumber,
                        deviceSerialNumberSpecified,
                        deviceProductID,
                        deviceProductIDSpecified,
                        key}, callback, asyncState);
        }
        
        public void EndresetPassword(System.IAsyncResult asyncResult, out int resetPasswordResult, out bool resetPasswordResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            resetPasswordResult = ((int)(results[0]));
            resetPasswordResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/getActivationCodeForAppID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string getActivationCodeForAppID([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string productKey, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string toolID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string appSerialNumber, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string encryptionKey) {
            object[] results = this.Invoke("getActivationCodeForAppID", new object[] {
                        productKey,
                        toolID,
                        applicationID,
                        appSerialNumber,
                        encryptionKey});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetActivationCodeForAppID(string productKey, string toolID, string applicationID, string appSerialNumber, string encryptionKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getActivationCodeForAppID", new object[] {
                        productKey,
                        toolID,
                        applicationID,
                        appSerialNumber,
                        encryptionKey}, callback, asyncState);
        }
        
        public string EndgetActivationCodeForAppID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetAHQ", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetAHQ([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string AHQ1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string AHQ2, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Command, out int GetAHQResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetAHQResultSpecified) {
            object[] results = this.Invoke("GetAHQ", new object[] {
                        AHQ1,
                        AHQ2,
                        Command});
            GetAHQResult = ((int)(results[0]));
            GetAHQResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginGetAHQ(string AHQ1, string AHQ2, string Command, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAHQ", new object[] {
                        AHQ1,
                        AHQ2,
                        Command}, callback, asyncState);
        }
        
        public void EndGetAHQ(System.IAsyncResult asyncResult, out int GetAHQResult, out bool GetAHQResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            GetAHQResult = ((int)(results[0]));
            GetAHQResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetRCDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GetRCDetails([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ToolId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ProductKey) {
            object[] results = this.Invoke("GetRCDetails", new object[] {
                        ToolId,
                        ProductKey});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetRCDetails(string ToolId, string ProductKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRCDetails", new object[] {
                        ToolId,
                        ProductKey}, callback, asyncState);
        }
        
        public string EndGetRCDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/SetRCDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SetRCDetails([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ToolId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ProductKey, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Auth) {
            object[] results = this.Invoke("SetRCDetails", new object[] {
                        ToolId,
                        ProductKey,
                        Username,
                        Auth});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginSetRCDetails(string ToolId, string ProductKey, string Username, string Auth, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetRCDetails", new object[] {
                        ToolId,
                        ProductKey,
                        Username,
                        Auth}, callback, asyncState);
        }
        
        public string EndSetRCDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/AddSummaryReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AddSummaryReport([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Auth, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Name, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Report) {
            object[] results = this.Invoke("AddSummaryReport", new object[] {
                        Auth,
                        Name,
                        Report});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginAddSummaryReport(string Auth, string Name, string Report, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddSummaryReport", new object[] {
                        Auth,
                        Name,
                        Report}, callback, asyncState);
        }
        
        public string EndAddSummaryReport(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/DeviceAddSummaryReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeviceAddSummaryReport([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Name, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Report) {
            object[] results = this.Invoke("DeviceAddSummaryReport", new object[] {
                        Name,
                        Report});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginDeviceAddSummaryReport(string Name, string Report, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeviceAddSummaryReport", new object[] {
                        Name,
                        Report}, callback, asyncState);
        }
        
        public string EndDeviceAddSummaryReport(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/LogSoftwareInstallation", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogSoftwareInstallation(int ProductId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool ProductIdSpecified, int SerialNumber, [System.Xml.Serialization.XmlIgnoreAttribute()] bool SerialNumberSpecified, int AppId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool AppIdSpecified, int Major, [System.Xml.Serialization.XmlIgnoreAttribute()] bool MajorSpecified, int Minor, [System.Xml.Serialization.XmlIgnoreAttribute()] bool MinorSpecified, int Build, [System.Xml.Serialization.XmlIgnoreAttribute()] bool BuildSpecified, int Revision, [System.Xml.Serialization.XmlIgnoreAttribute()] bool RevisionSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Type, out int LogSoftwareInstallationResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool LogSoftwareInstallationResultSpecified) {
            object[] results = this.Invoke("LogSoftwareInstallation", new object[] {
                        ProductId,
                        ProductIdSpecified,
                        SerialNumber,
                        SerialNumberSpecified,
                        AppId,
                        AppIdSpecified,
                        Major,
                        MajorSpecified,
                        Minor,
                        MinorSpecified,
                        Build,
                        BuildSpecified,
                        Revision,
                        RevisionSpecified,
                        Type});
            LogSoftwareInstallationResult = ((int)(results[0]));
            LogSoftwareInstallationResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginLogSoftwareInstallation(int ProductId, bool ProductIdSpecified, int SerialNumber, bool SerialNumberSpecified, int AppId, bool AppIdSpecified, int Major, bool MajorSpecified, int Minor, bool MinorSpecified, int Build, bool BuildSpecified, int Revision, bool RevisionSpecified, string Type, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LogSoftwareInstallation", new object[] {
                        ProductId,
                        ProductIdSpecified,
                        SerialNumber,
                        SerialNumberSpecified,
                        AppId,
                        AppIdSpecified,
                        Major,
                        MajorSpecified,
                        Minor,
                        MinorSpecified,
                        Build,
                        BuildSpecified,
                        Revision,
                        RevisionSpecified,
                        Type}, callback, asyncState);
        }
        
        public void EndLogSoftwareInstallation(System.IAsyncResult asyncResult, out int LogSoftwareInstallationResult, out bool LogSoftwareInstallationResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            LogSoftwareInstallationResult = ((int)(results[0]));
            LogSoftwareInstallationResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/TrialDaysRemaining", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TrialDaysRemaining([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ToolId, int AppId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool AppIdSpecified, int Major, [System.Xml.Serialization.XmlIgnoreAttribute()] bool MajorSpecified, out int TrialDaysRemainingResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool TrialDaysRemainingResultSpecified) {
            object[] results = this.Invoke("TrialDaysRemaining", new object[] {
                        ToolId,
                        AppId,
                        AppIdSpecified,
                        Major,
                        MajorSpecified});
            TrialDaysRemainingResult = ((int)(results[0]));
            TrialDaysRemainingResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginTrialDaysRemaining(string ToolId, int AppId, bool AppIdSpecified, int Major, bool MajorSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TrialDaysRemaining", new object[] {
                        ToolId,
                        AppId,
                        AppIdSpecified,
                        Major,
                        MajorSpecified}, callback, asyncState);
        }
        
        public void EndTrialDaysRemaining(System.IAsyncResult asyncResult, out int TrialDaysRemainingResult, out bool TrialDaysRemainingResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            TrialDaysRemainingResult = ((int)(results[0]));
            TrialDaysRemainingResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetCloudItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetCloudItems([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ItemType, out int GetCloudItemsResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetCloudItemsResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/")] out CloudItem[] Items) {
            object[] results = this.Invoke("GetCloudItems", new object[] {
                        ItemType});
            GetCloudItemsResult = ((int)(results[0]));
            GetCloudItemsResultSpecified = ((bool)(results[1]));
            Items = ((CloudItem[])(results[2]));
        }
        
        public System.IAsyncResult BeginGetCloudItems(string ItemType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCloudItems", new object[] {
                        ItemType}, callback, asyncState);
        }
        
        public void EndGetCloudItems(System.IAsyncResult asyncResult, out int GetCloudItemsResult, out bool GetCloudItemsResultSpecified, out CloudItem[] Items) {
            object[] results = this.EndInvoke(asyncResult);
            GetCloudItemsResult = ((int)(results[0]));
            GetCloudItemsResultSpecified = ((bool)(results[1]));
            Items = ((CloudItem[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetAHQE", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetAHQE([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string AHQ1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string AHQ2, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Command, out int GetAHQEResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetAHQEResultSpecified) {
            object[] results = this.Invoke("GetAHQE", new object[] {
                        AHQ1,
                        AHQ2,
                        Command});
            GetAHQEResult = ((int)(results[0]));
            GetAHQEResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginGetAHQE(string AHQ1, string AHQ2, string Command, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAHQE", new object[] {
                        AHQ1,
                        AHQ2,
                        Command}, callback, asyncState);
        }
        
        public void EndGetAHQE(System.IAsyncResult asyncResult, out int GetAHQEResult, out bool GetAHQEResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            GetAHQEResult = ((int)(results[0]));
            GetAHQEResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetDistanceAToB", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetDistanceAToB([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] DistanceLookup model, out decimal GetDistanceAToBResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetDistanceAToBResultSpecified) {
            object[] results = this.Invoke("GetDistanceAToB", new object[] {
                        model});
            GetDistanceAToBResult = ((decimal)(results[0]));
            GetDistanceAToBResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginGetDistanceAToB(DistanceLookup model, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDistanceAToB", new object[] {
                        model}, callback, asyncState);
        }
        
        public void EndGetDistanceAToB(System.IAsyncResult asyncResult, out decimal GetDistanceAToBResult, out bool GetDistanceAToBResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            GetDistanceAToBResult = ((decimal)(results[0]));
            GetDistanceAToBResultSpecified = ((bool)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IIQService/GetFranchiseList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public FranchiseLookup GetFranchiseList([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string CountryCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string PostalCode, double MaxDistance, [System.Xml.Serialization.XmlIgnoreAttribute()] bool MaxDistanceSpecified) {
            object[] results = this.Invoke("GetFranchiseList", new object[] {
                        CountryCode,
                        PostalCode,
                        MaxDistance,
                        MaxDistanceSpecified});
            return ((FranchiseLookup)(results[0]));
        }
        
        public System.IAsyncResult BeginGetFranchiseList(string CountryCode, string PostalCode, double MaxDistance, bool MaxDistanceSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFranchiseList", new object[] {
                        CountryCode,
                        PostalCode,
                        MaxDistance,
                        MaxDistanceSpecified}, callback, asyncState);
        }
        
        public FranchiseLookup EndGetFranchiseList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((FranchiseLookup)(results[0]));
        }
    }
}
