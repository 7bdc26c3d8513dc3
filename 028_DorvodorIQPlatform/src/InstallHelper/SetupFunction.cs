namespace Dorvodor.IQ.Platform.InstallHelper
{
    /// <summary>
    /// The hooks of a cab's setup DLL.
    /// </summary>
    public enum SetupFunction
    {
        BeforeInstall,
        AfterInstall,
        Uninstall,
        AfterUninstall
    }
}
