/*
 * Contract for activation-code and licensing data: product, serial, patch and service pack
 * numbers, system bundle and user information, and installed applications with their registration.
 * Applications are looked up by the decoder's ApplicationId or a plain Int32. Status and trial
 * counts take an application id and a major byte, and RegistrationStatus comes from Xvds through
 * the alias above. GetproductSpecificBit returns success separately from the bit, which arrives
 * through the out value.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using RegistrationStatus = Dorvodor.IQ.Xvds.RegistrationStatus;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IActivationCodeManagerService
    {
        Int32 LastResult { get; }
        Boolean IsPatched { get;}
        Int32 PatchNumber { get; }
        ProductId ProductId { get; }
        Int32 SerialNumber { get; }
        String DeviceProductKey { get; set; }
        Int16 ServicePackNumber { get; }
        SystemBundleInformation SystemBundleInformation { get; }
        UserInformation UserInformation { get; }

        Boolean CheckCabFileSignature(String path);
        String DecodeData(String data);
        String EncodeData(String data);
        String GetApplicationName(Int32 applicationId);
        CabInformation GetCabFileInformation(String path);
        VehicleApplication GetInstalledApplication(ApplicationId applicationId);
        VehicleApplication GetInstalledApplication(Int32 applicationId);
        IList<VehicleApplication> GetInstalledApplications();
        Boolean GetproductSpecificBit(Int32 index, out Boolean value);
        Boolean SetProductSpecificBit(Int32 index, Boolean value);
        Boolean IncrementUsageCount(Int32 moduleId);
        RegistrationStatus GetApplicationStatus(Int32 applicationId, Byte major);
        Int32 GetTrialsRemaining(Int32 applicationId, Byte major);
        Boolean RegisterApplication(ActivationCode activationCode);
        Boolean SetUserInformation(UserInformation userInformation);
        Boolean CreateModuleDefinition(VehicleApplication application);

    }
}
