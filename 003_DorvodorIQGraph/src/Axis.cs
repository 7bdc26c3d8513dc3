/*
 * Holds one axis's value range, scaling mode, type and its drawn parts: label, tick labels, major
 * and minor tick marks, and major and minor grids. The constructor creates each part with a
 * back-reference to this axis. Most setters compare against the current value and, on a real
 * change, ask the owning line graph to repaint one of three regions: the axis's own bounds, the
 * whole graph area, or just the plot area. AxisCollection sets the graphArea field when the axis
 * joins it and clears it when the axis leaves. While the axis or its graph area is detached, every
 * repaint request is dropped, so an axis can be configured before it is attached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dorvodor.IQ.Graph
{
	/// <include file='doc\Axis.uex' path='docs/doc[@for="Axis"]/*' />
	public class Axis
	{
		/// <summary>
		/// Visible value range; the constructor starts it at 0 to 10, and Scroll moves both ends
		/// together.
		/// </summary>
		private double minimum;
		private double maximum;
		/// <summary>
		/// autoScale and autoScroll are kept mutually exclusive: setting either to true through its
		/// property clears the other.
		/// </summary>
		private bool autoScale;
		private bool autoScroll;
		private bool userScroll;
		private bool visible;
		/// <summary>
		/// Tick label strings shared with the rest of the assembly through TickLabels; the list
		/// object is created once and never replaced in this class.
		/// </summary>
		private List<string> tickLabels;
		private AxisLabel label;
		private TickLabel tickLabel;
		private MajorTickMark majorTick;
		private MinorTickMark minorTick;
		private Grid majorGrid;
		private Grid minorGrid;
		private AxisType type;
		private string[] textLabels;

		/// <summary>
		/// Screen rectangle of this axis; InvalidateAxisArea repaints only this region.
		/// </summary>
		internal System.Drawing.Rectangle bounds;
		/// <summary>
		/// Owning graph area, written by AxisCollection on add, insert, set and remove; null while
		/// the axis is detached.
		/// </summary>
		internal GraphArea graphArea;

		/// <include file='doc\Axis.uex' path='docs/doc[@for="Axis.Axis"]/*' />
		public Axis() 
		{
			// Defaults are a range of 0 to 10, no automatic scaling or scrolling, visible, and a
			// Linear type.
			this.minimum = 0;
			this.maximum = 10;
			this.autoScale = false;
			this.autoScroll = false;
			this.visible = true;
			this.tickLabels = new List<string>();

			this.label = new AxisLabel(this);
			this.tickLabel = new TickLabel(this);
			this.majorTick = new MajorTickMark(this);
			this.minorTick = new MinorTickMark(this);
			this.majorGrid = new Grid(this);
			this.minorGrid = new Grid(this);

			this.type = AxisType.Linear;
		}

		public bool AutoScale
		{
			get { return this.autoScale; }
			set 
			{ 
				// Only a real change repaints. Turning auto scale on also switches auto scroll
				// off, but turning it off leaves auto scroll as it was.
				if (this.autoScale != value)
				{
					this.autoScale = value;

					if (this.autoScale)
						this.autoScroll = false;

					this.InvalidateAxisArea();
				}
			}
		}

		public bool AutoScroll
		{
			get { return this.autoScroll; }
			set 
			{ 
				// Unlike AutoScale, this setter stores the value and clears its counterpart
				// without a change check or a repaint.
				this.autoScroll = value;

				if (this.autoScroll)
					this.autoScale = false;
			}
		}

		public GraphArea GraphArea
		{
			get { return this.graphArea; }
		}

		public AxisLabel Label 
		{
			get { return this.label; }
			set 
			{ 
				if (this.label != value)
				{
					this.label = value;
					this.InvalidateGraphArea ();
				}
			}
		}

		public Grid MajorGrid 
		{
			get { return majorGrid; }
			set 
			{ 
				// Null and the current grid are ignored, so the axis keeps a grid object; a new
				// grid repaints only the plot area, not the whole graph area.
				if (value != null && this.majorGrid != value)
				{
					this.majorGrid = value;
					this.InvalidatePlotArea();
				}
			}
		}

		public MajorTickMark MajorTick 
		{
			get { return this.majorTick; }
			set 
			{ 
				if (value != null && this.majorTick != value)
				{
					this.majorTick = value;
					this.InvalidateGraphArea ();
				}
			}
		}

		public double Maximum 
		{
			get { return maximum; }
			set 
			{
				// A changed maximum repaints the whole graph area; setting the same value does
				// nothing.
				if (this.maximum != value)
				{
					this.maximum = value;
					this.InvalidateGraphArea ();
				}
			}
		}

		public double Minimum 
		{
			get { return minimum; }
			set 
			{
				if (this.minimum != value)
				{
					this.minimum = value;
					this.InvalidateGraphArea ();
				}
			}
		}

		public Grid MinorGrid 
		{
			get { return this.minorGrid; }
			set 
			{ 
				if (value != null && this.minorGrid != value)
				{
					this.minorGrid = value;
					this.InvalidatePlotArea();
				}
			}
		}

		public MinorTickMark MinorTick 
		{
			get { return this.minorTick; }
			set 
			{ 
				if (value != null && this.minorTick != value)
				{
					this.minorTick = value;
					this.InvalidateAxisArea ();
				}
			}
		}

		public string[] TextLabels 
		{
			get
			{
				return this.textLabels;
			}
			set
			{
				// Stored without a change check, so every assignment repaints the axis area,
				// including null or the same array. Edits made inside the array afterwards do not
				// trigger a repaint.
				this.textLabels = value;
				this.InvalidateAxisArea ();
			}
		}

		public TickLabel TickLabel 
		{
			get { return this.tickLabel; }
			set 
			{ 
				if (value != null && this.tickLabel != value)
				{
					this.tickLabel = value;
					this.InvalidateAxisArea ();
				}
			}
		}

		internal List<string> TickLabels
		{
			get { return this.tickLabels; }
		}

		public AxisType Type
		{
			get { return this.type; }
			set 
			{ 
				if (this.type != value)
				{
					this.type = value;
					this.InvalidateAxisArea ();
				}
			}
		}

		public bool UserScroll
		{
			get { return this.userScroll; }
			set { this.userScroll = value; }
		}

		public bool Visible 
		{
			get { return this.visible; }
			set 
			{ 
				if (this.visible != value)
				{
					this.visible = value;
					this.InvalidateGraphArea ();
				}
			}
		}

		private void InvalidateAxisArea()
		{
			// The three invalidate helpers differ only in region: the axis bounds here, the whole
			// graph area next, and the plot area last. Each is a no-op while the axis or its graph
			// area is detached.
			if (this.graphArea != null && this.graphArea.lineGraph != null)
				this.graphArea.lineGraph.Invalidate(this.bounds);
		}
		
		private void InvalidateGraphArea()
		{
			if (this.graphArea != null && this.graphArea.lineGraph != null)
				this.graphArea.lineGraph.Invalidate (this.graphArea.Bounds);
		}

		private void InvalidatePlotArea()
		{
			if (this.graphArea != null && this.graphArea.lineGraph != null)
				this.graphArea.lineGraph.Invalidate (this.graphArea.PlotBounds);
		}

		/// <include file='doc\Axis.uex' path='docs/doc[@for="Axis.Scroll"]/*' />
		public void Scroll(double value)
		{
			// Shifts the window by value while keeping its span, e.g. min 0 and max 10 scrolled by
			// 2.5 become 2.5 and 12.5; a negative value moves it back. The fields are written
			// directly, so the area repaints once rather than once per end. Zero does nothing.
			if (value != 0)
			{
				this.maximum += value;
				this.minimum += value;

				this.InvalidateGraphArea();
			}
		}

		/// <include file='doc\Axis.uex' path='docs/doc[@for="Axis.ToString"]/*' />
		public override string ToString()
		{
			return String.Format ("Axis Min={0}, Max={1}", this.minimum, this.maximum);
		}

		/// <include file='doc\Axis.uex' path='docs/doc[@for="Axis.Update"]/*' />
		public void Update()
		{
			// Forces a repaint of the whole graph area without changing any setting.
			this.InvalidateGraphArea();
		}

		private void ResetType()
		{
			// Goes through the Type property, so the reset repaints the axis area only if the type
			// was not already Linear.
			this.Type = AxisType.Linear;
		}

		private bool ShouldSerializeAxisType()
		{
			// True only when the type differs from its Linear default.
			return this.type != AxisType.Linear;
		}
	}
}
