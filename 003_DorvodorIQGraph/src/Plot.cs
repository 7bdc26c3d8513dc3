using System.Drawing;

namespace Dorvodor.IQ.Graph
{
	/// <summary>
	/// Represents a plot in a <see cref="GraphArea"/>.
	/// </summary>
	public class Plot
	{

		#region Fields

		private Color color;
		private int lineWidth;
		private bool visible;
		private int bufferSize;
		/// <summary>
		/// Both axis indices default to 0, the first entry of GraphArea.AxesX and AxesY. Values are
		/// not checked against the axis count here.
		/// </summary>
		private int axisXIndex;
		private int axisYIndex;
		private PlotPointCollection plotPoints;
		private StepType stepType;
		/// <summary>
		/// Assigned by the owning area. While it is null, property changes are stored but nothing
		/// is refreshed.
		/// </summary>
		internal GraphArea graphArea;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Returns a <see cref="Plot"/>.
		/// </summary>
		/// <returns>A <see cref="Plot"/>.</returns>
		public Plot()
		{
			this.color = System.Drawing.Color.Blue;
			this.lineWidth = 1;
			this.visible = true;
			// The point collection is created with this capacity; see BufferSize.
			this.bufferSize = 1000;
			this.plotPoints = new PlotPointCollection(this.bufferSize);
			this.stepType = Dorvodor.IQ.Graph.StepType.NonStep;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the index corresponding to the <see cref="GraphArea.AxesX"/> index that this <see cref="Plot"/> will use when mapping points.
		/// </summary>
		public int AxisXIndex
		{
			get { return this.axisXIndex; }
			set
			{
				if (this.axisXIndex != value)
				{
					this.axisXIndex = value;
					this.UpdateGraphArea();
				}
			}
		}

		/// <summary>
		/// Gets or sets the index corresponding to the <see cref="GraphArea.AxesY"/> index that this <see cref="Plot"/> will use when mapping points.
		/// </summary>
		public int AxisYIndex
		{
			get { return this.axisYIndex; }
			set
			{
				if (this.axisYIndex != value)
				{
					this.axisYIndex = value;
					this.UpdateGraphArea();
				}
			}
		}
				
		/// <summary>
		/// Gets or sets the buffer size of the <see cref="PlotPointCollection"/> of this <see cref="Plot"/>.
		/// </summary>
		public int BufferSize
		{
			get { return this.bufferSize; }
			set
			{
				if (this.bufferSize != value)
				{
					this.bufferSize = value;
					// Replacing the collection discards all existing points, and a PlotPoints
					// reference taken earlier still points to the old collection. Unlike the other
					// setters, no graph area update is requested here.
					this.plotPoints = new PlotPointCollection(this.bufferSize);
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> of this <see cref="Plot"/>.
		/// </summary>
		public Color Color
		{
			get { return this.color; }
			set
			{
				// Color inequality also compares the name, so Color.Blue and an equal ARGB value
				// count as a change.
				if (this.color != value)
				{
					this.color = value;
					this.UpdateGraphArea();
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="GraphArea"/> associated with this <see cref="Plot"/>. 
		/// </summary>
		public GraphArea GraphArea
		{
			get { return this.graphArea; }
		}

		/// <summary>
		/// Gets or sets the line width of this <see cref="Plot"/>.
		/// </summary>
		public int LineWidth
		{
			get { return this.lineWidth; }
			set
			{
				if (this.lineWidth != value)
				{
					this.lineWidth = value;
					this.UpdateGraphArea();
				}
			}
		}

		/// <summary>
		/// Gets  the <see cref="PlotPointCollection"/> associated with this <see cref="Plot"/>.
		/// </summary>
		public PlotPointCollection PlotPoints
		{
			get { return this.plotPoints; }
		}

		/// <summary>
		/// Gets or sets the <see cref="StepType"/> of this <see cref="Plot"/>.
		/// </summary>
		public StepType StepType
		{
			get { return this.stepType; }
			set
			{
				if (this.stepType != value)
				{
					this.stepType = value;
					this.UpdateGraphArea();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether this <see cref="Plot"/> is visible.
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible != value)
				{
					this.visible = value;
					this.UpdateGraphArea();
				}
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Updates the <see cref="GraphArea"/> this <see cref="Plot"/> belongs to.
		/// </summary>
		private void UpdateGraphArea()
		{
			if (this.graphArea != null)
			{
				this.graphArea.Update();
			}
		}

		/// <summary>
		/// Goes through the property so that a reset also refreshes the graph area.
		/// </summary>
		private void ResetColor()
		{
			this.Color = System.Drawing.Color.Blue;
		}

		private bool ShouldSerializeColor()
		{
			// This compares ARGB values, so a blue built from the same ARGB value counts as the
			// default and is not serialized, although the setter treats it as different.
			return this.color.ToArgb() != System.Drawing.Color.Blue.ToArgb();
		}
		

		#endregion

	}
}
