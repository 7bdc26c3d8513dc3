using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Values combine one from each group: severity (0xF000), data type (0xF), persistence (0xF0)
    /// and buttons (0xF00). For example, Warning | YesNo | String = 0x2303. Severities and button
    /// sets are multi-bit codes, so compare the masked field rather than using HasFlag.
    /// </summary>
    [Flags]
    public enum ReasonIdentifiers : int
    {
        Information = 0x1000,
        Warning     = 0x2000,
        Question    = 0x3000,
        Error       = 0x4000,

        Integer = 0x1,
        Float   = 0x2,
        String  = 0x3,

        Persist     = 0x10,
        PersistStop = 0x20,
        // Names the callers use for the persistent ("please wait") message start and stop.
        PleaseWaitStart = Persist,
        PleaseWaitEnd   = PersistStop,

        Ok          = 0x100,
        OkCancel    = 0x200,
        YesNo       = 0x300,
        YesNoCancel = 0x400,
        Abort       = 0x500,
        Retry       = 0x600
    }
}
