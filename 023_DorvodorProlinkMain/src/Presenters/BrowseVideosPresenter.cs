/*
 * Lists tutorial videos from the download service in a view, sorted by description, and opens a
 * chosen one in the video player. The list is read once on the first activation, based on the
 * service's refresh state. If nothing was shown then, the service's list-available event supplies
 * it later. Service events are subscribed on each activation and dropped on deactivation, so
 * updates arrive only while the view is active. Each finished download is pushed to the view as a
 * single item.
 */
namespace Dorvodor.Prolink.Main.Presenters {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Infrastructure.Services;
    using Dorvodor.Prolink.Main;
    using Dorvodor.Prolink.Main.Entities;
    using Dorvodor.Prolink.Main.Views;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using Strings = Dorvodor.Prolink.Main.Strings;

    public class BrowseVideosPresenter {
        /// <summary>
        /// Set once any list, even an empty one, has been handed to the view. The error-message
        /// paths leave it false, so a later activation or list event can still fill the view.
        /// </summary>
        private bool videosLoaded;

        public BrowseVideosPresenter(IBrowseVideosView view) {
            this.View = view;

            this.View.Activated += this.View_Activated;
            this.View.Deactivated += this.View_Deactivated;
            this.View.Disposed += this.View_Disposed;
            this.View.NavigateBack += this.View_NavigateBack;
            this.View.Play += this.View_Play;
        }

        private IBrowseVideosView View { get; set; }

        [ServiceDependency]
        IVideoDownloadService VideoDownloadService { get; set; }

        /// <summary>
        /// A null list yields an empty display rather than an error, and still counts as loaded.
        /// Sorting uses the default string order on Description, so titles "Brakes" and "Axles"
        /// come out as Axles, then Brakes.
        /// </summary>
        void ShowVideos(List<TutorialVideo> videos) {
            this.videosLoaded = true;

            var videoItems = new List<VideoItem>();
            if (videos != null) {
                // Sort the list
                var sortedVideos = videos.OrderBy(o => o.Description).ToList();

                foreach (TutorialVideo video in sortedVideos) {
                    videoItems.Add(new VideoItem(videoPath: video.LocalPath, title: video.Description, modifiedDate: video.ModifiedDate));
                }
            }
            this.View.DisplayVideos(videoItems);
        }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e) {
            this.VideoDownloadService.VideoDownloaded += this.VideoDownloadService_VideoDownloaded;
            this.VideoDownloadService.VideoListAvailable += this.VideoDownloadService_VideoListAvailable;
            // Idle or Succeeded with zero videos shows the connection error, and Running with zero
            // shows the searching message. Failed shows whatever list the service holds, possibly
            // empty.
            if (!this.videosLoaded) {
                switch (this.VideoDownloadService.RefreshState) {
                case RefreshState.Idle:
                case RefreshState.Succeeded:
                    if (this.VideoDownloadService.Videos.Count > 0) {
                        this.ShowVideos(this.VideoDownloadService.Videos);
                    }
                    else {
                        this.View.DisplayErrorMessage(Strings.CouldNotConnectToServer);
                    }
                    break;
                case RefreshState.Running:
                    if (this.VideoDownloadService.Videos.Count > 0) {
                        this.ShowVideos(this.VideoDownloadService.Videos);
                    }
                    else {
                        this.View.DisplayErrorMessage(Strings.SearchingForVideos);
                    }
                    break;
                case RefreshState.Failed:
                    this.ShowVideos(this.VideoDownloadService.Videos);
                    break;
                default:
                    break;
                }
            }
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e) {
            this.VideoDownloadService.VideoDownloaded -= this.VideoDownloadService_VideoDownloaded;
            this.VideoDownloadService.VideoListAvailable -= this.VideoDownloadService_VideoListAvailable;
        }

        private void View_Disposed(object sender, EventArgs e) {
            RootWorkItem.Items.Remove(this);
        }

        private void View_NavigateBack(object sender, EventArgs e) {
            ApplicationController.NavigateBack();
        }

        private void View_Play(object sender, GenericEventArgs<VideoItem> e) {
            ApplicationController.NavigateTo("VideoPlayer", e.Value.Path);
        }

        private void VideoDownloadService_VideoDownloaded(object sender,
                                                          GenericEventArgs<Common.TutorialVideo> e) {
            // Goes through RootWorkItem.Invoke, as the other presenters do with results from pool
            // threads; the downloaded video reaches UpdateVideo as a new VideoItem.
            RootWorkItem.Invoke(new Action(() => {
                this.View.UpdateVideo(new VideoItem(e.Value.LocalPath, e.Value.Description,
                                                    e.Value.ModifiedDate));
            }));
        }

        private void VideoDownloadService_VideoListAvailable(object sender, EventArgs e) {
            RootWorkItem.Invoke(new Action(() => {
                // The flag is checked inside the invoked action, so a list already shown by
                // activation is not redrawn.
                if (!this.videosLoaded) {
                    this.ShowVideos(this.VideoDownloadService.Videos);
                }
            }));
        }
    }
}
