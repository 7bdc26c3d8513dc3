using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// Registers installed applications with activation codes: online, for the applications the
    /// server lists as registered to this device, and offline, from activation code files (*.act,
    /// one code a line) at the root of a storage card. Every code goes through the activation
    /// code manager, which alone decides.
    /// </summary>
    public class SoftwareRegistrationService : ThreadedProlinkService, ISoftwareRegistrationService
    {
        /// <summary>
        /// 60 × 60 × 1000 ms between passes.
        /// </summary>
        private const int PollInterval = 3600000; // 1 hour

        private readonly IActivationCodeManagerService activationCodeManagerService;
        private readonly IDeviceServiceWrapper deviceServiceWrapper;

        public event EventHandler<GenericEventArgs<List<VehicleApplication>>> SoftwareRegistered;
        public event EventHandler RegistrationsRefreshed;

        [InjectionConstructor]
        public SoftwareRegistrationService([ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
                                           [ServiceDependency] IDeviceServiceWrapper deviceServiceWrapper)
            : base("SoftwareRegistrationService")
        {
            this.activationCodeManagerService = activationCodeManagerService;
            this.deviceServiceWrapper = deviceServiceWrapper;
        }

        public List<VehicleApplication> RegisteredSoftware
        {
            // Builds a new list on every read, holding only the installed applications that are
            // already registered.
            get { return activationCodeManagerService.GetInstalledApplications().Where(a => a.IsRegistered).ToList(); }
        }

        /// <summary>
        /// Returns true once a code from a file registers the application.
        /// </summary>
        public bool RegisterOffline(VehicleApplication application)
        {
            foreach (StorageCard storageCard in StorageCard.GetStorageCards())
            {
                // The catch is per card, so a card that cannot be read is passed over and the
                // others are still tried. An error on one file also skips that card's remaining
                // files.
                try
                {
                    foreach (FileInfo file in storageCard.DirectoryInfo.GetFiles("*.act"))
                    {
                        foreach (string line in File.ReadAllLines(file.FullName))
                        {
                            // Blank lines are never sent to the activation code manager.
                            if (line.Trim().Length > 0 && Register(application, line.Trim()))
                            {
                                OnSoftwareRegistered(new List<VehicleApplication> { application });
                                // The first code that registers ends the search, and the event is
                                // raised for this application only.
                                return true;
                            }
                        }
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return false;
        }

        protected override void Run()
        {
            try
            {
                // RefreshState is Refreshing for the length of each pass, then Loaded when the
                // server answered or Error when it did not.
                while (Running)
                {
                    RefreshState = RefreshState.Refreshing;
                    RefreshState = RegisterOnline() ? RefreshState.Loaded : RefreshState.Error;

                    EventHandler handler = RegistrationsRefreshed;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }

                    // Waits up to an hour; setting the event cuts the wait short and starts the
                    // next pass at once.
                    autoResetEvent.WaitOne(PollInterval, false);
                }
            }
            catch (ObjectDisposedException)
            {
                // Dispose closed the event under the thread.
            }
            catch (NullReferenceException)
            {
                // Dispose dropped the event under the thread.
            }
        }

        private bool Register(VehicleApplication application, string code)
        {
            // The code text goes to the manager as its ASCII bytes, tied to this device's serial
            // number and the installed version.
            var activationCode = new ActivationCode(application.ApplicationId, activationCodeManagerService.SerialNumber,
                                                    Encoding.ASCII.GetBytes(code), application.Version);
            return activationCodeManagerService.RegisterApplication(activationCode);
        }

        /// <summary>
        /// Asks the server which applications are registered to this device, and for the
        /// activation code of each one installed here but not registered yet.
        /// </summary>
        private bool RegisterOnline()
        {
            SO_DeviceAuth deviceAuthorization = new SO_DeviceAuth
            {
                ProductId = (int)activationCodeManagerService.ProductId,
                ProductIdSpecified = true,
                ProductKey = activationCodeManagerService.DeviceProductKey,
                SerialNumber = activationCodeManagerService.SerialNumber,
                SerialNumberSpecified = true
            };
            AppRegistered[] registeredApplications;
            // False only when the server could not be asked; true does not mean anything was
            // registered.
            if (deviceServiceWrapper.GetRegisteredApplications(deviceAuthorization, out registeredApplications) != DeviceResponseCode.Success)
            {
                return false;
            }

            var registered = new List<VehicleApplication>();
            // A null answer is taken as no applications.
            foreach (AppRegistered registeredApplication in registeredApplications ?? new AppRegistered[0])
            {
                VehicleApplication application = activationCodeManagerService.GetInstalledApplication(registeredApplication.AppId);
                // Applications not installed here, or already registered, are not asked for.
                if (application == null || application.IsRegistered)
                {
                    continue;
                }

                string activationCode;
                SO_DeviceAppRegisterReq request = new SO_DeviceAppRegisterReq
                {
                    ProductId = (int)activationCodeManagerService.ProductId,
                    ProductIdSpecified = true,
                    ProductKey = activationCodeManagerService.DeviceProductKey,
                    SerialNumber = activationCodeManagerService.SerialNumber,
                    SerialNumberSpecified = true
                };
                // An empty code is never tried, and a code counts only once the manager accepts
                // it.
                if (deviceServiceWrapper.RegisterApplication(request, out activationCode) == RegistrationResponseCode.Success
                    && !string.IsNullOrEmpty(activationCode) && Register(application, activationCode))
                {
                    registered.Add(activationCodeManagerService.GetInstalledApplication(registeredApplication.AppId));
                }
            }

            // The event is raised only when at least one application was registered in this pass.
            if (registered.Count > 0)
            {
                OnSoftwareRegistered(registered);
            }
            return true;
        }

        private void OnSoftwareRegistered(List<VehicleApplication> applications)
        {
            var handler = SoftwareRegistered;
            if (handler != null)
            {
                handler(this, new GenericEventArgs<List<VehicleApplication>>(applications));
            }
        }
    }
}
