/*
 * Contract for vehicle module data: selected category, vehicle id and VIN, parent module lookup,
 * and datapoint lists for calibration, recording, trips and vehicle info. It also gives system
 * details and a health report, read as a property or produced by GenerateHealthReport.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IModuleService : IDisposable
    {
        Category SelectedDataCategory { get; set; }
        String VehicleId { get; set; }
        String Vin { get; set; }
        String HealthReport { get; }

        Module FindParentModule(Module module);

        IList<Datapoint> GetCalibrationDatapoints(Module module);
        IList<Datapoint> GetRecordableDatapoints(Module module);
        String[] GetSystemDetails();
        IList<Datapoint> GetTripDatapoints();
        String GetVehicleIdFromVin(String vin);
        IList<Datapoint> GetVehicleInfoDatapoints();
        String GetVin();
        string GenerateHealthReport();
    }
}
