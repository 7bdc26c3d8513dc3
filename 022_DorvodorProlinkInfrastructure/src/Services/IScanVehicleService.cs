/*
 * Contract for scanning a vehicle by auto-ID: Scan or BeginScan, with or without an explicit mode.
 * Callers read the state, mode, VIN, its validity and the found items. SortAutoIdItems takes and
 * returns an item list, and the startup mode and auto-scan flag are settable.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IScanVehicleService
    {
        event ScanVehicleEventHandler ScanVehicleStateChanged;

        List<AutoIdItem> AutoIdItems { get; }
        bool AutoScanOnStartup { get; set; }
        bool BypassAutoId { get; }
        AutoIdScanMode ScanMode { get; }
        AutoIdScanMode ScanModeOnStartup { get; set; }
        ScanVehicleState ScanState { get; }
        string Vin { get; }
        bool VinIsValid { get; }

        void BeginScan();
        void BeginScan(AutoIdScanMode scanMode);
        void Scan();
        void Scan(AutoIdScanMode scanMode);
        List<AutoIdItem> SortAutoIdItems(List<AutoIdItem> autoIdItems);
    }
}
