using System;
using Dorvodor.IQ.Urs.DeviceService;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Interface describing calls that can be made to Device Service. These calls are synchronous.
    /// </summary>
    public interface IDeviceServiceWrapper : IDisposable
    {
        #region Generic web service properties
        /// <summary>
        /// Timeout before the Device Service will pull the plug. In seconds.
        /// </summary>
        int Timeout { set; get; }

        /// <summary>
        /// Base of the URL for locating the Device Service. This usually starts with HTTP.
        /// </summary>
        string Url { set; get; }
        #endregion

        #region Generic web service methods
        /// <summary>
        /// Cancels a call that is still pending on this wrapper, including ones started with a
        /// Begin method.
        /// </summary>
        void Abort();
        #endregion

        #region Specific web service methods

        /// <summary>
        /// Registers a device. This is called asynchronously; see BeginRegisterDevice() and
        /// EndRegisterDevice() on how you use this. 
        /// 
        /// deviceDetails.MacAddress is expected to be a MAC address (all caps xx:xx:xx:xx:xx:xx)
        /// of a real network adapter. This is validated by this method and an exception is 
        /// thrown of null or zero.
        /// </summary>
        /// <param name="deviceRegister">Description of how the device is to be registered.</param>
        /// <param name="callback">Callback used by .NET when the method completes; see BeginRegisterDevice().</param>
        /// <param name="asyncState">Object passed during the callback; see BeginRegisterDevice().</param>
        /// <returns>
        /// IAsyncResult is a standard .NET object to contain information related to the invocation. Please see the
        /// BeginRegisterDevice() method in the ...wse\Reference.cs class for details on how this is used.
        /// </returns>
        IAsyncResult BeginRegisterDevice(SO_DeviceRegister deviceRegister, AsyncCallback callback, object asyncState);

        /// <summary>
        /// Completes a device registration started with BeginRegisterDevice().
        /// </summary>
        /// <param name="asyncResult">An <see cref="IAsyncResult"/> object that references this call; this is the result of calling BeginRegisterDevice(...)</param>
        /// <returns>Details about the registered device.</returns>
        SO_DeviceDetails EndRegisterDevice(IAsyncResult asyncResult);

        /// <summary>
        /// Logs a software install operation that was made on the client device.
        /// </summary>
        /// <param name="install">Details about what was installed and where.</param>
        /// <returns>
        /// - Success - all is well. Log was recorded.
        /// - Most other responses will be normal Device Service return codes and mean the log was not recorded.
        /// </returns>
        DeviceResponseCode LogSoftwareInstall(SO_DeviceSoftwareInstall install);

        /// <summary>
        /// Logs a software install operation that was performed on the client device.
        /// </summary>
        /// <param name="install">Details about what was installed and where.</param>
        /// <param name="callback"> Function called when the method completes. </param>
        /// <param name="asyncState">User defined object for the asynchronous state of this call.</param>
        /// <returns> An <see cref="IAsyncResult"/> object that references this call and is used to poll or wait for the call to complete.</returns>
        IAsyncResult BeginLogSoftwareInstall(SO_DeviceSoftwareInstall install, AsyncCallback callback, object asyncState);

        /// <summary>
        /// Completes a software install log started with BeginLogSoftwareInstall().
        /// </summary>
        /// <param name="asyncResult">An <see cref="IAsyncResult"/> object that references this call; this is the result of calling BeginLogSoftwareInstall(...)</param>
        DeviceResponseCode EndLogSoftwareInstall(IAsyncResult asyncResult);


        /// <summary>
        /// Retrieves cloud items of a particular type.
        /// </summary>
        /// <param name="itemType">
        /// - The type of cloud item to be retrieved.
        /// - Use constants in the Dorvodor.IQ.Urs.CloudItemTypes class, e.g. CloudItemTypes.EdgeHelpVideo.
        /// </param>
        /// <param name="cloudItems">Array of descriptions of cloud items.</param>
        /// <returns>
        /// - Success - all is well. cloudItems not null; of 0+ elements
        /// - DatabaseIssue - something went wrong with Device Service.
        /// - CodeIssue - something is not right in the software; a bug.
        /// - AccessKeyNoMatch - URS doesn't know about this device serial number.
        /// - DeviceOrgNoMatch -99 times out of 100 this means firmware is bust.
        /// </returns>
        DeviceResponseCode GetCloudItems(string itemType, out CloudItem[] cloudItems);

        /// <summary>
        /// Fetches the device's status for the given authorisation; deviceStatus is meant to be
        /// used only when the code is Success.
        /// </summary>
        DeviceResponseCode GetDeviceStatus(SO_DeviceAuth deviceAuthorization, out SO_DeviceStatus deviceStatus);

        /// <summary>
        /// Requests a manifest; response is meant to be read only when the returned code is
        /// Success.
        /// </summary>
        DeviceResponseCode GetManifest(SO_ManifestReq request, out SO_ManifestResp response);

        /// <summary>
        /// Gets a list of applications that the device has registered.
        /// 
        /// NOTE - no device details or CloudBase ID is required because device is already known.
        /// 
        /// NOTE - this returns registered applications, NOT what might be installed. iDST needs this 
        /// so that it knows which running applications to close.
        /// </summary>
        /// <param name="deviceAuthorization">Details about the device, user, org that is performing the operation.</param>
        /// <param name="registeredApplications">List of applications that are registered.</param>
        /// <returns>
        /// - Success - all is well; valid product is returned.
        /// 
        /// - DatabaseIssue - something went wrong with Device Service.
        /// 
        /// - CodeIssue - something is not right in the software; a bug.
        /// 
        /// - DeviceOrgNoMatch - the device and org information does not match.
        /// </returns>
        DeviceResponseCode GetRegisteredApplications(SO_DeviceAuth deviceAuthorization, out AppRegistered[] registeredApplications);

        /// <summary>
        /// Reads the server's clock so client-side time checks can use server time instead of the
        /// device clock.
        /// </summary>
        DeviceResponseCode GetServerTime(out DateTime serverDateTime);

        /// <summary>
        /// Identifies the application a product key belongs to without registering it.
        /// </summary>
        DeviceResponseCode IdentifyApplication(string productKey, out SO_DeviceAppIdentifyResp application);

        /// <summary>
        /// Registers an application and returns an activation code. This returns a
        /// RegistrationResponseCode, unlike most members of this interface, so map its result with
        /// RegistrationResponseCodeLookup.
        /// </summary>
        RegistrationResponseCode RegisterApplication(SO_DeviceAppRegisterReq registerApp, out string activationCode);

        /// <summary>
        /// Synchronous form of BeginRegisterDevice/EndRegisterDevice; it also returns a
        /// RegistrationResponseCode rather than a DeviceResponseCode.
        /// </summary>
        RegistrationResponseCode RegisterDevice(SO_DeviceRegister deviceRegister, out SO_DeviceDetails deviceDetails);

        /// <summary>
        /// Verifies a loaner ID. 
        /// 
        /// RETURNS
        /// 
        /// - Success - Loaner is expired, or is genuine
        /// 
        /// - LoanerExpired - Device is expired
        /// 
        /// - DeviceNotALoaner - ID given is not a loaner
        /// 
        /// - DeviceOrgNoMatch - Device is not associated with specified Org
        /// 
        /// - DeviceBpIdInvalid - Device is not associated with specified Reseller
        /// </summary>
        /// <param name="loaner">Details about the loaner being checked.</param>
        /// <returns>Successful when the loaner is expired and was returned properly.</returns>
        DeviceResponseCode VerifyLoaner(SO_DeviceLoaner loaner);

        /// <summary>
        /// Asynchronous form of VerifyLoaner; complete it with EndVerifyLoaner using the
        /// IAsyncResult it returns.
        /// </summary>
        IAsyncResult BeginVerifyLoaner(SO_DeviceLoaner loaner, AsyncCallback callback, object asyncState);

        /// <summary>
        /// Returns the same codes as VerifyLoaner once the call started by BeginVerifyLoaner has
        /// finished.
        /// </summary>
        DeviceResponseCode EndVerifyLoaner(IAsyncResult asyncResult);
        #endregion
    }
}
