namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Indicates what happened during a Vehicle Summary Service request.
    /// </summary>
    public enum VehicleSummaryResponseCode
    {
        /// <summary>
        /// The values match DeviceResponseCode for the shared cases, yet EndUploadHealthReport
        /// returns a DeviceResponseCode while UploadHealthReport returns this type.
        /// </summary>
        Success = 0,

        DatabaseIssue = -1,

        CodeIssue = -2,

        AccessKeyNoMatch = -7,

        /// <summary>
        /// No connection to URS was made at all.
        /// </summary>
        ConnectFailure = int.MinValue
    }
}
