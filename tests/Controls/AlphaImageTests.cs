using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Xunit;

namespace Dorvodor.Tests.Controls
{
    public class AlphaImageTests
    {
        /// <summary>
        /// HalfRed.png, embedded in this assembly: 4 by 4 pixels of red at half opacity.
        /// </summary>
        private const string HalfRed = "Dorvodor.Tests.Controls.HalfRed.png";

        private class BluePanel : AlphaPanel
        {
            /// <summary>
            /// The panel paints solid blue, which is what a child shows through its transparent
            /// pixels.
            /// </summary>
            protected override void OnDraw(PaintEventArgs e)
            {
                e.Graphics.Clear(Color.Blue);
            }
        }

        private class PaintablePictureBox : AlphaPictureBox
        {
            public void PaintTo(Graphics graphics)
            {
                PaintEventArgs e = new PaintEventArgs(graphics, ClientRectangle);
                // The background is painted first, then the image over it, as a real paint does.
                OnPaintBackground(e);
                OnPaint(e);
            }
        }

        [Fact]
        public void Loads_an_embedded_png_by_name_and_blends_it_over_the_target()
        {
            using (AlphaImage image = AlphaImage.CreateFromResource(HalfRed))
            using (Bitmap bitmap = new Bitmap(4, 4))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Assert.Equal(4, image.Width);
                Assert.Equal(4, image.Height);
                graphics.Clear(Color.White);
                image.Draw(graphics, new Rectangle(0, 0, 4, 4));

                Color pixel = bitmap.GetPixel(2, 2);
                Assert.Equal(255, pixel.R);
                // Half-opacity red over white leaves green and blue near 255 / 2, about 128.
                Assert.InRange(pixel.G, 120, 135);
                Assert.InRange(pixel.B, 120, 135);
            }
            // A name with no embedded resource throws instead of returning null.
            Assert.Throws<ArgumentException>(() => AlphaImage.CreateFromResource("Dorvodor.Tests.Controls.Missing.png"));
        }

        [Fact]
        public void A_picture_box_on_an_alpha_panel_shows_the_panel_through_its_image()
        {
            using (BluePanel panel = new BluePanel { Size = new Size(20, 20) })
            using (PaintablePictureBox pictureBox = new PaintablePictureBox { Location = new Point(8, 8), Size = new Size(4, 4) })
            using (Bitmap bitmap = new Bitmap(4, 4))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The box is added to the panel before painting, so its background comes from the
                // panel.
                panel.Controls.Add(pictureBox);
                pictureBox.Image = AlphaImage.CreateFromResource(HalfRed);
                pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox.PaintTo(graphics);

                Color pixel = bitmap.GetPixel(1, 1);
                // Half-opacity red over blue gives red and blue near 128 and no green.
                Assert.InRange(pixel.R, 120, 135);
                Assert.Equal(0, pixel.G);
                Assert.InRange(pixel.B, 120, 135);
            }
        }
    }
}
