/*
 * Event data handed to DrawPlot handlers: the Graphics to draw with, the plot, its target
 * rectangle and an index, all fixed at construction. DrawDefault is the only writable member; it
 * starts false, and handlers may set it for the code that raised the event to read back.
 */
using System;
using System.Drawing;

namespace Dorvodor.IQ.Graph
{
	public class DrawPlotEventArgs : EventArgs
	{
		private Graphics graphics;
		private Plot plot;
		private Rectangle bounds;
		private int index;
		private bool drawDefault;

		public DrawPlotEventArgs(Graphics graphics, Plot plot, Rectangle bounds, int index)
		{
			this.graphics = graphics;
			this.plot = plot;
			this.bounds = bounds;
			this.index = index;
		}

		public Rectangle Bounds
		{
			get { return bounds; }
		}

		public bool DrawDefault
		{
			get { return drawDefault; }
			set { drawDefault = value; }
		}

		public Graphics Graphics
		{
			get { return graphics; }
		}

		public int Index
		{
			get { return index; }
		}

		public Plot Plot
		{
			get { return plot; }
		}
	}
}
