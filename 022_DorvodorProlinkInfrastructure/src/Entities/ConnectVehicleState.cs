/*
 * Connect-vehicle states plus alias names. Each alias shares its target's value, so Reconnecting
 * == Started is true, and a switch can list only one of them.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public enum ConnectVehicleState
    {
        None,
        RegisteringModules,
        Success,
        Failure,
        GeneratingHealthReport,

        // The callers name the same states differently.
        Idle = None,
        Started = RegisteringModules,
        ConnectingFaults = RegisteringModules,
        Reconnecting = RegisteringModules,
        FaultsScanPass = Success,
        Failed = Failure,
        FaultsScanFail = Failure
    }
}
