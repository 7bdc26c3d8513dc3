/*
 * Contract for vehicle connection: connect or begin connecting with a scan mode and auto-ID items,
 * or begin disconnecting. Events are raised as modules initialize, fail or all finish.
 * ProceedWithFailedModules returns bool, and with several subscribers a multicast invoke yields
 * only the last one's result. The block-pending-disconnect latch is a count raised and lowered by
 * the increment and decrement calls.
 */
using System;
using System.Collections.Generic;
using OpenNETCF.IoC;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IConnectionService
    {
        event EventHandler AllModulesInitialized;
        event ConnectVehicleEventHandler ConnectVehicleStateChanged;
        event EventHandler ConnectionTypeChanged;
        event EventHandler<GenericEventArgs<Module>> ModuleInitialized;
        event ModulesFailedToLoadEventHandler ModulesFailedToLoad;
        event ProceedWithFailedModulesEventHandler ProceedWithFailedModules;
        event EventHandler VehiclePendingConnect;
        event EventHandler VehiclePendingDisconnect;

        bool AllModulesAreInitialized { get; }
        IList<AutoIdItem> AutoIdItems { get; }
        int BlockPendingDisconnectLatch { get; }
        ConnectionType ConnectionType { get; }
        bool ConnectPending { get; }
        string HealthReport { get; }
        bool DisconnectPending { get; }
        Guid SessionId { get; }

        void BeginConnect(AutoIdScanMode scanMode, IList<AutoIdItem> autoIdItems);
        void BeginDisconnect();
        void Connect(AutoIdScanMode scanMode, IList<AutoIdItem> autoIdItems);
        void DecrementBlockPendingDisconnectLatch();
        void IncrementBlockPendingDisconnectLatch();
    }
}
