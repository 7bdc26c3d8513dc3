using System.Drawing;
using Dorvodor.IQ.Graph;
using Xunit;

namespace Dorvodor.Tests.Graph
{
    public class LineGraphTests
    {
        [Fact]
        public void Draws_a_step_plot_of_its_points_to_a_bitmap()
        {
            using (LineGraph lineGraph = new LineGraph { BackColor = Color.White, Size = new Size(300, 200) })
            using (Bitmap bitmap = new Bitmap(300, 200))
            {
                GraphArea graphArea = new GraphArea { Bounds = new Rectangle(0, 0, 300, 200) };
                graphArea.AxesX.Add(new Axis { Minimum = 0, Maximum = 10 });
                Axis axisY = new Axis { Minimum = 0, Maximum = 10 };
                axisY.Label.Text = "Deviation";
                axisY.Label.Visible = true;
                graphArea.AxesY.Add(axisY);
                // A straight line would pass 5 at the middle. The step keeps the value 2 until the
                // next point at x 10.
                Plot plot = new Plot { Color = Color.Red, StepType = StepType.Right };
                plot.PlotPoints.Add(new PlotPoint(0, 2));
                plot.PlotPoints.Add(new PlotPoint(10, 8));
                graphArea.Plots.Add(plot);
                lineGraph.GraphAreas.Add(graphArea);

                Rectangle all = new Rectangle(0, 0, 300, 200);
                lineGraph.DrawToBitmap(bitmap, all, all);

                Rectangle plotBounds = graphArea.PlotBounds;
                int x = plotBounds.X + plotBounds.Width / 2;
                // The value 2 on a 0 to 10 axis lies 20% of the height up from the bottom. The row
                // above is also checked in case of rounding.
                int y2 = plotBounds.Bottom - (int)(plotBounds.Height * 0.2f);
                Assert.True(IsRed(bitmap.GetPixel(x, y2)) || IsRed(bitmap.GetPixel(x, y2 - 1)));
                // The middle height is where a sloped line would cross, so red there would mean
                // the step was ignored.
                Assert.False(IsRed(bitmap.GetPixel(x, plotBounds.Y + plotBounds.Height / 2)));
            }
        }

        [Fact]
        public void A_line_object_on_the_axis_scale_is_drawn_where_its_values_are_plotted()
        {
            using (LineGraph lineGraph = new LineGraph { BackColor = Color.White, Size = new Size(300, 200) })
            using (Bitmap bitmap = new Bitmap(300, 200))
            {
                GraphArea graphArea = new GraphArea { Bounds = new Rectangle(0, 0, 300, 200) };
                graphArea.AxesX.Add(new Axis { Minimum = 0, Maximum = 10 });
                graphArea.AxesY.Add(new Axis { Minimum = 0, Maximum = 10 });
                LineObject line = new LineObject(Color.Red, 0, 1, 10, 3);
                // With this coordinate type the line's ends are placed on the 0 to 10 axis values.
                line.Location.CoordinateType = CoordinateType.AxisXYScale;
                graphArea.GraphObjects.Add(line);
                lineGraph.GraphAreas.Add(graphArea);

                Rectangle all = new Rectangle(0, 0, 300, 200);
                lineGraph.DrawToBitmap(bitmap, all, all);

                // A quarter of the way along, the line is at 1.5: 15% of the height up from the bottom.
                Rectangle plotBounds = graphArea.PlotBounds;
                int x = plotBounds.X + plotBounds.Width / 4;
                // Bottom is one past the last pixel row, hence the extra - 1.
                int y = plotBounds.Bottom - 1 - (int)(plotBounds.Height * 0.15f);
                Assert.True(IsRedNear(bitmap, x, y));
                // The mirror point 15% down from the top checks that the y axis is not drawn
                // upside down.
                Assert.False(IsRedNear(bitmap, x, plotBounds.Y + (int)(plotBounds.Height * 0.15f)));
            }
        }

        [Fact]
        public void Shrinking_to_zero_height_does_not_throw()
        {
            using (LineGraph lineGraph = new LineGraph { Size = new Size(300, 200) })
            {
                // A zero height in between may leave no room to plot. The test only checks that
                // nothing throws and that the height comes back.
                lineGraph.Height = 0;
                lineGraph.Height = 100;
                Assert.Equal(100, lineGraph.Height);
            }
        }

        private static bool IsRedNear(Bitmap bitmap, int x, int y)
        {
            // A band of 3 pixels either side allows for line width and rounding.
            for (int dy = -3; dy <= 3; dy++)
            {
                if (IsRed(bitmap.GetPixel(x, y + dy)))
                    return true;
            }
            return false;
        }

        private static bool IsRed(Color color)
        {
            // Loose thresholds also accept the blended reds at a line's edges.
            return color.R > 200 && color.G < 100 && color.B < 100;
        }
    }
}
