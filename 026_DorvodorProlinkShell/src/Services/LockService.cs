namespace Dorvodor.Prolink.Shell.Services
{
    using System;
    using System.IO;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Infrastructure.Services;
    using OpenNETCF.IoC;

    /// <summary>
    /// Follows the lock state that the device status service reports after each successful
    /// refresh (a failed one changes nothing). The last state is kept as a marker file, so a
    /// locked device is still locked at the next start before the server has been asked again.
    /// </summary>
    public class LockService : ILockService
    {
        private static readonly string LockFile = Path.Combine(Paths.ApplicationDirectory, "Device.lck");

        private IDeviceStatusService deviceStatusService;

        public LockService()
        {
            Locked = File.Exists(LockFile);
        }

        public event EventHandler Changed;

        public bool Locked { get; private set; }

        public bool Running { get; private set; }

        public void Start()
        {
            if (Running)
            {
                return;
            }

            deviceStatusService = RootWorkItem.Services.Get<IDeviceStatusService>();
            deviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;
            Running = true;
        }

        public void Stop()
        {
            if (!Running)
            {
                return;
            }

            deviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;
            Running = false;
        }

        private void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            bool locked = deviceStatusService.IsLocked;
            if (deviceStatusService.RefreshState != RefreshState.Refreshed || locked == Locked)
            {
                return;
            }

            if (locked)
            {
                Directory.CreateDirectory(Paths.ApplicationDirectory);
                File.WriteAllText(LockFile, string.Empty);
            }
            else
            {
                File.Delete(LockFile);
            }

            Locked = locked;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
