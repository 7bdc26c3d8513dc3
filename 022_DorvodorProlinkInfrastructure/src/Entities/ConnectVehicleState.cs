namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// Connect progress states; None is the default value.
    /// </summary>
    public enum ConnectVehicleState
    {
        None,
        RegisteringModules,
        Success,
        Failure,
        GeneratingHealthReport
    }
}
