/*
 * Handler signature for scan-vehicle state change events.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public delegate void ScanVehicleEventHandler(object sender, ScanVehicleEventArgs e);
}
