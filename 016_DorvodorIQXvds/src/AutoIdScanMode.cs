namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Each mode is a separate bit, though this enum has no Flags attribute.
    /// </summary>
    public enum AutoIdScanMode
    {
        None            = 0,
        Auto            = (1 << 0),
        Manual          = (1 << 1),
        Demo            = (1 << 2),
        Lmt             = (1 << 3),
        Hmmwv           = (1 << 4),
        OBDII           = (1 << 5),
        Chrysler        = (1 << 6),
        DpfRegen        = (1 << 7),
        Isuzu           = (1 << 8),
        // Names the callers use. ListScan and HmmwvManualList are what the "-lmt" and "-hmmwv"
        // switches select; the code gives no values for the others, so they stand for the mode
        // whose meaning they share or take the free bits up to the short that AutoIdItem stores.
        NoScan          = None,
        ReadAll         = Auto,
        Vin             = Auto,
        ByProtocol      = Manual,
        EngineDemoMode  = Demo,
        ListScan        = Lmt,
        HmmwvManualList = Hmmwv,
        HmmwvWorkflow   = Hmmwv,
        Obd2WorkflowOnly = OBDII,
        OBS2CommunicationsX = OBDII,
        HeavyDutyWorkflow = (1 << 9),
        AutoIdFaultsOnlyMultiModule = (1 << 10),
        AutoIdRapidFaultsOnly = (1 << 11),
        HdiqCheckup     = (1 << 12),
        Programming     = (1 << 13),
        Replication     = (1 << 14),
        RPAScan         = (1 << 15),
    };
}
