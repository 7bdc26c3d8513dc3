/*
 * Maps a UserResponseCode from an Account Service call to a display string from the Resources
 * class, with one resource entry for each distinct code value. GetMessage is a single stateless
 * switch. Values that no member names come back as the Unknown resource with the number filled in,
 * so a caller always gets text.
 */
using Dorvodor.IQ.Urs.Properties;

namespace Dorvodor.IQ.Urs
{
    public static class UserResponseCodeLookup
    {
        /// <summary>
        /// Each distinct value in UserResponseCode has a case. The enum has 40 members but only 39
        /// values, because UserAuthenticationSuccess is an alias of Success; the alias needs no
        /// case of its own and returns the Success text.
        /// </summary>
        public static string GetMessage(UserResponseCode userResponseCode)
        {
            switch (userResponseCode)
            {
                // A second label for UserAuthenticationSuccess would not compile, because its
                // value 0 is already used by this label. Since 0 is also the default of the enum,
                // an unset code reads as success.
                case UserResponseCode.Success:
                    return Resources.UserResponseCode_Success;
                case UserResponseCode.DatabaseIssue:
                    return Resources.UserResponseCode_DatabaseIssue;
                case UserResponseCode.CodeIssue:
                    return Resources.UserResponseCode_CodeIssue;
                case UserResponseCode.AccessKeyNoMatch:
                    return Resources.UserResponseCode_AccessKeyNoMatch;
                case UserResponseCode.ParamAddressMissing:
                    return Resources.UserResponseCode_ParamAddressMissing;
                case UserResponseCode.ParamAddressTooLong:
                    return Resources.UserResponseCode_ParamAddressTooLong;
                case UserResponseCode.ParamAddress2TooLong:
                    return Resources.UserResponseCode_ParamAddress2TooLong;
                case UserResponseCode.ParamCityMissing:
                    return Resources.UserResponseCode_ParamCityMissing;
                case UserResponseCode.ParamCityTooLong:
                    return Resources.UserResponseCode_ParamCityTooLong;
                case UserResponseCode.ParamCompanyNameMissing:
                    return Resources.UserResponseCode_ParamCompanyNameMissing;
                case UserResponseCode.ParamCompanyNameTooLong:
                    return Resources.UserResponseCode_ParamCompanyNameTooLong;
                case UserResponseCode.ParamCountryCodeInvalid:
                    return Resources.UserResponseCode_ParamCountryCodeInvalid;
                case UserResponseCode.ParamCountryCodeMissing:
                    return Resources.UserResponseCode_ParamCountryCodeMissing;
                case UserResponseCode.ParamEmailMissing:
                    return Resources.UserResponseCode_ParamEmailMissing;
                case UserResponseCode.ParamEmailRegex:
                    return Resources.UserResponseCode_ParamEmailRegex;
                case UserResponseCode.ParamEmailTooLong:
                    return Resources.UserResponseCode_ParamEmailTooLong;
                case UserResponseCode.ParamFullNameMissing:
                    return Resources.UserResponseCode_ParamFullNameMissing;
                case UserResponseCode.ParamFullNameTooLong:
                    return Resources.UserResponseCode_ParamFullNameTooLong;
                case UserResponseCode.ParamPasswordMissing:
                    return Resources.UserResponseCode_ParamPasswordMissing;
                case UserResponseCode.ParamPasswordRegex:
                    return Resources.UserResponseCode_ParamPasswordRegex;
                case UserResponseCode.ParamPasswordTooShort:
                    return Resources.UserResponseCode_ParamPasswordTooShort;
                case UserResponseCode.ParamPhoneNumberTooLong:
                    return Resources.UserResponseCode_ParamPhoneNumberTooLong;
                case UserResponseCode.ParamRegionMissing:
                    return Resources.UserResponseCode_ParamRegionMissing;
                case UserResponseCode.ParamRegionTooLong:
                    return Resources.UserResponseCode_ParamRegionTooLong;
                case UserResponseCode.ParamRegionInvalidForCountry:
                    return Resources.UserResponseCode_ParamRegionInvalidForCountry;
                case UserResponseCode.ParamPostalCodeMissing:
                    return Resources.UserResponseCode_ParamPostalCodeMissing;
                case UserResponseCode.ParamPostalCodeTooLong:
                    return Resources.UserResponseCode_ParamPostalCodeTooLong;
                case UserResponseCode.ParamUserNameMissing:
                    return Resources.UserResponseCode_ParamUserNameMissing;
                case UserResponseCode.ParamUserNameRegex:
                    return Resources.UserResponseCode_ParamUserNameRegex;
                case UserResponseCode.ParamUserNameTooLong:
                    return Resources.UserResponseCode_ParamUserNameTooLong;
                // ConnectFailure (int.MinValue) and ParamUserNameNotFound (-63) sit here in a
                // different order than in the enum. The switch matches by value, so the order of
                // the cases does not change any result.
                case UserResponseCode.ConnectFailure:
                    return Resources.UserResponseCode_ConnectFailure;
                case UserResponseCode.ParamUserNameNotFound:
                    return Resources.UserResponseCode_ParamUserNameNotFound;
                // UserAlreadyExists is set to 30, and the six members after it take 31 to 36
                // implicitly, so UserOrgIsNotValid is 36. Inserting a member among them shifts the
                // values that these labels match.
                case UserResponseCode.UserAlreadyExists:
                    return Resources.UserResponseCode_UserAlreadyExists;
                case UserResponseCode.UserCouldNotBeAuthenticated:
                    return Resources.UserResponseCode_UserCouldNotBeAuthenticated;
                case UserResponseCode.UserCreationFailed:
                    return Resources.UserResponseCode_UserCreationFailed;
                case UserResponseCode.UserDoesNotExist:
                    return Resources.UserResponseCode_UserDoesNotExist;
                case UserResponseCode.UserIsNotActive:
                    return Resources.UserResponseCode_UserIsNotActive;
                case UserResponseCode.UserOrgIsNotActive:
                    return Resources.UserResponseCode_UserOrgIsNotActive;
                case UserResponseCode.UserOrgIsNotValid:
                    return Resources.UserResponseCode_UserOrgIsNotValid;
                // Reached for gaps in the numbering that no member names, for example -3, 1 or 37.
                default:
                    // The int cast puts the raw number, for example -3, into the {0} placeholder
                    // of the Unknown resource string, so the displayed text still carries the
                    // code.
                    return string.Format(Resources.UserResponseCode_Unknown, (int) userResponseCode);
            }
        }
    }
}
