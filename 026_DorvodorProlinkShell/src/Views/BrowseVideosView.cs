/*
 * Shows a list of tutorial videos and lets the user play the selected one. Each row stores its
 * VideoItem in Tag. A caller loads the rows with DisplayVideos, replaces single entries with
 * UpdateVideo, and covers the list with text through DisplayErrorMessage. Play is enabled only
 * while the selected row's video has a non-empty path. Rows without a path get a cloud image in
 * their second column. Clicking Play raises the Play event with the selected VideoItem, and Back
 * asks for backward navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.TouchControls;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using ContentAlignment = Dorvodor.CE.Drawing.ContentAlignmentEx;
using DrawMode = Dorvodor.CE.Windows.Forms.DrawMode;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;

namespace Dorvodor.Prolink.Shell.Views
{
	public class BrowseVideosView : ProlinkView, IBrowseVideosView
	{
		private IContainer components;
		private ProlinkBackButton buttonBack;
		private Label labelTitle;
		private ProlinkButton buttonPlay;
		private ProlinkList prolinkListVideos;
		private ProlinkLabel labelNote;
		private ProlinkLabel labelErrorMessage;
		private ProlinkListColumnHeader prolinkListColumnHeader1;
		private ProlinkListColumnHeader prolinkListColumnHeader2;
		private AlphaImage alphaImageCloudBlack;
		private AlphaImage alphaImageCloudWhite;
		private EventHandler<GenericEventArgs<VideoItem>> playHandler;

		/// <summary>
		/// The cloud images are not owned by components, so they are released here on their own.
		/// They stay null on Win32NT, hence the null checks.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (alphaImageCloudBlack != null)
				{
					alphaImageCloudBlack.Dispose();
				}
				if (alphaImageCloudWhite != null)
				{
					alphaImageCloudWhite.Dispose();
				}
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
			this.labelTitle = new System.Windows.Forms.Label();
			this.buttonPlay = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.prolinkListVideos = new Dorvodor.Prolink.Controls.ProlinkList();
			this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
			this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
			this.labelNote = new Dorvodor.Prolink.Controls.ProlinkLabel();
			this.labelErrorMessage = new Dorvodor.Prolink.Controls.ProlinkLabel();
			this.SuspendLayout();
			this.buttonBack.Anchor = ((AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buttonBack.Location = new System.Drawing.Point(20, 502);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(48, 48);
			this.buttonBack.TabIndex = 1;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14f, System.Drawing.FontStyle.Regular);
			this.labelTitle.Location = new System.Drawing.Point(40, 60);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(221, 24);
			this.labelTitle.Text = "Tutorial Videos";
			this.buttonPlay.Anchor = ((AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buttonPlay.Location = new System.Drawing.Point(640, 502);
			this.buttonPlay.Name = "buttonPlay";
			this.buttonPlay.Size = new System.Drawing.Size(140, 48);
			this.buttonPlay.TabIndex = 2;
			this.buttonPlay.Text = "Play";
			this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
			this.prolinkListVideos.Anchor = ((AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom));
			this.prolinkListVideos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prolinkListVideos.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] { this.prolinkListColumnHeader1, this.prolinkListColumnHeader2 });
			this.prolinkListVideos.DrawMode = DrawMode.OwnerDrawFixed;
			this.prolinkListVideos.HideSelection = false;
			this.prolinkListVideos.Location = new System.Drawing.Point(60, 100);
			this.prolinkListVideos.Name = "prolinkListVideos";
			this.prolinkListVideos.Size = new System.Drawing.Size(720, 360);
			this.prolinkListVideos.TabIndex = 0;
			this.prolinkListVideos.ValueMember = null;
			this.prolinkListVideos.SelectedIndexChanged += new System.EventHandler(this.prolinkListVideos_SelectedIndexChanged);
			this.prolinkListVideos.DrawSubItem += new Dorvodor.IQ.TouchControls.DrawTouchListSubItemEventHandler(this.prolinkListVideos_DrawSubItem);
			this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Regular);
			this.prolinkListColumnHeader1.Spring = true;
			this.prolinkListColumnHeader1.Text = "";
			this.prolinkListColumnHeader2.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Regular);
			this.prolinkListColumnHeader2.Text = "";
			this.prolinkListColumnHeader2.Width = 200;
			this.labelNote.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right));
			this.labelNote.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
			this.labelNote.Location = new System.Drawing.Point(267, 60);
			this.labelNote.Name = "labelNote";
			this.labelNote.Size = new System.Drawing.Size(513, 24);
			this.labelNote.TabIndex = 0;
			this.labelNote.Text = "Note: It is recommended that you use ear buds to listen to videos";
			this.labelNote.TextAlign = ContentAlignment.BottomRight;
			this.labelErrorMessage.Anchor = ((AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom));
			this.labelErrorMessage.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold);
			this.labelErrorMessage.Location = new System.Drawing.Point(61, 101);
			this.labelErrorMessage.Name = "labelErrorMessage";
			this.labelErrorMessage.Size = new System.Drawing.Size(718, 358);
			this.labelErrorMessage.TabIndex = 4;
			this.labelErrorMessage.TextAlign = ContentAlignment.MiddleCenter;
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.Controls.Add(this.labelNote);
			base.Controls.Add(this.buttonPlay);
			base.Controls.Add(this.buttonBack);
			base.Controls.Add(this.labelTitle);
			base.Controls.Add(this.labelErrorMessage);
			base.Controls.Add(this.prolinkListVideos);
			base.Name = "BrowseVideosView";
			this.ResumeLayout(false);
		}

		public BrowseVideosView()
		{
			InitializeComponent();
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				// The cloud images are loaded on the device, not in the desktop designer; drawing
				// a row without a local path needs them.
				alphaImageCloudBlack = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Cloud.png");
				alphaImageCloudWhite = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Cloud White.png");
			}
		}

		public override void OnActivated()
		{
			UpdateView();
			base.OnActivated();
		}

		/// <summary>
		/// Matches on Name rather than reference, so a newly built VideoItem with the same name
		/// finds its existing row. Returns the first match, or null if none matches.
		/// </summary>
		private Dorvodor.Prolink.Controls.ProlinkListItem FindItem(VideoItem video)
		{
			foreach (Dorvodor.Prolink.Controls.ProlinkListItem prolinkListItem in prolinkListVideos.Items)
			{
				VideoItem videoItem = prolinkListItem.Tag as VideoItem;
				if (videoItem != null && videoItem.Name == video.Name)
				{
					return prolinkListItem;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs after activation, a selection change, a reload and an item update, so the Play
		/// button always reflects the current selection's path.
		/// </summary>
		private void UpdateView()
		{
			bool enabled = false;
			if (prolinkListVideos.SelectedItem != null)
			{
				VideoItem videoItem = prolinkListVideos.SelectedItem.Tag as VideoItem;
				if (videoItem != null && !string.IsNullOrEmpty(videoItem.Path))
				{
					enabled = true;
				}
			}
			buttonPlay.Enabled = enabled;
		}

		private void buttonBack_Click(object sender, EventArgs e)
		{
			RaiseNavigateBack();
		}

		private void buttonPlay_Click(object sender, EventArgs e)
		{
			// Relies on UpdateView having disabled Play whenever no row is selected or its path is
			// empty.
			VideoItem video = prolinkListVideos.SelectedItem.Tag as VideoItem;
			if (playHandler != null)
			{
				playHandler(this, new GenericEventArgs<VideoItem>(video));
			}
		}

		private void prolinkListVideos_DrawSubItem(object sender, DrawTouchListSubItemEventArgs e)
		{
			// The default text drawing is kept, and the cloud is drawn in addition to it.
			e.DrawDefault = true;
			bool isSelected = (e.ItemState & DrawItemState.Selected) == DrawItemState.Selected;
			// The white image is used on the highlighted (selected) background and the black one
			// otherwise.
			AlphaImage alphaImage = isSelected ? alphaImageCloudWhite : alphaImageCloudBlack;
			Dorvodor.Prolink.Controls.ProlinkListItem prolinkListItem = prolinkListVideos.Items[e.ItemIndex];
			VideoItem videoItem = prolinkListItem.Tag as VideoItem;
			if (e.ColumnIndex == 1 && string.IsNullOrEmpty(videoItem.Path))
			{
				Rectangle bounds = e.Bounds;
				// Centers the image in the cell. For example, a 200x40 cell with a 32x24 image
				// places it at offset (84, 8).
				Rectangle rect = new Rectangle(bounds.X + (e.Bounds.Width - alphaImage.Width) / 2, e.Bounds.Y + (e.Bounds.Height - alphaImage.Height) / 2, alphaImage.Width, alphaImage.Height);
				alphaImage.Draw(e.Graphics, rect);
			}
		}

		private void prolinkListVideos_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateView();
		}

		public event EventHandler<GenericEventArgs<VideoItem>> Play
		{
			// Synchronized locks the instance, so concurrent subscribe and unsubscribe calls do
			// not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				playHandler = (EventHandler<GenericEventArgs<VideoItem>>)System.Delegate.Combine(playHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				playHandler = (EventHandler<GenericEventArgs<VideoItem>>)System.Delegate.Remove(playHandler, value);
			}
		}

		public void DisplayErrorMessage(string message)
		{
			labelErrorMessage.Text = message;
			labelErrorMessage.Visible = true;
		}

		public void DisplayVideos(IEnumerable<VideoItem> videos)
		{
			// Batches the clear and the adds into one redraw.
			prolinkListVideos.BeginUpdate();
			prolinkListVideos.Items.Clear();
			foreach (VideoItem video in videos)
			{
				Dorvodor.Prolink.Controls.ProlinkListItem prolinkListItem = new Dorvodor.Prolink.Controls.ProlinkListItem(video.Name);
				prolinkListItem.ShowSeparator = true;
				prolinkListItem.Tag = video;
				Dorvodor.Prolink.Controls.ProlinkListItem prolinkListItem2 = prolinkListItem;
				// The empty sub item creates the second column cell that the draw handler fills
				// with the cloud.
				prolinkListItem2.SubItems.Add(string.Empty);
				prolinkListVideos.Items.Add(prolinkListItem2);
			}
			prolinkListVideos.EndUpdate();
			// The error label occupies the same area as the list, so hiding it reveals the
			// reloaded rows.
			labelErrorMessage.Visible = false;
			UpdateView();
		}

		public void UpdateVideo(VideoItem video)
		{
			Dorvodor.Prolink.Controls.ProlinkListItem prolinkListItem = FindItem(video);
			if (prolinkListItem != null)
			{
				// Swapping the Tag lets a video that has just gained or lost its path redraw
				// without its cloud or with it. UpdateView then re-evaluates whether Play is
				// enabled.
				prolinkListItem.Tag = video;
				prolinkListItem.UpdateItem();
				UpdateView();
			}
		}
	}
}
