using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Event data for a change of the device's power source or battery.
    /// </summary>
    public class PowerNotificationReceivedEventArgs : EventArgs
    {
        PowerSource powerSource;

        public PowerNotificationReceivedEventArgs(PowerSource powerSource, BatteryStatus batteryStatus, int batteryCharge)
        {
            this.powerSource = powerSource;
        }

        public PowerSource PowerSource
        {
            get { return powerSource; }
        }
    }
}
