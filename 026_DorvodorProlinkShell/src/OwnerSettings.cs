namespace Dorvodor.Prolink.Shell
{
    using System;
    using System.IO;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Infrastructure.Services;
    using OpenNETCF.IoC;

    /// <summary>
    /// The device owner shown on reports, kept in Owner.xml in the application folder. The owner
    /// the device status service reads from the account the device is registered to is kept, so
    /// it stays known while the device is not registered.
    /// </summary>
    public class OwnerSettings : IOwnerSettings
    {
        private readonly PersistSettings<Owner> settings = new PersistSettings<Owner>(Paths.ApplicationDirectory, "Owner.xml");
        private readonly IDeviceStatusService deviceStatusService;

        [InjectionConstructor]
        public OwnerSettings([ServiceDependency] IDeviceStatusService deviceStatusService)
        {
            this.deviceStatusService = deviceStatusService;
            deviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;
            Load();
        }

        public Owner Owner { get; set; }

        /// <summary>
        /// With no file the owner is a new, empty one.
        /// </summary>
        public void Load()
        {
            Owner = File.Exists(settings.SettingsFullPath) ? settings.Load() : new Owner();
        }

        public void Save()
        {
            settings.Save(Owner ?? new Owner());
        }

        private void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            if (deviceStatusService.Owner != null)
            {
                Owner = deviceStatusService.Owner;
                Save();
            }
        }
    }
}
