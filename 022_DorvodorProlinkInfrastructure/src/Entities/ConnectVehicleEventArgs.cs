/*
 * Carries a connect-vehicle state and an optional module list to event subscribers. The state-only
 * constructor leaves Modules null. The single-module constructor wraps the module in a new
 * one-item list. The list constructor keeps the caller's own list reference, so later changes to
 * that list show through.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public class ConnectVehicleEventArgs : EventArgs
    {
        public ConnectVehicleEventArgs(ConnectVehicleState state)
        {
            State = state;
        }

        public ConnectVehicleEventArgs(ConnectVehicleState state, Module module)
        {
            State = state;
            Modules = new List<Module>();
            Modules.Add(module);
        }

        public ConnectVehicleEventArgs(ConnectVehicleState state, IList<Module> modules)
        {
            State = state;
            Modules = modules;
        }

        public ConnectVehicleState State { get; private set; }
        public IList<Module> Modules { get; private set; }

        public override string ToString()
        {
            // A null Modules prints as zero, e.g. "Success, Modules: 0".
            return string.Format("{0}, Modules: {1}", State, Modules != null ? Modules.Count : 0);
        }
    }
}
