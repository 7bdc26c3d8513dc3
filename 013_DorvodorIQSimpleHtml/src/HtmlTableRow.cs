/*
 * Table row that keeps its cell children. When printing, it moves to a new page before drawing
 * them if it would not fit on the current page.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;
    using Dorvodor.IQ.Reporting;
    using System.Collections.Generic;

    public class HtmlTableRow : HtmlDrawableElement
    {
        internal HtmlTableRow(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
            // Only the HtmlTableCell entries of Elements become cells.
            this.Cells = new List<HtmlTableCell>();

            foreach (HtmlElement element in this.Elements)
            {
                HtmlTableCell cell = element as HtmlTableCell;

                if (cell != null)
                {
                    this.Cells.Add(cell);
                }
            }
        }

        public List<HtmlTableCell> Cells { get; private set; }

        internal override void Print(Print print)
        {
            // Bounds are in pixels, with print.Y as the page offset; the bottom is converted to
            // the controller's units to compare against the printable height.
            double yBottom = UnitsConverter.ConvertValue(this.Bounds.Bottom + print.Y, Units.Pixels, print.Controller.Units);

            if (yBottom > print.Controller.PrintableArea.Height)
            {
                print.StartPage();

                // After the new page, print.Y is set so the row's top maps to 0 if it would
                // otherwise sit above the page.
                if ((this.Bounds.Y + print.Y) < 0)
                {
                    print.Y = -this.Bounds.Y;
                }
            }

            foreach (HtmlTableCell cell in this.Cells)
            {
                cell.Print(print);
            }
        }
    }
}
