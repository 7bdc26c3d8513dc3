using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Win32;

namespace Dorvodor.IQ.Graph
{
	/// <summary>
	/// Displays one or more graphs show plots with respect to two variables.
	/// </summary>
	public class LineGraph : Control
	{
		private IContainer components;
		private GraphAreaLayout graphAreaLayout;
		private GraphAreaCollection graphAreas;
		/// <summary>
		/// Created and recreated in OnResize. OnPaint draws into it, so it must exist before the
		/// first paint.
		/// </summary>
		private Bitmap bitmapBuffer;
		/// <summary>
		/// Drag state. It is set on mouse down inside a visible plot area and cleared on mouse up.
		/// The point follows the latest mouse position on every move.
		/// </summary>
		private GraphArea mouseDownGraphArea;
		private Point mouseDownPoint;
		private BorderStyle borderStyle;

		#region Events and Delegates

		/// <summary>
		/// Occurs when this <see cref="LineGraph"/> is ready to draw a plot.
		/// </summary>
		public event DrawPlotEventHandler DrawPlot;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Releases the unmanaged resources used by this <see cref="LineGraph"/> 
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <b>true</b> to release both managed and unmanaged resource; 
		/// <b>false</b> to release only unmanaged resource.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Only the buffer and components are released here, and only when disposing. The base
			// class handles the rest.
			if (disposing)
			{
				if (this.bitmapBuffer != null)
				{
					this.bitmapBuffer.Dispose();
					this.bitmapBuffer = null;
				}
			}

			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Returns a <see cref="LineGraph"/>.
		/// </summary>
		/// <returns>A <see cref="LineGraph"/>.</returns>
		public LineGraph()
		{
			this.InitializeComponent();
			this.graphAreaLayout = Dorvodor.IQ.Graph.GraphAreaLayout.Auto;
			this.graphAreas = new GraphAreaCollection(this);
			this.mouseDownPoint = Point.Empty;
			this.borderStyle = BorderStyle.None;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the <see cref="BorderStyle"/> of this <see cref="LineGraph"/>.
		/// </summary>
		public virtual BorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if (this.borderStyle != value)
				{
					this.borderStyle = value;

					switch (this.borderStyle)
					{
						case BorderStyle.Fixed3D:

							// Reading Handle creates the window handle if it does not exist yet.
							// Each case sets both the standard and the extended style, so
							// switching between any two border styles leaves only the selected
							// one.
							Win32Window.UpdateWindowStyle(this.Handle, (int)Win32Window.WindowStyle.WS_BORDER, 0);
							Win32Window.UpdateWindowStyleExtended(this.Handle, 0, (int)Win32Window.WindowStyleExtended.WS_EX_CLIENTEDGE);
							break;

						case BorderStyle.FixedSingle:

							Win32Window.UpdateWindowStyle(this.Handle, 0, (int)Win32Window.WindowStyle.WS_BORDER);
							Win32Window.UpdateWindowStyleExtended(this.Handle, (int)Win32Window.WindowStyleExtended.WS_EX_CLIENTEDGE, 0);
							break;

						case BorderStyle.None:

							Win32Window.UpdateWindowStyle(this.Handle, (int)Win32Window.WindowStyle.WS_BORDER, 0);
							Win32Window.UpdateWindowStyleExtended(this.Handle, (int)Win32Window.WindowStyleExtended.WS_EX_CLIENTEDGE, 0);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="GraphAreaCollection"/> associated with this <see cref="LineGraph"/>.
		/// </summary>
		public GraphAreaCollection GraphAreas
		{
			get { return this.graphAreas; }
		}

		/// <summary>
		/// Gets or sets the layout used to arrange the <see cref="GraphArea"/>s 
		/// for this <see cref="LineGraph"/>.
		/// </summary>
		public GraphAreaLayout GraphAreaLayout
		{
			get { return this.graphAreaLayout; }
			set
			{
				if (this.graphAreaLayout != value)
				{
					this.graphAreaLayout = value;
					this.UpdateGraphAreaLayout();
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Draws the image of this <see cref="LineGraph"/> to the specified <see cref="Bitmap"/>.
		/// </summary>
		/// <param name="bitmap">The <see cref="Bitmap"/> to draw to.</param>
		/// <param name="srcRect">The part of this <see cref="LineGraph"/> to draw.</param>
		/// <param name="destRect">The area of the <see cref="Bitmap"/> to draw to.</param>
		public void DrawToBitmap(System.Drawing.Bitmap bitmap, Rectangle srcRect, Rectangle destRect)
		{
			if (bitmap == null)
			{
				throw new ArgumentNullException("bitmap");
			}

			// The whole control is rendered at its current size into a temporary bitmap, then only
			// srcRect is copied into destRect of the target. srcRect also acts as the paint clip,
			// so areas outside it are skipped.
			using (Bitmap copy = new Bitmap(this.Width, this.Height))
			{
				using (Graphics graphics = Graphics.FromImage(copy))
				{
					// OnPaint also raises Paint, so Paint handlers draw into the copy as well.
					this.OnPaint(new PaintEventArgs(graphics, srcRect));

					using (Graphics copyGraphics = Graphics.FromImage(bitmap))
					{
						copyGraphics.DrawImage(copy, destRect, srcRect, GraphicsUnit.Pixel);
					}
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="DrawPlot"/> event.
		/// </summary>
		/// <param name="e">A <see cref="DrawPlotEventArgs"/> that contains the event data.</param>
		protected virtual void OnDrawPlot(DrawPlotEventArgs e)
		{
			// Handlers run first. The built-in drawing runs only when no handler is attached or
			// DrawDefault is true after the handlers ran.
			if (this.DrawPlot != null)
			{
				this.DrawPlot(this, e);
			}

			if (this.DrawPlot == null || e.DrawDefault)
			{
				// The plot must belong to a graph area at this point.
				e.Plot.graphArea.DrawPlotInternal(e.Graphics, e.Plot);
			}
		}

		internal void OnDrawPlotInternal(object sender, DrawPlotEventArgs e)
		{
			this.OnDrawPlot(e);
		}

		/// <summary>
		/// Prepares for scrolling of plots in response to mouse down.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contain the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// The first visible area in collection order whose plot bounds contain the point takes
			// the drag. A press outside every plot area starts no drag.
			foreach (GraphArea graphArea in this.graphAreas)
			{
				if (graphArea.Visible)
				{
					if (graphArea.PlotBounds.Contains(e.X, e.Y))
					{
						this.mouseDownGraphArea = graphArea;
						this.mouseDownPoint = new Point(e.X, e.Y);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Scrolls plots on mouse move.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contain the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (this.mouseDownGraphArea != null)
			{
				foreach (Axis axis in this.mouseDownGraphArea.AxesX)
				{
					if (axis.UserScroll)
					{
						// Moving the mouse left gives a positive distance and shifts the range
						// toward higher values. For example, a 200 pixel wide plot showing 0 to
						// 100, dragged 20 pixels left, gives a translation of 10 and a range of 10
						// to 110.
						double pixelDistance = this.mouseDownPoint.X - e.X;
						double size = axis.Maximum - axis.Minimum;
						double translation = pixelDistance / this.mouseDownGraphArea.PlotBounds.Width * size;						
						double minimum = this.mouseDownGraphArea.GetMinimumXValue(axis);
						double maximum = this.mouseDownGraphArea.GetMaximumXValue(axis);
						double newMinimum = axis.Minimum + translation;
						double newMaximum = axis.Maximum + translation;

						// Scrolling is limited so that Maximum stops at the area's largest X value
						// and Minimum stops at the smallest. At the edge the clamped translation
						// is zero or has the wrong sign, and no scroll happens.
						if (translation >= 0)
						{
							if (newMaximum < maximum)
							{
								axis.Scroll(translation);
							}
							else
							{
								translation = maximum - axis.Maximum;

								if (translation > 0)
								{
									axis.Scroll(translation);
								}
							}
						}
						else
						{
							if (newMinimum > minimum)
							{
								axis.Scroll(translation);
							}
							else
							{
								translation = minimum - axis.Minimum;

								if (translation < 0)
								{
									axis.Scroll(translation);
								}
							}
						}
					}
				}

				foreach (Axis axis in this.mouseDownGraphArea.AxesY)
				{
					if (axis.UserScroll)
					{
						// Screen Y grows downward, so the sign is reversed from X: dragging down
						// gives a positive translation.
						double pixelDistance = e.Y - this.mouseDownPoint.Y;
						double size = axis.Maximum - axis.Minimum;
						double translation = pixelDistance / this.mouseDownGraphArea.PlotBounds.Height * size;
						double minimum = this.mouseDownGraphArea.GetMinimumYValue(axis);
						double maximum = this.mouseDownGraphArea.GetMaximumYValue(axis);
						double newMinimum = axis.Minimum + translation;
						double newMaximum = axis.Maximum + translation;

						if (translation >= 0)
						{
							if (newMaximum < maximum)
							{
								axis.Scroll(translation);
							}
							else
							{
								translation = maximum - axis.Maximum;

								if (translation > 0)
								{
									axis.Scroll(translation);
								}
							}
						}
						else
						{
							if (newMinimum > minimum)
							{
								axis.Scroll(translation);
							}
							else
							{
								translation = minimum - axis.Minimum;

								if (translation < 0)
								{
									axis.Scroll(translation);
								}
							}
						}
					}
				}

				// The anchor moves with every event, so each translation is relative to the
				// previous move rather than the press point. Without this the scroll would grow on
				// every event.
				this.mouseDownPoint = new Point(e.X, e.Y);
			}
		}

		/// <summary>
		/// Performs cleanup after mouse up.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.mouseDownGraphArea = null;
		}

		/// <summary>
		/// Draws <see cref="GraphArea"/>s.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contain the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// All areas are drawn into the off-screen buffer first and only the invalidated
			// rectangle is copied to the screen. Together with the empty OnPaintBackground, this
			// avoids flicker.
			using (Graphics graphics = Graphics.FromImage(this.bitmapBuffer))
			{
				graphics.Clear(this.BackColor);

				foreach (GraphArea graphArea in this.graphAreas)
				{
					if (graphArea.Visible)
					{
						// Areas outside the invalidated rectangle are skipped. The clip is reset
						// before each area so every area starts with the invalidated rectangle as
						// its clip.
						if (e.ClipRectangle.IntersectsWith(graphArea.Bounds))
						{
							graphics.Clip = new Region(e.ClipRectangle);
							graphArea.Draw(graphics);
						}
					}
				}
			}

			// Source and destination are the same rectangle because the buffer matches the
			// control's size.
			e.Graphics.DrawImage(this.bitmapBuffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);

			//
			// Must call this last to raise paint event.
			//
			base.OnPaint(e);
		}

		/// <summary>
		/// Overridden to avoid flicker.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contain the event data.</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//
			// Avoid flicker
			//
		}

		/// <summary>
		/// Raises the <see cref="Resize"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			if (this.bitmapBuffer != null)
			{
				this.bitmapBuffer.Dispose();
			}

			// Bitmap throws for a zero width or height, which a minimized or collapsed control can
			// report, so both are kept at least 1.
			this.bitmapBuffer = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height));

			this.UpdateGraphAreaLayout();
			this.Invalidate();
		}

		/// <summary>
		/// The designer finds the Reset and ShouldSerialize methods by name. The defaults used here
		/// must match the constructor.
		/// </summary>
		private void ResetBorderStyle()
		{
			this.BorderStyle = BorderStyle.None;
		}

		private bool ShouldSerializeBorderStyle()
		{
			return this.borderStyle != BorderStyle.None;
		}

		private void ResetGraphAreaLayout()
		{
			this.GraphAreaLayout = GraphAreaLayout.Auto;
		}

		private bool ShouldSerializeGraphAreaLayout()
		{
			return this.graphAreaLayout != GraphAreaLayout.Auto;
		}

		/// <summary>
		/// Updates the layout of <see cref="GraphArea"/>s.
		/// </summary>
		internal void UpdateGraphAreaLayout()
		{
			// With no areas the layout step is skipped, but the control is still invalidated.
			if (this.graphAreas.Count > 0)
			{
				switch (this.graphAreaLayout)
				{
					// Auto behaves like Horizontal. Any other layout leaves the bounds of the
					// areas unchanged.
					case GraphAreaLayout.Auto:
					case GraphAreaLayout.Horizontal:

						//
						// Resize and reposition graph areas from top to bottom within the bounds of this LineGraph.
						//
						int width = this.ClientRectangle.Width;
						// Integer division leaves the remainder unused at the bottom. For example,
						// a height of 301 with 3 areas gives 100 pixels each and one spare row.
						int height = this.ClientRectangle.Height / this.graphAreas.Count;

						for (int i = 0; i < this.graphAreas.Count; i++)
						{
							int x = this.ClientRectangle.X;
							int y = this.ClientRectangle.Y + (i * height);
							GraphArea graphArea = this.graphAreas[i];
							graphArea.Bounds = new Rectangle(x, y, width, height);
						}

						break;
				}
			}

			this.Invalidate();
		}

		/// <summary>
		/// Updates the <see cref="GraphArea"/>s for this <see cref="LineGraph"/>. 
		/// This method is only called in special situations due to performance.
		/// </summary>
		public void UpdateGraphAreas()
		{
			// Updates every area at once, whereas property setters only update their own area.
			foreach (GraphArea graphArea in this.graphAreas)
			{
				graphArea.Update();
			}
		}

		#endregion
	}
}
