/*
 * Presents installed applications and the applications available to install or update. Installed
 * entries come from the activation code manager, and candidate packages come from local and remote
 * manifest discovery. Lists are built on thread-pool threads and handed to the view through
 * RootWorkItem.Invoke. UpdateAvailableApplications merges same-application updates with
 * not-yet-installed applications and drops duplicates by source preference before storing
 * listAvailableCabItems. When a remote refresh is needed, the result arrives later through the
 * ManifestItemsRefreshed handler rather than from the worker thread. Service subscriptions are
 * added on activation and removed on deactivation, and leaving with a pending reboot soft-resets
 * the device instead of navigating back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Main.Entities;

namespace Dorvodor.Prolink.Main.Presenters
{
   public class ApplicationsPresenter
   {
      /// <summary>
      /// Only the view's events are wired here; the ServiceDependency properties are filled by the
      /// IoC container and are first used from these handlers, so the constructor touches no
      /// service.
      /// </summary>
      public ApplicationsPresenter(IApplicationsView view)
      {
         View = view;
         View.Activated += View_Activated;
         View.ApplicationSelected += View_ApplicationSelected;
         View.Deactivated += View_Deactivated;
         View.Disposed += View_Disposed;
         View.NavigateBack += View_NavigateBack;
      }

      #region Public Properties

      public IApplicationsView View { get; set; }

      #endregion

      #region Dependencies

      [ServiceDependency]
      IActivationCodeManagerService ActivationCodeManagerService { get; set; }

      [ServiceDependency]
      ILocalManifestDiscoveryService LocalManifestDiscoveryService { get; set; }

      [ServiceDependency]
      IRemoteManifestDiscoveryService RemoteManifestDiscoveryService { get; set; }

      [ServiceDependency]
      IInstallerService InstallerService { get; set; }

      [ServiceDependency]
      IMessageDialogService MessageDialogService { get; set; }

      [ServiceDependency]
      ISoftwareRegistrationService SoftwareRegistrationService { get; set; }

      [ServiceDependency]
      IUninstallerService UninstallerService { get; set; }

      #endregion

      #region Private Properties

      /// <summary>
      /// Result of the latest UpdateAvailableApplications. The field is replaced with a new list
      /// rather than modified, while SoftwareRegistered later changes items inside it.
      /// </summary>
      List<ICabItem> listAvailableCabItems = new List<ICabItem>();

      #endregion

      #region Internal Methods

      /// <summary>
      /// Collects online (http link) entries of the same application that can update manifestItem,
      /// giving zero, one or two items. Example: installed major 2, entries in order 3.a, 3.b with
      /// b &gt; a, then a newer 2.x; the 2.x is added and the scan stops, and 3.b is appended after
      /// the loop. Entries after the break are not examined.
      /// </summary>
      List<ICabItem> GetOnlineInstallsMatchingInstall(ManifestItem manifestItem, List<ManifestItem> manifestItems)
      {
         ManifestItem newestUpdate = null;
         var onlineCabItems = new List<ICabItem>();

         foreach(var mi in manifestItems)
         {
            if(mi.ApplicationId == manifestItem.ApplicationId && mi.Link != null && mi.Link.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
               // Same-major entries at or below the installed Version fall through both branches
               // and are ignored.
               if(mi.Major == manifestItem.Major && mi.Version > manifestItem.Version)
               {
                  onlineCabItems.Add(new CabItem(mi, CabStatus.Initialized));

                  // add item and stop searching
                  break;
               }
               else if(mi.Major > manifestItem.Major)
               {
                  // Initialize to the first one found.
                  if(newestUpdate == null)
                  {
                     newestUpdate = mi;
                  }
                  // if the one being evaluated was a later version, remember it.
                  else if(mi.Version > newestUpdate.Version)
                  {
                     newestUpdate = mi;
                  }
               }
            }
         }

         // Appended after any same-major entry, so a same-major update comes first in the result.
         if(newestUpdate != null)
         {
            onlineCabItems.Add(new CabItem(newestUpdate, CabStatus.Initialized));
         }

         return onlineCabItems;
      }

      /// <summary>
      /// Returns every non-http entry for the same application regardless of version, so a local
      /// copy equal to or older than the installed one is still listed.
      /// </summary>
      List<ICabItem> GetLocalInstallsMatchingInstall(ManifestItem manifestItem, List<ManifestItem> manifestItems)
      {
         var localCabItems = new List<ICabItem>();

         foreach(var mi in manifestItems)
         {
            if(mi.ApplicationId == manifestItem.ApplicationId && mi.Link != null && !mi.Link.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
               localCabItems.Add(new CabItem(mi, CabStatus.Initialized));
            }
         }

         return localCabItems;
      }

      /// <summary>
      /// Builds candidates for applications the activation code manager does not report as
      /// installed, considering only Application-type entries with a link. Online entries are
      /// reduced to one per ApplicationId with the highest Version; each USB and SD card entry is
      /// kept, and entries with other links are dropped. Online picks are appended after all local
      /// ones.
      /// </summary>
      List<ICabItem> GetNonInstalledApplications(IList<ManifestItem> manifestItems)
      {
         List<ICabItem> nonUpdateItems = new List<ICabItem>();
         Dictionary<int, ManifestItem> applicationDictionary = new Dictionary<int, ManifestItem>();

         var installedApps = ActivationCodeManagerService.GetInstalledApplications();

         foreach(ManifestItem candidate in manifestItems)
         {
            if(candidate.CabType == CabType.Application)
            {
               // Installed ids are cast to int to match candidate.ApplicationId, and an empty Link
               // excludes the entry before any StartsWith call.
               if(installedApps.FirstOrDefault(a => (int)a.ApplicationId == candidate.ApplicationId) == null && !string.IsNullOrEmpty(candidate.Link))
               {
                  // not already installed
                  if(candidate.Link.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                  {
                     // online file
                     if(applicationDictionary.ContainsKey(candidate.ApplicationId))
                     {
                        // check to see if the candidate is newer
                        var other = applicationDictionary[candidate.ApplicationId];
                        if(candidate.Version > other.Version)
                        {
                           applicationDictionary[candidate.ApplicationId] = candidate;
                        }
                     }
                     else
                     {
                        applicationDictionary.Add(candidate.ApplicationId, candidate);
                     }
                  }
                  else if(candidate.Link.StartsWith(@"\USB Hard Disk", StringComparison.OrdinalIgnoreCase))
                  {
                     nonUpdateItems.Add(new CabItem(candidate, CabStatus.Initialized));
                  }
                  else if(candidate.Link.StartsWith(@"\SDMemory", StringComparison.OrdinalIgnoreCase))
                  {
                     nonUpdateItems.Add(new CabItem(candidate, CabStatus.Initialized));
                  }
               }
            }
         }

         foreach(var mi in applicationDictionary.Values)
         {
            nonUpdateItems.Add(new CabItem(mi, CabStatus.Initialized));
         }

         return nonUpdateItems;
      }

      /// <summary>
      /// Keeps one item per (CabType, ApplicationId, Version) triple, in order of each triple's
      /// first appearance. Link is not part of the key, so one package reached from several sources
      /// collapses. Example: one version offered both from the SD card and online yields only the
      /// SD card item.
      /// </summary>
      List<ICabItem> GetPrioritizedInstalls(IEnumerable<ICabItem> installs)
      {
         List<ICabItem> prioritizedInstalls = new List<ICabItem>();

         foreach(var candidate in installs)
         {
            // At most one item per triple is ever added, so this lookup never sees two matches.
            var first = prioritizedInstalls.SingleOrDefault(i => i.ManifestItem.CabType == candidate.ManifestItem.CabType && i.ManifestItem.ApplicationId == candidate.ManifestItem.ApplicationId && i.ManifestItem.Version == candidate.ManifestItem.Version);

            if(first == null)
            {

               var matchingInstalls = installs.Where(i => i.ManifestItem.CabType == candidate.ManifestItem.CabType && i.ManifestItem.ApplicationId == candidate.ManifestItem.ApplicationId && i.ManifestItem.Version == candidate.ManifestItem.Version).ToList();

               if(matchingInstalls.Count == 1)
               {
                  prioritizedInstalls.Add(matchingInstalls[0]);
               }
               else
               {
                  // SD card copies win over USB copies, and USB copies win over online ones.
                  // Each branch takes the first match when several entries share the same triple.
                  var item = matchingInstalls.FirstOrDefault(i => i.ManifestItem.Link.StartsWith(@"\SDMemory"));

                  if(item != null)
                  {
                     prioritizedInstalls.Add(item);
                  }
                  else
                  {
                     var sourceItems = matchingInstalls.Where(i => i.ManifestItem.Link.StartsWith(@"\USB Hard Disk")).ToList();

                     if(sourceItems != null && sourceItems.Count > 0)
                     {
                        prioritizedInstalls.Add(sourceItems[0]);
                     }
                     else
                     {
                        var onlineItems = matchingInstalls.Where(i => i.ManifestItem.Link.StartsWith("http")).ToList();

                        if(onlineItems != null && onlineItems.Count > 0)
                        {
                           prioritizedInstalls.Add(onlineItems[0]);
                        }
                        else
                        {
                           // None of the copies has a recognized prefix, so the first occurrence
                           // itself is kept.
                           prioritizedInstalls.Add(candidate);
                        }
                     }
                  }
               }
            }
         }

         return prioritizedInstalls;
      }

      #endregion

      #region Available Applications

      /// <summary>
      /// Sets the searching flag on the caller's thread; ShowAvailableApplicationsComplete clears
      /// it, either from the worker or from the refresh handler.
      /// </summary>
      void BeginShowAvailableApplications(bool refreshRemoteApps)
      {
         View.SearchingAvailableApplications = true;
         ThreadPool.QueueUserWorkItem(ShowAvailableApplicationsThread, refreshRemoteApps);
      }

      void ShowAvailableApplicationsThread(object state)
      {
         var refreshRemoteApps = (bool)state;

         try
         {
            // With both discovery services already at Success, the cached manifest items are
            // reused. Otherwise Refresh is started and this thread ends without touching the view,
            // leaving ManifestDiscoveryService_ManifestItemsRefreshed to rebuild the list and
            // clear the searching flag.
            if(refreshRemoteApps)
            {
               // have both lists already been refreshed?
               if(LocalManifestDiscoveryService.RefreshState == RefreshState.Success && RemoteManifestDiscoveryService.RefreshState == RefreshState.Success)
               {
                  // no need to refresh, we just updated the list
                  UpdateAvailableApplications();
                  // RootWorkItem.Invoke runs the view update on the UI thread; when the page is
                  // gone it throws ObjectDisposedException, which the catch below absorbs.
                  RootWorkItem.Invoke(new Action(() => ShowAvailableApplicationsComplete(null)));
               }
               else
               {
                  // need to refresh, the view will be updated with the manifest items are refreshed
                  LocalManifestDiscoveryService.Refresh();
                  RemoteManifestDiscoveryService.Refresh();
               }
            }
            else
            {
               UpdateAvailableApplications();
               RootWorkItem.Invoke(new Action(() => ShowAvailableApplicationsComplete(null)));
            }
         }
         catch(ObjectDisposedException)
         {
            // no need to update the user interface if the user has navigated to a different page
         }
      }

      /// <summary>
      /// Runs on the UI thread; a null errorMessage clears any earlier message.
      /// </summary>
      void ShowAvailableApplicationsComplete(string errorMessage)
      {
         View.ErrorMessage = errorMessage;
         View.ShowAvailableApplications(listAvailableCabItems);
         View.SearchingAvailableApplications = false;
      }

      #endregion

      #region Installed Applications

      /// <summary>
      /// Converts each installed VehicleApplication into an Installed CabItem. The built
      /// ManifestItem has no Link, its version parts are narrowed to short, and the logo path
      /// looked up from ModuleId also serves as the icon.
      /// </summary>
      List<ICabItem> GetInstalledCabItems()
      {
         var installedCabItems = new List<ICabItem>();
         IList<VehicleApplication> installedApplications = ActivationCodeManagerService.GetInstalledApplications();

         foreach(VehicleApplication item in installedApplications)
         {
            ManifestItem manifestItem = new ManifestItem()
               {
                  ApplicationId = (short)item.ApplicationId,
                  Build = (short)item.Version.Build,
                  CabType = CabType.Application,
                  Description = item.Description,
                  Major = (short)item.Version.Major,
                  Minor = (short)item.Version.Minor,
                  Revision = (short)item.Version.Revision
               };

            CabItem cabItem = new CabItem(manifestItem, CabStatus.Installed) { VehicleApplication = item };
            cabItem.LogoPath = ExternalStorageCardDiscovery.UpdateLogoPath( item.ModuleId );
            cabItem.ApplicationIconPath = cabItem.LogoPath;

            installedCabItems.Add(cabItem);
         }

         return installedCabItems;
      }

      /// <summary>
      /// Runs on a thread-pool thread. For each installed application, newer online copies and all
      /// local copies are collected, then not-installed applications are added, duplicates removed,
      /// and the list sorted with CabItemComparer. The field is replaced in a single assignment at
      /// the end.
      /// </summary>
      void UpdateAvailableApplications()
      {
         List<ICabItem> updateCabItems = new List<ICabItem>();
         var installedCabItems = GetInstalledCabItems();

         List<ManifestItem> manifestItems = new List<ManifestItem>();
         manifestItems.AddRange(LocalManifestDiscoveryService.ManifestItems);
         manifestItems.AddRange(RemoteManifestDiscoveryService.ManifestItems);

         foreach(var cabItem in installedCabItems)
         {
            // look for update matches
            List<ManifestItem> manifestItemsMatchingApplication = manifestItems.FindAll(a => a.ApplicationId == cabItem.ManifestItem.ApplicationId);

            // look for newer online versions of application
            List<ICabItem> onlineInstalls = GetOnlineInstallsMatchingInstall(cabItem.ManifestItem, manifestItemsMatchingApplication);

            // apply version, etc info to newer install
            foreach(var install in onlineInstalls)
            {
               // Only same-major copies receive the installed VehicleApplication, so a
               // higher-major upgrade carries none and is skipped later by SoftwareRegistered.
               if(install.ManifestItem.Major == cabItem.ManifestItem.Major)
               {
                  install.VehicleApplication = cabItem.VehicleApplication;
               }
            }

            List<ICabItem> localInstalls = GetLocalInstallsMatchingInstall(cabItem.ManifestItem, manifestItemsMatchingApplication);

            // apply version, etc info to local install
            foreach(var install in localInstalls)
            {
               if(install.ManifestItem.Major == cabItem.ManifestItem.Major)
               {
                  install.VehicleApplication = cabItem.VehicleApplication;
               }
            }

            updateCabItems.AddRange(onlineInstalls);
            updateCabItems.AddRange(localInstalls);
         }

         // look for non installed apps
         List<ICabItem> nonUpdateItems = GetNonInstalledApplications(manifestItems);
         updateCabItems.AddRange(nonUpdateItems);

         // remove identical duplicates in case an online update could be applied
         // from multiple sources.
         updateCabItems = GetPrioritizedInstalls(updateCabItems);
         updateCabItems.Sort(new CabItemComparer());
         listAvailableCabItems = updateCabItems;
      }
      #endregion

      #region Installed Applications

      /// <summary>
      /// Unlike the available list, no searching flag is set for the installed list.
      /// </summary>
      void BeginShowInstalledApplications()
      {
         ThreadPool.QueueUserWorkItem(ShowInstalledApplicationsThread);
      }

      void ShowInstalledApplicationsThread(object state)
      {
         // Built and sorted on the worker thread, so only the view update runs on the UI thread.
         var installedCabItems = GetInstalledCabItems();
         installedCabItems.Sort(new CabItemComparer());

         try
         {
            RootWorkItem.Invoke(new Action(() => ShowInstalledApplicationsComplete(installedCabItems)));
         }
         catch(ObjectDisposedException)
         {
            // no need to update the user interface if the user has navigated to a different page
         }
      }

      void ShowInstalledApplicationsComplete(IList<ICabItem> applications)
      {
         View.ShowInstalledApplications(applications);
      }

      #endregion

      #region Event Handlers

      /// <summary>
      /// Subscriptions added here are removed in View_Deactivated, so refresh and registration
      /// events reach this presenter only while its page is active.
      /// </summary>
      void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
      {
         LocalManifestDiscoveryService.ManifestItemsRefreshed += ManifestDiscoveryService_ManifestItemsRefreshed;
         RemoteManifestDiscoveryService.ManifestItemsRefreshed += ManifestDiscoveryService_ManifestItemsRefreshed;
         SoftwareRegistrationService.SoftwareRegistered += SoftwareRegistrationService_SoftwareRegistered;

         IWorkspace workspace = RootWorkItem.Workspaces.Get("workspace:Body");

         // Arriving from another applications view rebuilds both lists only when a reboot is
         // pending, and then from cached manifests without a remote refresh. Any other arrival
         // clears the error message and refreshes fully.
         if(workspace.PreviousActiveSmartPart is IApplicationsView)
         {
            // refresh the installed and available applications

            if(InstallerService.RebootRequired || UninstallerService.RebootRequired)
            {
               BeginShowAvailableApplications(false);
               BeginShowInstalledApplications();
            }
         }
         else
         {
            // clear the error message
            View.ErrorMessage = null;
            BeginShowAvailableApplications(true);
            BeginShowInstalledApplications();
         }
      }

      void View_ApplicationSelected(object sender, GenericEventArgs<ICabItem> e)
      {
         // Passes the selected CabItem as navigation data to the ApplicationInfo page.
         ApplicationController.NavigateTo("ApplicationInfo", e.Value);
      }

      void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
      {
         LocalManifestDiscoveryService.ManifestItemsRefreshed -= ManifestDiscoveryService_ManifestItemsRefreshed;
         RemoteManifestDiscoveryService.ManifestItemsRefreshed -= ManifestDiscoveryService_ManifestItemsRefreshed;
         SoftwareRegistrationService.SoftwareRegistered -= SoftwareRegistrationService_SoftwareRegistered;
      }

      void View_Disposed(object sender, EventArgs e)
      {
         // Removes this presenter from RootWorkItem.Items once its view is disposed.
         RootWorkItem.Items.Remove(this);
      }

      void View_NavigateBack(object sender, EventArgs e)
      {
         // A pending reboot from either the installer or the uninstaller shows the restart message
         // and soft-resets the device, so NavigateBack runs only when neither needs one.
         if(InstallerService.RebootRequired)
         {
            MessageDialogService.ShowDialog(Strings.RestartToCompleteProcess);
            PowerManagement.SoftReset();
         }
         else if(UninstallerService.RebootRequired)
         {
            MessageDialogService.ShowDialog(Strings.RestartToCompleteProcess);
            PowerManagement.SoftReset();
         }
         else
         {
            ApplicationController.NavigateBack();
         }
      }

      /// <summary>
      /// Subscribed to both discovery services, so it runs once per completed refresh. It continues
      /// only when neither service is Idle or Busy, so the first of two completions returns early
      /// and the second rebuilds the list. A remote Fail still lists USB and SD card entries with a
      /// message; a local Fail sets no message.
      /// </summary>
      void ManifestDiscoveryService_ManifestItemsRefreshed(object sender, EventArgs e)
      {
         try
         {
            string errorMessage = null;

            if(LocalManifestDiscoveryService.RefreshState == RefreshState.Idle
               || LocalManifestDiscoveryService.RefreshState == RefreshState.Busy
               || RemoteManifestDiscoveryService.RefreshState == RefreshState.Idle
               || RemoteManifestDiscoveryService.RefreshState == RefreshState.Busy)
            {
               return;
            }

            if(RemoteManifestDiscoveryService.RefreshState == RefreshState.Fail)
            {
               errorMessage = "Could not connect to server. Only applications on an available USB drive or SD card will be displayed.";
            }

            UpdateAvailableApplications();
            RootWorkItem.Invoke(new Action(() => ShowAvailableApplicationsComplete(errorMessage)));
         }
         catch(ObjectDisposedException)
         {
            // no need to update the user interface if the user has navigated to a different page
         }
      }


      /// <summary>
      /// Matches registered applications by ApplicationId against available items that carry a
      /// VehicleApplication, which leaves out higher-major upgrades and not-installed applications,
      /// then swaps in the new registration data.
      /// </summary>
      void SoftwareRegistrationService_SoftwareRegistered(object sender, GenericEventArgs<List<VehicleApplication>> e)
      {
         try
         {
            foreach(var application in e.Value)
            {
               // Each registered application can match several available items, for example an
               // online and a local same-major copy that differ in version.
               foreach(var cabItem in listAvailableCabItems.Where(c => c.VehicleApplication != null && c.VehicleApplication.ApplicationId == application.ApplicationId).ToList())
               {
                  // Each item is changed in place within listAvailableCabItems and redrawn one at
                  // a time through Invoke, without rebuilding the list; the ToList snapshot keeps
                  // the query stable during these changes.
                  cabItem.VehicleApplication = application;
                  RootWorkItem.Invoke(new Action(() => View.UpdateAvailableApplication(cabItem)));
               }
            }
         }
         catch(ObjectDisposedException)
         {
            // no need to update the user interface if the user has navigated to a different page
         }
      }
      #endregion
   }
}
