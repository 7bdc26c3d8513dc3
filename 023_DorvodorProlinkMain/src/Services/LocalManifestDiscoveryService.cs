using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// A service that discovers all available prolink apps on SD cards.
    /// </summary>
    public class LocalManifestDiscoveryService : ILocalManifestDiscoveryService
    {
        private readonly string serviceName;
        private Thread thread;
        /// <summary>
        /// Created in Start and closed in Stop, so it is null before the first Start.
        /// </summary>
        private AutoResetEvent refreshEvent;

        /// <summary>
        /// Occurs when [manifest items refreshed].
        /// </summary>
        public event EventHandler ManifestItemsRefreshed;

        /// <summary>
        /// Gets or sets the storage card service.
        /// </summary>
        /// <value>
        /// The storage card service.
        /// </value>
        [ServiceDependency]
        private IStorageCardService StorageCardService { get; set; }

        /// <summary>
        /// Gets the manifest items.
        /// </summary>
        /// <value>
        /// The manifest items.
        /// </value>
        public List<ManifestItem> ManifestItems { get; private set; }

        /// <summary>
        /// Gets the state of the refresh.
        /// </summary>
        /// <value>
        /// The state of the refresh.
        /// </value>
        public RefreshState RefreshState { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is running.
        /// </summary>
        /// <value>
        ///   <c>true</c> if running; otherwise, <c>false</c>.
        /// </value>
        public bool Running { get; private set; }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            if (!Running)
            {
                // Unlike the remote service, this one does not start itself on Refresh.
                throw new InvalidOperationException("Service isn't running");
            }
            if (RefreshState != RefreshState.Refreshing)
            {
                refreshEvent.Set();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalManifestDiscoveryService" /> class.
        /// </summary>
        public LocalManifestDiscoveryService()
        {
            serviceName = GetType().Name;
            ManifestItems = new List<ManifestItem>();
            RefreshState = RefreshState.Undefined;
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            if (!Running)
            {
                StorageCardService.StorageCardAttached += StorageCardService_StorageCardAttached;
                StorageCardService.StorageCardDetached += StorageCardService_StorageCardDetached;
                Running = true;
                RefreshState = RefreshState.Refreshing;
                // A new event is made on each Start because Stop closes the previous one.
                refreshEvent = new AutoResetEvent(false);
                thread = new Thread(DiscoverManifestItemsThread);
                thread.IsBackground = true;
                thread.Name = string.Format("{0} Thread", serviceName);
                thread.Start();
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            if (Running)
            {
                // Unsubscribing before the close keeps card events from calling Set on a closed
                // handle.
                StorageCardService.StorageCardAttached -= StorageCardService_StorageCardAttached;
                StorageCardService.StorageCardDetached -= StorageCardService_StorageCardDetached;
                Running = false;
                refreshEvent.Set();
                thread.Join();
                thread = null;
                refreshEvent.Close();
            }
        }

        /// <summary>
        /// Scans the storage cards for manifest items.
        /// </summary>
        private static List<ManifestItem> ScanStorageCardsForManifestItems()
        {
            List<ManifestItem> manifestItems = new List<ManifestItem>();
            foreach (StorageCard storageCard in StorageCard.GetStorageCards())
            {
                try
                {
                    // Only cabs at the root of each card are scanned. An IO error skips the rest
                    // of that card, keeping the cabs already found.
                    foreach (FileInfo fileInfo in storageCard.DirectoryInfo.GetFiles("*.cab"))
                    {
                        Install.Result appResult = Install.ProcessCabFile(fileInfo.FullName, true);
                        // Cabs with errors, unknown types or no version are left out without
                        // notice.
                        if ((appResult != null) && (appResult.Error == null) && (appResult.CabType != Dorvodor.IQ.Platform.InstallHelper.CabType.Error) && (appResult.SoftwareVersion != null))
                        {
                            // secondary OS cab files and all cabs that don't need a higher system bundle
                            if (appResult.CabType == CabType.OperatingSystemSecondary || !appResult.IsHigherSystemBundleNeeded)
                            {
                                // CreateManifestItem can return null on overflow, so the list may
                                // contain null entries.
                                manifestItems.Add(CreateManifestItem(appResult, fileInfo.FullName));
                            }
                        }
                    }
                }
                catch (DirectoryNotFoundException) { }
                catch (FileNotFoundException) { }
                catch (IOException) { }
            }
            return manifestItems;
        }

        /// <summary>
        /// Creates a manifest item.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="path">The path.</param>
        /// <returns>A <see cref="ManifestItem"/>.</returns>
        private static ManifestItem CreateManifestItem(Install.Result result, string path)
        {
            if (result != null)
            {
                ManifestItem manifestItem = new ManifestItem
                {
                    CabType = result.CabType,
                    IsManditory = false,
                    Link = path,
                    LogoLink = result.CabInfo != null ? result.CabInfo.LogoPath : null,
                };
                try
                {
                    manifestItem.ApplicationId = result.ApplicationId;
                    manifestItem.MinimumSystemBundleVersion = result.MinimumSystemBundleVersion;
                    manifestItem.MinimumSystemBundle = result.MinimumServicePack.HasValue ? result.MinimumServicePack.Value : 0;
                    if (result.SoftwareVersion != null)
                    {
                        manifestItem.Major = (short)result.SoftwareVersion.Major;
                        manifestItem.Minor = (short)result.SoftwareVersion.Minor;
                        if (result.CabType == CabType.OperatingSystemSecondary ||
                            result.CabType == CabType.OperatingSystem ||
                            result.CabType == CabType.SystemBundle)
                        {
                            manifestItem.Build = (short)result.SoftwareVersion.Revision;
                            manifestItem.Revision = -1;
                        }
                        else
                        {
                            manifestItem.Build = (short)result.SoftwareVersion.Build;
                            manifestItem.Revision = (short)result.SoftwareVersion.Revision;
                        }
                    }
                    if (result.CabInfo != null)
                    {
                        manifestItem.Description = result.CabInfo.ApplicationName;
                    }
                }
                catch (OverflowException)
                {
                    return null;
                }
                return manifestItem;
            }
            return null;
        }

        /// <summary>
        /// Discovers the manifest items thread.
        /// </summary>
        private void DiscoverManifestItemsThread()
        {
            while (Running)
            {
                RefreshState = RefreshState.Refreshing;
                // The reference is replaced, not filled, so readers keep whichever complete list
                // they fetched.
                ManifestItems = ScanStorageCardsForManifestItems();
                RefreshState = RefreshState.Success; // Scanning and refreshing items doesn't have a real unsuccessful state at this time.
                OnManifestItemsRefreshed();
                // Waits with no timeout. Only card attach and detach, Refresh or Stop start
                // another scan.
                refreshEvent.WaitOne(Timeout.Infinite);
            }
        }

        /// <summary>
        /// Handles the StorageCardAttached event of the StorageCardService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="OpenNETCF.IoC.GenericEventArgs&lt;System.String&gt;"/> instance containing the event data.</param>
        private void StorageCardService_StorageCardAttached(object sender, GenericEventArgs<string> e)
        {
            // Attach and detach both trigger a full rescan of every card.
            refreshEvent.Set();
        }

        /// <summary>
        /// Handles the StorageCardDetached event of the StorageCardService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="OpenNETCF.IoC.GenericEventArgs&lt;System.String&gt;"/> instance containing the event data.</param>
        private void StorageCardService_StorageCardDetached(object sender, GenericEventArgs<string> e)
        {
            refreshEvent.Set();
        }

        /// <summary>
        /// Called when [manifest items refreshed].
        /// </summary>
        private void OnManifestItemsRefreshed()
        {
            EventHandler manifestItemsRefreshedHandler = ManifestItemsRefreshed;
            if (manifestItemsRefreshedHandler != null)
            {
                manifestItemsRefreshedHandler(this, EventArgs.Empty);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Stop();
        }

        #endregion
    }
}
