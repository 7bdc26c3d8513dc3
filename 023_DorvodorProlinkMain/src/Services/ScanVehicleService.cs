/*
 * Scans the vehicle for modules and keeps the result as a sorted AutoIdItems list, with the VIN
 * and a ScanState. BeginScan runs the scan on a thread-pool thread; Scan runs it on the caller's
 * thread. Both set ScanMode first and go through ScanThread. ScanThread raises Scanning, then
 * either NotScanned for an empty result or Scanned after sorting. In ReadAll and
 * OBS2CommunicationsX modes, a non-empty bypass file replaces the live AutoId scan.
 * SortAutoIdItems moves a fixed sequence of protocol and ECU-id matches to the front.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using System.Linq;

namespace Dorvodor.Prolink.Main.Services
{
    public class ScanVehicleService : IScanVehicleService
    {
        /// <summary>
        /// Bypass list file; when it yields items for a ReadAll or OBS2CommunicationsX scan, those
        /// items are used instead of querying the vehicle.
        /// </summary>
        private const string BypassXmlPath = @"\Hard Disk\Dorvodor\xvds\Bypass.xml";
        private readonly ISettings settings;
        private readonly ILogService logService;

        public List<AutoIdItem> AutoIdItems { get; private set; }
        public bool AutoScanOnStartup { get; set; } 
        public bool BypassAutoId { get; private set; }
        public AutoIdScanMode ScanMode { get; private set; }
        public AutoIdScanMode ScanModeOnStartup { get; set; }
        public ScanVehicleState ScanState { get; private set; }
        public string Vin { get; private set; }
        public bool VinIsValid { get; private set; }

        public ScanVehicleService(
            [ServiceDependency]ISettings settings,
            [ServiceDependency]ILogService logService)
        {
            this.settings = settings;
            this.logService = logService;

            AutoIdItems = new List<AutoIdItem>();
            ScanMode = AutoIdScanMode.None;
        }

        public event ScanVehicleEventHandler ScanVehicleStateChanged;

        public void BeginScan()
        {
            BeginScan(AutoIdScanMode.ReadAll);
        }

        /// <summary>
        /// ScanMode is a shared field read by the worker, so a second BeginScan before the first
        /// runs can change the mode the first scan uses.
        /// </summary>
        public void BeginScan(AutoIdScanMode scanMode)
        {
            ScanMode = scanMode;
            ThreadPool.QueueUserWorkItem(ScanThread);
        }

        public void Scan()
        {
            Scan(AutoIdScanMode.ReadAll);
        }

        /// <summary>
        /// Runs synchronously, so state-change handlers fire on the caller's thread before this
        /// returns.
        /// </summary>
        public void Scan(AutoIdScanMode scanMode)
        {
            ScanMode = scanMode;
            ScanThread(null);
        }

        private void OnScanVehicleStateChanged(ScanVehicleEventArgs e)
        {
            // ScanState is updated before handlers run, so a handler reading ScanState sees the
            // new state.
            ScanState = e.State;

            if (ScanVehicleStateChanged != null)
            {
                ScanVehicleStateChanged(this, e);
            }
        }

        private List<AutoIdItem> ScanVehicle(AutoIdScanMode scanMode)
        {
            var autoIdItems = new List<AutoIdItem>();
            // Reset for every scan, so the flag only reflects the current scan.
            BypassAutoId = false;

            // Check for bypass 
            if (ScanMode == AutoIdScanMode.ReadAll || ScanMode == AutoIdScanMode.OBS2CommunicationsX)
            {
                // A bypass list, when present and non-empty, replaces the live AutoId scan of
                // this scan only.
                autoIdItems = new List<AutoIdItem>(AutoIdBypass.Load(BypassXmlPath));
                if (autoIdItems != null && autoIdItems.Count > 0)
                {
                    BypassAutoId = true;
                }
            }

            // Check for reset after programming
            if (scanMode == AutoIdScanMode.Programming)
            {
                Thread.Sleep(2000);
            }

            // On a live scan, items are added to whatever list the bypass step left, which is
            // empty here.
            if (!BypassAutoId)
            {
                using (var auto = new AutoId(settings.Language))
                {
                    auto.Register();

                    if (auto.Scan(ScanMode))
                    {
                        var isValid = false;

                        // Vin and VinIsValid change only when a live scan succeeds; after a bypass
                        // or a failed scan they keep their earlier values.
                        Vin = auto.GetVin(out isValid);
                        VinIsValid = isValid;

                        autoIdItems.AddRange(auto.AutoIdItems);
                    }

                    auto.Unregister();
                }
            }

            return autoIdItems;
        }

        private void ScanThread(object state)
        {
            logService.WriteLine(GetType().Name + ".ScanThread attempting to scan for modules");

            OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.Scanning));

            // The property is replaced, not cleared, so a reader holding the old list keeps the
            // old items.
            AutoIdItems = ScanVehicle(ScanMode);

            // An empty result ends at NotScanned, with AutoIdItems left as the empty list and no
            // sorting.
            if (AutoIdItems.Count == 0)
            {
                OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.NotScanned));

                logService.WriteLine(GetType().Name + ".ScanThread failed to scan");
                return;
            }

            // Sorting happens before Scanned is raised, so handlers see the final order.
            AutoIdItems = SortAutoIdItems(AutoIdItems);


            OnScanVehicleStateChanged(new ScanVehicleEventArgs(ScanVehicleState.Scanned));

            logService.WriteLine(GetType().Name + ".ScanThread successfully scanned modules: " +
                string.Join(",", AutoIdItems.Select(item => item.ApplicationName + "/" + item.EcuShortName).ToArray()));
        }



        /// <summary>
        /// Builds a new list: first every J1708 ECU 0 item, then at most one each of J1587/128,
        /// HalDXBendix/2016, J1939/0, any SAEJ1850, J1708/11, J1587/136, J1708/3 and J1587/130,
        /// then the remaining items in their original order. For example, [J1939/0, J1587/128,
        /// J1708/0, X] becomes [J1708/0, J1587/128, J1939/0, X].
        /// </summary>
        public List<AutoIdItem> SortAutoIdItems(List<AutoIdItem> autoIdItems)
        {            // Sorting: ENGINE \ TRANSMISSION \ ABS \ ECM \ ICU \ AIRBAGS \ less-obvious stuff

            // Working copy, so removals never touch the caller's list.
            var orderList = new List<AutoIdItem>((IEnumerable<AutoIdItem>) autoIdItems);

            // Collection for new order
            var newOrderList = new List<AutoIdItem>();

            // Convert to array
            var autoIDArr = orderList.ToArray();
            // The first three passes iterate a snapshot array, so removing from orderList inside
            // them is allowed; this first pass uses continue and moves every match.
            foreach (var autoId in autoIDArr)
            {
                // Engine
                if (autoId.Protocol == Protocol.J1708 && autoId.EcuId == 0)
                {
                    newOrderList.Add(autoId);
                    orderList.Remove(autoId);
                    continue;
                }
            }

            foreach (var autoId in autoIDArr)
            {
                // Transmission
                if (autoId.Protocol == Protocol.J1587 && autoId.EcuId == 128)
                {
                    newOrderList.Add(autoId);
                    orderList.Remove(autoId);
                    break;
                }
            }

            foreach (var autoId in autoIDArr)
            {
                // ABS
                // Bendix HalDX
                if (autoId.Protocol == Protocol.HalDXBendix &&
                    autoId.EcuId == 2016)
                {
                    newOrderList.Add(autoId);
                    orderList.Remove(autoId);
                    break;
                }
            }
            // These passes iterate orderList itself, so each must break right after Remove; a
            // further step of the enumerator after the list changes would throw.
            foreach (var autoId in orderList)
            {
                // ECM
                if (autoId.Protocol == Protocol.J1939 && autoId.EcuId == 0)
                {
                    newOrderList.Add(autoId);
                    orderList.Remove(autoId);
                    break;
                }
            }

            foreach (var autoId in orderList)
            {
                // ICU
                if (autoId.Protocol == Protocol.SAEJ1850)
                {
                    newOrderList.Add(autoId);
                    orderList.Remove(autoId);
                    break;
                }
            }

            foreach (var autoId in orderList)
            {
                // Airbags
                if (autoId.Protocol == Protocol.J1708 && autoId.EcuId == 11)
                {
                    newOrderList.Add(autoId);
                    orderList.Remove(autoId);
                    break;
                }
            }

            foreach (var autoId in orderList)
            {
                if (autoId.Protocol == Protocol.J1587 && autoId.EcuId == 136)
                {
                    newOrderList.Add(autoId);
                    orderList.Remove(autoId);
                    break;
                }
            }

            foreach (var autoId in orderList)
            {
                if (autoId.Protocol == Protocol.J1708)
                {
                    if (autoId.EcuId == 3)
                    {
                        newOrderList.Add(autoId);
                        orderList.Remove(autoId);
                        break;
                    }

                }
            }

            foreach (var autoId in orderList)
            {
                if (autoId.Protocol == Protocol.J1587)
                {
                    if(autoId.EcuId == 130)
                    {
                        newOrderList.Add(autoId);
                        orderList.Remove(autoId);
                        break;
                    }
                }
            }

            // And the rest

            newOrderList.AddRange(orderList);

            // Every input item appears exactly once, because each moved item is removed from
            // orderList before the remainder is appended.
            return newOrderList;
        }
    }
}
