/*
 * Looks up troubleshooting tips by numeric module id, checking that they exist and giving their
 * path.
 */
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ITroubleshootingTipsService
    {
        bool TroubleshootingTipsExist(int moduleId);
        string GetTroubleshootingTipsPath(int moduleId);
    }
}
