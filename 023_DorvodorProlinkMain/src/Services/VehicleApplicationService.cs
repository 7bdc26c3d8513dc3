using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// Builds the application market lists (installed applications, upgrades to a newer major
    /// version, applications not installed yet) from the installed applications and the manifest
    /// items found on storage cards and on the server.
    /// </summary>
    public class VehicleApplicationService : IVehicleApplicationService
    {
        private readonly IActivationCodeManagerService activationCodeManagerService;
        private readonly ILocalManifestDiscoveryService localManifestDiscoveryService;
        private readonly IRemoteManifestDiscoveryService remoteManifestDiscoveryService;
        private readonly object listLock = new object();

        public event EventHandler ApplicationsRefreshed;

        [InjectionConstructor]
        public VehicleApplicationService([ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
                                         [ServiceDependency] ILocalManifestDiscoveryService localManifestDiscoveryService,
                                         [ServiceDependency] IRemoteManifestDiscoveryService remoteManifestDiscoveryService)
        {
            this.activationCodeManagerService = activationCodeManagerService;
            this.localManifestDiscoveryService = localManifestDiscoveryService;
            this.remoteManifestDiscoveryService = remoteManifestDiscoveryService;
            // The lists start empty, so readers never see null before the first pass.
            AvailableApplications = new List<ICabItem>();
            AvailableUpgrades = new List<ICabItem>();
            InstalledApplications = new List<ICabItem>();
            // Undefined counts as busy, so no lists are built before both sources have reported
            // once.
            RefreshState = RefreshState.Undefined;

            // Both sources report through the same handler, and it builds the lists only when
            // neither is busy.
            localManifestDiscoveryService.ManifestItemsRefreshed += ManifestDiscoveryService_ManifestItemsRefreshed;
            remoteManifestDiscoveryService.ManifestItemsRefreshed += ManifestDiscoveryService_ManifestItemsRefreshed;
        }

        public IList<ICabItem> AvailableApplications { get; private set; }

        public IList<ICabItem> AvailableUpgrades { get; private set; }

        public IList<ICabItem> InstalledApplications { get; private set; }

        public RefreshState LocalRefreshState
        {
            get { return localManifestDiscoveryService.RefreshState; }
        }

        public RefreshState RemoteRefreshState
        {
            get { return remoteManifestDiscoveryService.RefreshState; }
        }

        /// <summary>
        /// Loaded once both sources have finished a pass, even when the server could not be
        /// reached; RemoteRefreshState then tells the lists hold the storage cards' items only.
        /// </summary>
        public RefreshState RefreshState { get; private set; }

        /// <summary>
        /// Asks both sources for a new pass; the lists are rebuilt when they report back.
        /// </summary>
        public void Refresh()
        {
            // Stays Refreshing until the handler has rebuilt the lists.
            RefreshState = RefreshState.Refreshing;
            // Start begins the first pass when the local source is not running yet.
            if (localManifestDiscoveryService.Running)
            {
                localManifestDiscoveryService.Refresh();
            }
            else
            {
                localManifestDiscoveryService.Start();
            }
            remoteManifestDiscoveryService.Refresh();
        }

        private static bool IsBusy(RefreshState state)
        {
            return state == RefreshState.Undefined || state == RefreshState.Refreshing;
        }

        private void ManifestDiscoveryService_ManifestItemsRefreshed(object sender, EventArgs e)
        {
            // The first source to finish returns here, and the second one's event does the build.
            if (IsBusy(LocalRefreshState) || IsBusy(RemoteRefreshState))
            {
                return;
            }

            // Both sources can answer at once, each on its own thread: one pass at a time. The event
            // is raised outside the lock, as its handlers wait for the UI thread.
            lock (listLock)
            {
                List<ManifestItem> manifestItems = new List<ManifestItem>();
                manifestItems.AddRange(localManifestDiscoveryService.ManifestItems.Where(i => i != null));
                manifestItems.AddRange(remoteManifestDiscoveryService.ManifestItems.Where(i => i != null));
                // Only application cabs that are not upcoming and have a download link are
                // offered.
                manifestItems.RemoveAll(i => i.CabType != CabType.Application || i.IsUpcoming || string.IsNullOrEmpty(i.Link));

                List<ICabItem> installed = GetInstalledCabItems();
                List<ICabItem> upgrades = new List<ICabItem>();
                foreach (ICabItem cabItem in installed)
                {
                    // Only a newer major version is an upgrade; a newer build of the same major is an
                    // update, which the software update service offers.
                    ManifestItem newest = Newest(manifestItems.Where(i => i.ApplicationId == cabItem.ManifestItem.ApplicationId
                                                                          && i.Major > cabItem.ManifestItem.Major));
                    if (newest != null)
                    {
                        // The upgrade keeps the installed application, so it can be tied back to
                        // what it replaces.
                        upgrades.Add(new CabItem(newest, CabStatus.Initialized) { VehicleApplication = cabItem.VehicleApplication });
                    }
                }

                List<ICabItem> available = new List<ICabItem>();
                // One entry for each application not installed, at its newest version. For
                // example, items for id 5 at 1.0 and 2.0 give a single 2.0 entry.
                foreach (var group in manifestItems.GroupBy(i => i.ApplicationId))
                {
                    if (!installed.Any(c => c.ManifestItem.ApplicationId == group.Key))
                    {
                        available.Add(new CabItem(Newest(group), CabStatus.Initialized));
                    }
                }

                installed.Sort(new CabItemComparer());
                upgrades.Sort(new CabItemComparer());
                available.Sort(new CabItemComparer());
                // The lists are swapped whole, never changed in place, so a reader holding an old
                // list still sees a complete one.
                InstalledApplications = installed;
                AvailableUpgrades = upgrades;
                AvailableApplications = available;
                RefreshState = RefreshState.Loaded;
            }

            // Raised after every build, whether or not the lists changed.
            EventHandler handler = ApplicationsRefreshed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Null for no items. On equal versions the first one seen wins, and local items are added
        /// before remote ones.
        /// </summary>
        private static ManifestItem Newest(IEnumerable<ManifestItem> manifestItems)
        {
            ManifestItem newest = null;
            foreach (ManifestItem item in manifestItems)
            {
                if (newest == null || item.Version > newest.Version)
                {
                    newest = item;
                }
            }
            return newest;
        }

        private List<ICabItem> GetInstalledCabItems()
        {
            var installedCabItems = new List<ICabItem>();
            foreach (VehicleApplication item in activationCodeManagerService.GetInstalledApplications())
            {
                // The installed version is given the same form as the manifest items, so majors
                // and versions compare directly.
                ManifestItem manifestItem = new ManifestItem
                {
                    ApplicationId = (int)item.ApplicationId,
                    Build = (short)item.Version.Build,
                    CabType = CabType.Application,
                    Description = item.Description,
                    Major = (short)item.Version.Major,
                    Minor = (short)item.Version.Minor,
                    Revision = (short)item.Version.Revision
                };
                CabItem cabItem = new CabItem(manifestItem, CabStatus.Installed) { VehicleApplication = item };
                // The logo also serves as the application icon.
                cabItem.LogoPath = ExternalStorageCardDiscovery.UpdateLogoPath(item.ModuleId);
                cabItem.ApplicationIconPath = cabItem.LogoPath;
                installedCabItems.Add(cabItem);
            }
            return installedCabItems;
        }
    }
}
