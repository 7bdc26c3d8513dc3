using Dorvodor.IQ.Graph;
using System;
using System.Drawing;
namespace Dorvodor.IQ.Graph
{
	/// <summary>
	/// Represents grid lines of an <see cref="Axis"/>.
	/// </summary>
	public class Grid
	{
		#region Fields

		private double interval;
		private Color lineColor;
		private int lineWidth;
		/// <summary>
		/// Not set by the constructor, so grid lines default to not being placed between labels.
		/// </summary>
		private bool betweenLabels;
		private bool visible;
		private Axis axis;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Returns a <see cref="Grid"/> given its associated <see cref="Axis"/>.
		/// </summary>
		/// <param name="axis">The <see cref="Axis"/> that this <see cref="Grid"/> is associated with.</param>
		/// <returns>A <see cref="Grid"/>.</returns>
		public Grid(Axis axis)
		{
			this.axis = axis;
			this.lineColor = System.Drawing.Color.LightGray;
			this.lineWidth = 1;
			// Grid lines start hidden even though color and width have usable defaults.
			this.visible = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the physical distance of two grid lines from each other.
		/// </summary>
		public double Interval 
		{
			get
			{
				return this.interval;
			}
			set
			{
				// This is an exact double comparison. Any difference, however small, refreshes the
				// axis, and assigning NaN refreshes every time because NaN never equals itself.
				if (this.interval != value)
				{
					this.interval = value;
					this.UpdateAxis();
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets whether grid lines are placed between labels.
		/// </summary>
		public bool BetweenLabels
		{
			get
			{
				return this.betweenLabels;
			}
			set
			{
				if (this.betweenLabels != value)
				{
					this.betweenLabels = value;
					this.UpdateAxis();
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> of grid lines.
		/// </summary>
		public Color LineColor
		{
			get { return this.lineColor; }
			set
			{
				// Color inequality also compares whether the color is named, so Color.LightGray
				// and an equal ARGB value count as a change.
				if (this.lineColor != value)
				{
					this.lineColor = value;
					this.UpdateAxis();
				}
			}
		}

		/// <summary>
		/// Gets or sets the line width of grid lines.
		/// </summary>
		public int LineWidth
		{
			get { return this.lineWidth; }
			set
			{
				if (this.lineWidth != value)
				{
					// There is no range check, so zero or negative widths are stored as given.
					this.lineWidth = value;
					this.UpdateAxis();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether grid lines are visible.
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible != value)
				{
					this.visible = value;
					this.UpdateAxis();
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a <see cref="String"/> that represents this <see cref="Grid"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents this <see cref="Grid"/>.</returns>
		public override String ToString()
		{
			return String.Empty;
		}
						
		/// <summary>
		/// Update the <see cref="GraphArea"/> associated with the <see cref="Axis"/> of this <see cref="Grid"/>.
		/// </summary>
		protected void UpdateAxis()
		{
			if (this.axis != null)
			{
				this.axis.Update();
			}
		}

		#endregion
	}
}
