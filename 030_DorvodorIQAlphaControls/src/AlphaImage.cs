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

        public int Width
        {
            get { return image.Width; }
        }

        public int Height
        {
            get { return image.Height; }
        }

        /// <summary>
        /// Loads an image (a PNG with its alpha channel) embedded in the calling assembly under the
        /// given manifest resource name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static AlphaImage CreateFromResource(string name)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
            using (System.IO.Stream stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    throw new ArgumentException("No resource " + name + " in " + assembly.GetName().Name, "name");
                }
                using (Image loaded = Image.FromStream(stream))
                {
                    return new AlphaImage(new Bitmap(loaded));
                }
            }
        }
    }
}
