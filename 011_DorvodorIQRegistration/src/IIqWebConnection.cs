using System;
using System.Collections.Generic;
using Dorvodor.IQ.Platform;
using InstallHelper = Dorvodor.IQ.Platform.InstallHelper;

namespace Dorvodor.IQ.Registration
{
    /// <summary>
    /// Interface for establishing connections to a PDL Registration webservice.
    /// </summary>
    public interface IIqWebConnection : IDisposable
    {
        /// <summary>
        /// True to bypass any system-configured web proxy, false to use web proxy settings if configured
        /// </summary>
        bool BypassProxy { get; set; }

        /// <summary>
        /// Gets the connection Timeout in milliseconds
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        /// Gets the connection Url
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// Aborts any in-progress web service calls.
        /// </summary>
        void Abort();

        /// <summary>
        /// Check credentials for a user with the current IQ Registration web service.
        /// </summary>
        /// <returns>IqErrorCode.ConnectFailure if a server connection could not be made.
        /// IqErrorCode.InvalidParameter if any parameter is blank.
        /// IqErrorCode.Success if user credentials are authenticated successfully;
        /// <para/>All <see cref="IqErrorCode">error codes</see> as values.
        /// </returns>
        int AuthenticateUser(string userId, string password);

        /// <summary>
        /// Change the password for a user with the current IQ Registration web service.<para/>
        /// This method is designed only for self-service within IQ Manager, where
        /// a user can change their password by providing the old password.
        /// <para/>
        /// This version is not intended for automatic update clients.
        /// </summary>
        /// <returns>IqErrorCode.ConnectFailure if a server connection could not be made.
        /// IqErrorCode.InvalidParameter if any parameter is blank.
        /// IqErrorCode.Success if user credentials were updated successfully;
        /// <para/>All <see cref="IqErrorCode">error codes</see> as values.
        /// </returns>
        int ChangePassword(string userId, string oldPassword, string newPassword);

        /// <summary>
        /// Create a new user with the IQ Registration web service.
        /// </summary>
        int CreateUser(UserInfo userInfo);

        /// <summary>
        /// Sits beside CreateUser with the same argument and an int result, so a caller has to
        /// choose between the two explicitly.
        /// </summary>
        int CreateUserNormal(UserInfo userInfo);

        /// <summary>
        /// Generates an activation code for a consumable product/part number (PDL only).
        /// </summary>
        /// <returns>IqErrorCode.InvalidProductKey, IqErrorCode.Success.
        /// See also: <see cref="IqErrorCode"/></returns>
        int GenerateActivationCode(string productKey, string userId, out string activationCode);

        /// <summary>
        /// Like most members here, the return value is an IqErrorCode as an int, and the out value
        /// is meaningful only when that code reports success.
        /// </summary>
        int GetApplicationGuides(out IEnumerable<ApplicationGuide> appGuides);

        int GetApplicationStartDate(string activationCode, out DateTime startDate);

        int GetCloudItems(
            CloudItemType cloudItemType,
            out IEnumerable<Dorvodor.IQ.Registration.IqWebService.CloudItem> cloudItems);

        /// <summary>
        /// StatusFlags is a raw int, so callers test bits in it instead of comparing whole values.
        /// </summary>
        int GetDeviceStatus(out int statusFlags, out string ownerUserId);

        /// <summary>
        /// MaxDistance is a double in the service's own unit; matching dealers come back through
        /// the out sequence.
        /// </summary>
        int GetFranchisees(
            string countryCode, 
            string postalCode,
            double maxDistance,
            out IEnumerable<FranchiseeItem> franchisees);

        /// <summary>
        /// The overloads with a date narrow the manifest to that date; a result of
        /// NoUpdatesSinceLastCheck means there is nothing newer.
        /// </summary>
        int GetManifest(DateTime date, out IEnumerable<ManifestItem> manifestItems);

        int GetManifest(out IEnumerable<ManifestItem> manifestItems);

        int GetManifestEx(DateTime date, out IEnumerable<ManifestItem> manifestItems);

        int GetManifestEx(out IEnumerable<ManifestItem> manifestItems);

        int GetRegisteredApplications(out IEnumerable<IqWebApplication> applications);

        /// <summary>
        /// This member alone returns a bool instead of a code, so a failure cannot say why.
        /// </summary>
        bool GetServerTime(out DateTime timeInUtc);

        int GetUser(string userId, out UserInfo userInfo);

        /// <summary>
        /// The application id and version come back as short and byte, so values beyond those
        /// ranges cannot be expressed.
        /// </summary>
        int IdentifyApplication(
            string productKey,
            out string appPartNumber,
            out short appId,
            out byte appMajorVersion,
            out byte appMinorVersion,
            out string appStatus);

        /// <summary>
        /// The four version parts are logged separately, in major, minor, build, revision order.
        /// </summary>
        int LogSoftwareInstallation(
            int applicationId, 
            InstallHelper.CabType cabType, 
            int major, 
            int minor, 
            int build, 
            int revision);

        int RegisterDevice(string userId);

        int ResetPassword(string userId);

        int UpdateUser(UserInfo userInfo);

        int VerifyLoaner(string businessPartnerCode);

        int UploadSummaryReport(string path);

        /// <summary>
        /// Credentials held by the connection; with no setter in the contract, they can only be
        /// filled in by the implementation.
        /// </summary>
        string AuthenticatedUser
        {
            get;
        }

        string AuthenticatedPassword
        {
            get;
        }
    }
}
