/*
 * Fault code record with a protocol, numeric code fields and text fields. New instances start with
 * Protocol J1708 and Sa at -1, while the other ints start at 0 and strings at null.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public class RepairConnectFault
    {
        public RepairConnectFault()
        {
            Protocol = RepairConnectProtocol.J1708;
            Sa = -1;
        }

        public int Fmi { get; set; }
        public bool IsPid { get; set; }
        public int Mid { get; set; }
        public string Oem { get; set; }
        public int PidOrSid { get; set; }
        public RepairConnectProtocol Protocol { get; set; }
        public int Sa { get; set; }
        public int Spn { get; set; }
        public string SystemId { get; set; }
        public string TroubleCode { get; set; }
    }
}
