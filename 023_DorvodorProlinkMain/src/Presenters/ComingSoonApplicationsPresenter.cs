using System;
using System.Linq;
using Dorvodor.IQ.CabSupport;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Lists the applications the server announces as coming soon, with their guides; choosing
    /// one shows its details.
    /// </summary>
    public class ComingSoonApplicationsPresenter
    {
        public ComingSoonApplicationsPresenter(IComingSoonApplicationsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            View.Disposed += View_Disposed;
            View.ManifestItemSelected += View_ManifestItemSelected;
        }

        IComingSoonApplicationsView View { get; set; }

        [ServiceDependency]
        IRemoteManifestDiscoveryService RemoteManifestDiscoveryService { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Subscribed on each activation and removed on deactivation, so there is one
            // subscription while the view is active.
            RemoteManifestDiscoveryService.ManifestItemsRefreshed += RemoteManifestDiscoveryService_ManifestItemsRefreshed;
            RefreshState state = RemoteManifestDiscoveryService.RefreshState;
            // While no result exists yet, the list waits for ManifestItemsRefreshed. Any other
            // state already has items to show.
            if (state == RefreshState.Undefined || state == RefreshState.Refreshing)
            {
                View.TaskMessage = Strings.SearchingAvailableApplications;
                View.TaskRunning = true;
            }
            else
            {
                ShowApplicationGuides();
            }
        }

        void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            RemoteManifestDiscoveryService.ManifestItemsRefreshed -= RemoteManifestDiscoveryService_ManifestItemsRefreshed;
        }

        void View_Disposed(object sender, EventArgs e)
        {
            // Removed again in case the view is disposed without being deactivated. Removing a
            // handler that is not attached does nothing.
            RemoteManifestDiscoveryService.ManifestItemsRefreshed -= RemoteManifestDiscoveryService_ManifestItemsRefreshed;
            RootWorkItem.Items.Remove(this);
        }

        void View_ManifestItemSelected(object sender, GenericEventArgs<ManifestItem> e)
        {
            // The manifest item is wrapped as a new CabItem with no status. With the ComingSoon
            // type, the details view offers no upgrade.
            ApplicationController.NavigateTo("ApplicationInfo",
                new ApplicationInfoOptions(new CabItem(e.Value, CabStatus.None), ApplicationInfoType.ComingSoon));
        }

        void RemoteManifestDiscoveryService_ManifestItemsRefreshed(object sender, EventArgs e)
        {
            // The refresh event may arrive off the UI thread.
            RootWorkItem.Invoke((Action)ShowApplicationGuides);
        }

        void ShowApplicationGuides()
        {
            // On error the message is shown, but the items held are still listed.
            View.ErrorText = RemoteManifestDiscoveryService.RefreshState == RefreshState.Error ? Strings.CouldNotConnectToServer : null;
            // Only items flagged IsUpcoming are listed.
            View.ShowApplicationGuides(RemoteManifestDiscoveryService.ManifestItems.Where(i => i.IsUpcoming).ToList());
            View.TaskRunning = false;
        }
    }
}
