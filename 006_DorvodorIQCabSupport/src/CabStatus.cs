namespace Dorvodor.IQ.CabSupport
{
    /// <summary>
    /// Progress of a CAB file through download or copy, installation and uninstallation.
    /// </summary>
    public enum CabStatus
    {
        /// <summary>
        /// No status (initial).
        /// </summary>
        None,

        /// <summary>
        /// Downloading CAB file from the web server.
        /// </summary>
        Downloading,

        /// <summary>
        /// CAB file was successfully downloaded to the handheld.
        /// </summary>
        DownloadSucceeded,

        /// <summary>
        /// Failed to download CAB file.
        /// </summary>
        DownloadFailed,

        /// <summary>
        /// Copying CAB file from ActiveSync to PC or other companion.
        /// </summary>
        Copying,

        /// <summary>
        /// CAB file was successfully copied to the PC or other companion.
        /// </summary>
        CopySucceeded,

        /// <summary>
        /// Failed to copy CAB file.
        /// </summary>
        CopyFailed,

        /// <summary>
        /// Installing the software.
        /// </summary>
        Installing,

        /// <summary>
        /// Installation finished and reported success.
        /// </summary>
        InstallSucceeded,

        /// <summary>
        /// Installation finished and reported failure.
        /// </summary>
        InstallFailed,
        
        /// <summary>
        /// Installed but doesn't return result so can't tell if it's successful.
        /// </summary>
        Installed,

        /// <summary>
        /// Uninstallation in progress.
        /// </summary>
        Uninstalling,

        /// <summary>
        /// Uninstallation finished and reported success.
        /// </summary>
        UninstallSucceeded,

        /// <summary>
        /// Uninstallation finished and reported failure.
        /// </summary>
        UninstallFailed,

        /// <summary>
        /// Queued for installation or uninstallation, not yet started.
        /// </summary>
        Pending,

        /// <summary>
        /// Queued for uninstallation.
        /// </summary>
        UninstallQueued,

        /// <summary>
        /// The CAB file is damaged and cannot be installed.
        /// </summary>
        Corrupted,

        /// <summary>
        /// Asking the server for the application manifest.
        /// </summary>
        ManifestRequesting,

        /// <summary>
        /// The manifest request was sent; no answer yet.
        /// </summary>
        ManifestRequested,

        /// <summary>
        /// The manifest has arrived.
        /// </summary>
        ManifestReceived,

        /// <summary>
        /// A newer version is being installed over the installed one.
        /// </summary>
        Updating,

        /// <summary>
        /// The download was paused.
        /// </summary>
        DownLoadPaused,

        /// <summary>
        /// Downloaded; the install waits until the paused downloads are done.
        /// </summary>
        Downloaded_PAUSE_QUEUED,

        /// <summary>
        /// Unpacking the downloaded CAB file.
        /// </summary>
        Unpacking,

        /// <summary>
        /// The CAB file was unpacked.
        /// </summary>
        UnPacked,

        /// <summary>
        /// The CAB file could not be unpacked.
        /// </summary>
        UnPackFailed,

        /// <summary>
        /// The installation was paused.
        /// </summary>
        InstallPaused,

        // The names the installer, the uninstaller and the application lists use for the states
        // above.
        Idle = None,
        Initialized = None,
        NotInstalled = None,
        DownloadStarted = Downloading,
        DownloadComplete = DownloadSucceeded,
        DownloadCompleted = DownloadSucceeded,
        CopyCabStarted = Copying,
        CopyComplete = CopySucceeded,
        CopyCabCompleted = CopySucceeded,
        CopyCabFailed = CopyFailed,
        InstallStarted = Installing,
        InstallComplete = InstallSucceeded,
        InstallCompleted = InstallSucceeded,
        InstallSuccessful = InstallSucceeded,
        UninstallStarted = Uninstalling,
        Uninstalled = UninstallSucceeded,
        UninstallCompleted = UninstallSucceeded,
        UninstallError = UninstallFailed,
        Added = None,
        Delaying = Pending,
        InstallQueued = Pending,
        Preparing = Copying,
        Downloaded = DownloadSucceeded,
        DownLoadFailed = DownloadFailed,
        Updated = InstallSucceeded,
    }
}
