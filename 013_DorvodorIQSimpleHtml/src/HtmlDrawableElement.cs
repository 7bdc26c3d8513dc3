/*
 * Gives parsed elements a screen rectangle and walks their drawable children recursively for
 * layout, painting, hit testing and printing. Measure has to run first: it stacks children top to
 * bottom and stores each child's Bounds, which Draw, HitTestElement and GetChildrenHeight then
 * read. Children that are not HtmlDrawableElement are skipped by every walk, along with everything
 * beneath them.
 */
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Reporting;

#endregion

namespace Dorvodor.IQ.SimpleHtml
{
	public class HtmlDrawableElement : HtmlElement
	{
		#region Fields

		/// <summary>
		/// Layout rectangle as stored by Measure or a caller, without the document scroll offset.
		/// </summary>
		private Rectangle bounds;

		#endregion

		#region Constructors

		public HtmlDrawableElement(HtmlDocument document, HtmlElement parent, HtmlAgilityPack.HtmlNode node)
			: base(document, parent, node)
		{
		}

		#endregion

		#region Properties

		public virtual Rectangle Bounds
		{
			// Each read shifts Y by the document's ScrollY, giving on-screen coordinates, while
			// the stored value stays unscrolled.
			get { return new Rectangle(this.bounds.X, this.bounds.Y + this.Document.ScrollY, this.bounds.Width, this.bounds.Height); }
			set { this.bounds = value; }
		}

		public virtual Rectangle HitTestBounds
		{
			get { return this.Bounds; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Paints nothing itself; a child whose Bounds miss drawBounds is skipped together with its
		/// whole subtree.
		/// </summary>
		internal virtual void Draw(Graphics graphics, Rectangle drawBounds)
		{
			foreach (HtmlElement element in this.Elements)
			{
				HtmlDrawableElement drawableElement = element as HtmlDrawableElement;

				if (drawableElement != null)
				{
					if (drawBounds.IntersectsWith(drawableElement.Bounds))
					{
						drawableElement.Draw(graphics, drawBounds);
					}
				}
			}
		}

		/// <summary>
		/// Each child is offered the full width with zero height, directly under the previous one.
		/// Example: children of 100x20 and 80x30 measured at Y=10 get Bounds at Y=10 and Y=30, and
		/// the result is 100x50.
		/// </summary>
		internal virtual Size Measure(Graphics graphics, Print print, Rectangle bounds)
		{
			Rectangle parentBounds = bounds;

			// Determine the bounds we're being measured against
			Size size = Size.Empty;

			foreach (HtmlElement element in this.Elements)
			{
				HtmlDrawableElement drawableElement = element as HtmlDrawableElement;

				if (drawableElement != null)
				{
					// Measure the child element
					Size childSize = drawableElement.Measure(graphics, print, bounds);

					// Bound the child element
					drawableElement.Bounds = new Rectangle(bounds.X, bounds.Y, childSize.Width, childSize.Height);

					// Grow the size of the container element
					size.Height += childSize.Height;
					size.Width = Math.Max(size.Width, childSize.Width);

					// Adjust the bounds for the next element
					bounds = new Rectangle(bounds.X, bounds.Y + childSize.Height, bounds.Width, 0);
				}
			}

			this.Bounds = new Rectangle(parentBounds.X, parentBounds.Y, size.Width, size.Height);

			return size;
		}

		/// <summary>
		/// Returns the deepest element under the point, taking the first matching child in document
		/// order. Outside this element's HitTestBounds it returns null without looking at children.
		/// </summary>
		internal virtual HtmlDrawableElement HitTestElement(MouseEventArgs e)
		{
			HtmlDrawableElement hitTestElement = null;

			if (this.HitTestBounds.Contains(e.X, e.Y))
			{
				// Assume we're the hit
				hitTestElement = this;

				// Look for any children that are the hit
				foreach (HtmlElement element in this.Elements)
				{
					HtmlDrawableElement drawableElement = element as HtmlDrawableElement;

					if (drawableElement != null)
					{
						HtmlDrawableElement childElement = drawableElement.HitTestElement(e);

						if (childElement != null)
						{
							hitTestElement = childElement;
							break;
						}
					}
				}
			}

			return hitTestElement;
		}

		internal virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		internal virtual void OnMouseUp(MouseEventArgs e)
		{
		}

		internal virtual void Print(Print print)
		{
			foreach (HtmlElement element in this.Elements)
			{
				HtmlDrawableElement drawableElement = element as HtmlDrawableElement;

				if (drawableElement != null)
				{
					drawableElement.Print(print);
				}
			}
		}

		/// <summary>
		/// Sums the stored heights of direct drawable children, so it only means something after
		/// Measure has set them.
		/// </summary>
		internal int GetChildrenHeight()
		{
			int height = 0;

			foreach (HtmlElement element in this.Elements)
			{
				HtmlDrawableElement drawableElement = element as HtmlDrawableElement;

				if (drawableElement != null)
				{
					height += drawableElement.Bounds.Height;
				}
			}

			return height;
		}

		#endregion
	}
}
