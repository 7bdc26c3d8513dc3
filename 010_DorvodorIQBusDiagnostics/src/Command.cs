namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// RP1210_SendCommand command numbers.
    /// </summary>
    public enum Command : short
    {
        RP1210_Set_All_Filters_States_to_Pass = 3,
        /// <summary>
        /// Values are fixed by the RP1210 standard; renumbering breaks RP1210_SendCommand calls.
        /// </summary>
        RP1210_Echo_Transmitted_Messages = 16,
        RP1210_Get_Protocol_Connection_Speed = 45,
    }
}
