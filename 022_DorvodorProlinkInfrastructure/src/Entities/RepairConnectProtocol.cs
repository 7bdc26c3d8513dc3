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
        OEM
    }
}
