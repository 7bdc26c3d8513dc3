namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Short-backed values for the vehicle link state.
    /// </summary>
    public enum ConnectionStatus : short
    {
        VehicleConnected = 0,
        VehicleDisconnected = 1,
        VehicleAppReconnectPassed = 2,
        VehicleAppReconnectFailed = 3,
    }
}
