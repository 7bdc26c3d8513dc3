using System;
using System.Globalization;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.UsbDev;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Shows the device's identity, software versions, owner organisation and installed
    /// applications. The owner details come from the last device status; a refresh is asked for
    /// when none is loaded yet, and the view is filled again when it arrives.
    /// </summary>
    public class SystemDetailsPresenter
    {
        public SystemDetailsPresenter(ISystemDetailsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
        }

        ISystemDetailsView View { get; set; }

        [ServiceDependency]
        IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        [ServiceDependency]
        IDeviceStatusService DeviceStatusService { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The invariant culture keeps the number free of culture-specific formatting.
            View.SerialNumber = ActivationCodeManagerService.SerialNumber.ToString(CultureInfo.InvariantCulture);
            View.ProductId = ActivationCodeManagerService.ProductId.ToString();
            View.OsVersion = IqRegistry.OsVersion;
            View.BootloaderVersion = IqRegistry.BootLoaderVersion;
            View.FirmwareVersion = UsbDevManager.FirmwareVersion;
            View.RegistryVersion = IqRegistry.RegistryVersion;
            View.SystemBundleNumber = ActivationCodeManagerService.ServicePackNumber.ToString(CultureInfo.InvariantCulture);
            View.SystemBundleVersion = ActivationCodeManagerService.SystemBundleInformation.Version.ToString();
            View.InstalledApplications = ActivationCodeManagerService.GetInstalledApplications();
            // Shows the cached owner details now. These are null until a status pass has
            // succeeded.
            ShowOwner();

            // Subscribed before Refresh is called, so the completion of that pass is not missed.
            DeviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;
            // Undefined, Refreshing and Error all ask again. Refresh itself ignores the request
            // while a pass is running.
            if (DeviceStatusService.RefreshState != RefreshState.Loaded)
            {
                DeviceStatusService.Refresh();
            }
        }

        void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;
        }

        void View_Disposed(object sender, EventArgs e)
        {
            // Detached here as well, because disposal can come without a deactivation. Removing a
            // handler that is not attached does nothing.
            DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            // The event is raised on the service's poll thread, so the view is filled through the
            // root work item.
            RootWorkItem.Invoke((Action)ShowOwner);
        }

        void ShowOwner()
        {
            View.OrgName = DeviceStatusService.OrgName;
            View.OrgReference = DeviceStatusService.OrgReference;
            View.DeviceNickname = DeviceStatusService.DeviceNickname;
        }
    }
}
