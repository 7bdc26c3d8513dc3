namespace Dorvodor.Prolink.Main.Entities
{
    /// <summary>
    /// The install or availability state of an app in lists.
    /// </summary>
    public enum ApplicationInfoType
    {
        None,
        Available,
        Upgrade,
        ComingSoon,
        Installed,
        Uninstalled,

        // The shell's side list names the same pages differently.
        AvailableApplications = Available,
        AvailableUpgrade = Upgrade,
        InstalledApp = Installed
    }
}
