namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// Protocols for repair lookups; None is the enum default.
    /// </summary>
    public enum RepairConnectProtocol
    {
        None,
        J1708,
        J1939,
        OBDII,
        OEM,

        // The callers name the same protocols differently.
        Unknown = None,
        J1587 = J1708,
        ObdII = OBDII,
        Obd2 = OBDII,
        Generic = OEM
    }
}
