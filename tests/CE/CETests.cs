using System;
using System.Drawing;
using System.Threading;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Threading;
using Dorvodor.CE.Windows.Forms;
using Xunit;

namespace Dorvodor.Tests.CE
{
    public class CETests
    {
        [Fact]
        public void MutexEx_refuses_a_second_owner_of_a_name_until_the_first_lets_go()
        {
            // A unique name keeps test runs from sharing one system mutex.
            string name = "CETests" + Guid.NewGuid().ToString("N");
            bool firstCreated, secondCreated, againCreated;
            using (MutexEx first = new MutexEx(false, name, out firstCreated))
            {
                Assert.True(firstCreated);
                first.WaitOne();
                using (MutexEx second = new MutexEx(false, name, out secondCreated))
                {
                    // The name already exists, so the second handle opens the first one's mutex
                    // rather than creating a new one.
                    Assert.False(secondCreated);
                    Thread waiter = new Thread(() => { second.WaitOne(); second.ReleaseMutex(); });
                    waiter.Start();
                    // While the first handle owns the mutex, the waiter must still be blocked
                    // after 300 ms.
                    Assert.False(waiter.Join(300));
                    first.ReleaseMutex();
                    // The waiter releases what it took, so both handles end unowned before
                    // disposal.
                    Assert.True(waiter.Join(5000));
                }
            }
            // Once both handles are disposed, the name is gone and a fresh mutex is created.
            using (new MutexEx(false, name, out againCreated))
            {
                Assert.True(againCreated);
            }
        }

        private static Rectangle Ink(Bitmap bitmap)
        {
            // The bounds start inverted. With no dark pixel at all, the rectangle returned has a
            // negative width and height.
            int left = bitmap.Width, top = bitmap.Height, right = -1, bottom = -1;
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                        top = Math.Min(top, y);
                        bottom = Math.Max(bottom, y);
                    }
                }
            }
            // FromLTRB takes an exclusive right and bottom, hence the +1.
            return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        [Fact]
        public void TextRenderer_wraps_and_aligns_text_as_the_flags_say()
        {
            using (Bitmap bitmap = new Bitmap(200, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 10f))
            {
                const string text = "one two three four five six seven";
                Size line = TextRenderer.MeasureText(graphics, text, font, Size.Empty, TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
                // Half the single-line width forces at least one break.
                Size wrapped = TextRenderer.MeasureText(graphics, text, font, new Size(line.Width / 2, 0), TextFormatFlags.WordBreak);
                // Two pixels of slack allow for line spacing when wrapped.
                Assert.True(wrapped.Height >= 2 * line.Height - 2, wrapped + " vs " + line);
                Assert.True(wrapped.Width < line.Width);

                Rectangle bounds = new Rectangle(0, 0, 200, 100);
                graphics.Clear(Color.White);
                TextRenderer.DrawText(graphics, "Wide", font, bounds, Color.Black,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                graphics.Flush();
                Rectangle centred = Ink(bitmap);
                // The ink's centre must lie within 10 pixels of the box centre (100, 50).
                Assert.InRange(centred.Left + centred.Width / 2, 90, 110);
                Assert.InRange(centred.Top + centred.Height / 2, 40, 60);

                graphics.Clear(Color.White);
                TextRenderer.DrawText(graphics, "Wide", font, bounds, Color.Black, TextFormatFlags.Right | TextFormatFlags.Bottom | TextFormatFlags.SingleLine);
                graphics.Flush();
                Rectangle corner = Ink(bitmap);
                Assert.InRange(corner.Right, 180, 200);
                Assert.InRange(corner.Bottom, 80, 100);
            }
        }

        [Fact]
        public void GetTextSizeToFit_shrinks_the_font_only_until_the_text_fits_within_the_margins()
        {
            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 20f))
            {
                Rectangle box = new Rectangle(0, 0, 100, 60);
                // "1" already fits at 20, so the size comes back unchanged.
                Assert.Equal(20f, GraphicsEx.GetTextSizeToFit(graphics, "1", font, box, ContentAlignmentEx.MiddleCenter, 6));

                float size = GraphicsEx.GetTextSizeToFit(graphics, "1234567890.5", font, box, ContentAlignmentEx.MiddleCenter, 6);
                Assert.True(size < 20f);
                using (Font fitted = new Font(font.Name, size, font.Style))
                using (Font larger = new Font(font.Name, size + 1f, font.Style))
                {
                    // A margin of 6 on each side leaves 100 - 12 = 88 pixels. The fitted size must
                    // fit, and one point more must not.
                    Assert.True(TextRenderer.MeasureText(graphics, "1234567890.5", fitted).Width <= box.Width - 12);
                    Assert.True(TextRenderer.MeasureText(graphics, "1234567890.5", larger).Width > box.Width - 12);
                }
            }
        }
    }
}
