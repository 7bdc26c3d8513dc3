namespace Dorvodor.IQ.Platform.InstallHelper
{
    /// <summary>
    /// Kind of installation package (cab) as named by the update manifests.
    /// </summary>
    public enum CabType
    {
        Os,
        Patch,
        SystemBundle,
        Application
    }
}
