/*
 * Contract for auto-identification: scan in a chosen mode, list the AutoIdItems found, read the
 * VIN, name ECUs by protocol and id, and register or unregister.
 */
using System;

namespace Dorvodor.IQ.Xvds
{
    public interface IAutoId : IDisposable
    {
        AutoIdItem[] AutoIdItems { get; }
        string Language { get; set; }
        AutoIdScanMode ScanMode { get; }

        AutoIdItem[] GetAdditionalAutoIdItems(ModuleInformation moduleInformation);
        string GetLongEcuName( Protocol protocol, int ecuId);
        string GetShortEcuName( Protocol protocol, int ecuId);
        short[]GetSupportedAddresses( short moduleId, Protocol protocol);
        /// <summary>
        /// The returned string does not say by itself whether the VIN is valid, so check isValid.
        /// </summary>
        string GetVin( out bool isValid);
        bool IsApplicationValid( short applicationId);
        void Register();
        bool Scan( AutoIdScanMode scanMode);
        void Unregister();
        bool ValidateCableId();
    }
}
