/*
 * Holds five identifiers for a secure gateway exchange: OEM id, ECU serial number, policy type,
 * ECU PKI UUID and VIN. The constructor stores them as given, without checks, and all of them stay
 * settable.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public class SecureGatewayConfiguration
    {
        public SecureGatewayConfiguration(string oemId, string ecuSerialNumber, string policyType, string ecuPkiUuid, string vin)
        {
            OemId = oemId;
            EcuSerialNumber = ecuSerialNumber;
            PolicyType = policyType;
            EcuPkiUuid = ecuPkiUuid;
            Vin = vin;
        }

        public string OemId { get; set; }
        public string EcuSerialNumber { get; set; }
        public string PolicyType { get; set; }
        public string EcuPkiUuid { get; set; }
        public string Vin { get; set; }
    }
}
