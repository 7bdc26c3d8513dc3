namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// Error codes returned by the RP1210 adapter API; 128 and above are errors.
    /// </summary>
    public enum RP1210ErrorCode : short
    {
        ERR_DLL_NOT_INITIALIZED = 128,
        ERR_INVALID_CLIENT_ID = 129,
        ERR_INVALID_DEVICE = 134,
        ERR_DEVICE_IN_USE = 135,
        ERR_INVALID_PROTOCOL = 136,
        ERR_HARDWARE_NOT_RESPONDING = 142,
        ERR_COMMAND_NOT_SUPPORTED = 143,
        ERR_ADDRESS_CLAIM_FAILED = 146,
        ERR_ADAPTER_NOT_RESPONDING = 453,

        // Codes of the bus diagnostics adapter firmware
        ERR_INVALID_FUNCTION_IN_API_COMMAND_STRING = 600,
        ERR_INVALID_RESPONSE_FROM_HARDWARE = 601,
        ERR_HARDWARE_STATUS_UNKNOWN = 602,
        ERR_CANNOT_REGISTER_PGN = 603,
        ERR_RTS_SENT_NO_CTS = 604,
        ERR_UNKNOWN_J1939_COMMAND = 605,
        ERR_READ_OVERFLOW = 606,
        ERR_NET_LAYER_RX_OVERFLOW = 607,
        ERR_DATALINK_TX_FAIL = 608,
        ERR_DATALINK_RX_OVERFLOW = 609,
        ERR_DATALINK_DRIVER_ERROR = 610,
    }
}
