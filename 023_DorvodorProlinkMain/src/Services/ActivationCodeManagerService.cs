/*
 * Exposes the ActivationCodeManager operations through the injectable
 * IActivationCodeManagerService. These cover registration status, trial counts, installed
 * applications, CAB file checks and data encoding and decoding. Every property and method forwards
 * straight to the static members of ActivationCodeManager. The class keeps no state of its own, so
 * all instances read and change the same underlying data. Results, out values and exceptions come
 * directly from those calls.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.Prolink.Infrastructure.Services;
using RegistrationStatus = Dorvodor.IQ.Xvds.RegistrationStatus;

namespace Dorvodor.Prolink.Main.Services
{
    public class ActivationCodeManagerService : IActivationCodeManagerService
    {
        /// <summary>
        /// Read on every access rather than cached, so it returns whatever value
        /// ActivationCodeManager holds at the time of the read.
        /// </summary>
        public int LastResult
        {
            get { return ActivationCodeManager.LastResult; }
        }

        public bool IsPatched
        {
            get { return ActivationCodeManager.IsPatched; }
        }

        public int PatchNumber
        {
            get { return ActivationCodeManager.PatchNumber; }
        }

        public ProductId ProductId
        {
            get { return ActivationCodeManager.ProductId; }
        }

        public int SerialNumber
        {
            get { return ActivationCodeManager.SerialNumber; }
        }

        /// <summary>
        /// The only settable property; assigning it changes the value every other user of
        /// ActivationCodeManager sees.
        /// </summary>
        public string DeviceProductKey
        {
            get { return ActivationCodeManager.DeviceProductKey; }
            set { ActivationCodeManager.DeviceProductKey = value; }
        }

        public short ServicePackNumber
        {
            get { return ActivationCodeManager.ServicePackNumber; }
        }

        public SystemBundleInformation SystemBundleInformation
        {
            get { return ActivationCodeManager.SystemBundleInformation; }
        }

        public UserInformation UserInformation
        {
            get { return ActivationCodeManager.UserInformation; }
        }

        /// <summary>
        /// Checking and reading a CAB file both pass the path on as given; no existence check is
        /// done here.
        /// </summary>
        public bool CheckCabFileSignature(string path)
        {
            return ActivationCodeManager.CheckCabFileSignature(path);
        }

        public string DecodeData(string data)
        {
            return ActivationCodeManager.DecodeData(data);
        }

        public string EncodeData(string data)
        {
            return ActivationCodeManager.EncodeData(data);
        }

        public string GetApplicationName(int applicationId)
        {
            return ActivationCodeManager.GetApplicationName(applicationId);
        }

        public CabInformation GetCabFileInformation(string path)
        {
            return ActivationCodeManager.GetCabFileInformation(path);
        }

        /// <summary>
        /// Both overloads pass the identifier through unchanged: this one takes the typed
        /// ApplicationId, the next one a raw int.
        /// </summary>
        public VehicleApplication GetInstalledApplication(ApplicationId applicationId)
        {
            return ActivationCodeManager.GetInstalledApplication(applicationId);
        }

        public VehicleApplication GetInstalledApplication(int applicationId)
        {
            return ActivationCodeManager.GetInstalledApplication(applicationId);
        }

        public IList<VehicleApplication> GetInstalledApplications()
        {
            return ActivationCodeManager.GetInstalledApplications();
        }

        /// <summary>
        /// The bool result and the out value are both those of
        /// ActivationCodeManager.GetProductSpecificBit.
        /// </summary>
        public bool GetproductSpecificBit(int index, out bool value)
        {
            return ActivationCodeManager.GetProductSpecificBit(index, out value);
        }

        public bool SetProductSpecificBit(int index, bool value)
        {
            return ActivationCodeManager.SetProductSpecificBit(index, value);
        }

        public bool IncrementUsageCount(int moduleId)
        {
            return ActivationCodeManager.IncrementUsageCount(moduleId);
        }

        /// <summary>
        /// applicationId and major are passed unchanged here and in GetTrialsRemaining.
        /// </summary>
        public RegistrationStatus GetApplicationStatus(int applicationId, byte major)
        {
            return ActivationCodeManager.GetApplicationStatus(applicationId, major);
        }

        public int GetTrialsRemaining(int applicationId, byte major)
        {
            return ActivationCodeManager.GetTrialsRemaining(applicationId, major);
        }

        /// <summary>
        /// Registration, user-information and module-definition calls report their outcome only
        /// through the returned bool; nothing is thrown or logged here when they return false.
        /// </summary>
        public bool RegisterApplication(ActivationCode activationCode)
        {
            return ActivationCodeManager.RegisterApplication(activationCode);
        }

        public bool SetUserInformation(UserInformation userInformation)
        {
            return ActivationCodeManager.SetUserInformation(userInformation);
        }

        public bool CreateModuleDefinition(VehicleApplication application)
        {
            return ActivationCodeManager.CreateModuleDefinition(application);
        }
    }
}
