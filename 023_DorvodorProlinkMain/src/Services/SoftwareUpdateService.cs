using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// Keeps the list of updates for this device: a newer system bundle, and newer builds of the
    /// same major version of each installed application, from the manifest items found on storage
    /// cards and on the server.
    /// </summary>
    public class SoftwareUpdateService : ISoftwareUpdateService
    {
        private readonly IActivationCodeManagerService activationCodeManagerService;
        private readonly ILocalManifestDiscoveryService localManifestDiscoveryService;
        private readonly IRemoteManifestDiscoveryService remoteManifestDiscoveryService;
        private List<ManifestItem> updates;
        private readonly object refreshLock = new object();
        private readonly object updateLock = new object();
        private bool localRefreshPending;
        private bool remoteRefreshPending;

        public event EventHandler UpdatesRefreshed;

        [InjectionConstructor]
        public SoftwareUpdateService([ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
                                     [ServiceDependency] ILocalManifestDiscoveryService localManifestDiscoveryService,
                                     [ServiceDependency] IRemoteManifestDiscoveryService remoteManifestDiscoveryService)
        {
            this.activationCodeManagerService = activationCodeManagerService;
            this.localManifestDiscoveryService = localManifestDiscoveryService;
            this.remoteManifestDiscoveryService = remoteManifestDiscoveryService;
            updates = new List<ManifestItem>();
        }

        public RefreshState LocalUpdatesRefreshState
        {
            get { return localManifestDiscoveryService.RefreshState; }
        }

        public RefreshState RemoteUpdatesRefreshState
        {
            get { return remoteManifestDiscoveryService.RefreshState; }
        }

        public bool Running { get; private set; }

        /// <summary>
        /// The list is replaced on each pass, so a caller keeps a complete list.
        /// </summary>
        public IList<ManifestItem> Updates
        {
            get { return updates; }
        }

        public void Start()
        {
            if (!Running)
            {
                Running = true;
                localManifestDiscoveryService.ManifestItemsRefreshed += ManifestDiscoveryService_ManifestItemsRefreshed;
                remoteManifestDiscoveryService.ManifestItemsRefreshed += ManifestDiscoveryService_ManifestItemsRefreshed;
                // Nothing else starts the storage card search; the server search is started with
                // the other internet services.
                if (!localManifestDiscoveryService.Running)
                {
                    localManifestDiscoveryService.Start();
                }
            }
        }

        public void Stop()
        {
            if (Running)
            {
                Running = false;
                localManifestDiscoveryService.ManifestItemsRefreshed -= ManifestDiscoveryService_ManifestItemsRefreshed;
                remoteManifestDiscoveryService.ManifestItemsRefreshed -= ManifestDiscoveryService_ManifestItemsRefreshed;
            }
        }

        /// <summary>
        /// Searches both sources again; UpdatesRefreshed follows once both sources have answered.
        /// </summary>
        public void Refresh()
        {
            Start();
            lock (refreshLock)
            {
                localRefreshPending = true;
                remoteRefreshPending = true;
            }
            localManifestDiscoveryService.Refresh();
            remoteManifestDiscoveryService.Refresh();
        }

        /// <summary>
        /// Rebuilds the list from the items already found, for example after an install.
        /// </summary>
        public void RefreshUpdatesOnly()
        {
            UpdateList();
        }

        private void ManifestDiscoveryService_ManifestItemsRefreshed(object sender, EventArgs e)
        {
            // During a refresh, the first source's answer waits for the other's.
            lock (refreshLock)
            {
                if (sender == remoteManifestDiscoveryService)
                {
                    remoteRefreshPending = false;
                }
                else
                {
                    localRefreshPending = false;
                }
                if (localRefreshPending || remoteRefreshPending)
                {
                    return;
                }
            }
            UpdateList();
        }

        private void UpdateList()
        {
            // Both sources can answer at once, each on its own thread: one pass at a time. The event
            // is raised outside the lock, as its handlers wait for the UI thread.
            lock (updateLock)
            {
                List<ManifestItem> manifestItems = new List<ManifestItem>();
                manifestItems.AddRange(localManifestDiscoveryService.ManifestItems.Where(i => i != null));
                manifestItems.AddRange(remoteManifestDiscoveryService.ManifestItems.Where(i => i != null));

                Version systemBundle = activationCodeManagerService.SystemBundleInformation.Version;
                IList<VehicleApplication> installed = activationCodeManagerService.GetInstalledApplications();
                List<ManifestItem> newUpdates = new List<ManifestItem>();
                foreach (ManifestItem item in manifestItems)
                {
                    if (item.IsUpcoming || string.IsNullOrEmpty(item.Link))
                    {
                        continue;
                    }

                    bool isUpdate = false;
                    if (item.CabType == CabType.SystemBundle)
                    {
                        isUpdate = item.Version > systemBundle;
                    }
                    else if (item.CabType == CabType.Application)
                    {
                        VehicleApplication application = installed.FirstOrDefault(a => (int)a.ApplicationId == item.ApplicationId);
                        isUpdate = application != null && application.Version.Major == item.Major && item.Version > application.Version;
                    }

                    if (isUpdate)
                    {
                        // One update per package: the newest, and of equal versions the first found,
                        // which is the storage card's copy.
                        ManifestItem other = newUpdates.FirstOrDefault(u => u.CabType == item.CabType && u.ApplicationId == item.ApplicationId);
                        if (other == null)
                        {
                            newUpdates.Add(item);
                        }
                        else if (item.Version > other.Version)
                        {
                            newUpdates[newUpdates.IndexOf(other)] = item;
                        }
                    }
                }
                updates = newUpdates;
            }

            EventHandler handler = UpdatesRefreshed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Stop();
        }
    }
}
