namespace Dorvodor.IQ.Registration
{
    /// <summary>
    /// Defines success and failure codes for IQ Registration methods.
    /// </summary>
    public enum IqErrorCode
    {
        /// <summary>
        /// Negative codes are transport or general failures, zero is success, and positive codes
        /// report a specific result, so callers cannot treat every nonzero value as an error.
        /// </summary>
        ConnectFailure = -2,
        Failure = -1,
        Success = 0,

        /// AuthenticateUser: correct username/password, but the user still needs
        /// to reset the password (also in cases where administrator had initiated a password reset).
        /// Please change this user's password by calling ChangePassword API.
        SuccessUserNeedsToChangePassword = 2,

        /// Check for updates and there is nothing new.
        NoUpdatesSinceLastCheck = 77,

        /// <summary>
        /// 87 marks a blank or malformed argument in general; the 2xx codes below name the exact
        /// user field that failed.
        /// </summary>
        InvalidParameter = 87,
        ClientAuthentication = 100,

        /* User-related errors */
        ParameterUserID = 201,
        ParameterFullName = 202,
        ParameterCompanyName = 204,
        ParameterAddress1 = 205,
        ParameterAddress2 = 206,
        ParameterCity = 207,
        ParameterState = 208,
        ParameterZip = 209,
        ParameterCountry = 210,
        ParameterPhone = 211,
        ParameterEmail = 212,

        /* Registration errors */
        InvalidProductKey = 501,
        ApplicationAlreadyRegistered = 502,
        ApplicationNotSupported = 503,
        ActivationCodeAlreadyGenerated = 504,

        /* User create error */
        ErrorDirectoryNotFound = 505,
        InvalidBusinessPartnerCode = 506,
        DeviceEmailAddressNotSet = 507,
        DeviceEmailAddressIncorrect = 508,
        DeviceNotFound = 509,
        BusinessPartnerCodeNotInWhitelist = 510,
        NoAppGuides = 511,
        NonLoanerDevice = 512
    }
}
