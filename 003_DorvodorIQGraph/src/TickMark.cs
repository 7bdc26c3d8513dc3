/*
 * Grid subtype for an axis tick that adds a line length, starting at 6, and sets its LineColor to
 * black on creation.
 */
using System;
using System.Drawing;

namespace Dorvodor.IQ.Graph
{
	public class TickMark : Grid
	{
		private int lineLength;

		public TickMark(Axis axis) : base(axis)
		{
			this.lineLength = 6;
			this.LineColor = Color.Black;
		}

		public int LineLength
		{
			get { return lineLength; }
			set 
			{ 
				// Negative lengths and repeats of the current length are ignored; a real change
				// calls UpdateAxis.
				if (lineLength != value && value >= 0)
				{
					lineLength = value;
					this.UpdateAxis();
				}
			}
		}

		public override string ToString()
		{
			// Returns an empty string instead of the type name.
			return String.Empty;
		}
	}
}
