// The device's media player without its decoder: this machine has no media decoder or playback
// device, so nothing is played. The control keeps a player's states as for a medium that
// holds no frames: OpenFile takes a file that exists (state Stopped, duration 0; a missing
// file leaves the player Null), Play runs to the end at once and stops, Seek is kept within
// the duration. State changes raise StateChanged and position changes raise MediaProgress.
using System;
using System.IO;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    public class PlayerControl : Control
    {
        private VideoPlayerState state = VideoPlayerState.Null;
        private TimeSpan duration;
        private TimeSpan position;
        private int volume;

        public event EventHandler<ProgressEventArgs> MediaProgress;
        public event EventHandler StateChanged;

        public VideoPlayerState State
        {
            get { return state; }
        }

        public int Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        public TimeSpan GetDuration()
        {
            return duration;
        }

        public void OpenFile(string fileName)
        {
            duration = TimeSpan.Zero;
            position = TimeSpan.Zero;
            SetState(File.Exists(fileName) ? VideoPlayerState.Stopped : VideoPlayerState.Null);
        }

        public void Pause()
        {
            if (state == VideoPlayerState.Playing)
                SetState(VideoPlayerState.Paused);
        }

        public void Play()
        {
            if (state == VideoPlayerState.Null)
                return;

            SetState(VideoPlayerState.Playing);
            // No frames are decoded, so playback reaches the end of the medium at once.
            SetPosition(duration);
            SetState(VideoPlayerState.Stopped);
        }

        public void Seek(TimeSpan time)
        {
            if (state == VideoPlayerState.Null)
                return;

            SetPosition(time < TimeSpan.Zero ? TimeSpan.Zero : (time > duration ? duration : time));
        }

        public void Stop()
        {
            if (state == VideoPlayerState.Playing || state == VideoPlayerState.Paused)
            {
                position = TimeSpan.Zero;
                SetState(VideoPlayerState.Stopped);
            }
        }

        protected virtual void OnMediaProgress(ProgressEventArgs e)
        {
            if (MediaProgress != null)
                MediaProgress(this, e);
        }

        protected virtual void OnStateChanged(EventArgs e)
        {
            if (StateChanged != null)
                StateChanged(this, e);
        }

        private void SetPosition(TimeSpan value)
        {
            position = value;
            OnMediaProgress(new ProgressEventArgs(position));
        }

        private void SetState(VideoPlayerState value)
        {
            if (state != value)
            {
                state = value;
                OnStateChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The position reached in the medium.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            private TimeSpan progress;

            public ProgressEventArgs(TimeSpan progress)
            {
                this.progress = progress;
            }

            public TimeSpan Progress
            {
                get { return progress; }
            }
        }
    }
}
