using System;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.IQ.Platform.PowerNotificationMgr;
using Dorvodor.Prolink.Infrastructure.Services;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// Watches the power supply and the battery, and raises PowerNotification whenever the power
    /// source, the battery flag or the charge changes. The battery flag values are those of
    /// Windows CE (high 1, low 2, critical 4, charging 8, no battery 128, unknown 255).
    /// </summary>
    public class DevicePowerService : IDevicePowerService
    {
        private const int MonitorPowerInterval = 5000;
        private readonly ManualResetEvent exitThreadEvent = new ManualResetEvent(false);
        private Thread thread;

        public event PowerNotificationEventHandler PowerNotification;

        public int BatteryChargePercent { get; private set; }

        public DevicePowerSource PowerSource { get; private set; }

        public DeviceBatteryStatus BatteryStatus { get; private set; }

        public bool Running { get; private set; }

        public void Start()
        {
            if (Running)
            {
                return;
            }

            Running = true;
            ReadPowerStatus();
            exitThreadEvent.Reset();
            thread = new Thread(MonitorPower) { Name = "Device Power Thread", IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            if (!Running)
            {
                return;
            }

            Running = false;
            exitThreadEvent.Set();
            thread.Join();
            thread = null;
        }

        public void Dispose()
        {
            Stop();
            exitThreadEvent.Close();
        }

        private void MonitorPower()
        {
            while (!exitThreadEvent.WaitOne(MonitorPowerInterval))
            {
                if (ReadPowerStatus())
                {
                    PowerNotificationEventHandler handler = PowerNotification;
                    if (handler != null)
                    {
                        handler(this, new PowerNotificationEventArgs(PowerSource, BatteryStatus, BatteryChargePercent));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the power status; true if it changed. A supply whose line status is unknown
        /// counts as mains power.
        /// </summary>
        private bool ReadPowerStatus()
        {
            PowerStatus status;
            try
            {
                status = SystemInformation.PowerStatus;
            }
            catch (NotImplementedException)
            {
                // Mono's windowing driver reports no power status: mains power, battery unknown.
                bool unchanged = PowerSource == DevicePowerSource.ACLineStatus && BatteryStatus == DeviceBatteryStatus.Unknown && BatteryChargePercent == 255;
                PowerSource = DevicePowerSource.ACLineStatus;
                BatteryStatus = DeviceBatteryStatus.Unknown;
                BatteryChargePercent = 255;
                return !unchanged;
            }
            DevicePowerSource source = status.PowerLineStatus == PowerLineStatus.Offline
                ? DevicePowerSource.Battery
                : DevicePowerSource.ACLineStatus;
            var batteryStatus = (DeviceBatteryStatus)(int)status.BatteryChargeStatus;
            int percent = status.BatteryLifePercent > 1 ? 255 : (int)(status.BatteryLifePercent * 100);

            bool changed = source != PowerSource || batteryStatus != BatteryStatus || percent != BatteryChargePercent;
            PowerSource = source;
            BatteryStatus = batteryStatus;
            BatteryChargePercent = percent;
            return changed;
        }
    }
}
