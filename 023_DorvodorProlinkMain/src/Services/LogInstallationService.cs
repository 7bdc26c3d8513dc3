/*
 * Listens for status changes from the cab installer and, for each package that installs
 * successfully, reports that install to a remote device service. The report combines the package's
 * manifest identity and version parts with the device's product id, product key and serial number
 * from the activation code manager. The call is made asynchronously with a Begin/End pair, and any
 * exception from starting or finishing it is caught and discarded, so reporting never throws into
 * the installer's event or the callback.
 */
using System;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.IQ.Platform.Logging;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    public class LogInstallationService : ILogInstallationService
    {
        private readonly IInstallerService installerService;

        private readonly IDeviceServiceWrapper deviceServiceWrapper;

        private readonly IActivationCodeManagerService activationCodeManagerService;

        [InjectionConstructor]
        public LogInstallationService([ServiceDependency] IInstallerService installerService,
            [ServiceDependency] IDeviceServiceWrapper deviceServiceWrapper,
            [ServiceDependency] IActivationCodeManagerService activationCodeManagerService)
        {
            this.installerService = installerService;
            // Subscribing in the constructor means reports start as soon as the container builds
            // this service; no other method starts them.
            this.installerService.StatusChanged += InstallerService_StatusChanged;

            this.deviceServiceWrapper = deviceServiceWrapper;

            this.activationCodeManagerService = activationCodeManagerService;
        }

        private void InstallerService_StatusChanged(object sender, GenericEventArgs<ICabItem> e)
        {
            // Every other status, including failures and intermediate states, is ignored.
            if (e.Value.Status == CabStatus.InstallSuccessful)
            {
                // Each value field is paired with a Specified flag set to true, so the serialized
                // request includes the value. Manifest Build maps to Third and Revision to Fourth.
                var softwareInstall = new SO_DeviceSoftwareInstall()
                                          {
                                              AppId = e.Value.ManifestItem.ApplicationId,
                                              AppIdSpecified = true,
                                              FileType = e.Value.ManifestItem.GetFileType(),
                                              Fourth = e.Value.ManifestItem.Revision,
                                              FourthSpecified = true,
                                              Major = e.Value.ManifestItem.Major,
                                              MajorSpecified = true,
                                              Minor = e.Value.ManifestItem.Minor,
                                              MinorSpecified = true,
                                              ProductId = (int)activationCodeManagerService.ProductId,
                                              ProductIdSpecified = true,
                                              ProductKey = activationCodeManagerService.DeviceProductKey,
                                              SerialNumber = activationCodeManagerService.SerialNumber,
                                              SerialNumberSpecified = true,
                                              Third = e.Value.ManifestItem.Build,
                                              ThirdSpecified = true
                                          };

                try
                {
                    // The callback runs when the call completes; no state object is passed, so the
                    // callback recovers everything from the async result.
                    deviceServiceWrapper.BeginLogSoftwareInstall(softwareInstall, OnLogSoftwareInstallCallback, null);
                }
                catch (Exception)
                {
                }
            }
        }

        private void OnLogSoftwareInstallCallback(IAsyncResult asyncResult)
        {
            try
            {
                // Calling End completes the Begin/End pair and rethrows any error from the service
                // call; the catch below discards such errors.
                var responseCode = deviceServiceWrapper.EndLogSoftwareInstall(asyncResult);
            }
            catch (Exception)
            {
            }
        }
    }
}
