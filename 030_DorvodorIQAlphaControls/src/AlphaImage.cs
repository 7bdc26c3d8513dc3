using System;
using System.Drawing;

namespace Dorvodor.IQ.AlphaControls
{
    /// <summary>
    /// An image with an alpha channel, drawn blended over what is already in the target.
    /// </summary>
    public class AlphaImage : IDisposable
    {
        private Image image;

        private AlphaImage(Image image)
        {
            this.image = image;
        }

        /// <summary>
        /// Draws the whole image stretched into bounds.
        /// </summary>
        public void Draw(Graphics graphics, Rectangle bounds)
        {
            graphics.DrawImage(image, bounds, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
        }

        public void Dispose()
        {
            if (image != null)
            {
                image.Dispose();
                image = null;
            }
        }
    }
}
