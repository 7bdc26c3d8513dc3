using System;
using System.Drawing;

namespace Dorvodor.IQ.Graph
{
	/// <summary>
	/// Represents a customizable object drawn on a <see cref="GraphArea"/>.
	/// </summary>
	public abstract class GraphObject
	{
		#region Fields

		private Location location;
		private bool visible;
		/// <summary>
		/// Set by the owning area. Draw and GetDrawBounds use it without a null check, so it must
		/// be assigned before drawing.
		/// </summary>
		internal GraphArea graphArea;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Returns an inherited <see cref="GraphObject"/>.
		/// </summary>
		/// <returns>A <see cref="GraphObject"/>.</returns>
		public GraphObject()
		{
			this.location = new Location();
			this.visible = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="Location"/> of this <see cref="GraphObject"/>.
		/// </summary>
		public Location Location
		{
			get { return this.location; }
		}

		/// <summary>
		/// Gets or sets whether this <see cref="GraphObject"/> is visible.
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Draws this <see cref="GraphObject"/> on the control.
		/// </summary>
		/// <param name="graphics">The <see cref="Graphics"/> used to draw the control.</param>
		public void Draw(Graphics graphics)
		{
			if (!this.visible)
			{
				return;
			}

			bool draw = false;
			// The clip is replaced below according to the coordinate type and restored at the end,
			// so later drawing on the same Graphics sees the caller's clip.
			Region clip = graphics.Clip;
			Rectangle bounds = this.GetDrawBounds();
			
			// Any other coordinate type leaves draw false and the clip untouched, so nothing is
			// drawn.
			switch (this.location.CoordinateType)
			{
				case CoordinateType.PlotAreaFraction:

					graphics.Clip = new Region(this.graphArea.PlotBounds);

					draw = this.graphArea.PlotBounds.IntersectsWith(bounds);
					break;

				case CoordinateType.GraphAreaFraction:

					graphics.Clip = new Region(this.graphArea.Bounds);

					draw = this.graphArea.Bounds.IntersectsWith(bounds);
					break;

				// Axis-scaled objects are clipped to the plot area, like plot-area fractions. Only
				// graph-area fractions may draw outside the plot bounds.
				case CoordinateType.AxisXYScale:

					graphics.Clip = new Region(this.graphArea.PlotBounds);

					draw = this.graphArea.PlotBounds.IntersectsWith(bounds);
					break;
			}

			if (draw)
			{
				this.OnDraw(graphics, bounds);
			}

			graphics.Clip = clip;
		}

		/// <summary>
		/// Draws this <see cref="GraphObject"/> on the control.
		/// </summary>
		/// <param name="graphics">The <see cref="Graphics"/> used to draw the control.</param>
		/// <param name="bounds">The bounds of the area to draw within.</param>
		protected virtual void OnDraw(Graphics graphics, Rectangle bounds)
		{

		}

		/// <summary>
		/// Returns the <see cref="Rectangle"/> of the area to draw within given the <see cref="Location"/> of this <see cref="GraphObject"/>.
		/// </summary>
		/// <returns>A <see cref="Rectangle"/>.</returns>
		private Rectangle GetDrawBounds()
		{
			//
			// Get the upper left point (x1, y1) representing the bounds of the object.
			//
			Point point1 = this.graphArea.GeneralTransform(this.location.X, this.location.Y, this.location.CoordinateType);

			//
			// Get the lower right point, given the upper left point and the width and height of the location. If width and height are negative, this.graphArea.GeneralTransform will transform to (x2, y2) where (x2, y2) is above (x1, y1).
			//
			Point point2 = this.graphArea.GeneralTransform(this.location.X + this.location.Width, this.location.Y + this.location.Height, this.location.CoordinateType);

			// In AxisXYScale a positive Height runs up the screen, so the top edge is the smaller Y.
			Rectangle result = new Rectangle(point1.X, Math.Min(point1.Y, point2.Y), Math.Abs(point2.X - point1.X), Math.Abs(point2.Y - point1.Y));
			// RectangleToClient treats its input as screen coordinates and returns LineGraph
			// client coordinates. For example, points (10, 50) and (40, 20) give a rectangle at
			// (10, 20) sized 30 by 30 before this conversion.
			result = this.graphArea.lineGraph.RectangleToClient(result);
			return result;
		}

		#endregion
	}
}
