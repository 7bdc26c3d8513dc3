/*
 * Handler signature for connect-vehicle state changes, given sender and event data.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public delegate void ConnectVehicleEventHandler(object sender, ConnectVehicleEventArgs e);
}
