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
        // Names the callers use; the code gives no values, so each stands for the status above whose
        // meaning it shares.
        Connected = VehicleConnected,
        ConnectionNotFound = VehicleAppReconnectFailed,
    }
}
