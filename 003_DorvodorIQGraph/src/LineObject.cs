using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.IQ.Graph
{
	public class LineObject : GraphObject
	{
        /// <summary>
        /// Stores the end point as a width and height relative to the start, so (1,2) to (4,6)
        /// gives Width 3 and Height 4; these can be negative.
        /// </summary>
        public LineObject(Color color, double x1, double y1, double x2, double y2)
        {
            Color = color;
            Location.X = x1;
            Location.Y = y1;
            Location.Width = x2 - x1;
            Location.Height = y2 - y1;
            lineWidth = 1;
        }

        private Color color;
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        private float lineWidth;
        public float LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        protected override void OnDraw(Graphics graphics, Rectangle bounds)
        {
            // The pen is disposed in the finally block so a failed draw cannot leak it.
            Pen pen = new Pen(color, lineWidth);
            try
            {
                // Draws corner to corner of the bounds, which maps the stored start and end points
                // onto the screen.
                // In AxisXYScale Y grows upward, so a positive Height rises from the lower-left corner.
                if ((Location.CoordinateType == CoordinateType.AxisXYScale) == (Location.Height > 0))
                    graphics.DrawLine(pen, bounds.X, bounds.Bottom, bounds.Right, bounds.Y);
                else
                    graphics.DrawLine(pen, bounds.X, bounds.Y, bounds.Right, bounds.Bottom);
            }
            finally
            {
                pen.Dispose();
            }

            base.OnDraw(graphics, bounds);
        }
	}
}
