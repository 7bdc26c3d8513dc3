/*
 * Gives a column-header paint handler the header, its state, bounds, colours and font, and offers
 * default drawing. DrawBackground paints a bevelled frame whose light and dark edges swap when the
 * state is Selected. DrawText turns the header's alignment into format flags and draws the
 * caption. DrawDefault is the only writable value; setting it draws nothing here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;

namespace Dorvodor.Prolink.Controls
{
	public class DrawListColumnHeaderEventArgs : EventArgs
	{
		private readonly Color backColor;
		private readonly Rectangle bounds;
		private readonly int columnIndex;
		private bool drawDefault;
		private readonly Font font;
		private readonly Color foreColor;
		private readonly Graphics graphics;
		private readonly ListColumnHeader header;
		private readonly ListItemStates state;

		public DrawListColumnHeaderEventArgs(Graphics graphics, Rectangle bounds, int columnIndex, ListColumnHeader columnHeader, ListItemStates state, Color foreColor, Color backColor, Font font)
		{
			this.graphics = graphics;
			this.bounds = bounds;
			this.columnIndex = columnIndex;
			this.header = columnHeader;
			this.state = state;
			this.foreColor = foreColor;
			this.backColor = backColor;
			this.font = font;
		}

		#region Public Methods

		public void DrawBackground()
		{
			using (Brush brush = new SolidBrush(backColor))
			{
				graphics.FillRectangle(brush, bounds);
			}

			using (Pen pen = new Pen(SystemColors.ControlDarkDark))
			{
				// DrawRectangle draws the right and bottom edges one pixel past the given size, so
				// a 100x20 header gets a 99x19 outline that stays inside bounds.
				Rectangle rectangle = bounds;
				rectangle.Width -= 1;
				rectangle.Height -= 1;
				graphics.DrawRectangle(pen, rectangle);

				// Shrunk once more so the inner bevel lines sit just inside the outer frame.
				rectangle.Width -= 1;
				rectangle.Height -= 1;

				// Top and left edges are dark when Selected and light otherwise, while the bottom
				// and right take the opposite colour, which inverts the bevel.
				pen.Color = (state == ListItemStates.Selected) ? SystemColors.ControlDark : SystemColors.ControlLightLight;
				graphics.DrawLine(pen, rectangle.X, rectangle.Y, rectangle.Right, rectangle.Y);
				graphics.DrawLine(pen, rectangle.X, rectangle.Y, rectangle.X, rectangle.Bottom);

				pen.Color = (state == ListItemStates.Selected) ? SystemColors.ControlLightLight : SystemColors.ControlDark;
				graphics.DrawLine(pen, rectangle.X + 1, rectangle.Bottom, rectangle.Right, rectangle.Bottom);
				graphics.DrawLine(pen, rectangle.Right, rectangle.Y + 1, rectangle.Right, rectangle.Bottom);
			}
		}

		public void DrawText()
		{
			TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.WordEllipsis;

			switch (header.TextAlign)
			{
				case HorizontalAlignment.Center:
					{
						flags |= TextFormatFlags.HorizontalCenter;
						break;
					}
				// Left needs no flag because left is the default placement.
				case HorizontalAlignment.Left:
					{
						break;
					}
				case HorizontalAlignment.Right:
					{
						flags |= TextFormatFlags.Right;
						break;
					}
			}

			DrawText(flags);
		}

		public void DrawText(TextFormatFlags flags)
		{
			string Text = header.Text;
			// One space width, truncated to whole pixels, becomes the side padding. With a 6-pixel
			// space, a header at X 0 and 100 wide gets a text area at X 6, 88 wide.
			int CharacterWidthInPixels = (int)graphics.MeasureString(" ", font).Width;
			Rectangle rectangle = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);

			rectangle.Inflate(-CharacterWidthInPixels, 0);

			// Selected text moves one pixel right and down to match the pressed bevel that
			// DrawBackground draws.
			if (state == ListItemStates.Selected)
			{
				rectangle.X += 1;
				rectangle.Y += 1;
			}

			TextRenderer.DrawText(graphics, Text, font, rectangle, foreColor, flags);
		}
		#endregion

		#region Public Properties

		public Color BackColor
		{
			get { return backColor; }
		}

		public Rectangle Bounds
		{
			get { return bounds; }
		}

		public int ColumnIndex
		{
			get { return columnIndex; }
		}

		public bool DrawDefault
		{
			get { return drawDefault; }
			set { drawDefault = value; }
		}

		public Font Font
		{
			get { return font; }
		}

		public Color ForeColor
		{
			get { return foreColor; }
		}

		public Graphics Graphics
		{
			get { return graphics; }
		}

		public ListColumnHeader Header
		{
			get { return header; }
		}

		public ListItemStates State
		{
			get { return state; }
		}
		#endregion
	}
}
