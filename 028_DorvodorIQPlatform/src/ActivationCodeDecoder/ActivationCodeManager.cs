using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.Xvds;
using Microsoft.Win32;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// Device identity, activation codes and installed-application records. This machine holds
    /// no activation data and no device key: it has no serial number, product or product key,
    /// no application is registered, and every activation code is refused. The installed
    /// applications are the vehicle data server's, with their trial uses, and the ones the device's
    /// cab installer recorded (HKLM\SOFTWARE\Apps keys with an ApplicationId, ApplicationName and Version);
    /// a recorded version replaces the vehicle data server's, and the record whose setup DLL (IsvFile)
    /// names a system bundle cab is the system bundle.
    /// </summary>
    public static class ActivationCodeManager
    {
        private const int NoActivationData = 1;

        private static int lastResult;

        /// <summary>
        /// Result of the last call: ActivationCodeManagerResult.NoError or a failure code.
        /// </summary>
        public static int LastResult
        {
            get { return lastResult; }
        }

        public static int SerialNumber
        {
            get { return Fail(0); }
        }

        public static ProductId ProductId
        {
            get { return Fail((ProductId)0); }
        }

        /// <summary>
        /// The product bits of the activation code (one bit per Dorvodor.Prolink.Common.ProductBits
        /// value); none without activation data.
        /// </summary>
        public static int ProductBits
        {
            get { return Fail(0); }
        }

        /// <summary>
        /// No product key is kept here: a key that is set is not stored.
        /// </summary>
        public static string DeviceProductKey
        {
            get { return Fail(string.Empty); }
            set { Fail(value); }
        }

        public static short ServicePackNumber
        {
            get { return Succeed((short)0); }
        }

        public static bool IsPatched
        {
            get { return Succeed(false); }
        }

        public static int PatchNumber
        {
            get { return Succeed(0); }
        }

        /// <summary>
        /// The installed system bundle's version; 0.0.0 when none is recorded.
        /// </summary>
        public static SystemBundleInformation SystemBundleInformation
        {
            get
            {
                Version version = new Version(0, 0, 0);
                ForEachInstalledCab((app, id, recorded, isSystemBundle) => version = isSystemBundle ? recorded : version);
                return Succeed(new SystemBundleInformation(version));
            }
        }

        public static UserInformation UserInformation
        {
            get { return Fail<UserInformation>(null); }
        }

        public static bool SetUserInformation(UserInformation userInformation)
        {
            return Fail(false);
        }

        public static IList<VehicleApplication> GetInstalledApplications()
        {
            List<VehicleApplication> applications = ModuleDefinitions.Read();
            ForEachInstalledCab((app, id, version, isSystemBundle) =>
            {
                VehicleApplication installed = applications.Find(a => (int)a.ApplicationId == id);
                if (installed != null && !isSystemBundle)
                {
                    installed.Version = version;
                }
                else if (!isSystemBundle)
                {
                    string applicationName = app.GetValue("ApplicationName") as string;
                    applications.Add(new VehicleApplication { ApplicationId = (ApplicationId)id, Name = applicationName, Description = applicationName, Version = version });
                }
            });

            return Succeed(applications);
        }

        /// <summary>
        /// Calls back with each HKLM\SOFTWARE\Apps record that has an ApplicationId and a Version.
        /// One caller at a time, under RegistryHelper.SyncRoot.
        /// </summary>
        private static void ForEachInstalledCab(Action<RegistryKey, int, Version, bool> action)
        {
            lock (RegistryHelper.SyncRoot)
            {
                using (RegistryKey apps = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Apps"))
                {
                    foreach (string name in apps == null ? new string[0] : apps.GetSubKeyNames())
                    {
                        using (RegistryKey app = apps.OpenSubKey(name))
                        {
                            int id;
                            Version version;
                            if (app != null && int.TryParse(app.GetValue("ApplicationId") as string, out id) &&
                                Version.TryParse(app.GetValue("Version") as string, out version))
                            {
                                action(app, id, version, IsSystemBundle(app.GetValue("IsvFile") as string));
                            }
                        }
                    }
                }
            }
        }

        private static bool IsSystemBundle(string setupDll)
        {
            CabType type;
            try
            {
                Match match = Regex.Match(File.ReadAllText(setupDll), "CabType=([^\0\r\n]*)");
                return match.Success && Enum.TryParse(match.Groups[1].Value.Trim(), true, out type) && type == CabType.SystemBundle;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                return false;
            }
        }

        public static VehicleApplication GetInstalledApplication(ApplicationId applicationId)
        {
            return GetInstalledApplication((int)applicationId);
        }

        public static VehicleApplication GetInstalledApplication(int applicationId)
        {
            foreach (VehicleApplication application in GetInstalledApplications())
            {
                if ((int)application.ApplicationId == applicationId)
                {
                    return Succeed(application);
                }
            }

            return Fail<VehicleApplication>(null);
        }

        public static VehicleApplication GetInstalledApplicationByMake(string make)
        {
            return Fail<VehicleApplication>(null);
        }

        public static string GetApplicationName(int applicationId)
        {
            return Fail<string>(null);
        }

        public static RegistrationStatus GetApplicationStatus(int applicationId, byte major)
        {
            return Fail(RegistrationStatus.NotRegistered);
        }

        public static int GetTrialsRemaining(int applicationId, byte major)
        {
            VehicleApplication application = GetInstalledApplication(applicationId);
            return application == null ? 0 : Math.Max(application.MaxUsageCount - application.UsageCount, 0);
        }

        /// <summary>
        /// Every code is refused: no code can be checked without the device key.
        /// </summary>
        public static bool RegisterApplication(ActivationCode activationCode)
        {
            return Fail(false);
        }

        /// <summary>
        /// Counts a use of an unregistered module's family on the device.
        /// </summary>
        public static bool IncrementUsageCount(int moduleId)
        {
            return ModuleDefinitions.IncrementUsageCount(moduleId) ? Succeed(true) : Fail(false);
        }

        public static bool CreateModuleDefinition(VehicleApplication application)
        {
            return Fail(false);
        }

        public static bool GetProductSpecificBit(int index, out bool value)
        {
            value = false;
            return Fail(false);
        }

        public static bool SetProductSpecificBit(int index, bool value)
        {
            return Fail(false);
        }

        /// <summary>
        /// Encodes text (e.g. a password) for transport; null stays null.
        /// </summary>
        public static string EncodeData(string data)
        {
            return Succeed(data == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(data)));
        }

        public static string DecodeData(string data)
        {
            return Succeed(data == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(data)));
        }

        /// <summary>
        /// A cab is taken as signed when it carries a signature entry (*.sig).
        /// </summary>
        public static bool CheckCabFileSignature(string path)
        {
            try
            {
                return Succeed(CabArchive.Open(path).Find(".sig") != null);
            }
            catch (Exception)
            {
                return Fail(false);
            }
        }

        /// <summary>
        /// Reads the cab's cabinfo.txt (Name=Value lines: ApplicationId, ApplicationName,
        /// ProviderName, Version, LogoPath) and extracts its setup information (*.000) and setup
        /// DLL (*.999) into the temporary folder.
        /// </summary>
        /// <exception cref="IOException">The file cannot be read.</exception>
        /// <exception cref="InvalidOperationException">The file is not a readable cab.</exception>
        /// <exception cref="ActivationCodeManagerException">The cab has no cab information.</exception>
        public static CabInformation GetCabFileInformation(string path)
        {
            CabArchive cab = CabArchive.Open(path);
            string info = cab.Find("cabinfo.txt");
            if (info == null)
            {
                throw new ActivationCodeManagerException("The cab holds no cab information.");
            }

            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in Encoding.UTF8.GetString(cab.Extract(info)).Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }

            string applicationId, version;
            int id;
            Version parsedVersion;
            if (!values.TryGetValue("ApplicationId", out applicationId) || !int.TryParse(applicationId, out id) ||
                !values.TryGetValue("Version", out version) || !Version.TryParse(version, out parsedVersion))
            {
                throw new ActivationCodeManagerException("The cab information has no application id or version.");
            }

            var cabInformation = new CabInformation
            {
                Path = path,
                ApplicationId = id,
                Version = parsedVersion,
                ApplicationName = Value(values, "ApplicationName"),
                ProviderName = Value(values, "ProviderName"),
                LogoPath = Value(values, "LogoPath"),
                ZeroFileName = ExtractToTemp(cab, ".000"),
                SetupFileName = ExtractToTemp(cab, ".999")
            };
            lastResult = ActivationCodeManagerResult.NoError;
            return cabInformation;
        }

        private static string Value(Dictionary<string, string> values, string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        private static string ExtractToTemp(CabArchive cab, string extension)
        {
            string name = cab.Find(extension);
            if (name == null)
            {
                return null;
            }

            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, cab.Extract(name));
            return path;
        }

        private static T Succeed<T>(T value)
        {
            lastResult = ActivationCodeManagerResult.NoError;
            return value;
        }

        private static T Fail<T>(T value)
        {
            lastResult = NoActivationData;
            return value;
        }
    }
}
