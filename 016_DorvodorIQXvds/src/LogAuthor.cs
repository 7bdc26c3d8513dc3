namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// HeavyDutyApps evaluates to 1048602 + 21 = 1048623.
    /// </summary>
    public enum LogAuthor
    {
        Unknown = 0,

        Gui = 19,

        // Vehicle Dependent Module Author IDs
        LogAuthor_AppExts = 0x1024,
        HDS = 1048602,
        HeavyDutyApps = HDS + 21,
        // The code gives no author id for AutoID; this is the module id AutoId registers with.
        AutoId = 1049,
    }
}
