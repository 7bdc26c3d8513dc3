/*
 * Carries a scan-vehicle state and an optional module list to subscribers. The state-only
 * constructor leaves Modules null. The single-module constructor wraps the module in a new
 * one-item list. The list constructor keeps the caller's list reference, so later changes show
 * through.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Infrastructure.Entities

{
    public class ScanVehicleEventArgs : EventArgs
    {
        public ScanVehicleEventArgs(ScanVehicleState state)
        {
            State = state;
        }

        public ScanVehicleEventArgs(ScanVehicleState state, Module module)
        {
            State = state;
            Modules = new List<Module>();
            Modules.Add(module);
        }

        public ScanVehicleEventArgs(ScanVehicleState state, IList<Module> modules)
        {
            State = state;
            Modules = modules;
        }

        public ScanVehicleState State { get; private set; }
        public IList<Module> Modules { get; private set; }

        public override string ToString()
        {
            // A null Modules prints as zero, e.g. "Scanning, Modules: 0".
            return string.Format("{0}, Modules: {1}", State, Modules != null ? Modules.Count : 0);
        }
    }
}
