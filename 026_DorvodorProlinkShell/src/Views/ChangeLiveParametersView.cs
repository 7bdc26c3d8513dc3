/*
 * Builds one side tab per registered module that needs GUI support the first time the view is
 * activated, then acts as a bridge to the active tab: each later activation replays Selecting and
 * Selected on the current tab, and each deactivation (including the call from Dispose) replays
 * Deselecting and Deselected. The `shown` flag is what separates the one-time setup from the
 * replay.
 */
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Shell.TabPages;
using OpenNETCF.IoC;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Shell.Views
{
    internal partial class ChangeLiveParametersView : ProlinkView
    {
        /// <summary>
        /// False until the first OnActivated, which builds the tabs rather than raising selection
        /// events, because no tab exists yet.
        /// </summary>
        private bool shown;

        public ChangeLiveParametersView()
        {
            this.InitializeComponent();

            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }
        }

        /// <summary>
        /// Set by the IoC container through ServiceDependency; ConfigureView reads the selected
        /// data category from it.
        /// </summary>
        [ServiceDependency]
        IModuleService ModuleService { get; set; }

        [ServiceDependency]
        XvdsClient XvdsClient { get; set; }

        public override void OnDeactivated()
        {
            base.OnDeactivated();

            // Trigger deselected events
            SideTabPage tp = this.sideTabControl.SelectedTab;
            if (tp != null)
            {
                // The cancel args start uncancelled and are not checked afterwards, so the page
                // always receives both Deselecting and Deselected.
                SideTabControlCancelEventArgs cancelArgs = new SideTabControlCancelEventArgs(tp, this.sideTabControl.SelectedIndex, false, SideTabControlAction.Deselecting);
                tp.PerformDeselecting(this, cancelArgs);

                SideTabControlEventArgs eventArgs = new SideTabControlEventArgs(tp, this.sideTabControl.SelectedIndex, SideTabControlAction.Deselected);
                tp.PerformDeselected(this, eventArgs);
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();

            if (this.shown)
            {
                // Trigger selected events
                SideTabPage tp = this.sideTabControl.SelectedTab;
                if (tp != null)
                {
                    SideTabControlCancelEventArgs cancelArgs = new SideTabControlCancelEventArgs(tp, this.sideTabControl.SelectedIndex, false, SideTabControlAction.Selecting);
                    tp.PerformSelecting(this, cancelArgs);

                    SideTabControlEventArgs eventArgs = new SideTabControlEventArgs(tp, this.sideTabControl.SelectedIndex, SideTabControlAction.Selected);
                    tp.PerformSelected(this, eventArgs);
                }
            }
            else
            {
                ConfigureView();
            }

            this.shown = true;
        }

        void ConfigureView()
        {
            // Tabs follow the order of XvdsClient.Modules; modules that are unregistered or need
            // no GUI get no tab.
            foreach(Module module in this.XvdsClient.Modules)
            {
                if (module.Registered && module.NeedsGuiSupport)
                {
                    ParameterPageView ppv = new ParameterPageView(module)
                    { 
                        Text = module.ShortName,
                        Text2 = module.ApplicationName
                    };
                    this.sideTabControl.TabPages.Add(ppv);

                    // If no category is selected or no module matches, SelectedTab is left as the
                    // control set it.
                    if (this.ModuleService.SelectedDataCategory != null &&
                        this.ModuleService.SelectedDataCategory.Module == module)
                    {
                        this.sideTabControl.SelectedTab = ppv;
                    }
                }
            }
        }

    }
}
