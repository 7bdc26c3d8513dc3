/*
 * Contract for device power state: battery charge percentage, power source, battery status, power
 * notification events, and start and stop.
 */
using System;
using Dorvodor.IQ.Platform.PowerNotificationMgr;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IDevicePowerService : IDisposable
    {
        event PowerNotificationEventHandler PowerNotification;

        Int32 BatteryChargePercent { get; }
        DevicePowerSource PowerSource { get; }
        DeviceBatteryStatus BatteryStatus { get; }
        Boolean Running { get; }

        void Start();
        void Stop();
    }
}
