using System;
using System.Collections.Generic;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Offers the internal reports folder (when the caller allows it) and each attached storage
    /// card as destinations, and hands the chosen folder, or the file named in it, to the
    /// caller's callback, which navigates on.
    /// </summary>
    public class SelectDestinationPresenter
    {
        public SelectDestinationPresenter(ISelectDestinationView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            View.DestinationSelected += View_DestinationSelected;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
        }

        ISelectDestinationView View { get; set; }

        public SelectDestinationOptions Options { get; set; }

        [ServiceDependency]
        IStorageCardService StorageCardService { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Card events are heard only while the view is active. Deactivation detaches them, so
            // a hidden view does not rebuild its list.
            StorageCardService.StorageCardAttached += StorageCardService_StorageCardChanged;
            StorageCardService.StorageCardDetached += StorageCardService_StorageCardChanged;
            ShowDestinations();
        }

        void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            StorageCardService.StorageCardAttached -= StorageCardService_StorageCardChanged;
            StorageCardService.StorageCardDetached -= StorageCardService_StorageCardChanged;
        }

        void View_DestinationSelected(object sender, GenericEventArgs<DestinationItem> e)
        {
            // With no callback there is nowhere to send the choice, so the selection is ignored.
            if (Options == null || Options.OnDestinationSelected == null)
            {
                return;
            }

            string path = e.Value.Path;
            if (Options.PromptForFilename)
            {
                // A cancelled prompt keeps this view open.
                path = View.PromptForFilename(e.Value.Path, Options.DefaultFilename);
                if (path == null)
                {
                    return;
                }
            }
            // Gets the folder path, or the full path returned by the filename prompt.
            Options.OnDestinationSelected(path);
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void StorageCardService_StorageCardChanged(object sender, GenericEventArgs<string> e)
        {
            // Card events can arrive off the UI thread, so the list is rebuilt through the root
            // work item.
            RootWorkItem.Invoke((Action)ShowDestinations);
        }

        void ShowDestinations()
        {
            // Built again on each call. With no cards and no internal folder, the view gets an
            // empty list.
            var items = new List<DestinationItem>();
            if (Options != null && Options.ShowInternalDestination)
            {
                // Null Options hides the internal reports folder, so only storage cards are
                // offered.
                items.Add(new DestinationItem { Description = Strings.InternalStorage, Enabled = true, Path = Paths.Reports });
            }
            foreach (StorageCard storageCard in StorageCard.GetStorageCards())
            {
                items.Add(new DestinationItem { Description = storageCard.DirectoryInfo.Name, Enabled = true, Path = storageCard.DirectoryInfo.FullName });
            }
            View.SetDestinations(items);
        }
    }
}
