/*
 * Graph object that paints a picture into its bounds. It uses an AlphaImage when one is set and
 * otherwise a plain Image scaled from its full size; with neither set, only the base drawing runs.
 * Dispose releases both images, so the object owns whatever images are assigned to it.
 */
using System;
using System.Drawing;

using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.IQ.Graph 
{
	public class ImageObject : GraphObject, IDisposable
	{
		private Image image;
		private AlphaImage alphaImage;

		public ImageObject()
		{
		}

		public ImageObject(Image image)
		{
			this.Image = image;
		}

		public ImageObject(AlphaImage alphaImage)
		{
			this.AlphaImage = alphaImage;
		}

		public Image Image
		{
			get { return this.image; }
			set { this.image = value; }
		}

		public AlphaImage AlphaImage
		{
			get { return this.alphaImage; }
			set { this.alphaImage = value; }
		}

		protected override void OnDraw(Graphics graphics, Rectangle bounds)
		{	
			// The alpha image wins when both are set; the plain image is only a fallback.
			if (this.alphaImage != null)
			{
				this.alphaImage.Draw(graphics, bounds);
			}
			else if (this.image != null)
			{
				// The source covers the whole image, so it is stretched or shrunk to fill bounds,
				// e.g. a 32 by 32 image into a 64 by 16 rectangle.
				Rectangle sourceRect = new Rectangle(0, 0, image.Width, image.Height);
				graphics.DrawImage(image, bounds, sourceRect, GraphicsUnit.Pixel);	
			}

			// Base drawing runs after the image, so anything it paints lands on top.
			base.OnDraw (graphics, bounds);
		}

		#region IDisposable Members

		public void Dispose()
		{
			GC.SuppressFinalize(this);

			if (this.image != null)
				this.image.Dispose();

			if (this.alphaImage != null)
				this.alphaImage.Dispose();
		}
		#endregion
	}
}
