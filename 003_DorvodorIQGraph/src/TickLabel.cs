using System;
using System.Drawing;

namespace Dorvodor.IQ.Graph
{
	/// <summary>
	/// Represents the tick labels of an <see cref="Axis"/>.
	/// </summary>
	public class TickLabel
	{
		#region Fields

		private Axis axis;
		private Color color;
		private Font font;
		private String format;
		private bool visible;
		
		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Returns a <see cref="TickLabel"/> given its associated <see cref="Axis"/>.
		/// </summary>
		/// <param name="axis">The <see cref="Axis"/> that this <see cref="TickLabel"/> is associated with.</param>
		/// <returns>A <see cref="TickLabel"/>.</returns>
		public TickLabel(Axis axis)
		{
			this.axis = axis;
			this.color = System.Drawing.Color.Black;
			this.font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			// The standard "N" numeric format uses group separators and the culture's default
			// number of decimals. For example, 1234.5 shows as "1,234.50" under a culture with
			// commas and two decimals.
			this.format = "N";
			// Tick labels start visible, whereas a new AxisLabel starts hidden.
			this.visible = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the <see cref="Color"/> of this <see cref="TickLabel"/>'s text.
		/// </summary>
		public Color Color
		{
			get { return this.color; }
			set
			{
				// Only a real change refreshes the axis. Color.Equals also compares the name, so a
				// named color and its ARGB equivalent differ.
				if (!this.color.Equals(value))
				{
					this.color = value;
					this.UpdateAxis();
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Font"/> of this <see cref="TickLabel"/>'s text.
		/// </summary>
		public Font Font
		{
			get { return this.font; }
			set
			{
				// Font.Equals compares the font's properties, so an identical new Font does not
				// refresh the axis.
				if (!this.font.Equals(value))
				{
					this.font = value;
					this.UpdateAxis();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the format of this <see cref="TickLabel"/>'s text.
		/// </summary>
		public String Format
		{
			get 
			{
				// A null format reads back as an empty string, yet assigning null after "" still
				// counts as a change.
				if (this.format == null)
				{
					return String.Empty;
				}

				return this.format;
			}
			set
			{
				if (this.format != value)
				{
					this.format = value;
					this.UpdateAxis();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether this <see cref="TickLabel"/> is visible.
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
		/// Returns a <see cref="String"/> that represents this <see cref="TickLabel"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents this <see cref="TickLabel"/>.</returns>
		public override String ToString()
		{
			return String.Empty;
		}

		/// <summary>
		/// Updates the <see cref="GraphArea"/> associated with the <see cref="Axis"/> of this <see cref="TickLabel"/>.
		/// </summary>
		private void UpdateAxis()
		{
			// Without an axis the value is stored but nothing is redrawn.
			if (this.axis != null)
			{
				this.axis.Update();
			}
		}
		#endregion
	}
}
