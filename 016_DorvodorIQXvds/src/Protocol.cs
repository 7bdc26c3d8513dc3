namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Short-backed, matching the raw value stored by ModuleInformation.Protocol. None is -1, not
    /// 0, so a zero-filled ModuleInformation reads as J1708. Convert raw values with care, because
    /// values outside -1 to 15 have no name.
    /// </summary>
    public enum Protocol : short
    {
        None = -1,          /*!< Protocol Not Available */
        J1708 = 0,          /*!< J1708 Protocol         */
        OBDII = 1,          /*!< OBDII ISO9141          */
        J1939 = 2,          /*!< J1939 Protocol         */
        /// <summary>
        /// The leading underscore is there because an identifier cannot start with a digit.
        /// </summary>
        _160BAUD = 3,       /*!< 160BAUD                */
        J1850PWM = 4,       /*!< J1850PWM Protocol      */
        J1850VPW = 5,       /*!< J1850VPW Protocol      */
        CAN500 = 6,         /*!< CAN500 Protocol        */
        ALDL9600 = 7,       /*!< 9600 baud ALDL         */
        ISO9141 = 8,        /*!< ISO 9141 Protocol      */
        ISO15765 = 9,       /*!< ISO 15765 Protocol     */
        ALDL8192 = 10,      /*!< 8192 baud ALDL         */
        KW2000 = 11,        /*!< Pure KW2000 Protocol   */
        HUMMER_ALDL = 12,   /*!< HMMWV 8192 baud ALDL   */
        KWP2000 = 13,       /*!< ALFA-ROMEO 4 PIN OBD   */
        FT_ISO15765 = 14,   /*!< Ford ISO 15765 */
        SW_ISO15765 = 15    /*!< Standard German ISO 15765 */
        ,
        // Names the callers use. Baud160 and SaeJ1979 take the values ManualLoadForm's
        // GetStringFromProtocol gives them ("160BAUD", "OBDII"); the others stand for the protocol
        // whose meaning they share.
        Unknown = None,
        Baud160 = _160BAUD,
        SaeJ1979 = OBDII,
        Obd2Family = OBDII,
        ObdIISae = OBDII,
        ObdIIIso = ISO9141,
        ObdIIPwm = J1850PWM,
        ObdIIVpw = J1850VPW,
        ObdIIKwp = KW2000,
        SAEJ1850 = J1850PWM,
        J1587 = J1708,
        Iso = J1708,
        Sae = J1939,
        Sae_J1939 = J1939,
        // The code gives no values for these and no existing protocol matches them.
        EOBD = 16,
        EOBDJ1850 = 17,
        SCR = 18,
        HalDXBendix = 19,
        SaeJ1850CanMaster = 20,
        NovaCan = 21,
        CotCan = 22,
        J1939Canned = 23,
        Landing = 24,
        VocomJ1939 = 25,
        Status = 26,
        J2534TcpProtocol = 27,
    }
}
