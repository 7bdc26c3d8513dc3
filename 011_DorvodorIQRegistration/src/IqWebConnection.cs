/*
 * Wraps a generated web service proxy (IQService) behind IIqWebConnection, converting arguments
 * and results between the proxy's types and the application's own types. The proxy is created
 * lazily by InitializeConnection on the first web call or Url read. At that point a stored Url and
 * the BypassProxy choice are applied to it, and on runtime major version 2 or lower a process-wide
 * certificate policy is installed first. Device-bound calls send the serial number, product id and
 * a derived API password, which is a Base64 MD5 of those values, a constant salt and the device
 * product key. Most web methods return the service's integer result code, turn any exception into
 * -2, and leave out parameters at empty lists, null or default values on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.Registration.IqWebService;

namespace Dorvodor.IQ.Registration
{
    public class IqWebConnection : IIqWebConnection, IDisposable
    {
        private const int BufferSize = 32768;
        /// <summary>
        /// Applied to the proxy when it is created. Once the proxy exists, this can only change
        /// from false to true.
        /// </summary>
        private bool bypassProxy;
        /// <summary>
        /// When null or empty, the proxy keeps whatever URL it was constructed with.
        /// </summary>
        private string url;
        /// <summary>
        /// Used by the Timeout property only while no proxy exists.
        /// </summary>
        private int timeout;
        /// <summary>
        /// Null until InitializeConnection runs, and null again after Dispose. A later web call
        /// then builds a fresh proxy.
        /// </summary>
        private IQService service;

        public IqWebConnection()
        {
            // Default answered by the Timeout getter before any proxy exists.
            timeout = 100000;
        }

        /// <summary>
        /// These device properties are not cached. Each access reads ActivationCodeManager again,
        /// so every web call sends current values.
        /// </summary>
        private int DeviceSerialNumber
        {
            get { return ActivationCodeManager.SerialNumber; }
        }

        private short DeviceProductId
        {
            get { return (short)ActivationCodeManager.ProductId; }
        }

        private string DeviceProductKey
        {
            get { return ActivationCodeManager.DeviceProductKey; }
        }

        /// <summary>
        /// Recomputed on every access from the three device values, so a change in the device key
        /// changes the password on the next call.
        /// </summary>
        private string ApiPassword
        {
            get { return PasswordHash(DeviceSerialNumber, DeviceProductId, DeviceProductKey); }
        }

        // IDisposable implementation
        ~IqWebConnection()
        {
            // The finalizer passes false, so it never touches the proxy, which is a managed object
            // that may already have been finalized.
            Dipose(false);
        }

        public void Dispose()
        {
            Dipose(true);
        }

        /// <summary>
        /// Only the explicit Dispose path disposes the proxy. Nulling the field lets a later call
        /// to InitializeConnection create a new one.
        /// </summary>
        private void Dipose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (service != null)
                {
                    service.Dispose();
                    service = null;
                }
            }
        }

        // IIQWebConnection implementation

        public int Timeout
        {
            get
            {
                // Once the proxy exists, its own value is the authoritative one.
                if (service != null)
                {
                    return service.Timeout;
                }
                else
                {
                    return timeout;
                }
            }
            set
            {
                if (service != null)
                {
                    service.Timeout = value;
                }
                // The field is kept in step so the getter still answers correctly if the proxy is
                // later disposed and nulled.
                timeout = value;
            }
        }

        public string Url
        {
            get
            {
                // Reading Url creates the proxy as a side effect. With no stored url, the result
                // is the proxy's built-in default.
                InitializeConnection();
                return service != null ? service.Url : url;
            }
            set
            {
                // Stored so that a proxy created later, including one created after Dispose,
                // receives it.
                url = value;
                if (service != null) { service.Url = value; }
            }
        }

        public bool BypassProxy
        {
            get
            {
                return bypassProxy;
            }
            set
            {
                // Only a real change acts. Assigning the current value is a no-op, so setting
                // false while already false never throws, even after initialization.
                if(bypassProxy != value)
                {
                    bypassProxy = value;

                    // Handle dynamic use case.
                    if(service != null)
                    {
                        if(bypassProxy)
                        {
                            // Takes effect on the live proxy immediately, without recreating it.
                            DoBypassProxy();
                        }
                        else
                        {
                            throw new InvalidOperationException("changing BypassProxy from true to false after initialization is not supported");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set only inside AuthenticateUser. The password is the plain value the caller passed, not
        /// the encoded one sent on the wire.
        /// </summary>
        public string AuthenticatedUser { get; private set; }
        public string AuthenticatedPassword { get; private set; }

        public void Abort()
        {
            // Needs the proxy to exist. Before any web call or Url read, or after Dispose, service
            // is null here.
            service.Abort();
        }

        /// <summary>
        /// Idempotent: does nothing once a proxy exists. The order is certificate policy, then
        /// proxy construction, then URL, timeout and proxy bypass.
        /// </summary>
        private void InitializeConnection()
        {
            if (service == null)
            {
                // Environment.Version reports the CLR version. Major 2 covers the 2.0 to 3.5
                // frameworks, while the 4.x frameworks report 4 and skip this branch.
                if(Environment.Version.Major <= 2)
                {
                    // inorder to get around SSL issue in WebServices (.Net 2.0) need to implement
                    // Certificate Policy Hanlder the below is only for .Net 2.0 as the necessary
                    // infrastructure is already provided in .Net 4.0
                    MyCertPolicy.Set();// temp work around for firmware upgrade.
                }
                // This is the only place the proxy is constructed.
                service = new IQService();
                if (!string.IsNullOrEmpty(url))
                {
                    service.Url = url;
                }
                service.Timeout = this.Timeout;
                if (bypassProxy)
                {
                    // Applies a BypassProxy value set before the proxy existed. After creation,
                    // the property setter handles changes instead.
                    DoBypassProxy();
                }

            }
        }

        private void DoBypassProxy()
        {
            // The empty proxy makes requests go straight to the server, ignoring any system proxy
            // settings.
            service.Proxy = GlobalProxySelection.GetEmptyWebProxy();
        }


        #region Helper Methods
        /// <summary>
        /// Concatenates the serial number, a constant salt, the product id and the key with no
        /// separators, then hashes the result. For example, serial 1234, product 7 and key "K"
        /// become "1234" + salt + "7" + "K". The invariant culture keeps number formatting the same
        /// on every locale; a negative number keeps its '-' sign.
        /// </summary>
        private static string PasswordHash(int deviceSerialNumber, short deviceProductId, string password)
        {
            string str = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}", deviceSerialNumber, "API_PASSWORD_SALT_PLACEHOLDER", deviceProductId, password);
            return GetMD5Sum(str);
        }

        private static string GetMD5Sum(string str)
        {
            // Encoding.Unicode is UTF-16 little-endian, so each char takes exactly two bytes and
            // the buffer size of str.Length * 2 fits exactly. For example, "A" becomes 0x41 0x00.
            // No byte-order mark is written.
            Encoder encoder = Encoding.Unicode.GetEncoder();
            byte[] buffer = new byte[str.Length * 2];
            encoder.GetBytes(str.ToCharArray(), 0, str.Length, buffer, 0, true);
            HashAlgorithm hash = new MD5CryptoServiceProvider();
            
            byte[] result = hash.ComputeHash(buffer);
            
            // MD5 produces 16 bytes, which Base64 renders as 24 characters ending in "==". The
            // server must compute the same string for the call to be accepted.
            return Convert.ToBase64String(result);
        }
        
        /// <summary>
        /// Lets CreateUserNormal send empty strings instead of nulls for missing user fields.
        /// </summary>
        private static string NotNull(string s1)
        {
            return s1 ?? String.Empty;
        }

        #endregion
        #region Web Interface Methods

        // Web Methods are mapped to the same names as defined in our web service. Intermediary processing occurs to convert 
        // from and to the web service proxy and app specific types because the auto-generated data types for array and complex
        // types are incompatible with without java-centric use of the WebService object models

        public int AuthenticateUser(string userId, string password)
        {
            // The password is passed through ActivationCodeManager.EncodeData before sending.
            // ChangePassword encodes both of its passwords the same way.
            InitializeConnection();

            int response;
            bool unlockFlagSpecified;

            string encodedPassword = ActivationCodeManager.EncodeData(password);

            try
            {
                service.authenticateUser(userId, encodedPassword, out response, out unlockFlagSpecified);
                // The credentials are recorded whenever the call returns without throwing,
                // whatever response code the server gave.
                this.AuthenticatedUser = userId;
                this.AuthenticatedPassword = password;
            }
            catch (Exception)
            {
                return -2;
            }

            return response;
        }

        public int GetDeviceStatus(out int statusFlags, out string ownerUserId)
        {
            // The out values are set first because the catch path returns without the service
            // having assigned them; callers then see 0 and null on -2.
            statusFlags = 0;
            ownerUserId = null;

            InitializeConnection();

            int retVal;
            bool ownerUserIdSpecified;
            bool statusFlagsSpecified = false;

            try
            {
                // Each value-type argument is followed by true, matching the proxy's pairing of a
                // value with its "specified" flag. This marks the serial number and product id as
                // present.
                service.GetDeviceStatus(DeviceSerialNumber, true, DeviceProductId, true, ApiPassword, out retVal, out ownerUserIdSpecified, out statusFlags, out statusFlagsSpecified, out ownerUserId);
            }
            catch (Exception)
            {
                return -2;
            }
            return retVal;
        }

        public int GetFranchisees(string countryCode, string postalCode, double maxDistance, out IEnumerable<FranchiseeItem> franchisees)
        {
            InitializeConnection();


            int response = 0;
            try
            {
                // The trailing true is the specified flag for maxDistance.
                var franchiseList = service.GetFranchiseList(countryCode, postalCode, maxDistance, true);
                // Select is lazy: the FranchiseeItem projection runs when the caller enumerates,
                // outside this try. A null Franchises array makes Select throw at once, though,
                // which is caught and returned as -2.
                franchisees =franchiseList.Franchises.Select(o => new FranchiseeItem(o.FranchiseName, o.FranchiseId, o.Distance));
            }
            catch (Exception)
            {
                response = -2;
                franchisees = new List<FranchiseeItem>();
            }

            return response;
        }


        public int RegisterDevice(string userId)
        {
            InitializeConnection();

            int retVal;
            try
            {
                bool termsAccepted;
                // The terms-accepted output is received but not passed back to the caller.
                service.RegisterDevice(DeviceSerialNumber, true, DeviceProductId, true, userId, ApiPassword, out retVal, out termsAccepted);
            }
            catch (Exception)
            {
                return -2;
            }
            return retVal;
        }

        public int ResetPassword(string userId)
        {
            InitializeConnection();

            int retVal;
            try
            {
                bool retSpecified;
                service.resetPassword(userId, DeviceSerialNumber, true, DeviceProductId, true, ApiPassword, out retVal, out retSpecified);
            }
            catch (Exception)
            {
                return -2;
            }
            return retVal;
        }

        /// <summary>
        /// Create a new IQ user and (if success) reset userInfo object UserId and IsActive to define as appropriate for valid device Registration
        /// </summary>
        /// <param name="userInfo">user information object</param>
        /// <returns>returns same value as that of CreateUserNormal</returns>
        /// <exception cref="System.ArgumentNullException">thrown when userInfo object is null</exception>
        public int CreateUser(UserInfo userInfo)
        {
            // A null argument throws before any network work. Service failures, by contrast, come
            // back as -2.
            if (userInfo == null) { throw new ArgumentNullException(); }
            InitializeConnection();

            int retVal;
            string userId;
            bool useSpecified;
            // Converts the application object into the proxy's User type before the call. A
            // failure in ToUser is not caught here.
            User user = userInfo.ToUser();
            try
            {
                service.CreateUser2(user, DeviceSerialNumber, true, DeviceProductId, true, ApiPassword,  out retVal, out useSpecified, out userId);
            }
            catch (Exception)
            {
                return -2;
            }

            // Only on a zero result are the new server id and the active state written back into
            // the caller's object. Any other result leaves it unchanged.
            if (retVal == 0)
            {
                userInfo.UserId = userId;
                userInfo.IsActive = true;
            }

            return retVal;
        }

        public int CreateUserNormal(UserInfo userInfo)
        {
            if (userInfo == null) { throw new ArgumentNullException(); }
            InitializeConnection();

            string userId;
            int retVal;
            try
            {
                bool confirmationemailsentSpecified;
                // Sends the user fields individually rather than as a User object. Every string
                // goes through NotNull, so a missing field arrives as an empty string.
                service.CreateUserNormal(NotNull(userInfo.CompanyName), NotNull(userInfo.Country), NotNull(userInfo.FullName), 
                    NotNull(userInfo.Address1), NotNull(userInfo.Address2), NotNull(userInfo.City), NotNull(userInfo.State), 
                    NotNull(userInfo.Zip), NotNull(userInfo.Phone), NotNull(userInfo.Email),
                    DeviceSerialNumber, true, DeviceProductId, true, ApiPassword, out retVal, out confirmationemailsentSpecified, out userId);
            }
            catch (Exception)
            {
                return -2;
            }

            if (retVal == 0)
            {
                userInfo.UserId = userId;
                userInfo.IsActive = true;
            }

            return retVal;
        }

        public int ChangePassword(string userId, string oldPassword, string newPassword)
        {
            InitializeConnection();

            int response;
            bool childResultCodeSpecified;

            string encodedOldPassword = ActivationCodeManager.EncodeData(oldPassword);
            string encodedNewPassword = ActivationCodeManager.EncodeData(newPassword);

            try
            {
                // Unlike AuthenticateUser, this does not update AuthenticatedPassword even when
                // the change succeeds.
                service.updatePassword(userId, encodedOldPassword, encodedNewPassword, out response, out childResultCodeSpecified);
            }
            catch (Exception)
            {
                response = -2;
            }

            return response;
        }

        public int UpdateUser(UserInfo userInfo)
        {
            if (userInfo == null) { throw new ArgumentNullException(); }
            InitializeConnection();

            int response;
            bool childResultSpecified;

            User user = userInfo.ToUser();
           
            try
            {
                // Result codes other than -2 come from the service unchanged. The userInfo object
                // is not modified.
                service.UpdateUser2(user, DeviceSerialNumber, true, DeviceProductId, true, ApiPassword, out response, out childResultSpecified);
            }
            catch (Exception)
            {
                response = -2;
            }

            return response;
        }

        public int GetUser(string userId, out UserInfo userInfo)
        {
            userInfo = null;
            InitializeConnection();

            int response;
            bool childResultCodeSpecified;
            // This instance is replaced by the out argument of GetUser2.
            User user = new User();

            try
            {
                service.GetUser2(userId, DeviceSerialNumber, true, DeviceProductId, true, ApiPassword, out response, out childResultCodeSpecified, out user);
            }
            catch (Exception)
            {
                return -2;
            }

            if (response == 0)
            {
                // A UserInfo is built only on response 0. Otherwise the out value stays null even
                // when no exception occurred.
                userInfo = new UserInfo(user);
            }

            return response;
        }

        public int GetApplicationGuides(out IEnumerable<ApplicationGuide> appGuides)
        {
            InitializeConnection();

            int response;
            bool childResultSpecified;
            AppGuideItem[] returnedAppGuides;

            try
            {
                // The product id alone selects the manifest; no device password is sent.
                service.GetAppGuideManifest(DeviceProductId, true, out response, out childResultSpecified, out returnedAppGuides);
                var icdAppGuides = new List<ApplicationGuide>();
                // If the service returns a null array, the foreach throws. The catch then reports
                // -2 with an empty list.
                foreach (AppGuideItem appGuide in returnedAppGuides)
                {
                    icdAppGuides.Add(ApplicationGuide.FromAppGuideItem(appGuide));
                }
                appGuides = icdAppGuides;
            }

            catch (Exception)
            {
                appGuides = new List<ApplicationGuide>();
                response = -2;
            }

            return response;
        }

        public int GetApplicationStartDate(string activationCode, out DateTime startDate)
        {
            InitializeConnection();

            int response;
            bool startDateSpecified;
            bool childResultCodeSpecified;

            try
            {
                // startDate is assigned by the proxy on success. On failure it is set to
                // DateTime.MinValue so the out parameter is always defined.
                service.GetApplicationStart(activationCode, out response, out startDateSpecified, out startDate, out childResultCodeSpecified);
            }
            catch (Exception)
            {
                startDate = DateTime.MinValue;
                response = -2;
            }

            return response;
        }

        public int GenerateActivationCode(string productKey, string userId, out string activationCode)
        {
            InitializeConnection();

            int response;
            bool childResultSpecified;
            
            try
            {
                // The productKey here comes from the caller, separate from the device product key
                // used to build ApiPassword.
                service.GenerateActivationCode(DeviceSerialNumber, true, DeviceProductId, true, productKey, ApiPassword,
                    userId, out response, out childResultSpecified, out activationCode);
            }
            catch (Exception)
            {
                // Null signals that no code was obtained. The result is then -2.
                activationCode = null;
                response = -2;
            }

            return response;        
        }

        public int IdentifyApplication(string productKey, out string appPartNumber, out short appId, out byte appMajorVersion, out byte appMinorVersion, out string appStatus)
        {
            // All outputs are defaulted first, so the early 501 return and the catch path leave
            // them at null or 0.
            appPartNumber = null;
            appId = 0;
            appMajorVersion = 0;
            appMinorVersion = 0;
            appStatus = null;

            if (string.IsNullOrEmpty(productKey))
            {
                // An empty key returns 501 without creating the proxy or contacting the service.
                return 501;
            }

            InitializeConnection();

            int response;
            bool childResultSpecified;
            bool appIdSpecified;
            bool appVersSpecified;
            bool minVersSpecified;
            try
            {
                string appName;
                service.IdentifyApplication(productKey, DeviceSerialNumber, true, DeviceProductId, true, ApiPassword,
                    out response, out childResultSpecified, out appPartNumber, out appId, out appIdSpecified,
                    out appMajorVersion, out appVersSpecified, out appMinorVersion, out minVersSpecified, out appName, out appStatus);

                if (!string.IsNullOrEmpty(appPartNumber))
                {
                    // Remove blank space after the return part number.
                    appPartNumber = appPartNumber.TrimEnd(new char[] { });
                }
                if (!string.IsNullOrEmpty(appName))
                {
                    // Remove blank space after the name
                    appName = appName.TrimEnd(new char[] { });
                }
                if(!string.IsNullOrEmpty(appStatus))
                {
                    // Remove blank space after the status
                    appStatus = appStatus.TrimEnd(new char[] { });
                }
            }
            catch (Exception)
            {
                // Outputs the proxy had already assigned before the exception keep those values.
                // The untouched ones keep the defaults set at the top.
                response = -2;
            }
            return response;
        }

        public int LogSoftwareInstallation(int applicationId, CabType cabType, int major, int minor, int build, int revision)
        {
            InitializeConnection();

            try
            {
                int response;
                bool childResultSpecified;
                // Sends the two-letter cab code. An unmapped CabType is sent as an empty string.
                string cabTypeString = GetStringFromCabType(cabType);
                service.LogSoftwareInstallation(
                    DeviceProductId, true,
                    DeviceSerialNumber, true,
                    applicationId, true,
                    major, true,
                    minor, true,
                    build, true,
                    revision, true,
                    cabTypeString,
                    out response, out childResultSpecified);

                // All seven numeric arguments are flagged as specified, so the service always
                // receives them.
                return response;
            }
            catch (Exception)
            {
                return -2;
            }
        }

        public int GetCloudItems(CloudItemType cloudItemType, out IEnumerable<CloudItem> cloudItems)
        {
            InitializeConnection();

            var listCloudItems = new List<CloudItem>();
            int iqWebResponse;
            bool cloudResultSpecified;
            CloudItem[] servicesCloudItems;
            string cloudItem;

            // An unknown CloudItemType becomes null and is passed to the service as is.
            cloudItem = GetCloudItemTypeString(cloudItemType);
           

            try
            {
                service.GetCloudItems(cloudItem, out iqWebResponse, out cloudResultSpecified, out servicesCloudItems);
                // A null array makes ToList throw, which is caught, so cloudItems is then empty.
                servicesCloudItems.ToList().ForEach(o => listCloudItems.Add(o));
            }
            catch (Exception)
            {
                iqWebResponse = -2;
            }

            // Assigned after the try so the caller receives a list on both paths. The list is
            // empty whenever the call or the copy failed.
            cloudItems = listCloudItems;
                      
            return iqWebResponse;
        }


        private static string GetCloudItemTypeString(CloudItemType cloudItemType)
        {
            switch(cloudItemType)
            {
                case CloudItemType.UltraHelpVideo:
                    return "UltraHelpVideo";
                case CloudItemType.EdgeHelpVideo:
                    return "EdgeHelpVideo";
                default:
                    // Any enum value other than the two help-video types ends up here.
                    return null;
            }
            
        } 

        public int GetRegisteredApplications(out IEnumerable<IqWebApplication> applications)
        {
            InitializeConnection();

            int retVal;
            bool returnedAppsSpecified;
            RegisteredApp[] returnedApps;
            List<IqWebApplication> registeredApps = new List<IqWebApplication>();

            try
            {

                service.GetRegisteredApps(DeviceSerialNumber, true, DeviceProductId, true, ApiPassword, out retVal, out returnedAppsSpecified, out returnedApps);
                // The array is passed as an IList. A null array yields an empty list rather than
                // an exception.
                registeredApps = ConvertToIqWebApplications(returnedApps);
            }
            catch (Exception)
            {
                retVal = -2;
            }

            
            applications = registeredApps;
            return retVal;
        }

        public int GetManifestEx(out IEnumerable<ManifestItem> manifestItems)
        {
            // Equivalent to the dated overload called with DateTime.MinValue.
            return GetManifestEx(DateTime.MinValue, out manifestItems);

        }
        public int GetManifestEx(DateTime date, out IEnumerable<ManifestItem> manifestItems)
        {
            InitializeConnection();

            int response;
            bool childResultSpecified;
            UpdateItem[] returnedManifestItems;

            try
            {
                // The date and its specified flag are sent together, so even DateTime.MinValue is
                // transmitted.
                service.GetManifest34(DeviceProductId, true, date, true,
                    out response, out childResultSpecified, out returnedManifestItems);
                // The conversion keeps only items whose product id equals this device's.
                manifestItems = this.ConvertToManifestItems(returnedManifestItems);
                LogoItem[] logoItems;
                // This call overwrites response, so on success the code returned is the logo
                // manifest's result, not the update manifest's.
                service.GetLogoManifest(DeviceProductId, true,out response,
                    out childResultSpecified, out logoItems);

                // Each converted item is updated in place with its logo link. A failing lookup
                // sends the whole call to the catch, which discards all items.
                foreach (ManifestItem item in manifestItems)
                {
                    item.LogoLink = GetLogoLink(item, logoItems);
                }
            }
            catch (Exception)
            {
                manifestItems = new List<ManifestItem>();
                response = -2;
            }


            return response;
        }

        [Obsolete("Use the GetManifestEx method instead.")]
        public int GetManifest(out IEnumerable<ManifestItem> manifestItems)
        {
            // Same as the dated overload with DateTime.MinValue. Both obsolete overloads use the
            // older proxy method and its manifestItem type.
            return GetManifest(DateTime.MinValue, out manifestItems);
        }

        [Obsolete("Use the GetManifestEx method instead.")]
        public int GetManifest(DateTime date, out IEnumerable<ManifestItem> manifestItems)
        {
            InitializeConnection();

            int response;
            bool childResultSpecified;
            manifestItem[] returnedManifestItems;

            try
            {
                service.GetManifest(DeviceProductId, true, date, true,
                    out response, out childResultSpecified, out returnedManifestItems);
                manifestItems = this.ConvertToManifestItems(returnedManifestItems);
                LogoItem[] logoItems;
                // As in GetManifestEx, the logo call's result code replaces the manifest call's
                // result.
                service.GetLogoManifest(DeviceProductId, true, out response,
                    out childResultSpecified, out logoItems);

                foreach(ManifestItem item in manifestItems)
                {
                    item.LogoLink = GetLogoLink(item, logoItems);
                }
            }
            catch (Exception)
            {
                manifestItems = new List<ManifestItem>();
                response = -2;
            }


            return response;
        }

        public bool GetServerTime(out DateTime timeInUtc)
        {
            InitializeConnection();

            try
            {
                bool valid;
                // The service supplies both the time and its validity flag, and the flag is
                // returned as is.
                service.getServerTime(out timeInUtc, out valid);
                return valid;
            }
            catch(Exception)
            {
                // Try getting time from locale - returning invalid value.
                timeInUtc = DateTime.UtcNow;
                return false;
            }
        }

        public int VerifyLoaner(string businessPartnerCode)
        {
            if(businessPartnerCode == null)
            {
                // The null check runs before the proxy is created, so a bad argument never
                // triggers connection setup.
                throw new ArgumentNullException("businessPartnerCode");
            }

            InitializeConnection();

            try
            {
                int response;
                bool valid;
                service.VerifyLoaner(DeviceSerialNumber, true,
                                        DeviceProductId, true,
                                        ApiPassword, businessPartnerCode,
                                        out response, out valid);

                return response;
            }
            catch(Exception)
            {
                return -2;
            }
        }


        /// <summary>
        /// Streams a text file to the service in chunks of up to 8000 characters. The first call
        /// sends an empty id, and each reply must be a GUID string, which becomes the id sent with
        /// the next chunk. Returns 0 when done, -1 when a reply is not a GUID, and -2 on any
        /// exception, including a missing file.
        /// </summary>
        public int UploadSummaryReport(string path)
        {
            InitializeConnection();
            try
            {
                string id = string.Empty;
                int count = -1;
                int total = 0;
                char[] buffer = new char[8000];
                Guid guid = Guid.Empty;

                using (FileStream br = File.OpenRead(path))
                {
                    using (StreamReader sr = new StreamReader(br))
                    {
                        // The loop stops once the characters sent reach the file's byte length, or
                        // after a Read returns 0. For example, a 20000-byte ASCII file is sent as
                        // 8000, 8000 and 4000 characters in three calls. When characters are fewer
                        // than bytes, the loop runs until Read returns 0, and that final empty
                        // chunk is still sent.
                        while (total < br.Length && count != 0)
                        {
                            // StreamReader decodes the bytes, detecting a byte-order mark and
                            // otherwise using UTF-8, so count is in characters, not bytes.
                            count = sr.Read(buffer, 0, buffer.Length);
                            string response = service.DeviceAddSummaryReport(id, new string(buffer, 0, count));
                            
                            if (GuidTryParse(response, out guid))
                            {
                                // The GUID text is echoed back exactly as received, not in a
                                // reformatted form.
                                id = response;
                                total += count;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return -2;
            }
        }

        /// <summary>
        /// Uses the Guid constructor and treats any exception as failure. This covers null, which
        /// throws ArgumentNullException, and malformed text, which throws FormatException.
        /// </summary>
        private static bool GuidTryParse(string input, out Guid result)
        {
            try
            {
                Guid guid = new Guid(input);
                result = guid;
                return true;
            }
            catch
            {
                result = Guid.Empty;
                return false;
            }
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Comparison is case-insensitive, so "ap" and "AP" match. Both "AP" and "AS" map to
        /// Application. A null string compares unequal to every code and falls through.
        /// </summary>
        private static CabType GetCabType(string typeString)
        {
            if (string.Compare(typeString, "AP", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return CabType.Application;
            }

            if (string.Compare(typeString, "AS", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return CabType.Application;
            }

            if (string.Compare(typeString, "OS", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return CabType.Os;
            }

            if (string.Compare(typeString, "PT", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return CabType.Patch;
            }

            if (string.Compare(typeString, "SB", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return CabType.SystemBundle;
            }

            // Any other code becomes -1 cast to CabType, which GetLogoLink's switch does not
            // match.
            return (CabType)(-1);
        }

        /// <summary>
        /// The reverse mapping. Application always becomes "AP", never "AS", and any other value
        /// becomes an empty string.
        /// </summary>
        private static string GetStringFromCabType(CabType cabType)
        {
            switch (cabType)
            {
                case CabType.Os:
                    return "OS";
                case CabType.Patch:
                    return "PT";
                case CabType.SystemBundle:
                    return "SB";
                case CabType.Application:
                    return "AP";
            }
            return string.Empty;
        }

        private List<IqWebApplication> ConvertToIqWebApplications(IList<RegisteredApp> registeredApplications)
        {
            // The list capacity is preset from the input count. Null entries in the input are
            // skipped.
            List<IqWebApplication> appList = new List<IqWebApplication>(registeredApplications != null ? registeredApplications.Count : 0);
            if (registeredApplications != null)
            {
                foreach (RegisteredApp registeredApplication in registeredApplications)
                {
                    if (registeredApplication != null)
                    {
                        var item = new IqWebApplication();
                        // These narrowing casts are not wrapped in checked, unlike
                        // MinimumSystemBundle in the manifest converters.
                        item.ApplicationId = (short)registeredApplication.ApplicationId;
                        item.MajorVersion = (byte)registeredApplication.ApplicationMajorVersion;
                        item.MinorVersion = (byte)registeredApplication.ApplicationMinorVersion;
                        item.ActivationCode = registeredApplication.ActivationCode;
                        // Null or empty status values are copied unchanged; any other value is
                        // trimmed at both ends.
                        if(string.IsNullOrEmpty(registeredApplication.ProductKeyStatus))
                        {
                            item.ProductKeyStatus = registeredApplication.ProductKeyStatus;
                        }
                        else
                        {
                            item.ProductKeyStatus = registeredApplication.ProductKeyStatus.Trim();
                        }
                        appList.Add(item);
                    }
                }
            }
            return appList;

        }

        private List<ManifestItem> ConvertToManifestItems(IEnumerable<manifestItem> manifestItems)
        {
            var manitems = new List<ManifestItem>();
            foreach (manifestItem item in manifestItems)
            {
                // Null items, and items for another product id, are dropped. DeviceProductId is
                // read again for each item.
                if (item != null && (item.productID == DeviceProductId))
                {
                    var mitem = new ManifestItem
                                    {
                                        ApplicationId = (short)item.applicationID,
                                        CabType = GetCabType(item.type),
                                        IsManditory = item.manditorySpecified && item.manditory,
                                        PublicationDate = item.date,
                                    };
                    try
                    {
                        // The checked cast throws for values outside -32768..32767. For example,
                        // 40000 becomes 0 here instead of a wrapped negative number.
                        mitem.MinimumSystemBundle = checked((short)item.minSysBundle);
                    }
                    catch (OverflowException)
                    {
                        mitem.MinimumSystemBundle = 0;
                    }
                    // The version parts use plain casts, so they follow the project's overflow
                    // setting.
                    mitem.Major = (short)item.major;
                    mitem.Minor = (short)item.minor;
                    mitem.Build = (short)item.build;
                    mitem.Revision = (short)item.revision;
                    if (item.link != null)
                    {
                        mitem.Link = item.link.Trim();
                    }
                    if (item.description != null)
                    {
                        mitem.Description = item.description.Trim();
                    }
                    manitems.Add(mitem);
                }
            }
            return manitems;
        }

        private List<ManifestItem> ConvertToManifestItems(IEnumerable<UpdateItem> updateItems)
        {
            var manitems = new List<ManifestItem>();
            foreach (UpdateItem item in updateItems)
            {
                if (item != null && (item.ProductId == DeviceProductId))
                {
                    var mitem = new ManifestItem
                    {
                        ApplicationId = (short)item.ApplicationId,
                        CabType = GetCabType(item.Type),
                        IsManditory = item.ManditorySpecified && item.Manditory,
                        PublicationDate = item.Date,
                    };
                    try
                    {
                        mitem.MinimumSystemBundle = checked((short)item.MinSysBundle);
                    }
                    catch (OverflowException)
                    {
                        mitem.MinimumSystemBundle = 0;
                    }
                    mitem.Major = (short)item.Major;
                    mitem.Minor = (short)item.Minor;
                    // The newer UpdateItem names its third and fourth version parts Third and
                    // Fourth. They map to Build and Revision.
                    mitem.Build = (short)item.Third;
                    mitem.Revision = (short)item.Fourth;
                    if (item.Link != null)
                    {
                        mitem.Link = item.Link.Trim();
                    }
                    if (item.Description != null)
                    {
                        mitem.Description = item.Description.Trim();
                    }
                    manitems.Add(mitem);
                }
            }
            return manitems;
        }

        /// <summary>
        /// Finds the logo entry whose type code and application id match the item. The code is
        /// "SB", "PT", "OS" or "AP", compared case-sensitively. An unmatched cab type, or no
        /// matching logo, gives null.
        /// </summary>
        private string GetLogoLink(ManifestItem item, IList<LogoItem> logoItems)
        {
            LogoItem logoItem = null;
            switch (item.CabType)
            {
                case CabType.SystemBundle:
                    // SingleOrDefault throws if more than one logo matches. In the manifest
                    // methods that turns the whole call into -2.
                    logoItem = logoItems.SingleOrDefault(i => i.ApplicationId == item.ApplicationId && i.Type == "SB");
                    break;
                case CabType.Application:
                    {
                        // Application logos may repeat, so the first match is taken instead of
                        // requiring exactly one.
                        var applogos = logoItems.Where(i => i.ApplicationId == item.ApplicationId && i.Type == "AP").ToList();
                        if (applogos != null && applogos.Count > 0)
                        {
                            logoItem = applogos[0]; //pick the first item by default
                        }
                    }
                    break;
                case CabType.Patch:
                    logoItem = logoItems.SingleOrDefault(i => i.ApplicationId == item.ApplicationId && i.Type == "PT");
                    break;
                case CabType.Os:
                    logoItem = logoItems.SingleOrDefault(i => i.ApplicationId == item.ApplicationId && i.Type == "OS");
                    break;
            }

            if (logoItem != null)
            {
                return logoItem.LogoLink;
            }
            else
            {
                return null;
            }            
        }

        /// <summary>
        /// Installed process-wide through ServicePointManager. It defers to the previously
        /// installed policy and overrides its answer only for a host-name mismatch. The override
        /// applies when the certificate's simple name lies in one of two hard-coded domains.
        /// </summary>
        private class MyCertPolicy : System.Net.ICertificatePolicy
        {
            /// <summary>
            /// Named after the certificate error reported when the certificate's name does not
            /// match the requested host.
            /// </summary>
            const int CERT_E_CN_NO_MATCH = unchecked((int)0x800B010F);

            /// <summary>
            /// The policy that was active before this one was installed. It may be null, and
            /// Restore puts it back.
            /// </summary>
            readonly ICertificatePolicy OriginalPolicy;

            private MyCertPolicy(ICertificatePolicy originalPolicy)
            {
                OriginalPolicy = originalPolicy;
            }

            #region ICertificatePolicy Members

            public bool CheckValidationResult(System.Net.ServicePoint srvPoint,
              System.Security.Cryptography.X509Certificates.X509Certificate
              certificate, System.Net.WebRequest request, int certificateProblem)
            {
                if (OriginalPolicy != null)
                {
                    bool retVal = OriginalPolicy.CheckValidationResult(srvPoint, certificate, request, certificateProblem);
                    // The original policy's answer stands when it accepts the certificate, or when
                    // the problem is anything other than a name mismatch.
                    if (retVal || certificateProblem != CERT_E_CN_NO_MATCH)
                    {
                        return retVal;
                    }
                }

                if (certificateProblem == CERT_E_CN_NO_MATCH)
                {
                    // GetNameInfo with SimpleName returns the subject's common name, or a fallback
                    // name field. A null certificate gives null and is not accepted here.
                    string name = certificate == null ? null : new X509Certificate2(certificate).GetNameInfo(X509NameType.SimpleName, false);
                    if (!string.IsNullOrEmpty(name))
                    {
                        if (IsInDomain(name, "dortatro.com") || IsInDomain(name, "dorvodor.com"))
                        {
                            return true;
                        }
                    }
                }

                // Reached with no original policy, or for a mismatch outside the two domains. Only
                // a certificate reporting no problem, 0, is accepted.
                return certificateProblem == 0;
            }

            private static bool IsInDomain(string commonName, string domain)
            {
                // Surrounding white space and a trailing dot are removed first. A match is either
                // the exact domain or a name ending in "." plus the domain. A name that merely
                // ends in the domain text without that dot does not match.
                string cn = commonName.Trim().TrimEnd('.');
                return string.Equals(cn, domain, StringComparison.OrdinalIgnoreCase)
                    || cn.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase);
            }

            public static void Set()
            {
                // The type check makes Set idempotent, so repeated calls never wrap this policy
                // inside itself.
                MyCertPolicy policy = ServicePointManager.CertificatePolicy as MyCertPolicy;
                if (policy == null)
                {
                    ServicePointManager.CertificatePolicy = new MyCertPolicy(ServicePointManager.CertificatePolicy);
                }
            }

            public static void Restore()
            {
                // Restore only acts when this policy is the current one, and reinstates whatever
                // was active before Set.
                MyCertPolicy policy = ServicePointManager.CertificatePolicy as MyCertPolicy;
                if (policy != null)
                {
                    ServicePointManager.CertificatePolicy = policy.OriginalPolicy;
                }
            }
            #endregion
        }

        #endregion
    }
}
