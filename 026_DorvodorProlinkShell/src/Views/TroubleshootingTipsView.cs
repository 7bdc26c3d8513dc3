using System;
using System.IO;
using System.Windows.Forms;
using Dorvodor.IQ.SimpleHtml;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Shows the troubleshooting tips page of the module set in ModuleId, as the troubleshooting
    /// tips service finds it; nothing when the module has none.
    /// </summary>
    public class TroubleshootingTipsView : ProlinkView
    {
        private SimpleBrowser simpleBrowser;

        public TroubleshootingTipsView()
        {
            simpleBrowser = new SimpleBrowser();
            simpleBrowser.Dock = DockStyle.Fill;
            Controls.Add(simpleBrowser);
        }

        [ServiceDependency]
        public ITroubleshootingTipsService TroubleshootingTipsService { get; set; }

        public int ModuleId { get; set; }

        public override void OnActivated()
        {
            string html = string.Empty;
            if (TroubleshootingTipsService != null && TroubleshootingTipsService.TroubleshootingTipsExist(ModuleId))
            {
                string path = TroubleshootingTipsService.GetTroubleshootingTipsPath(ModuleId);
                if (File.Exists(path))
                {
                    html = File.ReadAllText(path);
                }
            }

            simpleBrowser.Html = html;
            base.OnActivated();
        }
    }
}
