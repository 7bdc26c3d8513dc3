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
        Failure
    }
}
