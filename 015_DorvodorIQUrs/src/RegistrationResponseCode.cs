namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Result codes for registration calls. Failures from DatabaseIssue = 1 onward are numbered by
    /// position, so new members go only at the end and existing ones must not be reordered.
    /// </summary>
    public enum RegistrationResponseCode
    {
        /// <summary>
        /// No connection to URS was made at all. This is a generic code for the client to 
        /// use when things fail badly (well connectivity is generally the case.
        /// </summary>
        ConnectFailure = int.MinValue,

        /// <summary>
        /// These explicit negative values sit before Success and do not change the automatic
        /// numbering that continues after DatabaseIssue.
        /// </summary>
        ProductKeyReleaseFailed = -24,

        DeviceNotFound = -15,

        AccessKeyNoMatch = -7,

        // Success is fixed at 0; it allows boolean testing.
        Success = 0,

        /// <summary>
        /// Something happened when doing relational database access; not a bug
        /// </summary>
        DatabaseIssue = 1,

        /// <summary>
        /// Product key is null, empty, bad format, all spaces, etc. or was not found.
        /// </summary>
        ParamProductKeyInvalid,

        /// <summary>
        /// Serial number is invalid, missing, or isn't a good match for the hardware.
        /// </summary>
        ParamSerialNumberInvalid,

        /// <summary>
        /// Returned when a product key has already been claimed (device serial number)
        /// </summary>
        ParamProductKeyAlreadyOwned,

        /// <summary>
        /// Returned when the product key is for a valid product, but the product cannot
        /// be sold, e.g. Embedded Software.
        /// </summary>
        ParamProductKeyCannotBeRegistered,

        /// <summary>
        /// Numbered automatically in sequence after DatabaseIssue; its value depends on where it
        /// sits in the list.
        /// </summary>
        ParamDeviceKeyInvalid,

        UserOrgMismatch,

        ParamAppKeyInvalid,

        ParamAppKeyIsUpgrade,

        ParamRegisteringUserNoAccess,

        ParamDeviceInvalid,

        AppDeviceMismatch,

        /// <summary>
        /// Something unexpected and bad has happened; this is not a bug though.
        /// </summary>
        CodeIssue,

        /// <summary>
        /// Device is ready to be registered, but the application will not upgrade using this feature; 
        /// patches are currently the appropriate mechanism.
        /// </summary>
        AppCantBeUpgraded,

        /// <summary>
        /// To save space, URS does not sell both embedded and computer versions of a particular software type
        /// to the same device. For example, URS will not sell Excel Connect Computer and Excel Connect
        /// Embedded to the same device. One or the other, but not both.
        /// </summary>
        DeviceAppTypeAlreadyInstalled,

        /// <summary>
        /// Object not found, is null, or is not longer valid for the device, user, and org.
        /// </summary>
        ParamKitKeyInvalid,

        /// <summary>
        /// A key has been given to URS but the person registering the device does not
        /// have the right kind of access, e.g. kit key is user one with no dealer authority.
        /// URS may identify yourself by some means other than zero or null being returned.
        /// </summary>
        ParamRegisteringUserNoSight,

        /// <summary>
        /// Organization object not found, is null, or is not longer valid
        /// </summary>
        ParamOrgIdInvalid,

        /// <summary>
        /// User is not flagged as active
        /// </summary>
        MvcIdentityUserIsNotActive,

        /// <summary>
        /// Implicitly numbered like its neighbours; moving it would shift every later code.
        /// </summary>
        ParamProductKeyNotSoftwareKey,

        /// <summary>
        /// Unable to upload WorkOrder.iqa Please try again later.
        /// </summary>
        ServiceMaxxJarException,

        /// <summary>
        /// The username given is not valid, e.g. null, empty, etc.
        /// </summary>
        ParamUserNameInvalid,

        /// <summary>
        /// Reference given is not valid, e.g. null, empty, invalid format, etc ... for 
        /// future proofing, there may be a few of these error codes depending on the kind
        /// of error URS serial number can detect.
        /// </summary>
        ParamOrgReferenceInvalid,

        /// <summary>
        /// User is not connected to an active org
        /// </summary>
        MvcIdentityUserOrgIsNotActive,

        /// <summary>
        /// Probably an decode issue. The passed in string is not as expected.
        /// </summary>
        ActivationCodeDllInvalidData,

        /// <summary>
        /// The community assemblies in acint could not process the data provided
        /// </summary>
        ActivationCodeDllDataProcessing,

        /// <summary>
        /// The software mentioned is not a valid target for patching, e.g. foo1 patch being applied to foo2 
        /// software where URS doesn't allow it
        /// </summary>
        SoftwareNotValidUpgradeTarget,

        /// <summary>
        /// Device is not flagged as being active
        /// </summary>
        DeviceNotActive,

        /// <summary>
        /// Org does not have permissions to patch S/W registered
        /// </summary>
        MismatchSoftwareOrg,

        /// <summary>
        /// No activation code was generated because the one provided was incorrect
        /// </summary>
        ParamActivationCodeInvalid,

        /// <summary>
        /// No activation code was generated because the one provided has expired.
        /// </summary>
        ParamActivationCodeExpired,

        /// <summary>
        /// Incorrect credentials to access service
        /// </summary>
        ParamAppIdInvalid,

        /// <summary>
        /// Attempting to release a deliverable where the org's sales plan says user cannot release
        /// </summary>
        SoftwareCannotBeReleasedByUser,

        /// <summary>
        /// The SoftwareId given to registerApplication is not a legacy.
        /// </summary>
        LegacyIsNotLegacy,

        /// <summary>
        /// The SoftwareId given to registerApplication indicated the legacy requested is no longer
        /// sold.
        /// </summary>
        LegacyIsNoLongerAvailable,

        /// <summary>
        /// The product key has been released and belongs to TOOL or other legacy product.
        /// </summary>
        ParamToolIdInvalid,

        /// <summary>
        /// The product key is owned by org outside of sales plan
        /// </summary>
        LegacyCannotBeClaimed,

        /// <summary>
        /// The product key is owned by org outside of sales plan
        /// </summary>
        LegacyCannotBeRegistered,

        /// <summary>
        /// Installed version is null, empty, bad format, all spaces, etc. or was not found.
        /// </summary>
        ParamInstalledVersionInvalid,

        /// <summary>
        /// Installed version is too long.
        /// </summary>
        ParamInstalledVersionTooLong,

        /// <summary>
        /// Product key has expired.
        /// </summary>
        ParamProductKeyExpired,

        /// <summary>
        /// Part number is null, empty, bad format, all spaces, or was not found.
        /// </summary>
        ParamPartNumberInvalid
    }
}
