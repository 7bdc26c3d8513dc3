/*
 * Plays a video file in its view. Path must be set before the view is activated, and activation
 * loads that file and applies the media volume saved in settings. Each volume change from the view
 * is written to settings and saved at once, so the next activation starts at the last level.
 */
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System;
using System.Runtime.InteropServices;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class VideoPlayerPresenter
    {
        /// <summary>
        /// Wave-out volume functions imported from coredll.dll; in this class only waveOutSetVolume
        /// is called, with IntPtr.Zero as the device.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int waveOutGetVolume(IntPtr device, ref Int32 volume);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int waveOutSetVolume(IntPtr device, Int32 volume);

        public VideoPlayerPresenter(IVideoPlayerView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.MediaVolumeChanged += View_MediaVolumeChanged;
            View.NavigateBack += View_NavigateBack;
        }

        IVideoPlayerView View { get; set; }

        [ServiceDependency]
        Dorvodor.Prolink.Common.ISettings Settings { get; set; }

        public string Path { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Activating without a Path throws here instead of passing an empty file name to the
            // view.
            if (String.IsNullOrEmpty(Path))
                throw new InvalidOperationException("The path of the video file wasn't specified");

            // This sets the device wave-out level to 0xffff on both channels; the saved volume is then applied
            // through the view, and the value itself is not read back from here.
            waveOutSetVolume(IntPtr.Zero, unchecked((int)0xffffffff));

            View.LoadVideo(Path);
            View.SetMediaVolume(Settings.MediaVolume);
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_MediaVolumeChanged(object sender, GenericEventArgs<int> e)
        {
            Settings.MediaVolume = e.Value;
            Settings.Save();
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }
    }
}
