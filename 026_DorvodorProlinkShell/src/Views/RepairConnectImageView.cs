/*
 * Shows one image of a series, either a raster image in the touch viewer or an SVG document in the
 * SVG control, and hides whichever is not in use. displayMode records which control is active, and
 * the zoom handlers and GetImage act on that control. UpdateView recomputes previous/next
 * visibility, zoom button enablement and the caption; it runs after every change of image, zoom,
 * count, number or description. Moving between images, printing and full screen are only raised as
 * events, so the subscriber must load the new image and set ImageNumber.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
	public partial class RepairConnectImageView : ProlinkView, IRepairConnectImageView, IButtonSupport
	{
		/// <summary>
		/// Each zoom click multiplies or divides the current zoom by this, so two clicks in from
		/// 1.0 give 1.2 and then 1.44.
		/// </summary>
		private const float ZoomFactor = 1.2f;
		/// <summary>
		/// SVG content is exported to this file and read back as a bitmap. Each export reuses the
		/// same path.
		/// </summary>
		private const string ExportImagePath = @"\Windows\export.png";

		/// <summary>
		/// Starts as Image, the enum's zero value, until ShowSvg switches it.
		/// </summary>
		private DisplayMode displayMode;
		private int imageCount;
		/// <summary>
		/// Treated as 1-based: with imageCount 3, number 1 hides Previous and shows Next, and
		/// number 3 shows Previous and hides Next.
		/// </summary>
		private int imageNumber;
		private string imageDescription;

		public RepairConnectImageView()
		{
			InitializeComponent();
			this.esvgControl1.Border = 0;
			this.esvgControl1.PanMode = true;
			this.esvgControl1.Popup = false;
		}

		private void OnPrint()
		{
			var ps = this.Print;
			if (ps != null)
				ps(this, EventArgs.Empty);
		}

		private void OnViewFullScreen()
		{
			var ps = this.ViewFullScreen;
			if (ps != null)
				ps(this, EventArgs.Empty);
		}

		private void UpdateView()
		{
			this.buttonPrevious.Visible = this.imageCount > 1 && this.imageNumber > 1;
			this.buttonNext.Visible = this.imageCount > 1 && this.imageNumber < this.imageCount;

			if (this.displayMode == DisplayMode.Image)
			{
				// The limits are checked before each step, so zoom can pass them once: 9.5 × 1.2 =
				// 11.4, after which zoom-in is disabled. With no image loaded, both zoom buttons
				// are disabled.
				this.buttonZoomIn.Enabled = (this.touchImageViewer1.Image != null && this.touchImageViewer1.ZoomFactor < 10);
				this.buttonZoomOut.Enabled = (this.touchImageViewer1.Image != null && this.touchImageViewer1.ZoomFactor > 0.1);
			}
			else if (this.displayMode == DisplayMode.Svg)
			{
				this.buttonZoomIn.Enabled = (this.esvgControl1.Zoom < 10);
				this.buttonZoomOut.Enabled = (this.esvgControl1.Zoom > 0.1);
			}

			// With more than one image, the caption combines the number, the count and the
			// description through the shared format string. With a single image, or a count of
			// zero, it shows only the description.
			if (this.imageCount > 1)
			{
				this.labelDescription.Text = string.Format(Strings.RepairConnectImageCaption, this.imageNumber, this.imageCount, this.imageDescription);
			}
			else
			{
				this.labelDescription.Text = this.imageDescription;
			}
		}

		private void buttonPrevious_Click(object sender, EventArgs e)
		{
			var ps = this.ShowPreviousImage;
			if (ps != null)
			{
				ps(this, EventArgs.Empty);
			}
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			var ps = this.ShowNextImage;
			if (ps != null)
			{
				ps(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Any mode other than Image is sent to the SVG control. UpdateView then re-checks the zoom
		/// limits against the new value.
		/// </summary>
		private void buttonZoomOut_Click(object sender, EventArgs e)
		{
			if (this.displayMode == DisplayMode.Image)
			{
				this.touchImageViewer1.ZoomFactor /= ZoomFactor;
			}
			else
			{
				this.esvgControl1.Zoom /= ZoomFactor;
			}

			this.UpdateView();
		}

		private void buttonZoomIn_Click(object sender, EventArgs e)
		{
			if (this.displayMode == DisplayMode.Image)
			{
				this.touchImageViewer1.ZoomFactor *= ZoomFactor;
			}
			else
			{
				this.esvgControl1.Zoom *= ZoomFactor;
			}

			this.UpdateView();
		}

		public event EventHandler Print;
		public event EventHandler ShowNextImage;
		public event EventHandler ShowPreviousImage;
		public event EventHandler ViewFullScreen;

		/// <summary>
		/// Each setter refreshes the view immediately, so setting count, number and description in
		/// turn redraws three times.
		/// </summary>
		public int ImageCount { get { return this.imageCount; } set { this.imageCount = value; this.UpdateView(); } }
		public int ImageNumber { get { return this.imageNumber; } set { this.imageNumber = value; this.UpdateView(); } }
		public string ImageDescription { get { return this.imageDescription; } set { this.imageDescription = value; this.UpdateView(); } }

		/// <summary>
		/// In Svg mode the visible area of the control is exported to ExportImagePath and loaded as
		/// a new Bitmap. A failed export returns null.
		/// </summary>
		public Bitmap GetImage()
		{
			switch (this.displayMode)
			{
				case DisplayMode.Image:
					return (Bitmap)this.touchImageViewer1.Image;
				case DisplayMode.Svg:
					if (this.esvgControl1.ExportImage(0, 0, this.esvgControl1.Width, this.esvgControl1.Height, ExportImagePath, 0))
					{
						return new Bitmap(ExportImagePath);
					}
					break;
			}
			return null;
		}

		/// <summary>
		/// FitImage runs after the image is assigned, so the zoom is reset to fit the new picture
		/// before UpdateView checks the zoom limits.
		/// </summary>
		public void ShowImage(Image image)
		{
			this.displayMode = DisplayMode.Image;
			this.touchImageViewer1.Visible = true;
			this.esvgControl1.Visible = false;
			this.touchImageViewer1.Image = image;
			this.touchImageViewer1.FitImage();
			this.UpdateView();
		}

		/// <summary>
		/// data must not be null, because its Length is read. The document is zoomed to its
		/// viewport before UpdateView checks the zoom limits.
		/// </summary>
		public void ShowSvg(byte[] data)
		{
			this.displayMode = DisplayMode.Svg;
			this.touchImageViewer1.Visible = false;
			this.esvgControl1.Visible = true;
			this.esvgControl1.SetDocumentData(data, data.Length);
			this.esvgControl1.ZoomToViewPortAndCenter();
			this.UpdateView();
		}

		#region IButtonSupport

		/// <summary>
		/// True only when the workspace's active smart part comes after the first entry of
		/// SmartParts. Index 0, a part that is not found (-1), or having no workspace all give
		/// false.
		/// </summary>
		public bool BackButtonVisible
		{
			get
			{
				if (this.Workspace != null)
				{
					List<OpenNETCF.IoC.UI.ISmartPart> parts = this.Workspace.SmartParts.ToList();
					int index = parts.IndexOf(this.Workspace.ActiveSmartPart);
					return (index > 0);
				}

				return false;
			}
		}

		/// <summary>
		/// Both buttons are always enabled; their actions only raise Print or ViewFullScreen for a
		/// subscriber to handle.
		/// </summary>
		public Action Button1Action { get { return this.OnPrint; } }
		public bool Button1Enabled { get { return true; } }
		public string Button1Text { get { return Strings.Print; } }
		public Action Button2Action { get { return this.OnViewFullScreen; } }
		public bool Button2Enabled { get { return true; } }
		public string Button2Text { get { return "View\r\nFull-Screen"; } }

		#endregion

		private enum DisplayMode
		{
			Image = 0,
			Svg = 1,
		}
	}
}
