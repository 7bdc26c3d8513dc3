using System;
using System.Drawing;

namespace Dorvodor.IQ.Graph
{
	/// <summary>
	/// Represents the label of an <see cref="Axis"/>.
	/// </summary>
	public class AxisLabel
	{
		#region Fields

		private Axis axis;
		private Color color;
		private Font font;
		private String text;
		/// <summary>
		/// Not set by the constructor, so a new label starts hidden until Visible is set to true.
		/// </summary>
		private bool visible;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Returns an <see cref="AxisLabel"/> given its associated <see cref="Axis"/>.
		/// </summary>
		/// <param name="axis">The <see cref="Axis"/> that this <see cref="AxisLabel"/> is associated with.</param>
		/// <returns>An <see cref="AxisLabel"/>.</returns>
		public AxisLabel(Axis axis)
		{
			this.axis = axis;
			this.color = System.Drawing.Color.Black;
			// Each label gets its own Font instance instead of sharing one between labels.
			this.font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
		}

		#endregion

		#region Properties
	
		/// <summary>
		/// Gets or sets the <see cref="Color"/> of this <see cref="AxisLabel"/>'s text.
		/// </summary>
		public Color Color
		{
			get { return this.color; }
			set
			{
				// The axis is refreshed only on an actual change. Color.Equals also compares
				// whether the color is named, so a named color and the same ARGB value count as
				// different and trigger an update.
				if (!this.color.Equals(value))
				{
					this.color = value;
					this.UpdateAxis();
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Font"/> of this <see cref="AxisLabel"/>'s text.
		/// </summary>
		public Font Font
		{
			get { return this.font; }
			set
			{
				// Font.Equals compares the font's properties, so assigning a new but identical
				// Font does not refresh the axis.
				if (!this.font.Equals(value))
				{
					this.font = value;
					this.UpdateAxis();
				}
			}
		}

		/// <summary>
		/// Gets or sets this <see cref="AxisLabel"/>'s text.
		/// </summary>
		public String Text
		{
			get 
			{
				// A null text reads back as an empty string, yet setting null after "" still
				// counts as a change and refreshes the axis.
				if (this.text == null)
				{
					return String.Empty;
				}

				return this.text;
			}
			set
			{
				if (this.text != value)
				{
					this.text = value;
					this.UpdateAxis();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether this <see cref="AxisLabel"/> is visible.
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
		/// Returns a <see cref="String"/> that represents this <see cref="AxisLabel"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents this <see cref="AxisLabel"/>.</returns>
		public override String ToString()
		{
			return String.Empty;
		}

		/// <summary>
		/// Updates the <see cref="GraphArea"/> associated with the <see cref="Axis"/> of this <see cref="AxisLabel"/>.
		/// </summary>
		private void UpdateAxis()
		{
			// Without an axis the new value is stored but nothing is redrawn.
			if (this.axis != null)
			{
				this.axis.Update();
			}
		}
		#endregion
	}
}
