namespace Dorvodor.IQ.Urs.AccountService {
    using System.Web.Services;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client proxy for the URS Account Service (document/literal wrapped SOAP). Each operation returns its
    /// response code first, then its out values.
    /// It has no default address: the wrapper's Url (from the settings) must be set before a call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IAccount", Namespace="http://tempuri.org/")]
    public class Account : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/AuthenticateUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AuthenticateUser([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password, out int AuthenticateUserResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool AuthenticateUserResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_UserDetails userDetails) {
            object[] results = this.Invoke("AuthenticateUser", new object[] {
                        username,
                        password});
            AuthenticateUserResult = ((int)(results[0]));
            AuthenticateUserResultSpecified = ((bool)(results[1]));
            userDetails = ((SO_UserDetails)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/CreateAccount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateAccount([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_AccountDetail accountDetail, out int CreateAccountResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool CreateAccountResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_UserDetails userDetails) {
            object[] results = this.Invoke("CreateAccount", new object[] {
                        accountDetail});
            CreateAccountResult = ((int)(results[0]));
            CreateAccountResultSpecified = ((bool)(results[1]));
            userDetails = ((SO_UserDetails)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/GetCountries", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetCountries(out int GetCountriesResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetCountriesResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] out SO_Country[] countries) {
            object[] results = this.Invoke("GetCountries", new object[] {});
            GetCountriesResult = ((int)(results[0]));
            GetCountriesResultSpecified = ((bool)(results[1]));
            countries = ((SO_Country[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/GetFranchises", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetFranchises([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_FranchiseReq request, out int GetFranchisesResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetFranchisesResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_FranchiseResp response) {
            object[] results = this.Invoke("GetFranchises", new object[] {
                        request});
            GetFranchisesResult = ((int)(results[0]));
            GetFranchisesResultSpecified = ((bool)(results[1]));
            response = ((SO_FranchiseResp)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/GetOrg", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetOrg([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string orgReference, out int GetOrgResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetOrgResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_OrgDetails orgDetails) {
            object[] results = this.Invoke("GetOrg", new object[] {
                        orgReference});
            GetOrgResult = ((int)(results[0]));
            GetOrgResultSpecified = ((bool)(results[1]));
            orgDetails = ((SO_OrgDetails)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/GetRegions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetRegions([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string countryCode, out int GetRegionsResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetRegionsResultSpecified, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] out SO_Region[] regions) {
            object[] results = this.Invoke("GetRegions", new object[] {
                        countryCode});
            GetRegionsResult = ((int)(results[0]));
            GetRegionsResultSpecified = ((bool)(results[1]));
            regions = ((SO_Region[])(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/GetUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetUser([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceOrgUser user, out int GetUserResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetUserResultSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out SO_UserDetails userDetails) {
            object[] results = this.Invoke("GetUser", new object[] {
                        user});
            GetUserResult = ((int)(results[0]));
            GetUserResultSpecified = ((bool)(results[1]));
            userDetails = ((SO_UserDetails)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/ResetPassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetPassword([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, out int ResetPasswordResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool ResetPasswordResultSpecified) {
            object[] results = this.Invoke("ResetPassword", new object[] {
                        username});
            ResetPasswordResult = ((int)(results[0]));
            ResetPasswordResultSpecified = ((bool)(results[1]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_AccountDetail {
        private string addressField;
        private string address2Field;
        private string cityField;
        private string companyNameField;
        private string countryCodeField;
        private string emailField;
        private string fullNameField;
        private bool hasOrgReferenceField;
        private bool hasOrgReferenceFieldSpecified;
        private string orgReferenceField;
        private string passwordField;
        private string phoneNumberField;
        private string postalCodeField;
        private string regionField;
        private string usernameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Address {
            get { return addressField; }
            set { addressField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Address2 {
            get { return address2Field; }
            set { address2Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string City {
            get { return cityField; }
            set { cityField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CompanyName {
            get { return companyNameField; }
            set { companyNameField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CountryCode {
            get { return countryCodeField; }
            set { countryCodeField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get { return emailField; }
            set { emailField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FullName {
            get { return fullNameField; }
            set { fullNameField = value; }
        }
        
        public bool HasOrgReference {
            get { return hasOrgReferenceField; }
            set { hasOrgReferenceField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasOrgReferenceSpecified {
            get { return hasOrgReferenceFieldSpecified; }
            set { hasOrgReferenceFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get { return orgReferenceField; }
            set { orgReferenceField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Password {
            get { return passwordField; }
            set { passwordField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PhoneNumber {
            get { return phoneNumberField; }
            set { phoneNumberField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PostalCode {
            get { return postalCodeField; }
            set { postalCodeField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Region {
            get { return regionField; }
            set { regionField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Username {
            get { return usernameField; }
            set { usernameField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_Country {
        private string countryField;
        private string countryCodeField;
        private string regionTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Country {
            get { return countryField; }
            set { countryField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CountryCode {
            get { return countryCodeField; }
            set { countryCodeField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RegionType {
            get { return regionTypeField; }
            set { regionTypeField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_DeviceOrgUser {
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
    public class SO_FranchiseReq {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_FranchiseResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_OrgDetails {
        private string orgReferenceField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get { return orgReferenceField; }
            set { orgReferenceField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_Region {
        private string regionField;
        private string regionCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Region {
            get { return regionField; }
            set { regionField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RegionCode {
            get { return regionCodeField; }
            set { regionCodeField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Urs.ServiceObjects")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SO_UserDetails {
        private string orgReferenceField;
        private string usernameField;
        private string addressField;
        private string address2Field;
        private string cityField;
        private string companyNameField;
        private string countryCodeField;
        private string emailField;
        private string fullNameField;
        private string phoneNumberField;
        private string postalCodeField;
        private string regionField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get { return orgReferenceField; }
            set { orgReferenceField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Username {
            get { return usernameField; }
            set { usernameField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Address {
            get { return addressField; }
            set { addressField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Address2 {
            get { return address2Field; }
            set { address2Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string City {
            get { return cityField; }
            set { cityField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CompanyName {
            get { return companyNameField; }
            set { companyNameField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CountryCode {
            get { return countryCodeField; }
            set { countryCodeField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get { return emailField; }
            set { emailField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FullName {
            get { return fullNameField; }
            set { fullNameField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PhoneNumber {
            get { return phoneNumberField; }
            set { phoneNumberField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PostalCode {
            get { return postalCodeField; }
            set { postalCodeField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Region {
            get { return regionField; }
            set { regionField = value; }
        }
    }
}
