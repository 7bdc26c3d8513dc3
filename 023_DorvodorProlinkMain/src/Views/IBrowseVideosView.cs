using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main.Entities;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view that allows a user to browse videos and select
    /// one to play.
    /// </summary>
    public interface IBrowseVideosView : IProlinkView
    {
        /// <summary>
        /// Event fired when a user chooses to play a video
        /// </summary>
        event EventHandler<GenericEventArgs<VideoItem>> Play;

        /// <summary>
        /// Displays an error message
        /// </summary>
        /// <param name="message">The message to display</param>
        void DisplayErrorMessage(string message);

        /// <summary>
        /// Displays the videos
        /// </summary>
        /// <param name="videos">The videos to display</param>
        void DisplayVideos(IEnumerable<VideoItem> videos);

        /// <summary>
        /// Updates an item in the video list.
        /// </summary>
        /// <param name="video">The video to update</param>
        void UpdateVideo(VideoItem video);
    }
}
