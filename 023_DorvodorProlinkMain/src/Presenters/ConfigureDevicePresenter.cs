using System;
using System.Runtime.InteropServices;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Main.Workflows;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Device configuration menu: each command opens its screen, starts the device registration
    /// or runs the touch screen calibration.
    /// </summary>
    public class ConfigureDevicePresenter
    {
        /// <summary>
        /// Starts the system touch screen calibration.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool TouchCalibrate();

        public ConfigureDevicePresenter(IConfigureDeviceView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.CalibrateTouchscreen += View_CalibrateTouchscreen;
            View.Disposed += View_Disposed;
            View.ManageNetworks += View_ManageNetworks;
            View.ManagePrinters += View_ManagePrinters;
            View.NavigateBack += View_NavigateBack;
            View.PerformFactoryReset += View_PerformFactoryReset;
            View.RegisterDevice += View_RegisterDevice;
            View.SetDateTime += View_SetDateTime;
        }

        IConfigureDeviceView View { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Factory reset is enabled again on every activation.
            View.EnableFactoryReset = true;
        }

        void View_CalibrateTouchscreen(object sender, EventArgs e)
        {
            // The result is ignored, so a failed calibration leaves the menu as it was.
            TouchCalibrate();
        }

        void View_Disposed(object sender, EventArgs e)
        {
            // Drops the presenter from RootWorkItem so it does not outlive its view.
            RootWorkItem.Items.Remove(this);
        }

        void View_ManageNetworks(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ManageNetworks");
        }

        void View_ManagePrinters(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ManagePrinters");
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void View_PerformFactoryReset(object sender, EventArgs e)
        {
            // This only opens the FactoryReset screen; no reset happens here.
            ApplicationController.NavigateTo("FactoryReset");
        }

        void View_RegisterDevice(object sender, EventArgs e)
        {
            // GetOrCreate reuses one workflow instance held in RootWorkItem's services.
            RootWorkItem.Services.GetOrCreate<RegisterDeviceWorkflow>().Start();
        }

        void View_SetDateTime(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("DateTime");
        }
    }
}
