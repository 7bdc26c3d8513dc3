/*
 * Tracks page numbering and a vertical offset around an IPrintController and prints a Page N label
 * on each page. StartDocument resets the count and labels the first page; each successful
 * StartPage advances the count, labels the new page and sets Y for placing content on it.
 */
#region Using

using System;
using System.Drawing;
using Dorvodor.IQ.Reporting;

#endregion

namespace Dorvodor.IQ.SimpleHtml
{
	public class Print
	{
		#region Fields

		/// <summary>
		/// Zero-based; CurrentPage adds one.
		/// </summary>
		private int pageIndex;
		private bool pageStarted;

		#endregion

		#region Constructors

		public Print(IPrintController controller)
		{
			if (controller == null)
			{
				throw new ArgumentNullException("controller");
			}

			this.Controller = controller;
		}
		#endregion

		#region Properties

		public IPrintController Controller { get; private set; }

		public int CurrentPage
		{
			get { return this.pageIndex + 1; }
		}

		public int Y { get; set; }

		#endregion

		#region Methods

		public bool StartDocument()
		{
			this.pageIndex = 0;

			if (this.Controller.StartDocument())
			{
				this.DrawHeader();
				return true;
			}

			return false;
		}

		public bool StartPage()
		{
			this.pageStarted = this.Controller.StartPage();

			if (this.pageStarted)
			{
				this.pageIndex++;
				this.DrawHeader();

				int pageHeight = (int)UnitsConverter.ConvertValue(this.Controller.PrintableArea.Height, this.Controller.Units, Units.Pixels);
				// Example: with a 1000-pixel printable height, the third page (index 2) gets Y =
				// -2000.
				this.Y = -this.pageIndex * pageHeight;
			}

			return this.pageStarted;
		}

		/// <summary>
		/// Returns true without calling the controller when the last StartPage failed or none has
		/// run.
		/// </summary>
		public bool EndPage()
		{
			if (this.pageStarted == false)
			{
				return true;
			}

			return this.Controller.EndPage();
		}

		public bool EndDocument()
		{
			return this.Controller.EndDocument();
		}

		public void DrawHeader()
		{
			using (Font font = new Font(FontFamily.GenericSansSerif, 10.0F, FontStyle.Regular))
			{
				string text = string.Format("Page {0}", this.CurrentPage);
				SizeF size = this.Controller.MeasureText(text, font);

				// The label is right-aligned to the printable width, at a y equal to the printable
				// height.
				this.Controller.DrawText(
					text,
					font,
					this.Controller.PrintableArea.Width - size.Width,
					this.Controller.PrintableArea.Height
					);
			}
		}

		#endregion
	}
}
