/*
 * A table cell that reads span, width and vertical alignment from its attributes and lays out
 * content inside the nearest table's CellPadding. Measure measures the children once to learn the
 * content height, then shifts the start for vertical alignment and measures them again at their
 * final places. The border comes from Bounds on screen, converted from pixels to printer units
 * when printing.
 */
#region Using

using System;
using System.Drawing;
using HtmlAgilityPack;
using Dorvodor.IQ.Reporting;

#endregion

namespace Dorvodor.IQ.SimpleHtml
{
	public class HtmlTableCell : HtmlDrawableElement
	{
		#region Constructors

		internal HtmlTableCell(HtmlDocument document, HtmlElement parent, HtmlNode node) : base(document, parent, node)
		{
			// Finds the nearest HtmlTable ancestor; Measure needs one. This runs after the cell's
			// own children were built.
			this.Table = GetParentElement<HtmlTable>(this);

			foreach (HtmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name.ToLower())
				{
					case "colspan":
						// Convert.ToInt32 throws on non-numeric text; without the attribute the
						// span stays 0.
						this.ColSpan = Convert.ToInt32(attribute.Value);
						continue;

					case "rowspan":
						this.RowSpan = Convert.ToInt32(attribute.Value);
						continue;

					case "width":
						int width;
						// An invalid width is ignored and Width stays 0.
						if (int.TryParse(attribute.Value, out width))
							this.Width = width;
						continue;

					case "valign":
						this.VAlign = this.GetAlignment(attribute.Value);
						continue;
				}
			}
		}

		#endregion

		#region Properties

		public HtmlTable Table { get; private set; }
		public int ColSpan { get; private set; }
		public int RowSpan { get; private set; }
		public int Width { get; private set; }
		public int ColumnIndex { get; set; }
		public int RowIndex { get; set; }
		public HtmlVAlignment? VAlign { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// The border uses Bounds, which already includes the document scroll offset.
		/// </summary>
		internal override void Draw(Graphics graphics, Rectangle bounds)
		{
			using (Pen pen = new Pen(Color.Black))
			{
				graphics.DrawRectangle(pen, this.Bounds);
			}

			base.Draw(graphics, bounds);
		}

		/// <summary>
		/// Content stacks inside bounds shrunk by CellPadding on every side; the result is content
		/// size plus twice CellPadding each way.
		/// </summary>
		internal override Size Measure(Graphics graphics, Print print, Rectangle bounds)
		{
			Size size = Size.Empty;
			Rectangle ourBounds = bounds;
			ourBounds.Inflate(-this.Table.CellPadding, -this.Table.CellPadding);

			// Measure the children
			Size childSize = Size.Empty;

			foreach (HtmlElement element in this.Elements)
			{
				HtmlDrawableElement drawableElement = element as HtmlDrawableElement;

				if (drawableElement != null)
				{
					// Adjust the bounds
					ourBounds = new Rectangle(ourBounds.X, ourBounds.Y + childSize.Height, ourBounds.Width, 0);
					childSize = drawableElement.Measure(graphics, print, ourBounds);

					size.Height += childSize.Height;
					ourBounds.Height = childSize.Height;
					size.Width = Math.Max(size.Width, childSize.Width);
				}
			}

			// Set the bounds as we would if we were drawing the table element
			ourBounds = bounds;
			ourBounds.Inflate(-this.Table.CellPadding, -this.Table.CellPadding);

			// If we are set to align vertically (or if we have a row span), calculate the starting y coordinate
			HtmlVAlignment valign = this.VAlign ?? (this.RowSpan > 1 ? HtmlVAlignment.Middle : HtmlVAlignment.Top);

			// Without valign, a cell spanning more than one row is centred and any other cell is
			// top-aligned.
			switch (valign)
			{
				case HtmlVAlignment.Middle:
					// Example: a 100-pixel cell with padding 5 has 90 inside; 40 pixels of content
					// start 25 below the padded top.
					ourBounds.Y = ourBounds.Y + ((ourBounds.Height - size.Height) / 2);
					break;

				case HtmlVAlignment.Bottom:
					ourBounds.Y = ourBounds.Bottom - size.Height;
					break;
			}

			// Now lay out the child elements at their final positions
			childSize = Size.Empty;

			foreach (HtmlElement element in this.Elements)
			{
				HtmlDrawableElement drawableElement = element as HtmlDrawableElement;

				if (drawableElement != null)
				{
					// Adjust the bounds
					ourBounds = new Rectangle(ourBounds.X, ourBounds.Y + childSize.Height, ourBounds.Width, 0);
					// Measured again at the final position, since a child's Measure sets its
					// descendants' Bounds from the bounds it is given.
					childSize = drawableElement.Measure(graphics, print, ourBounds);

					// Update the bounds
					ourBounds.Height = childSize.Height;
					drawableElement.Bounds = new Rectangle(ourBounds.X, ourBounds.Y, childSize.Width, childSize.Height);
				}
			}

			size.Height += this.Table.CellPadding * 2;
			size.Width += this.Table.CellPadding * 2;

			return size;
		}

		internal override void Print(Print print)
		{
			// Print the cell
			double x = UnitsConverter.ConvertValue(this.Bounds.X, Units.Pixels, print.Controller.Units);
			// print.Y, set by StartPage to minus page index times page height, moves content of
			// later pages up onto the current sheet.
			double y = UnitsConverter.ConvertValue(this.Bounds.Y + print.Y, Units.Pixels, print.Controller.Units);
			double x2 = UnitsConverter.ConvertValue(this.Bounds.Right, Units.Pixels, print.Controller.Units);
			double y2 = UnitsConverter.ConvertValue(this.Bounds.Bottom + print.Y, Units.Pixels, print.Controller.Units);

			print.Controller.DrawRectangle(Color.Black, x, y, x2, y2);

			// Print any child elements
			base.Print(print);
		}

		/// <summary>
		/// Case-insensitive; any unrecognised value means Top.
		/// </summary>
		private HtmlVAlignment GetAlignment(string value)
		{
			switch (value.ToLower())
			{
				case "bottom":
					return HtmlVAlignment.Bottom;

				case "middle":
					return HtmlVAlignment.Middle;

				case "top":
					return HtmlVAlignment.Top;
			}

			return HtmlVAlignment.Top;
		}

		#endregion
	}
}
