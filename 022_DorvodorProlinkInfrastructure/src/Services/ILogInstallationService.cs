namespace Dorvodor.Prolink.Infrastructure.Services
{
    /// <summary>
    /// Reports installed packages to the device service; it works through the installer's events,
    /// so it has no members of its own.
    /// </summary>
    public interface ILogInstallationService
    {
    }
}
