using Dorvodor.IQ.Urs.Properties;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Maps each DeviceResponseCode to a localised message from the resource file.
    /// </summary>
    public static class DeviceResponseCodeLookup
    {
        /// <summary>
        /// Every listed member has its own resource string, and case order does not matter. Any
        /// other value falls to the default. That includes a server code cast by the wrappers and a
        /// member added without a case.
        /// </summary>
        public static string GetMessage(DeviceResponseCode deviceResponseCode)
        {
            switch (deviceResponseCode)
            {
                case DeviceResponseCode.DeviceAppNothingNew:
                    return Resources.DeviceResponseCode_DeviceAppNothingNew;
                case DeviceResponseCode.Success:
                    return Resources.DeviceResponseCode_Success;
                case DeviceResponseCode.DatabaseIssue:
                    return Resources.DeviceResponseCode_DatabaseIssue;
                case DeviceResponseCode.CodeIssue:
                    return Resources.DeviceResponseCode_CodeIssue;
                case DeviceResponseCode.AccessKeyNoMatch:
                    return Resources.DeviceResponseCode_AccessKeyNoMatch;
                case DeviceResponseCode.DeviceAddFailed:
                    return Resources.DeviceResponseCode_DeviceAddFailed;
                case DeviceResponseCode.DeviceAvailableCrashFailed:
                    return Resources.DeviceResponseCode_DeviceAvailableCrashFailed;
                case DeviceResponseCode.DeviceAuthorizationFailed:
                    return Resources.DeviceResponseCode_DeviceAuthorizationFailed;
                case DeviceResponseCode.DeviceCrashFailed:
                    return Resources.DeviceResponseCode_DeviceCrashFailed;
                case DeviceResponseCode.DeviceCrashedAlready:
                    return Resources.DeviceResponseCode_DeviceCrashedAlready;
                case DeviceResponseCode.DeviceNotFound:
                    return Resources.DeviceResponseCode_DeviceNotFound;
                case DeviceResponseCode.DeviceNotRegistered:
                    return Resources.DeviceResponseCode_DeviceNotRegistered;
                case DeviceResponseCode.DeviceReleaseFailed:
                    return Resources.DeviceResponseCode_DeviceReleaseFailed;
                case DeviceResponseCode.ParamProductIdInvalid:
                    return Resources.DeviceResponseCode_ParamProductIdInvalid;
                case DeviceResponseCode.ParamProductKeyInvalid:
                    return Resources.DeviceResponseCode_ParamProductKeyInvalid;
                case DeviceResponseCode.ParamProductSerialExists:
                    return Resources.DeviceResponseCode_ParamProductSerialExists;
                case DeviceResponseCode.ParamSerialNumberInvalid:
                    return Resources.DeviceResponseCode_ParamSerialNumberInvalid;
                case DeviceResponseCode.ParamCloudItemTypeInvalid:
                    return Resources.DeviceResponseCode_ParamCloudItemTypeInvalid;
                case DeviceResponseCode.UdoAuthorizationFailed:
                    return Resources.DeviceResponseCode_UdoAuthorizationFailed;
                case DeviceResponseCode.DeviceNotALoaner:
                    return Resources.DeviceResponseCode_DeviceNotALoaner;
                case DeviceResponseCode.DeviceBpIdInvalid:
                    return Resources.DeviceResponseCode_DeviceBpIdInvalid;
                case DeviceResponseCode.DeviceOrgNoMatch:
                    return Resources.DeviceResponseCode_DeviceOrgNoMatch;
                case DeviceResponseCode.DeviceAppNoEarlierVersion:
                    return Resources.DeviceResponseCode_DeviceAppNoEarlierVersion;
                case DeviceResponseCode.DeviceAppCurrentSucceedsRequested:
                    return Resources.DeviceResponseCode_DeviceAppCurrentSucceedsRequested;
                case DeviceResponseCode.DeviceAppCurrentTooSmall:
                    return Resources.DeviceResponseCode_DeviceAppCurrentTooSmall;
                case DeviceResponseCode.DeviceAppFileTypeInvalid:
                    return Resources.DeviceResponseCode_DeviceAppFileTypeInvalid;
                // The wrappers return this code when a call throws; the server never sends it.
                case DeviceResponseCode.ConnectFailure:
                    return Resources.DeviceResponseCode_ConnectFailure;
                default:
                    // The number is passed as the first format argument in the current culture, so
                    // an undefined code 57 yields the Unknown text with "57".
                    return string.Format(Resources.DeviceResponseCode_Unknown, (int) deviceResponseCode);
            }
        }
    }
}
