using System;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view that plays a video and controls its volume.
    /// </summary>
    public interface IVideoPlayerView : IProlinkView
    {
        /// <summary>
        /// Fired with the new volume when the user changes the media volume.
        /// </summary>
        event EventHandler<GenericEventArgs<int>> MediaVolumeChanged;


        /// <summary>
        /// Loads the given video into the player.
        /// </summary>
        void LoadVideo(string video);

        /// <summary>
        /// Sets the player volume to the given value.
        /// </summary>
        void SetMediaVolume(int volume);

    }
}
