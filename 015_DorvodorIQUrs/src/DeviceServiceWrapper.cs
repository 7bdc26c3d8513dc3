namespace Dorvodor.IQ.Urs
{
    using System;

    using Dorvodor.IQ.Urs.DeviceService;

    /// <summary>
    /// Wrapper around auto-generated proxy for the DeviceService web service.
    /// </summary>
    public class DeviceServiceWrapper : IDeviceServiceWrapper, IDisposable
    {
        #region Constants and Fields

        /// <summary>
        /// The device service.
        /// </summary>
        private Device deviceService;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceServiceWrapper"/> class.
        /// </summary>
        public DeviceServiceWrapper()
        {
            // The wrapper owns this proxy. After Dispose it is null: Timeout, Url, Abort and the
            // Begin/End methods then throw, while the synchronous calls return ConnectFailure.
            this.deviceService = new Device();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Timeout.
        /// </summary>
        public int Timeout
        {
            get
            {
                return this.deviceService.Timeout;
            }

            set
            {
                this.deviceService.Timeout = value;
            }
        }

        /// <summary>
        ///   Gets or sets the base URL.
        /// </summary>
        public string Url
        {
            get
            {
                return this.deviceService.Url;
            }

            set
            {
                this.deviceService.Url = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Aborts this instance.
        /// </summary>
        public void Abort()
        {
            this.deviceService.Abort();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        ///   unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        // The Begin/End pairs do not catch exceptions: a failed asynchronous call reaches the
        // caller from the End method.

        public IAsyncResult BeginRegisterDevice(SO_DeviceRegister deviceRegister, AsyncCallback callback, object asyncState)
        {
            return this.deviceService.BeginRegisterDevice(deviceRegister, callback, asyncState);
        }

        /// <summary>
        /// Only the details are returned; the return code is not passed on. Callers that need the
        /// code must use RegisterDevice.
        /// </summary>
        public SO_DeviceDetails EndRegisterDevice(IAsyncResult asyncResult)
        {
            int retCode;
            bool retCodeSpecified;
            SO_DeviceDetails deviceDetails;
            this.deviceService.EndRegisterDevice(asyncResult, out retCode, out retCodeSpecified, out deviceDetails);
            return deviceDetails;
        }

        /// <summary>
        /// Every exception becomes ConnectFailure. The server's code is cast without checking that
        /// it is a defined DeviceResponseCode member.
        /// </summary>
        public DeviceResponseCode LogSoftwareInstall(SO_DeviceSoftwareInstall install)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.LogSoftwareInstall(install, out retCode, out retCodeSpecified);
                return (DeviceResponseCode)retCode;
            }
            catch (Exception)
            {
                return DeviceResponseCode.ConnectFailure;
            }
        }

        public IAsyncResult BeginLogSoftwareInstall(SO_DeviceSoftwareInstall install, AsyncCallback callback, object asyncState)
        {
            return this.deviceService.BeginLogSoftwareInstall(install, callback, asyncState);
        }

        public DeviceResponseCode EndLogSoftwareInstall(IAsyncResult asyncResult)
        {
            int retCode;
            bool retCodeSpecified;
            // The code is cast the same way as in LogSoftwareInstall, but exceptions pass through
            // to the caller.
            this.deviceService.EndLogSoftwareInstall(asyncResult, out retCode, out retCodeSpecified);
            return (DeviceResponseCode)retCode;
        }

        public DeviceResponseCode GetCloudItems(string itemType, out CloudItem[] cloudItems)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                // On success cloudItems is passed on as the proxy returned it. Unlike the account
                // lists, it is not replaced by an empty array.
                this.deviceService.GetCloudItems(itemType, out retCode, out retCodeSpecified, out cloudItems);
            }
            catch (Exception)
            {
                cloudItems = null;
                return DeviceResponseCode.ConnectFailure;
            }

            return (DeviceResponseCode)retCode;
        }

        public DeviceResponseCode GetDeviceStatus(SO_DeviceAuth deviceAuthorization, out SO_DeviceStatus deviceStatus)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.GetDeviceStatus(deviceAuthorization, out retCode, out retCodeSpecified, out deviceStatus);
                return (DeviceResponseCode)retCode;
            }
            catch (Exception)
            {
                deviceStatus = null;
                return DeviceResponseCode.ConnectFailure;
            }
        }

        public DeviceResponseCode GetManifest(SO_ManifestReq request, out SO_ManifestResp response)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.GetManifest(request, out retCode, out retCodeSpecified, out response);
            }
            catch (Exception)
            {
                response = null;
                return DeviceResponseCode.ConnectFailure;
            }

            return (DeviceResponseCode)retCode;
        }

        /// <summary>
        /// The same rule applies as for GetCloudItems: registeredApplications is null on
        /// ConnectFailure and unchanged from the proxy otherwise.
        /// </summary>
        public DeviceResponseCode GetRegisteredApplications(SO_DeviceAuth deviceAuthorization, out AppRegistered[] registeredApplications)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.GetRegisteredApplications(deviceAuthorization, out retCode, out retCodeSpecified, out registeredApplications);
            }
            catch (Exception)
            {
                registeredApplications = null;
                return DeviceResponseCode.ConnectFailure;
            }

            return (DeviceResponseCode)retCode;
        }

        /// <summary>
        /// DateTime.MinValue is the value left on failure. Check the returned code before using the
        /// time.
        /// </summary>
        public DeviceResponseCode GetServerTime(out DateTime serverDateTime)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.GetServerTime(out retCode, out retCodeSpecified, out serverDateTime);
                return (DeviceResponseCode)retCode;
            }
            catch (Exception)
            {
                serverDateTime = DateTime.MinValue;
                return DeviceResponseCode.ConnectFailure;
            }
        }

        public DeviceResponseCode IdentifyApplication(string productKey, out SO_DeviceAppIdentifyResp application)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.IdentifyApplication(productKey, out retCode, out retCodeSpecified, out application);
                return (DeviceResponseCode)retCode;
            }
            catch (Exception)
            {
                application = null;
                return DeviceResponseCode.ConnectFailure;
            }
        }

        /// <summary>
        /// Registration calls return RegistrationResponseCode, which DeviceResponseCodeLookup does
        /// not map. Every exception becomes RegistrationResponseCode.ConnectFailure.
        /// </summary>
        public RegistrationResponseCode RegisterApplication(SO_DeviceAppRegisterReq registerApp, out string activationCode)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.RegisterApplication(registerApp, out retCode, out retCodeSpecified, out activationCode);
                return (RegistrationResponseCode)retCode;
            }
            catch (Exception)
            {
                activationCode = null;
                return RegistrationResponseCode.ConnectFailure;
            }
        }

        public RegistrationResponseCode RegisterDevice(SO_DeviceRegister deviceRegister, out SO_DeviceDetails deviceDetails)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.RegisterDevice(deviceRegister, out retCode, out retCodeSpecified, out deviceDetails);
                return (RegistrationResponseCode)retCode;
            }
            catch (Exception)
            {
                deviceDetails = null;
                return RegistrationResponseCode.ConnectFailure;
            }
        }

        /// <summary>
        /// There is no out value, so the returned code alone tells whether the loaner was verified
        /// or the call failed.
        /// </summary>
        public DeviceResponseCode VerifyLoaner(SO_DeviceLoaner loaner)
        {
            int retCode;
            bool retCodeSpecified;
            try
            {
                this.deviceService.VerifyLoaner(loaner, out retCode, out retCodeSpecified);
                return (DeviceResponseCode)retCode;
            }
            catch (Exception)
            {
                return DeviceResponseCode.ConnectFailure;
            }
        }

        public IAsyncResult BeginVerifyLoaner(SO_DeviceLoaner loaner, AsyncCallback callback, object asyncState)
        {
            return this.deviceService.BeginVerifyLoaner(loaner, callback, asyncState);
        }

        public DeviceResponseCode EndVerifyLoaner(IAsyncResult asyncResult)
        {
            int retCode;
            bool retCodeSpecified;
            // Unlike VerifyLoaner, a failed call throws here instead of returning ConnectFailure.
            this.deviceService.EndVerifyLoaner(asyncResult, out retCode, out retCodeSpecified);
            return (DeviceResponseCode)retCode;
        }

        #endregion

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <param name="isDisposing">
        /// The is disposing.
        /// </param>
        private void Dispose(bool isDisposing)
        {
            // Only Dispose() calls this, always with true. The null check makes a second Dispose
            // do nothing.
            if (isDisposing)
            {
                if (this.deviceService != null)
                {
                    this.deviceService.Dispose();
                    this.deviceService = null;
                }
            }
        }
    }
}
