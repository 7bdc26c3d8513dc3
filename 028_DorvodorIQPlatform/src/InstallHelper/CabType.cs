namespace Dorvodor.IQ.Platform.InstallHelper
{
    /// <summary>
    /// Kind of installation package (cab). One kind goes by several names: the setup DLL's name
    /// (Full, PatchToHotfix, ...), the manifest's name and the manifest file type code (AP, PT,
    /// SB, OS).
    /// </summary>
    public enum CabType
    {
        Error = -1,
        Unknown = 0,
        Undefined = Unknown,
        Full = 1,
        Application = Full,
        AP = Full,
        PatchToHotfix = 2,
        Patch = PatchToHotfix,
        OperatingSystemSecondary = PatchToHotfix,
        PT = PatchToHotfix,
        PatchToServicePack = 3,
        SystemBundle = PatchToServicePack,
        SB = PatchToServicePack,
        OtherFavourRefresh = 4,
        OperatingSystem = OtherFavourRefresh,
        Os = OtherFavourRefresh,
        OS = OtherFavourRefresh,
        IQInstall = 5,
        CompleteBundle = IQInstall,
        ApplicationUpgrade = 6,
        SoftwareUpgrade = 7,
        Software = SoftwareUpgrade
    }
}
