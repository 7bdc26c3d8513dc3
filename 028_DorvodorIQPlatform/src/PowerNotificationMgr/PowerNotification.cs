using System;

namespace Dorvodor.IQ.Platform.PowerNotificationMgr
{
    public enum DevicePowerSource
    {
        Battery,
        ACLineStatus,
        ExternalPowerSource,
        UPS,
        Battery2
    }

    /// <summary>
    /// The battery flag; 255 is Windows CE's BATTERY_FLAG_UNKNOWN.
    /// </summary>
    public enum DeviceBatteryStatus
    {
        Unknown = 255
    }

    public delegate void PowerNotificationEventHandler(object sender, PowerNotificationEventArgs e);

    public class PowerNotificationEventArgs : EventArgs
    {
        public PowerNotificationEventArgs(DevicePowerSource powerSource, DeviceBatteryStatus batteryFlag, int batteryChargePercent)
        {
            PowerSource = powerSource;
            BatteryFlag = batteryFlag;
            BatteryChargePercent = batteryChargePercent;
        }

        public DevicePowerSource PowerSource { get; private set; }

        public DeviceBatteryStatus BatteryFlag { get; private set; }

        public int BatteryChargePercent { get; private set; }
    }
}
