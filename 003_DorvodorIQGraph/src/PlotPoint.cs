/*
 * Value type for one data point as a pair of doubles, with value equality: Equals and the == and
 * != operators all compare X and Y exactly, and ToString formats both with the current culture.
 */
using System.Globalization;

namespace Dorvodor.IQ.Graph
{
	public struct PlotPoint
	{
		private double x;
		private double y;
		/// <summary>
		/// The origin point; IList.Clear in the point collection writes it into emptied slots.
		/// </summary>
		public static PlotPoint Empty = new PlotPoint(0, 0);

		public PlotPoint(double x, double y)
		{
			this.x = x;
			this.y = y;
		}
            
		public double X
		{
			get { return this.x; }
			set { this.x = value; }
		}

		public double Y
		{
			get { return this.y; }
			set { this.y = value; }
		}

		override public bool Equals(object obj)
		{
			if (!(obj is PlotPoint))
			{
				return false;
			}

			PlotPoint p = (PlotPoint)obj;
            
			// Exact comparison, so a point with a NaN coordinate never equals anything, not even
			// itself.
			return (p.X == X) && (p.Y == Y);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}


		/// <include file='doc\PlotPoint.uex' path='docs/doc[@for="PlotPoint.operator=="]/*' />
		public static bool operator ==(PlotPoint left, PlotPoint right)
		{
			return (left.X == right.X) && (left.Y == right.Y);
		}

		/// <include file='doc\PlotPoint.uex' path='docs/doc[@for="PlotPoint.operator!="]/*' />
		public static bool operator !=(PlotPoint left, PlotPoint right)
		{
			return !(left == right);
		}

		override public string ToString()
		{
			// For x 1.5 and y 2 this gives {X=1.5,Y=2} in a culture with a dot decimal separator,
			// and {X=1,5,Y=2} in a culture with a comma.
			return "{X=" + this.x.ToString(CultureInfo.CurrentCulture)
				+ ",Y=" + this.y.ToString(CultureInfo.CurrentCulture) + "}";
		}
	}
}
