namespace Renrizo.RepairConnect.Sdk.ServiceProxy.AuthenticationServiceReference {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// SOAP client for the sign-in service: opens and closes the session whose ticket the other
    /// services take, and changes the stored user name and password.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicAuthentication", Namespace="http://tempuri.org/")]
    public class AuthenticationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthenticationService() {
            // The default endpoint; assign Url after construction to point at another host.
            this.Url = "http://authentication.example/Authentication/AuthenticationService.svc";
        }
        
        /// <summary>
        /// The SOAP action and both namespaces must match the service contract exactly. Wrapped
        /// puts the request inside an element named after the method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IAuthenticationService/CreateSessionV2", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreateSessionResponse CreateSessionV2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CreateSessionRequestV2 request) {
            // Invoke makes the call synchronously and throws SoapException on a SOAP fault.
            // results holds the response body parts, here just one.
            object[] results = this.Invoke("CreateSessionV2", new object[] {
                        request});
            // Null when the service returns the response element as nil.
            return ((CreateSessionResponse)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IAuthenticationService/CloseSession", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CloseSession([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CloseSessionRequest request) {
            // Nothing is returned, so success means Invoke did not throw.
            this.Invoke("CloseSession", new object[] {
                        request});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://renrizo.com/renrizoservice/IAuthenticationService/UpdateUserNamePassword", RequestNamespace="http://renrizo.com/renrizoservice", ResponseNamespace="http://renrizo.com/renrizoservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UpdateUserNamePasswordResponse UpdateUserNamePassword([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UpdateUserNamePasswordRequest request) {
            // Same call pattern as CreateSessionV2.
            object[] results = this.Invoke("UpdateUserNamePassword", new object[] {
                        request});
            // Null when the response element comes back as nil.
            return ((UpdateUserNamePasswordResponse)(results[0]));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Authentication")]
    public class CreateSessionRequestV2 {
        
        /// <summary>
        /// Keep the field order. XmlSerializer writes elements in declaration order, and reordering
        /// changes the sequence the service receives.
        /// </summary>
        private string applicationIdField;
        
        private string passwordField;
        
        private string userNameField;
        
        /// <summary>
        /// A null value is sent as an xsi:nil element rather than left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ApplicationId {
            get {
                return this.applicationIdField;
            }
            set {
                this.applicationIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
    }
    
    /// <summary>
    /// ResponseStatus tells whether the session was opened; Message gives the reason when not.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Authentication")]
    public class CreateSessionResponse {
        
        private string messageField;
        
        private CreateSessionResponseStatus responseStatusField;
        
        private bool responseStatusSpecifiedField;
        
        private string sessionTicketField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }

        /// <summary>
        /// When the response lacks this element, ResponseStatusSpecified stays false and this reads
        /// as Success, the enum's zero value. Check the flag before trusting the status.
        /// </summary>
        public CreateSessionResponseStatus ResponseStatus {
            get {
                return this.responseStatusField;
            }
            set {
                this.responseStatusField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself off the wire. XmlSerializer pairs it with ResponseStatus
        /// by the Specified suffix, and when serializing it writes ResponseStatus only while this
        /// is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResponseStatusSpecified {
            get {
                return this.responseStatusSpecifiedField;
            }
            set {
                this.responseStatusSpecifiedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SessionTicket {
            get {
                return this.sessionTicketField;
            }
            set {
                this.sessionTicketField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Authentication")]
    public class CloseSessionRequest {
        
        private string sessionTicketField;
        
        /// <summary>
        /// Pass the SessionTicket taken from CreateSessionResponse.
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Authentication")]
    public class UpdateUserNamePasswordRequest {
        
        private string newPasswordField;
        
        private string newUserNameField;
        
        private string oldPasswordField;
        
        private string oldUserNameField;
        
        private int passwordMinimumLengthField;
        
        private bool passwordMinimumLengthSpecifiedField;
        
        private string sessionTicketField;
        
        private int userNameMinimumLengthField;
        
        private bool userNameMinimumLengthSpecifiedField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NewPassword {
            get {
                return this.newPasswordField;
            }
            set {
                this.newPasswordField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NewUserName {
            get {
                return this.newUserNameField;
            }
            set {
                this.newUserNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OldPassword {
            get {
                return this.oldPasswordField;
            }
            set {
                this.oldPasswordField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OldUserName {
            get {
                return this.oldUserNameField;
            }
            set {
                this.oldUserNameField = value;
            }
        }

        /// <summary>
        /// Sent only when PasswordMinimumLengthSpecified is true. Otherwise the element is left
        /// out, whatever value is set here.
        /// </summary>
        public int PasswordMinimumLength {
            get {
                return this.passwordMinimumLengthField;
            }
            set {
                this.passwordMinimumLengthField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PasswordMinimumLengthSpecified {
            get {
                return this.passwordMinimumLengthSpecifiedField;
            }
            set {
                this.passwordMinimumLengthSpecifiedField = value;
            }
        }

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
        /// Same rule: set UserNameMinimumLengthSpecified to send this value.
        /// </summary>
        public int UserNameMinimumLength {
            get {
                return this.userNameMinimumLengthField;
            }
            set {
                this.userNameMinimumLengthField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserNameMinimumLengthSpecified {
            get {
                return this.userNameMinimumLengthSpecifiedField;
            }
            set {
                this.userNameMinimumLengthSpecifiedField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Authentication")]
    public class UpdateUserNamePasswordResponse {
        
        private RepositoryUpdateLoginStatus repositoryStatusField;
        
        private bool repositoryStatusSpecifiedField;
        
        /// <summary>
        /// An absent element leaves RepositoryStatusSpecified false and this at
        /// RepositoryUpdateLoginSuccess, the zero value, so read the flag first.
        /// </summary>
        public RepositoryUpdateLoginStatus RepositoryStatus {
            get {
                return this.repositoryStatusField;
            }
            set {
                this.repositoryStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RepositoryStatusSpecified {
            get {
                return this.repositoryStatusSpecifiedField;
            }
            set {
                this.repositoryStatusSpecifiedField = value;
            }
        }
    }
    
    /// <summary>
    /// StatusSuccess is the same value as Success, under the name the session code checks.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Authentication")]
    public enum CreateSessionResponseStatus {
        
        /// <summary>
        /// Values travel as member names. A name not listed here makes deserialization throw, so
        /// every status the server can send needs a member.
        /// </summary>
        Success,
        
        InvalidUsernamePassword,
        
        UnableToCreateSession,
        
        UpdatePrompt,
        
        /// <summary>
        /// Shares the value of Success, so the two compare equal and Enum.ToString on that value
        /// may return either name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        StatusSuccess = Success,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Authentication")]
    public enum RepositoryUpdateLoginStatus {
        
        RepositoryUpdateLoginSuccess,
        
        RepositoryUpdateLoginInvalidUserName,
        
        RepositoryUpdateLoginInvalidPassword,
        
        RepositoryUpdateLoginInvalidUserNamePasswordLength,
        
        RepositoryUpdateLoginNewUserNameAlreadyExists,
        
        RepositoryUpdateLoginNewUserNameCannotNewPasswordOldPassword,
        
        RepositoryUpdateLoginInvalidResponse,
        
        RepositoryUpdateLoginUnknownError,
    }
}
