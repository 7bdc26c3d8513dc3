/*
 * Reports where a module's troubleshooting tips HTML file lives and whether that file is present.
 * Only module id 7 maps to a path; any other id gives null, and TroubleshootingTipsExist then
 * returns false without touching the file system.
 */
using System.IO;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;

namespace Dorvodor.Prolink.Main.Services
{
    public class TroubleshootingTipsService : ITroubleshootingTipsService
    {
        public bool TroubleshootingTipsExist(int moduleId)
        {
            var troubleshootingTipsPath = GetTroubleshootingTipsPath(moduleId);
            return troubleshootingTipsPath != null && File.Exists(troubleshootingTipsPath);
        }

        private const string HmmwvTipsPath = @"\Hard Disk\Dorvodor\xVDS\OEM\cc000007\Code Tips\TroubleshooterTableOfContents.html";

        public string GetTroubleshootingTipsPath(int moduleId)
        {
            switch (moduleId)
            {
                case 7:
                    return HmmwvTipsPath;
            }

            return null;
        }
    }
}
