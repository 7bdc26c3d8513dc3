namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    public enum ApplicationId
    {
        /// <summary>
        /// Numbered from 1. ModuleDefinitions casts the server's ids straight to this type, so the
        /// values must not shift.
        /// </summary>
        Service = 1,
        SecurityAccess,
        CapControl,
        EngineDemoMode,
        LibraryLite,
        PlasticCardHardware,
        SnapshotReporting2,
        IQBusSpyKWPSnapshotControl
    }
}
