using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dorvodor.IQ.SimpleHtml;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Shows the troubleshooting tips page of the module set in ModuleId, as the troubleshooting
    /// tips service finds it; nothing when the module has none. Back returns to the screen that opened it.
    /// </summary>
    public class TroubleshootingTipsView : ProlinkView
    {
        private SimpleBrowser simpleBrowser;
        private ProlinkBackButton buttonBack;

        public TroubleshootingTipsView()
        {
            simpleBrowser = new SimpleBrowser();
            simpleBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The browser stops at 496. The back button sits from 502 to 550 inside the 570-high
            // view.
            simpleBrowser.Bounds = new Rectangle(0, 0, 800, 496);
            buttonBack = new ProlinkBackButton();
            buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonBack.Bounds = new Rectangle(20, 502, 48, 48);
            buttonBack.Click += (sender, e) => ApplicationController.NavigateBack();
            Controls.Add(simpleBrowser);
            Controls.Add(buttonBack);
            Size = new Size(800, 570);
        }

        [ServiceDependency]
        public ITroubleshootingTipsService TroubleshootingTipsService { get; set; }

        public int ModuleId { get; set; }

        /// <summary>
        /// The page is rebuilt on every activation, so a ModuleId set since the last visit takes
        /// effect.
        /// </summary>
        public override void OnActivated()
        {
            // The page starts empty, so a previous module's page never stays shown when the new
            // one has no tips.
            string html = string.Empty;
            // If the service is not set, the page stays blank.
            if (TroubleshootingTipsService != null && TroubleshootingTipsService.TroubleshootingTipsExist(ModuleId))
            {
                string path = TroubleshootingTipsService.GetTroubleshootingTipsPath(ModuleId);
                // A missing file also leaves the page blank, without reading it.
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
