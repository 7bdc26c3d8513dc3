/*
 * Plays one video file in a WinForms view, showing elapsed and total time on a playback bar and
 * setting volume from a track bar. LoadVideo opens the file, fits the player to the video's aspect
 * ratio, sets the bar's range from the duration and starts playback. MediaProgress events then
 * move the bar, and StateChanged refreshes the pause/play button and navigates back once the state
 * becomes Null. LoadVideo and the progress handler share showHours and DurationScale, so the start
 * and end texts use the same format and units.
 */
using System;
using System.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Properties;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using System.Drawing;

namespace Dorvodor.Prolink.Shell.Views {
	public class VideoPlayerView : ProlinkView, IVideoPlayerView {
		/// <summary>
		/// Bar units per TimeSpan tick: 10000 ticks are one millisecond.
		/// </summary>
		private const int DurationScale = 10000;
		
		/// <summary>
		/// Height of the area in which LoadVideo centres the video vertically.
		/// </summary>
		private const int MaxVideoHeight = 456;

		#region Variables

		private System.ComponentModel.IContainer components;
		private ProlinkBackButton buttonBack;
		private VideoPlayerControl videoPlayerControl;
		private PictureBox pictureBoxVolumeLow;
		private PictureBox pictureBoxVolumeHigh;
		private ProlinkTrackBar prolinkTrackBarVolume;
		private AlphaImageButton buttonPausePlay;
		private PlaybackBar playbackBar;
		/// <summary>
		/// Set by LoadVideo when the duration reaches an hour, so the progress text matches the end
		/// text's format.
		/// </summary>
		private bool showHours;
    private AlphaImage alphaImagePlay;
    private AlphaImage alphaImagePause;
 
		#endregion

		#region UI Components Setup

		#region Dispose

		/// <summary>
		/// The two button images are owned here and nulled after disposal, so a second call skips
		/// them.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {                
				if (alphaImagePause != null) {
					alphaImagePause.Dispose();
					alphaImagePause = null;
				}
				if (alphaImagePlay != null) {
					alphaImagePlay.Dispose();
					alphaImagePlay = null;
				}
			}
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent() {
			this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
			this.videoPlayerControl = new Dorvodor.Prolink.Controls.VideoPlayerControl();
			this.pictureBoxVolumeLow = new System.Windows.Forms.PictureBox();
			this.pictureBoxVolumeHigh = new System.Windows.Forms.PictureBox();
			this.prolinkTrackBarVolume = new Dorvodor.Prolink.Controls.ProlinkTrackBar();
			this.buttonPausePlay = new Dorvodor.IQ.AlphaControls.AlphaImageButton();
			this.playbackBar = new Dorvodor.Prolink.Controls.PlaybackBar();
			this.SuspendLayout();
			// 
			// buttonBack
			// 
			this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonBack.Location = new System.Drawing.Point(20, 502);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(48, 48);
			this.buttonBack.TabIndex = 1;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// videoPlayerControl
			// 
			this.videoPlayerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.videoPlayerControl.Location = new System.Drawing.Point(0, 0);
			this.videoPlayerControl.Name = "videoPlayerControl";
			this.videoPlayerControl.Size = new System.Drawing.Size(800, MaxVideoHeight);
			this.videoPlayerControl.TabIndex = 0;
			this.videoPlayerControl.MediaProgress += new System.EventHandler<PlayerControl.ProgressEventArgs>(this.videoPlayerControl_MediaProgress);
			this.videoPlayerControl.StateChanged += new System.EventHandler(this.videoPlayerControl_StateChanged);
			// 
			// pictureBoxVolumeLow
			// 
			this.pictureBoxVolumeLow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxVolumeLow.Location = new System.Drawing.Point(561, 514);
			this.pictureBoxVolumeLow.Name = "pictureBoxVolumeLow";
			this.pictureBoxVolumeLow.Size = new System.Drawing.Size(24, 24);
			this.pictureBoxVolumeLow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// pictureBoxVolumeHigh
			// 
			this.pictureBoxVolumeHigh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxVolumeHigh.Location = new System.Drawing.Point(754, 514);
			this.pictureBoxVolumeHigh.Name = "pictureBoxVolumeHigh";
			this.pictureBoxVolumeHigh.Size = new System.Drawing.Size(24, 24);
			this.pictureBoxVolumeHigh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// prolinkTrackBarVolume
			// 
			this.prolinkTrackBarVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.prolinkTrackBarVolume.Location = new System.Drawing.Point(586, 513);
			this.prolinkTrackBarVolume.Maximum = 100;
			this.prolinkTrackBarVolume.Minimum = 60;
			this.prolinkTrackBarVolume.Name = "prolinkTrackBarVolume";
			this.prolinkTrackBarVolume.Size = new System.Drawing.Size(165, 26);
			this.prolinkTrackBarVolume.TabIndex = 11;
			this.prolinkTrackBarVolume.Value = 100;
			this.prolinkTrackBarVolume.ValueChanged += new System.EventHandler(this.prolinkTrackBarVolume_ValueChanged);
			// 
			// buttonPausePlay
			// 
			this.buttonPausePlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonPausePlay.Location = new System.Drawing.Point(376, 504);
			this.buttonPausePlay.Name = "buttonPausePlay";
			this.buttonPausePlay.Size = new System.Drawing.Size(48, 48);
			this.buttonPausePlay.TabIndex = 15;
			this.buttonPausePlay.Click += new System.EventHandler(this.buttonPausePlay_Click);
			// 
			// playbackBar
			// 
			this.playbackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.playbackBar.DrawThumb = false;
			this.playbackBar.EndText = "##";
			this.playbackBar.Location = new System.Drawing.Point(-6, 445);
			this.playbackBar.Name = "playbackBar";
			this.playbackBar.Size = new System.Drawing.Size(812, 46);
			this.playbackBar.StartText = "##";
			this.playbackBar.TabIndex = 19;
			this.playbackBar.UserCanChangeValue = false;
			this.playbackBar.ValueChangedByUser += new System.EventHandler(this.playbackBar_ValueChangedByUser);
			// 
			// VideoPlayerView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.buttonPausePlay);
			this.Controls.Add(this.prolinkTrackBarVolume);
			this.Controls.Add(this.pictureBoxVolumeHigh);
			this.Controls.Add(this.pictureBoxVolumeLow);
			this.Controls.Add(this.videoPlayerControl);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.playbackBar);
			this.Name = "VideoPlayerView";
			this.ResumeLayout(false);

		}

		#endregion

		#endregion

		#region Constructors

		#region VideoPlayerView

		public VideoPlayerView() {
			InitializeComponent();
			// The play and pause images are only loaded when the platform is not Win32NT.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT) {
        alphaImagePause = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.PauseBlue.png");
        alphaImagePlay = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.PlayBlue.png");
			}
			pictureBoxVolumeLow.Image = Resources.Volume_Low;
			pictureBoxVolumeHigh.Image = Resources.Volume_High;
		}

		#endregion

		#endregion

		#region Overridden Methods

		public override void OnActivated() {
			UpdateView();
			base.OnActivated();
		}

		/// <summary>
		/// Pausing here stops playback while the view is not active.
		/// </summary>
		public override void OnDeactivated() {
			videoPlayerControl.Pause();
			base.OnDeactivated();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Null and Stopped show the play image and Playing shows the pause image. Any other state
		/// keeps the current images, and Invalidate forces a repaint either way.
		/// </summary>
		private void UpdateView() {
			switch (videoPlayerControl.State) {
				case VideoPlayerState.Null:
				case VideoPlayerState.Stopped:
          buttonPausePlay.ActiveBackgroundImage = alphaImagePlay;
          buttonPausePlay.BackgroundImage = alphaImagePlay;
          buttonPausePlay.DisabledBackgroundImage = alphaImagePlay;
					break;
				case VideoPlayerState.Playing:
          buttonPausePlay.ActiveBackgroundImage = alphaImagePause;
          buttonPausePlay.BackgroundImage = alphaImagePause;
          buttonPausePlay.DisabledBackgroundImage = alphaImagePause;
					break;
			}
			buttonPausePlay.Invalidate();
		}

		#endregion

		#region Event Handlers

		#region ButtonBack_Click

		private void buttonBack_Click(object sender, EventArgs e) {
			RaiseNavigateBack();
		}

		#endregion

		#region ButtonPausePlay_Click

		/// <summary>
		/// In the Null state the last file is reloaded. videoFile is cleared first because
		/// LoadVideo returns early for the path it already holds. Any state other than Null or
		/// Stopped calls Pause.
		/// </summary>
		private void buttonPausePlay_Click(object sender, EventArgs e) {
			switch (videoPlayerControl.State) {
				case VideoPlayerState.Null:
					string file = videoFile;
					videoFile = null;
					LoadVideo(file);
					break;
				case VideoPlayerState.Stopped:
					videoPlayerControl.Play();
					break;
				default:
					videoPlayerControl.Pause();
					break;
			}
			UpdateView();
		}

		#endregion

		#region PlaybackBar_ValueChangedByUser

		private void playbackBar_ValueChangedByUser(object sender, EventArgs e) {
			// This reverses the scaling on line 273, so bar value 600,000 seeks to
			// 6,000,000,000 ticks.
			long value = (long) playbackBar.Value * DurationScale;
			videoPlayerControl.Seek(new TimeSpan(value));
		}
		#endregion

		#region ProlinkTrackBarVolume_ValueChanged

		/// <summary>
		/// The event carries the bar value (60 to 100), not the player volume.
		/// </summary>
		private void prolinkTrackBarVolume_ValueChanged(object sender, EventArgs e) {
			SetMediaVolume(prolinkTrackBarVolume.Value);
			if (this.MediaVolumeChanged != null) {
				this.MediaVolumeChanged(this, new OpenNETCF.IoC.GenericEventArgs<int>(prolinkTrackBarVolume.Value));
			}
		}

		#endregion

		#region VideoPlayerControl_MediaProgress

		private void videoPlayerControl_MediaProgress(object sender, PlayerControl.ProgressEventArgs e) {
			// DateTime is only used to format the span. 90 seconds formats as "01:30".
			var time = new DateTime(e.Progress.Ticks);
			if (showHours) {
				playbackBar.StartText = time.ToString("HH:mm:ss");
			} else {
				playbackBar.StartText = time.ToString("mm:ss");
			}
		  // Progress ticks are divided by DurationScale so they fit the int bar range. A 10-minute
		  // clip is 6,000,000,000 ticks, which becomes 600,000 (milliseconds) on the bar. int.MaxValue
		  // times 10000 ticks is about 24 days.
		  playbackBar.Value = (int) (e.Progress.Ticks / DurationScale);
		}

		#endregion

		#region VideoPlayerControl_StateChanged

		/// <summary>
		/// The button is refreshed before a Null state leaves the view.
		/// </summary>
		private void videoPlayerControl_StateChanged(object sender, EventArgs e) {
			UpdateView();
			if (videoPlayerControl.State == VideoPlayerState.Null) {
				this.RaiseNavigateBack();
			}
		}

		#endregion

		#endregion

		#region IVideoPlayerView Members

		public event EventHandler<OpenNETCF.IoC.GenericEventArgs<int>> MediaVolumeChanged;

		private string videoFile;
		
		public void LoadVideo(string video) {
			// Passing the already loaded path does nothing.
			if (videoFile == video) return;
			videoFile = video;
			videoPlayerControl.Stop();
			videoPlayerControl.OpenFile(video);

			// A 640x360 video gives 0.5625. At width 800 the height becomes 450, and Y is
			// (456-450)/2 = 3.
			var scale = (double)videoPlayerControl.VideoHeight/(double)videoPlayerControl.VideoWidth;
			videoPlayerControl.Height = (int)(scale * videoPlayerControl.Width);
			videoPlayerControl.Location = new Point(videoPlayerControl.Location.X,(MaxVideoHeight - videoPlayerControl.Height)/2);

			// This equals SetMediaVolume(100), but the track bar is not updated here.
			videoPlayerControl.Volume = 10000;
			var time = new DateTime(videoPlayerControl.GetDuration().Ticks);
			// A 1:05:00 duration shows "01:05:00". Anything under an hour shows minutes and
			// seconds.
			if (time.Hour > 0) {
				showHours = true;
				playbackBar.EndText = time.ToString("HH:mm:ss");
			} else {
				showHours = false;
				playbackBar.EndText = time.ToString("mm:ss");
			}
			playbackBar.StartText = null;
      // Same scale as the progress handler: 90 seconds is 900,000,000 ticks, which gives a maximum
      // of 90,000.
      playbackBar.Maximum = (int) (time.Ticks / DurationScale);
			videoPlayerControl.Play();
		}

		public void SetMediaVolume(int volume) {
      // Bar values 60 to 100 map to player volumes 6000 to 10000.
      videoPlayerControl.Volume = volume*100;
			prolinkTrackBarVolume.Value = volume;
		}

		#endregion
	}
}
