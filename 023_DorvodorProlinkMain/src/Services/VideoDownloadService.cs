/*
 * Keeps a local copy of the tutorial videos that the device service lists. A background loop asks
 * for the cloud items in one category and drops entries and files the server no longer lists. It
 * then merges the new list into tutorialVideoData, keeping local files that are still current, and
 * downloads every entry that has no local file. Entries are matched by the file-name part of their
 * URL. VideoListAvailable announces each fresh list and VideoDownloaded each finished file. After
 * a successful pass the loop waits until it is woken; after a failure it retries on a timer that
 * depends on the power source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Dorvodor.IQ.Platform;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Infrastructure.Entities;
using System.IO;
using PowerNotificationMgr = Dorvodor.IQ.Platform.PowerNotificationMgr;

namespace Dorvodor.Prolink.Main.Services
{
    public class VideoDownloadService : ThreadedProlinkService, IVideoDownloadService
    {
        /// <summary>
        /// Backing fields for the two events; their add and remove accessors are Synchronized,
        /// which locks on this instance while the handler lists change.
        /// </summary>
        private EventHandler<GenericEventArgs<TutorialVideo>> videoDownloaded;

        private EventHandler videoListAvailable;

        /// <summary>
        /// Retry delays in milliseconds after a failed fetch: 60000 is one minute, and 900000 is
        /// fifteen minutes on battery.
        /// </summary>
        private const int PollFailureIntervalAc = 60000;

        private const int PollFailureIntervalBattery = 900000;

        /// <summary>
        /// A timeout of -1 makes WaitOne wait with no limit, so after a success the loop sleeps
        /// until the inherited autoResetEvent is set.
        /// </summary>
        private const int PollSuccessInterval = -1;

        /// <summary>
        /// Every download is stored here under the file name taken from its URL.
        /// </summary>
        private const string TutorialVideosDirectory = @"\hard disk\dorvodor\xvds\Tutorials";

        private readonly IDeviceServiceWrapper deviceServiceWrapper;

        private readonly IDevicePowerService devicePowerService;

        private readonly ITutorialVideoData tutorialVideoData;

        public event EventHandler<GenericEventArgs<TutorialVideo>> VideoDownloaded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { videoDownloaded += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { videoDownloaded -= value; }
        }

        public event EventHandler VideoListAvailable
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { videoListAvailable += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { videoListAvailable -= value; }
        }

        [InjectionConstructor]
        public VideoDownloadService([ServiceDependency] IDeviceServiceWrapper deviceServiceWrapper,[ServiceDependency] IDevicePowerService devicePowerService, [ServiceDependency] ITutorialVideoData tutorialVideoData)
            : base("Tutorial Video Download Service")
        {
            this.deviceServiceWrapper = deviceServiceWrapper;
            this.devicePowerService = devicePowerService;
            this.tutorialVideoData = tutorialVideoData;
        }

        public List<TutorialVideo> Videos
        {
            get
            {
                return tutorialVideoData.TutorialVideos;
            }
        }

        protected override void Run()
        {
            while (Running)
            {
                int waitTime = PollSuccessInterval;

                RefreshState = RefreshState.InProgress;

                // Null means the request failed. An empty list means the server lists no videos,
                // which on the success path removes every stored entry.
                List<TutorialVideo>  availableVideos = GetAvailableVideos();

                if (availableVideos != null)
                {
                    // Stale entries are removed first, then the lists are merged, so LocalPath
                    // values survive only for videos still listed. Downloads start after listeners
                    // have the new list, and RefreshState stays InProgress until every download
                    // has been tried.
                    DeleteNonExistingVideos(availableVideos);
                    UpdateVideoList(availableVideos);

                    OnVideoListAvailable(EventArgs.Empty);
                    DownloadVideos();

                    RefreshState = RefreshState.Success;

                    waitTime = PollSuccessInterval;
                }
                else
                {
                    RefreshState = RefreshState.Failure;
                    // Battery2 is the only source that gets the long delay; any other value uses
                    // the one-minute retry.
                    waitTime = (devicePowerService.PowerSource == PowerNotificationMgr.DevicePowerSource.Battery2)
                                   ? PollFailureIntervalBattery
                                   : PollFailureIntervalAc;
                }

                autoResetEvent.WaitOne(waitTime);
            }
        }

        private void UpdateVideoList(IList<TutorialVideo> videos)
        {
            // Copied to an array before Clear so that old entries can still be matched while the
            // list is rebuilt.
            TutorialVideo[] existingVideos = tutorialVideoData.TutorialVideos.ToArray();
            tutorialVideoData.TutorialVideos.Clear();

            foreach (TutorialVideo video in videos)
            {
                // Copies the loop variable so the lambda captures this iteration's item.
                TutorialVideo v = video;
                TutorialVideo existing =
                    existingVideos.FirstOrDefault(o => Path.GetFileName(o.Url) == Path.GetFileName(v.Url));

                if (existing != null)
                {
                    // A stored file is reused only if the server copy is not newer and a path was
                    // recorded. Otherwise the new entry has no LocalPath and DownloadVideos
                    // fetches it again.
                    if (video.ModifiedDate <= existing.ModifiedDate && !string.IsNullOrEmpty(existing.LocalPath))
                    {
                        video.LocalPath = existing.LocalPath;
                    }
                }

                tutorialVideoData.TutorialVideos.Add(video);
            }
            // Saved once, after the whole list has been rebuilt.
            tutorialVideoData.Save();
        }

        private List<TutorialVideo> GetAvailableVideos()
        {
            CloudItem[] videos;

            List<TutorialVideo> availableVideos = null;
            // videos is read only when the call reports Success.
            DeviceResponseCode deviceResponseCode = deviceServiceWrapper.GetCloudItems("UltraHelpVideo", out videos);

            if (deviceResponseCode == DeviceResponseCode.Success)
            {
                availableVideos = new List<TutorialVideo>();

                foreach (CloudItem item in videos)
                {
                    var tutorialVideo = new TutorialVideo
                    {
                        Description = item.ItemTitle,
                        ModifiedDate = item.ModifiedDt,
                        Url = item.DownloadUrl
                    };

                    availableVideos.Add(tutorialVideo);
                }
            }

            return availableVideos;
        }

        private void DeleteNonExistingVideos(IEnumerable<TutorialVideo> availableVideos)
        {
            // Entries are collected first and removed afterwards, because removing from
            // TutorialVideos while the foreach below enumerates it would throw.
            var nonExisting = new List<TutorialVideo>();

            foreach (TutorialVideo video in tutorialVideoData.TutorialVideos)
            {
                TutorialVideo v = video;
                TutorialVideo available = availableVideos.FirstOrDefault
                    (o => Path.GetFileName(o.Url) == Path.GetFileName(v.Url));

                if (available == null)
                {
                    nonExisting.Add(video);
                }
            }

            if (nonExisting.Count > 0)
            {
                foreach (TutorialVideo video in nonExisting)
                {
                    // An entry leaves the list only if deleting its file succeeds. A
                    // never-downloaded entry has no LocalPath, so FileInfo throws and the entry
                    // stays here; the rebuild in UpdateVideoList drops it instead.
                    try
                    {
                        var fileInfo = new FileInfo(video.LocalPath);
                        fileInfo.Delete();

                        tutorialVideoData.TutorialVideos.Remove(video);
                    }
                    catch (Exception)
                    {
                        // Ignored
                    }
                }

                // Saved only when something was found to remove.
                tutorialVideoData.Save();
            }
        }

        private void DownloadVideos()
        {
            foreach (TutorialVideo video in tutorialVideoData.TutorialVideos)
            {
                // Only entries without a local file are fetched, one at a time and in list order.
                if (string.IsNullOrEmpty(video.LocalPath))
                {
                    if (DownloadVideo(video))
                    {
                        // Saved after each file, so a finished download keeps its LocalPath even
                        // if a later one fails.
                        tutorialVideoData.Save();
                        OnVideoDownloaded(new GenericEventArgs<TutorialVideo>(video));
                    }
                }
            }
        }

        private bool DownloadVideo(TutorialVideo video)
        {
            // Videos whose URLs end in the same file name share one path, and this class treats
            // them as the same video throughout.
            string filename = Path.GetFileName(video.Url);

            if (!Directory.Exists(TutorialVideosDirectory))
            {
                Directory.CreateDirectory(TutorialVideosDirectory);
            }

            string filepath = Path.Combine(TutorialVideosDirectory, filename);

            var downloader = new WebDownloader(video.Url);

            // Error is checked after construction and again after Download. LocalPath is set only
            // when both checks find no error, so a failed video stays without a path and is tried
            // again on the next pass.
            if (downloader.Error == null)
            {
                downloader.Download(filepath, null);

                if (downloader.Error == null)
                {
                    video.LocalPath = filepath;
                    return true;
                }
            }

            return false;
        }

        private void OnVideoDownloaded(GenericEventArgs<TutorialVideo> e)
        {
            if (videoDownloaded != null)
            {
                videoDownloaded(this, e);
            }
        }

        private void OnVideoListAvailable(EventArgs e)
        {
            if (videoListAvailable != null)
            {
                videoListAvailable(this, e);
            }
        }
    }
}
