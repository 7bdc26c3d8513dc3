/*
 * Connection states plus many alias names mapped onto the four base values. An alias shares its
 * base value, so a test such as type == ConnectionType.Bluetooth is true for every Connected
 * value. A switch can name only one case per value.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public enum ConnectionType
    {
        Connected,
        Connecting,
        Disconnected,
        Disconnecting,

        // The callers name the same states differently.
        ConnectedToVehicle = Connected,
        Vehicle = Connected,
        Normal = Connected,
        Live = Connected,
        J2534 = Connected,
        VehicleDiagnostics = Connected,
        Bluetooth = Connected,
        VehicleEstablished = Connecting,
        Simulator = Connecting,
        None = Disconnected,
        Wireless = Disconnected,
        PendingDisconnect = Disconnecting,
        VehicleEmulation = Disconnecting,
        USB = Disconnecting
    }
}
