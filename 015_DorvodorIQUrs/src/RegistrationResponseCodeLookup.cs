/*
 * Turns a RegistrationResponseCode into a display string taken from the Resources class, with one
 * resource entry for each named code. GetMessage is the only member and keeps no state; it is a
 * single switch from code value to resource property. A value that no member names, such as an
 * integer cast to the enum, still yields text: the Unknown resource with the number filled in, so
 * a caller always gets a string back.
 */
using Dorvodor.IQ.Urs.Properties;

namespace Dorvodor.IQ.Urs
{
    public static class RegistrationResponseCodeLookup
    {
        /// <summary>
        /// Each of the enum's 47 named members has its own case. A member added to
        /// RegistrationResponseCode without a matching case and resource entry falls to default and
        /// shows as an unknown code. The later members take implicit values counting up from
        /// DatabaseIssue = 1, so ParamProductKeyInvalid is 2 and ParamPartNumberInvalid is 42; the
        /// switch matches on those numbers, not on names.
        /// </summary>
        public static string GetMessage(RegistrationResponseCode registrationResponseCode)
        {
            // Every case label in a switch must be a distinct constant. The members here share no
            // values: int.MinValue, -24, -15 and -7, then 0 through 42. That is why each label
            // compiles. A future alias that reuses an existing value could not get a label of its
            // own.
            switch (registrationResponseCode)
            {
                // ConnectFailure is int.MinValue, far below every other member, so the implicit
                // numbering in the enum cannot run into it.
                case RegistrationResponseCode.ConnectFailure:
                    return Resources.RegistrationResponseCode_ConnectFailure;
                case RegistrationResponseCode.ProductKeyReleaseFailed:
                    return Resources.RegistrationResponseCode_ProductKeyReleaseFailed;
                case RegistrationResponseCode.DeviceNotFound:
                    return Resources.RegistrationResponseCode_DeviceNotFound;
                case RegistrationResponseCode.AccessKeyNoMatch:
                    return Resources.RegistrationResponseCode_AccessKeyNoMatch;
                // Success is 0, so default(RegistrationResponseCode) and an unset field of this
                // type both return the success text rather than the unknown text.
                case RegistrationResponseCode.Success:
                    return Resources.RegistrationResponseCode_Success;
                // DatabaseIssue is 1 and CodeIssue is 13 in this enum, not -1 and -2 as in
                // DeviceResponseCode and UserResponseCode. A DeviceResponseCode cast to this type
                // therefore gets unrelated text: DeviceResponseCode.CodeIssue (-2) matches no case
                // and reads as unknown code -2.
                case RegistrationResponseCode.DatabaseIssue:
                    return Resources.RegistrationResponseCode_DatabaseIssue;
                case RegistrationResponseCode.ParamProductKeyInvalid:
                    return Resources.RegistrationResponseCode_ParamProductKeyInvalid;
                case RegistrationResponseCode.ParamSerialNumberInvalid:
                    return Resources.RegistrationResponseCode_ParamSerialNumberInvalid;
                case RegistrationResponseCode.ParamProductKeyAlreadyOwned:
                    return Resources.RegistrationResponseCode_ParamProductKeyAlreadyOwned;
                case RegistrationResponseCode.ParamProductKeyCannotBeRegistered:
                    return Resources.RegistrationResponseCode_ParamProductKeyCannotBeRegistered;
                case RegistrationResponseCode.ParamDeviceKeyInvalid:
                    return Resources.RegistrationResponseCode_ParamDeviceKeyInvalid;
                case RegistrationResponseCode.UserOrgMismatch:
                    return Resources.RegistrationResponseCode_UserOrgMismatch;
                case RegistrationResponseCode.ParamAppKeyInvalid:
                    return Resources.RegistrationResponseCode_ParamAppKeyInvalid;
                case RegistrationResponseCode.ParamAppKeyIsUpgrade:
                    return Resources.RegistrationResponseCode_ParamAppKeyIsUpgrade;
                case RegistrationResponseCode.ParamRegisteringUserNoAccess:
                    return Resources.RegistrationResponseCode_ParamRegisteringUserNoAccess;
                case RegistrationResponseCode.ParamDeviceInvalid:
                    return Resources.RegistrationResponseCode_ParamDeviceInvalid;
                case RegistrationResponseCode.AppDeviceMismatch:
                    return Resources.RegistrationResponseCode_AppDeviceMismatch;
                // CodeIssue is 13 only because it follows AppDeviceMismatch (12) with no explicit
                // value. Inserting a member above it in the enum renumbers it and every member
                // after it, and this switch follows the new numbers.
                case RegistrationResponseCode.CodeIssue:
                    return Resources.RegistrationResponseCode_CodeIssue;
                case RegistrationResponseCode.AppCantBeUpgraded:
                    return Resources.RegistrationResponseCode_AppCantBeUpgraded;
                case RegistrationResponseCode.DeviceAppTypeAlreadyInstalled:
                    return Resources.RegistrationResponseCode_DeviceAppTypeAlreadyInstalled;
                case RegistrationResponseCode.ParamKitKeyInvalid:
                    return Resources.RegistrationResponseCode_ParamKitKeyInvalid;
                case RegistrationResponseCode.ParamRegisteringUserNoSight:
                    return Resources.RegistrationResponseCode_ParamRegisteringUserNoSight;
                case RegistrationResponseCode.ParamOrgIdInvalid:
                    return Resources.RegistrationResponseCode_ParamOrgIdInvalid;
                case RegistrationResponseCode.MvcIdentityUserIsNotActive:
                    return Resources.RegistrationResponseCode_MvcIdentityUserIsNotActive;
                case RegistrationResponseCode.ParamProductKeyNotSoftwareKey:
                    return Resources.RegistrationResponseCode_ParamProductKeyNotSoftwareKey;
                case RegistrationResponseCode.ServiceMaxxJarException:
                    return Resources.RegistrationResponseCode_ServiceMaxxJarException;
                case RegistrationResponseCode.ParamUserNameInvalid:
                    return Resources.RegistrationResponseCode_ParamUserNameInvalid;
                case RegistrationResponseCode.ParamOrgReferenceInvalid:
                    return Resources.RegistrationResponseCode_ParamOrgReferenceInvalid;
                case RegistrationResponseCode.MvcIdentityUserOrgIsNotActive:
                    return Resources.RegistrationResponseCode_MvcIdentityUserOrgIsNotActive;
                case RegistrationResponseCode.ActivationCodeDllInvalidData:
                    return Resources.RegistrationResponseCode_ActivationCodeDllInvalidData;
                case RegistrationResponseCode.ActivationCodeDllDataProcessing:
                    return Resources.RegistrationResponseCode_ActivationCodeDllDataProcessing;
                case RegistrationResponseCode.SoftwareNotValidUpgradeTarget:
                    return Resources.RegistrationResponseCode_SoftwareNotValidUpgradeTarget;
                case RegistrationResponseCode.DeviceNotActive:
                    return Resources.RegistrationResponseCode_DeviceNotActive;
                case RegistrationResponseCode.MismatchSoftwareOrg:
                    return Resources.RegistrationResponseCode_MismatchSoftwareOrg;
                case RegistrationResponseCode.ParamActivationCodeInvalid:
                    return Resources.RegistrationResponseCode_ParamActivationCodeInvalid;
                case RegistrationResponseCode.ParamActivationCodeExpired:
                    return Resources.RegistrationResponseCode_ParamActivationCodeExpired;
                case RegistrationResponseCode.ParamAppIdInvalid:
                    return Resources.RegistrationResponseCode_ParamAppIdInvalid;
                case RegistrationResponseCode.SoftwareCannotBeReleasedByUser:
                    return Resources.RegistrationResponseCode_SoftwareCannotBeReleasedByUser;
                case RegistrationResponseCode.LegacyIsNotLegacy:
                    return Resources.RegistrationResponseCode_LegacyIsNotLegacy;
                case RegistrationResponseCode.LegacyIsNoLongerAvailable:
                    return Resources.RegistrationResponseCode_LegacyIsNoLongerAvailable;
                case RegistrationResponseCode.ParamToolIdInvalid:
                    return Resources.RegistrationResponseCode_ParamToolIdInvalid;
                case RegistrationResponseCode.LegacyCannotBeClaimed:
                    return Resources.RegistrationResponseCode_LegacyCannotBeClaimed;
                case RegistrationResponseCode.LegacyCannotBeRegistered:
                    return Resources.RegistrationResponseCode_LegacyCannotBeRegistered;
                case RegistrationResponseCode.ParamInstalledVersionInvalid:
                    return Resources.RegistrationResponseCode_ParamInstalledVersionInvalid;
                case RegistrationResponseCode.ParamInstalledVersionTooLong:
                    return Resources.RegistrationResponseCode_ParamInstalledVersionTooLong;
                case RegistrationResponseCode.ParamProductKeyExpired:
                    return Resources.RegistrationResponseCode_ParamProductKeyExpired;
                case RegistrationResponseCode.ParamPartNumberInvalid:
                    return Resources.RegistrationResponseCode_ParamPartNumberInvalid;
                // Reached only for a number that no member names, for example
                // (RegistrationResponseCode)43 or -3.
                default:
                    // The cast to int puts the raw number, for example 43, into the {0}
                    // placeholder of the Unknown resource string, so the displayed text still
                    // carries the code.
                    return string.Format(Resources.RegistrationResponseCode_Unknown, (int) registrationResponseCode);
            }
        }
    }
}
