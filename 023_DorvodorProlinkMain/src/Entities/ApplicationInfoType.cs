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
        Uninstalled
    }
}
