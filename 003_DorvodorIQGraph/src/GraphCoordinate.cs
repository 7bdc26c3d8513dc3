/*
 * Declares enums for axis kind, graph area layout and coordinate systems.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dorvodor.IQ.Graph
{
	public enum AxisType
	{
		Linear,Text,
		Labeled = Text
	}
	public enum GraphAreaLayout
	{
        Auto,Manual,Horizontal = 3
	}
	public enum CoordinateType
	{
		PlotAreaFraction,GraphAreaFraction,AxisXYScale
	}

}
