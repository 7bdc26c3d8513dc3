using System;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// A code typed by the user for an application, bound to the device serial number and the
    /// application version.
    /// </summary>
    public class ActivationCode
    {
        public ActivationCode(ApplicationId applicationId, int serialNumber, byte[] passKey, Version version)
        {
            ApplicationId = applicationId;
            SerialNumber = serialNumber;
            PassKey = passKey;
            Version = version;
        }

        public ApplicationId ApplicationId { get; private set; }

        public int SerialNumber { get; private set; }

        public byte[] PassKey { get; private set; }

        public Version Version { get; private set; }
    }
}
