namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Indicates what happened during a request.
    /// </summary>
    public enum UserResponseCode
    {
        /// <summary>
        /// The request was successful; this is the only response
        /// that should be accepted as a valid SUCCESS in all
        /// cases.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The name the login screen tests for a successful authentication; the same value as Success.
        /// </summary>
        UserAuthenticationSuccess = Success,

        /// <summary>
        /// Something went wrong and it's impossible to be sure
        /// what. Corrective measures are usually not available
        /// even though user error might be involved.
        /// </summary>
        DatabaseIssue = -1,

        /// <summary>
        /// Something went terribly wrong due to a code defect but it's
        /// not possible to pinpoint. Request cannot be completed
        /// due to this defect, but probably not by way of user error.
        /// </summary>
        CodeIssue = -2,

        /// <summary>
        /// Shares the value -7 with the same code in the device and registration enums.
        /// </summary>
        AccessKeyNoMatch = -7,

        /// <summary>
        /// Address is required and contains non-space characters.
        /// </summary>
        ParamAddressMissing = -10,

        /// <summary>
        /// Address is too long.
        /// </summary>
        ParamAddressTooLong = -11,

        /// <summary>
        /// Address2 is too long.
        /// </summary>
        ParamAddress2TooLong = -12,

        /// <summary>
        /// City is required and contains non-space characters.
        /// </summary>
        ParamCityMissing = -15,

        /// <summary>
        /// City is too long.
        /// </summary>
        ParamCityTooLong = -16,

        /// <summary>
        /// CompanyName is required and has characters.
        /// </summary>
        ParamCompanyNameMissing = -20,

        /// <summary>
        /// CompanyName is too long.
        /// </summary>
        ParamCompanyNameTooLong = -21,

        /// <summary>
        /// CountryCode is invalid and isn't in the list.
        /// </summary>
        ParamCountryCodeInvalid = -25,

        /// <summary>
        /// CountryCode is invalid, null, or all spaces.
        /// </summary>
        ParamCountryCodeMissing = -26,

        /// <summary>
        /// Email has spaces or is empty or null.
        /// </summary>
        ParamEmailMissing = -30,

        /// <summary>
        /// Email doesn't pass our regex test.
        /// </summary>
        ParamEmailRegex = -31,

        /// <summary>
        /// Email is too long.
        /// </summary>
        ParamEmailTooLong = -32,

        /// <summary>
        /// FullName is required and contains non-space characters.
        /// </summary>
        ParamFullNameMissing = -35,

        /// <summary>
        /// FullName is long.
        /// </summary>
        ParamFullNameTooLong = -36,

        /// <summary>
        /// Password is null, empty or spaces.
        /// </summary>
        ParamPasswordMissing = -40,

        /// <summary>
        /// Password doesn't fit the regex.
        /// </summary>
        ParamPasswordRegex = -41,

        /// <summary>
        /// Password is too short - at least 4 is expected.
        /// </summary>
        ParamPasswordTooShort = -42,

        /// <summary>
        /// Phone is too long.
        /// </summary>
        ParamPhoneNumberTooLong = -45,

        /// <summary>
        /// Region is required and not empty.
        /// </summary>
        ParamRegionMissing = -50,

        /// <summary>
        /// Region is too long.
        /// </summary>
        ParamRegionTooLong = -51,

        /// <summary>
        /// Region is not valid for the specified country.
        /// </summary>
        ParamRegionInvalidForCountry = -52,

        /// <summary>
        /// PostalCode is required and contains non-space characters.
        /// </summary>
        ParamPostalCodeMissing = -55,

        /// <summary>
        /// PostalCode is too long.
        /// </summary>
        ParamPostalCodeTooLong = -56,

        /// <summary>
        /// UserName is null, has spaces, is empty, etc.
        /// </summary>
        ParamUserNameMissing = -60,

        /// <summary>
        /// UserName doesn't match our regex.
        /// </summary>
        ParamUserNameRegex = -61,

        /// <summary>
        /// UserName is too long.
        /// </summary>
        ParamUserNameTooLong = -62,

        /// <summary>
        /// UserName was not found.
        /// </summary>
        ParamUserNameNotFound = -63,

        /// <summary>
        /// No connection to URS was made at all.
        /// </summary>
        ConnectFailure = int.MinValue,

        /// <summary>
        /// The username exists and another user cannot be created using this UserName.
        /// </summary>
        UserAlreadyExists = 30,

        /// <summary>
        /// Either the username doesn't exist, or the password doesn't match what was stored for
        /// the corresponding user account.
        /// </summary>
        UserCouldNotBeAuthenticated,

        /// <summary>
        /// The account could not be created. A password strength error is possible.
        /// </summary>
        UserCreationFailed,

        /// <summary>
        /// URS does not have an account by the UserName and/or Email provided.
        /// </summary>
        UserDoesNotExist,

        /// <summary>
        /// The user account is not active.
        /// </summary>
        UserIsNotActive,

        /// <summary>
        /// The Org associated with the user is not active.
        /// </summary>
        UserOrgIsNotActive,

        /// <summary>
        /// The ORG associated with the user is no longer valid.
        /// </summary>
        UserOrgIsNotValid
    }
}
