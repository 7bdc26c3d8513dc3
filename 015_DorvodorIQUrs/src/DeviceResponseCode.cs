namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Indicates what happened during a Device Service request.
    /// </summary>
    public enum DeviceResponseCode
    {
        /// <summary>
        /// This is the only positive code. Test for Success explicitly, not with "less than zero",
        /// because DeviceAppNothingNew is non-negative but is not Success.
        /// </summary>
        DeviceAppNothingNew = 40,

        /// <summary>
        /// The name the manifest poll tests for "nothing new since the last update"; the same
        /// value as DeviceAppNothingNew.
        /// </summary>
        NoDataAvailable = DeviceAppNothingNew,

        /// <summary>
        /// Zero means success; every failure apart from DeviceAppNothingNew and ConnectFailure is
        /// negative.
        /// </summary>
        Success = 0,

        DatabaseIssue = -1,

        CodeIssue = -2,

        AccessKeyNoMatch = -7,

        DeviceAddFailed = -10,

        DeviceAvailableCrashFailed = -11,

        DeviceAuthorizationFailed = -12,

        DeviceCrashFailed = -13,

        DeviceCrashedAlready = -14,

        DeviceNotFound = -15,

        DeviceNotRegistered = -16,

        DeviceReleaseFailed = -17,

        ParamProductIdInvalid = -20,

        ParamProductKeyInvalid = -21,

        ParamProductSerialExists = -22,

        ParamSerialNumberInvalid = -23,

        ParamCloudItemTypeInvalid = -24,

        /// <summary>
        /// Codes are grouped by tens by area; leave the gaps alone so the values stay in step with
        /// the service.
        /// </summary>
        UdoAuthorizationFailed = -30,

        DeviceNotALoaner = -35,

        DeviceBpIdInvalid = -36,

        DeviceOrgNoMatch = -37,

        DeviceAppNoEarlierVersion = -40,

        DeviceAppCurrentSucceedsRequested = -41,

        DeviceAppCurrentTooSmall = -42,

        DeviceAppFileTypeInvalid = -43,

        /// <summary>
        /// No connection to URS was made at all.
        /// </summary>
        ConnectFailure = int.MinValue
    }
}
