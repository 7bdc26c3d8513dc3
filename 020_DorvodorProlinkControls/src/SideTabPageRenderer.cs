/*
 * Paints a side tab page background in one call: it clears to white, picks an accent colour from
 * the tab type, then draws a 3-pixel edge bar on the right, a white-to-accent gradient strip, a
 * gray bar image stretched across the bottom and a 2-pixel accent border. Later steps paint over
 * earlier ones, so the order decides what shows where they overlap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Reflection;

using Dorvodor.CE.Drawing;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// Draws the background of a side tab page.
    /// </summary>
    public sealed class SideTabPageRenderer
    {
        /// <summary>
        /// The clear covers the whole drawing surface, not just bounds, and the border is drawn
        /// from origin 1,1 using only the size of bounds.
        /// </summary>
        public static void DrawSideTabPage(Graphics g, Rectangle bounds, TabType tabType)
        {
            // clear bounds
            g.Clear(Color.White);

            // The strip is 57 px wide and starts 60 px left of the right edge, so it stops 3 px
            // short, where the edge bar goes: for Right 240 the strip spans 180 to 237 and the bar
            // 237 to 240.
            Rectangle fileTabRect = new Rectangle(bounds.Right - 60, bounds.Y, 57, bounds.Height);

            //tab color lookup
            Color clr = Color.Empty;

            // Param and Test get their own colours; None, Event, Fault and any other value share
            // one colour.
            switch (tabType)
            {
                case TabType.None:
                    clr = Color.FromArgb(255, 65, 17);
                    break;
                case TabType.Event:
                    clr = Color.FromArgb(255, 65, 17);
                    break;
                case TabType.Fault:
                    clr = Color.FromArgb(255, 65, 17);
                    break;
                case TabType.Param:
                    clr = Color.FromArgb(255, 185, 50);
                    break;
                case TabType.Test:
                    clr = Color.FromArgb(102, 158, 255);
                    break;
                default:
                    clr = Color.FromArgb(255, 65, 17);
                    break;
            }

            //draw edge bar
            using (SolidBrush sb = new SolidBrush(clr))
            {
                g.FillRectangle(sb, bounds.Right - 3, bounds.Y, 3, bounds.Height);
            }

            //draw fading file tab
            GraphicsEx.DrawGradient(g, fileTabRect, Color.White, clr, FillDirection.Right);

            //draw gray bar graphic            
            Bitmap grayBar = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dorvodor.Prolink.Controls.Resources.GrayBar.png"));

            // The image is stretched into an 84 px high band along the bottom, from x 0 across
            // bounds.Width - 1 pixels.
            Rectangle targetRect = new Rectangle(0, bounds.Bottom - 84, bounds.Width - 1, 84);
            Rectangle graphicRect = new Rectangle(0, 0, grayBar.Width, grayBar.Height);

            g.DrawImage(grayBar, targetRect, graphicRect, GraphicsUnit.Pixel);
            grayBar.Dispose();

            //border
            using (Pen p = new Pen(clr, 2))
            {
                g.DrawRectangle(p, 1, 1, bounds.Width - 2, bounds.Height - 2);
            }
            
        }
    }
}
