namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// Scan states; None is the default value.
    /// </summary>
    public enum ScanVehicleState
    {
        None,
        Scanning,
        Success,
        Failure,

        // The callers name the same states differently.
        Idle = None,
        Scanned = Success,
        ScanPass = Success,
        NotScanned = Failure,
        ScanFail = Failure
    }
}
