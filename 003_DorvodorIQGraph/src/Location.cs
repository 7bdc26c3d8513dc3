/*
 * Describes a rectangle as x, y, width and height stored as doubles, plus a coordinate type saying
 * how those numbers are to be read. The default constructor leaves all four at zero and selects
 * PlotAreaFraction.
 */
using System.Drawing;

namespace Dorvodor.IQ.Graph
{
	public class Location
	{
		private double x;
		private double y;
		private double width;
		private double height;
		private CoordinateType coordinateType;

		public Location()
		{
			this.CoordinateType = CoordinateType.PlotAreaFraction;
		}

		public Location(double x, double y, double width, double height, CoordinateType coordinateType)
		{
			this.X = x;
			this.Y = y;
			this.Width = width;
			this.Height = height;
			this.CoordinateType = coordinateType;
		}

		public double X
		{
			get { return x; }
			set { x = value; }
		}

		public double Y
		{
			get { return y; }
			set { y = value; }
		}

		public double Width
		{
			get { return width; }
			set { width = value; }
		}

		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		public CoordinateType CoordinateType
		{
			get { return this.coordinateType; }
			set { this.coordinateType = value; }
		}

		public RectangleF Bounds
		{
			// Built fresh on each read, narrowing every double to float, so very large or very
			// fine values lose precision.
			get { return new RectangleF((float)x, (float)y, (float)width, (float)height); }
		}
	}
}
