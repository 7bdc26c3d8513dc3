using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Ionic.Zip;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;
using ManifestItem = Dorvodor.Prolink.Infrastructure.Entities.ManifestItem;

namespace Dorvodor.Prolink.Main.Services
{


    /// <summary>
    /// A service that discovers and retrieves the available ProLink apps from the web based on the
    /// activation number registered on the tablet. The app guides are also downloaded.
    /// </summary>
    public class RemoteManifestDiscoveryService : MainThreadEventsService, IRemoteManifestDiscoveryService
    {
        // constants

        private const int PollFailureIntervalAc = 60000; // 1 minute
        /// <summary>
        /// Battery failures retry less often than on mains power, every 15 minutes instead of every
        /// minute.
        /// </summary>
        private const int PollFailureIntervalBattery = 900000; // 15 minutes
        /// <summary>
        /// After a successful or empty poll the thread sleeps an hour unless Refresh wakes it
        /// early.
        /// </summary>
        private const int PollSuccessInterval = 3600000; // 1 hour

        // private data

        private readonly string serviceName;
        private readonly IActivationCodeManagerService activationCodeManagerService;
        private readonly IDevicePowerService devicePowerService;
        private readonly IDeviceServiceWrapper deviceServiceWrapper;
        private readonly IManifestData manifestData;
        private readonly ISettings settings;
        private readonly List<ManifestItem> manifestItems;
        private Thread thread;
        /// <summary>
        /// Auto-reset, so one Set wakes the poll thread for one pass. Set calls during a pass
        /// collapse into one pending wake.
        /// </summary>
        private AutoResetEvent refreshEvent;

        // events

        public event EventHandler ManifestItemsRefreshed;
        public event EventHandler NewApplicationGuideAvailable;

        // constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteManifestDiscoveryService" /> class.
        /// </summary>
        /// <param name="activationCodeManagerService">The activation code manager service.</param>
        /// <param name="devicePowerService">The device power service.</param>
        /// <param name="deviceServiceWrapper">The device service wrapper.</param>
        /// <param name="manifestData">The manifest data.</param>
        /// <param name="settings">The settings.</param>
        [InjectionConstructor]
        public RemoteManifestDiscoveryService([ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
                                              [ServiceDependency] IDevicePowerService devicePowerService,
                                              [ServiceDependency] IDeviceServiceWrapper deviceServiceWrapper,
                                              [ServiceDependency] IManifestData manifestData,
                                              [ServiceDependency] ISettings settings)
        {
            this.serviceName = GetType().Name;
            this.activationCodeManagerService = activationCodeManagerService;
            this.devicePowerService = devicePowerService;
            this.deviceServiceWrapper = deviceServiceWrapper;
            this.manifestData = manifestData;
            this.settings = settings;

            // Created once and never replaced. ManifestItems hands out this same instance, so
            // callers keep a live reference.
            manifestItems = new List<ManifestItem>();
            RefreshState = RefreshState.Undefined;
            refreshEvent = new AutoResetEvent(false);
        }

        // properties

        /// <summary>
        /// Gets the manifest items.
        /// </summary>
        /// <value>
        /// The manifest items.
        /// </value>
        public List<ManifestItem> ManifestItems
        {
            get
            {
                // The lock covers only the return of the reference. Callers reading the list while
                // the poll thread runs Clear and AddRange are not protected.
                lock (manifestItems)
                {
                    return manifestItems;
                }
            }
        }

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

        // public methods

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            if (!Running)
            {
                Running = true;
                RefreshState = RefreshState.Refreshing;
                // Clears a Set left over from a previous run, so the new thread does its first
                // poll and then sleeps the full interval.
                refreshEvent.Reset();
                thread = new Thread(DiscoverManifestItemsThread);
                thread.IsBackground = true;
                thread.Name = string.Format("{0} Thread", serviceName);
                thread.Start();
                ServiceStarted();
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            if (Running)
            {
                Running = false;
                // Signals the poll thread out of WaitOne. Join then waits for the current pass to
                // finish, which can include downloads in progress.
                IssueStopServiceEvent(refreshEvent);
                thread.Join();
                thread = null;
            }
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            if (!Running)
            {
                Start();
            }
            // While a pass is running, the request is dropped rather than queued, because the
            // thread only waits on the event after the pass ends.
            if (RefreshState != RefreshState.Refreshing)
            {
                refreshEvent.Set();
            }
        }

        // private methods

        /// <summary>
        /// Converts a <see cref ="Dorvodor.IQ.Urs.DeviceService.ManifestItem"/> collection to a local <see cref="ManifestItem"/> collection.
        /// </summary>
        /// <param name="webManifestItems">The web manifest items.</param>
        /// <returns>The converted items.</returns>
        private static List<ManifestItem> WebManifestItemsToLocalManifestItems(IEnumerable<Dorvodor.IQ.Urs.DeviceService.ManifestItem> webManifestItems)
        {
            List<ManifestItem> localManifestItems = new List<ManifestItem>();
            foreach (Dorvodor.IQ.Urs.DeviceService.ManifestItem webManifestItem in webManifestItems)
            {
                if (webManifestItem != null)
                {
                    // Version fields are narrowed to short, so web values above 32767 wrap. Text
                    // links are trimmed, and null values stay null.
                    ManifestItem localManifestItem = new ManifestItem
                    {
                        ApplicationId = webManifestItem.AppId,
                        Build = (short)webManifestItem.Third,
                        CabType = GetCabType(webManifestItem.FileType),
                        Description = webManifestItem.FileTitle == null ? null : webManifestItem.FileTitle.Trim(),
                        GuideLink = webManifestItem.GuideLink,
                        GuideModifiedDate = webManifestItem.GuideModifiedDt,
                        IsUpcoming = webManifestItem.IsUpcoming,
                        IsManditory = webManifestItem.Mandatory,
                        Link = webManifestItem.AppLink == null ? null : webManifestItem.AppLink.Trim(),
                        LogoLink = webManifestItem.LogoLink == null ? null : webManifestItem.LogoLink.Trim(),
                        LogoModifiedDate = webManifestItem.LogoModifiedDt,
                        Major = (short)webManifestItem.Major,
                        Minor = (short)webManifestItem.Minor,
                        PublicationDate = webManifestItem.AppModifiedDt,
                        Revision = (short)webManifestItem.Fourth
                    };
                    localManifestItems.Add(localManifestItem);
                }
            }
            return localManifestItems;
        }

        /// <summary>
        /// Gets the type of the cab.
        /// </summary>
        /// <param name="typeString">The type string.</param>
        /// <returns>The cab type.</returns>
        private static CabType GetCabType(string typeString)
        {
            // AP, AG and AS all map to Application. The comparison ignores case, so "ap" matches
            // too.
            if (string.Compare(typeString, "AP", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return CabType.Application;
            }
            if (string.Compare(typeString, "AG", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return CabType.Application;
            }
            if (string.Compare(typeString, "AS", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return CabType.Application;
            }
            if (string.Compare(typeString, "OS", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return CabType.OperatingSystem;
            }
            if (string.Compare(typeString, "PT", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return CabType.OperatingSystemSecondary;
            }
            if (string.Compare(typeString, "SB", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return CabType.SystemBundle;
            }
            // Null or unknown type codes become Error, and the poll loop then filters those items
            // out.
            return CabType.Error;
        }

        /// <summary>
        /// Discovers the manifest items thread.
        /// </summary>
        private void DiscoverManifestItemsThread()
        {
            int sleepTime = PollSuccessInterval;
            // The first request asks from DateTime.MinValue, which means the full manifest. After
            // a success, later requests send the newest publication date received, so that items
            // published since then are fetched.
            DateTime lastUpdate = DateTime.MinValue;
            while (Running)
            {
                sleepTime = PollSuccessInterval;
                RefreshState = RefreshState.Refreshing;
                SO_ManifestReq request = new SO_ManifestReq
                {
                    LastUpdateDt = lastUpdate,
                    LastUpdateDtSpecified = true,
                    ProductId = (int)activationCodeManagerService.ProductId,
                    ProductIdSpecified = true,
                    ZoneCode = settings.UpdateZone
                };
                SO_ManifestResp response;

                // response is read only in the Success branch. Other codes never touch it, so it
                // may be null there.
                DeviceResponseCode code = deviceServiceWrapper.GetManifest(request, out response);
                switch (code)
                {
                    case DeviceResponseCode.Success:
                        {
                            List<ManifestItem> webManifestItems = WebManifestItemsToLocalManifestItems(response.Manifest);
                            lastUpdate = webManifestItems.Select(o => o.PublicationDate).DefaultIfEmpty(lastUpdate).Max();
                            List<ManifestItem> availableManifestItems = new List<ManifestItem>();

                            // keep only the supported manifest item types
                            foreach (ManifestItem manifestItem in webManifestItems)
                            {
                                // Stop is honoured between items, and a stop mid-pass leaves the
                                // list and the stored data as they were.
                                if (Running == false)
                                {
                                    break;
                                }
                                // OperatingSystemSecondary ("PT") items are dropped here even
                                // though GetCabType recognises them.
                                if (manifestItem.CabType == CabType.OperatingSystem ||
                                    manifestItem.CabType == CabType.SystemBundle ||
                                    manifestItem.CabType == CabType.Application)
                                {
                                    DownloadApplicationGuideAndLogo(manifestItem);
                                    availableManifestItems.Add(manifestItem);
                                }
                            }
                            if (Running == false)
                            {
                                break;
                            }

                            lock (manifestItems)
                            {
                                // Clear and AddRange run under one lock, so a locker never sees a
                                // half-built list.
                                manifestItems.Clear();
                                manifestItems.AddRange(availableManifestItems);
                            }
                            // Runs outside the lock and keys on ApplicationId plus Major. If the
                            // new list holds two items with the same key, SingleOrDefault throws.
                            RemoveStaleManifestItems(manifestItems);

                            RefreshState = RefreshState.Success;
                            break;
                        }
                    // The list, the stored data and the last update date are all left as they
                    // were. The next request asks from the same date.
                    case DeviceResponseCode.NoDataAvailable:
                        {
                            RefreshState = RefreshState.Success;
                            break;
                        }
                    default:
                        {
                            RefreshState = RefreshState.Failure;
                            // The power source is read once per failure, so switching from mains
                            // to battery only takes effect after the next failed poll.
                            sleepTime = (devicePowerService.PowerSource == Dorvodor.IQ.Platform.PowerNotificationMgr.DevicePowerSource.Battery) ? PollFailureIntervalBattery : PollFailureIntervalAc;
                            break;
                        }
                }
                if (Running)
                {
                    OnManifestItemsRefreshed();
                }
                // Sleeps for sleepTime unless Refresh or Stop signals first, and then loops.
                refreshEvent.WaitOne(sleepTime);
            }
        }

        /// <summary>
        /// Called when manifest items refreshed.
        /// </summary>
        private void OnManifestItemsRefreshed()
        {
            // Skipped once the base service reports it is stopping, so no refresh event fires
            // during shutdown.
            if (ManifestItemsRefreshed != null && !IsServiceStopping())
            {
                ManifestItemsRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Removes the manifest items that have been removed from the manifest.
        /// </summary>
        /// <param name="availableManifestItems">The available manifest items.</param>
        private void RemoveStaleManifestItems(IEnumerable<ManifestItem> availableManifestItems)
        {
            // remove old application guide directory
            DeleteDirectory(ApplicationGuideDirectoryOld);

            // Items are collected first and removed afterwards, because removing from
            // manifestData.ManifestItems while looping over it would break the foreach.
            List<ManifestItem> deleteManifestItems = new List<ManifestItem>();
            // find all manifest items in the list not in the available manifest items list
            foreach (ManifestItem manifestItem in manifestData.ManifestItems)
            {
                // Stored items whose ApplicationId and Major no longer appear are deleted. Minor
                // and build changes keep the same stored entry and directory.
                ManifestItem availableManifestItem = availableManifestItems.SingleOrDefault(o => o.ApplicationId == manifestItem.ApplicationId && o.Major == manifestItem.Major);
                if (availableManifestItem == null)
                {
                    deleteManifestItems.Add(manifestItem);
                }
            }

            if (deleteManifestItems.Count > 0)
            {
                // remove all stale manifest items and delete their directories
                foreach (ManifestItem manifestItem in deleteManifestItems)
                {
                    manifestData.ManifestItems.Remove(manifestItem);
                    string directory = GetManifestItemDirectory(manifestItem);
                    DeleteDirectory(directory);
                }
                // Saved only when something was actually removed.
                manifestData.Save();
            }
        }

        /// <summary>
        /// Downloads the application guide and logo.
        /// </summary>
        /// <param name="manifestItem">The manifest item.</param>
        private void DownloadApplicationGuideAndLogo(ManifestItem manifestItem)
        {
            bool manifestModified = false;
            bool logoModified = false;
            bool isUpcomingModified = false;
            // find the matching manifest item if applicable
            ManifestItem localManifestItem = manifestData.ManifestItems.SingleOrDefault(o => o.ApplicationId == manifestItem.ApplicationId && o.Major == manifestItem.Major);
            if (localManifestItem == null)
            {
                bool guideDownloaded = DownloadApplicationGuide(manifestItem);
                bool logoDownloaded = DownloadLogo(manifestItem);
                // A new item is stored only if the guide or the logo downloaded. If neither did,
                // it is retried on every later poll.
                if (guideDownloaded || logoDownloaded)
                {
                    manifestData.ManifestItems.Add(manifestItem);
                    manifestModified = true;
                }
            }
            else
            {
                // If the application guide file has been deleted, download it again
                if (!string.IsNullOrEmpty(localManifestItem.GuideLink))
                {
                    // GuideLink holds a local path once downloaded. Any path error is swallowed
                    // and the stored link is kept.
                    try
                    {
                        var file = new FileInfo(localManifestItem.GuideLink);
                        if (!file.Exists || (file.Length == 0))
                        {
                            // Resetting the date to MinValue forces the date check below to
                            // download the guide again.
                            localManifestItem.GuideLink = null;
                            localManifestItem.GuideModifiedDate = DateTime.MinValue;
                        }
                    }
                    catch { }
                }

                // A newer web date triggers the download. An equal or older date keeps the local
                // copy.
                if (localManifestItem.GuideModifiedDate < manifestItem.GuideModifiedDate)
                {
                    if (DownloadApplicationGuide(manifestItem))
                    {
                        localManifestItem.Description = manifestItem.Description;
                        localManifestItem.GuideLink = manifestItem.GuideLink;
                        localManifestItem.GuideModifiedDate = manifestItem.GuideModifiedDate;
                        localManifestItem.IsUpcoming = manifestItem.IsUpcoming;
                        manifestModified = true;
                    }
                }
                // The item published in the list is given the local path, not the web link,
                // whether or not a download happened.
                manifestItem.GuideLink = localManifestItem.GuideLink;

                if (localManifestItem.LogoModifiedDate < manifestItem.LogoModifiedDate)
                {
                    if (DownloadLogo(manifestItem))
                    {
                        localManifestItem.LogoLink = manifestItem.LogoLink;
                        localManifestItem.LogoModifiedDate = manifestItem.LogoModifiedDate;
                        logoModified = true;
                    }
                }
                // On success LogoLink is the logos directory. Otherwise the stored value is kept,
                // which may still be a web link if no logo was ever downloaded.
                manifestItem.LogoLink = localManifestItem.LogoLink;

                if (localManifestItem.IsUpcoming != manifestItem.IsUpcoming)
                {
                    localManifestItem.IsUpcoming = manifestItem.IsUpcoming;
                    isUpcomingModified = true;
                }
            }
            // Logo-only and IsUpcoming-only changes are saved without raising
            // NewApplicationGuideAvailable.
            if (manifestModified || logoModified || isUpcomingModified)
            {
                manifestData.Save();
            }
            if (manifestModified)
            {
                OnNewApplicationGuideAvailable();
            }
        }

        /// <summary>
        /// Downloads the application guide.
        /// </summary>
        /// <param name="manifestItem">The manifest item.</param>
        /// <returns><c>true</c> if downloaded otherwise <c>false</c>.</returns>
        private bool DownloadApplicationGuide(ManifestItem manifestItem)
        {
            // Without a link nothing is created on disk and false is returned.
            if (string.IsNullOrEmpty(manifestItem.GuideLink))
            {
                return false;
            }

            // create the directory if it doesn't already exist
            string directory = GetManifestItemGuideDirectory(manifestItem);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // download the zip file to the directory
            string fileName = Path.GetFileName(manifestItem.GuideLink);
            string filePath = Path.Combine(directory, fileName);

            WebDownloader webDownloader = new WebDownloader(manifestItem.GuideLink);
            if (webDownloader.Error == null)
            {
                webDownloader.Download(filePath, null);
                // Download reports failure through Error, not through an exception, so it is
                // checked again after the call.
                if (webDownloader.Error == null)
                {
                    // extract the zip file, delete the zip file and set the guide value to the extracted file if possible
                    if (ZipFile.IsZipFile(filePath))
                    {
                        // For a zip archive, the path becomes the first .html or .htm file found
                        // after extraction, or null if none is found. A file that is not a zip is
                        // kept as the guide itself.
                        filePath = ExtractApplicationGuideFiles(filePath, directory);
                    }

                    if (!string.IsNullOrEmpty(filePath))
                    {
                        manifestItem.GuideLink = filePath;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Extracts the application guide files.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="destination">The destination.</param>
        /// <returns>The primary application guided path or null if not found.</returns>
        private static string ExtractApplicationGuideFiles(string path, string destination)
        {
            // If any entry would land outside the destination, nothing is extracted and null is
            // returned.
            if (!ExtractZipFile(path, destination))
            {
                return null;
            }

            // return the first html file if found
            var files = Directory.GetFiles(destination);
            foreach (string file in files)
            {
                // The match is case-sensitive, so ".HTML" is not picked. Directory.GetFiles gives
                // no defined order, so with several pages the choice is arbitrary.
                if (file.EndsWith(".html") || file.EndsWith(".htm"))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// Downloads the logo.
        /// </summary>
        /// <param name="manifestItem">The manifest item.</param>
        /// <returns><c>true</c> if downloaded otherwise <c>false</c></returns>
        private bool DownloadLogo(ManifestItem manifestItem)
        {
            if (string.IsNullOrEmpty(manifestItem.LogoLink))
            {
                return false;
            }

            string fileName = Path.GetFileName(manifestItem.LogoLink);
            // The archive goes to \Temp and is not deleted afterwards. Only zip archives count as
            // a logo.
            string filePath = Path.Combine(@"\Temp", fileName);

            // download the zip file to the directory
            WebDownloader webDownloader = new WebDownloader(manifestItem.LogoLink);
            if (webDownloader.Error == null)
            {
                webDownloader.Download(filePath, null);
                if (webDownloader.Error == null)
                {
                    string logosDirectory = GetManifestItemLogosDirectory(manifestItem);
                    if (ZipFile.IsZipFile(filePath) && ExtractZipFile(filePath, logosDirectory))
                    {
                        // Points at the extracted directory, not at a single image file.
                        manifestItem.LogoLink = logosDirectory;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes a directory and its contents.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <returns><c>true</c> if deleted otherwise false.</returns>
        private static bool DeleteDirectory(string directory)
        {
            // A missing directory counts as deleted. Delete failures are swallowed and return
            // false.
            if (Directory.Exists(directory))
            {
                try
                {
                    Directory.Delete(directory, true);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Extracts the zip file.
        /// </summary>
        /// <param name="zipPath">The zip path.</param>
        /// <param name="destination">The destination.</param>
        /// <returns><c>true</c> if extracted.</returns>
        private static bool ExtractZipFile(string zipPath, string destination)
        {
            try
            {
                using (ZipFile zip = new ZipFile(zipPath))
                {
                    foreach (ZipEntry entry in zip.Entries)
                    {
                        // Entries are checked up front so that a single bad entry rejects the
                        // whole archive before any file is written.
                        if (!IsEntryPathWithinDestination(entry.FileName))
                        {
                            return false;
                        }
                    }
                    zip.ExtractAll(destination, ExtractExistingFileAction.OverwriteSilently);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether a zip entry name stays below the extraction directory.
        /// </summary>
        /// <param name="entryName">The entry name.</param>
        /// <returns><c>true</c> if the entry is relative and does not leave the directory.</returns>
        private static bool IsEntryPathWithinDestination(string entryName)
        {
            // An empty name produces no path of its own, so it is allowed.
            if (string.IsNullOrEmpty(entryName))
            {
                return true;
            }
            // Rooted paths and anything holding a drive or stream colon are rejected. For example
            // "\x.htm" and "C:x" both fail.
            if (entryName.StartsWith("/") || entryName.StartsWith("\\") || entryName.IndexOf(':') >= 0)
            {
                return false;
            }
            foreach (string segment in entryName.Split('/', '\\'))
            {
                // A ".." segment climbs out of the destination, as in "a/../../x". Names such as
                // "..a" are allowed.
                if (segment == "..")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the manifest item directory.
        /// </summary>
        /// <param name="manifestItem">The manifest item.</param>
        /// <returns>The manifest item directory.</returns>
        private static string GetManifestItemDirectory(ManifestItem manifestItem)
        {
            // For example, ApplicationId 12 with Major 3 gives "...\Manifest\12v3". The guide and
            // the logos share this folder, which stale removal deletes.
            return Path.Combine(ApplicationGuideDirectory, string.Format("{0}v{1}", manifestItem.ApplicationId, manifestItem.Major));
        }

        /// <summary>
        /// Gets the manifest item guide directory.
        /// </summary>
        /// <param name="manifestItem">The manifest item.</param>
        /// <returns>The manifest item path.</returns>
        private static string GetManifestItemGuideDirectory(ManifestItem manifestItem)
        {
            string guideDirectory = GetManifestItemDirectory(manifestItem);
            return Path.Combine(guideDirectory, "Guide");
        }

        /// <summary>
        /// Gets the manifest item logos directory.
        /// </summary>
        /// <param name="manifestItem">The manifest item.</param>
        /// <returns>The manifest logo path.</returns>
        private static string GetManifestItemLogosDirectory(ManifestItem manifestItem)
        {
            string logosDirectory = GetManifestItemDirectory(manifestItem);
            return Path.Combine(logosDirectory, "Logos");
        }

        /// <summary>
        /// Called when new application guide available.
        /// </summary>
        private void OnNewApplicationGuideAvailable()
        {
            EventHandler newApplicationGuideAvailableHandler = NewApplicationGuideAvailable;
            if (newApplicationGuideAvailableHandler != null)
            {
                newApplicationGuideAvailableHandler(this, EventArgs.Empty);
            }
        }

        # region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Stop joins the poll thread before the event is closed, so the thread never waits on
            // a closed handle.
            GC.SuppressFinalize(this);
            Stop();
            refreshEvent.Close();
        }

        #endregion

        # region private data
        private static string ApplicationGuideDirectory = Path.Combine(Paths.RootDirectory, @"Dorvodor\xVDS\Manifest");
        private static string ApplicationGuideDirectoryOld = Path.Combine(Paths.RootDirectory, @"Dorvodor\xVDS\AppGuides");
        #endregion
    }
}
