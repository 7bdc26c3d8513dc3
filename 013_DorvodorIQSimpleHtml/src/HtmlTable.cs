/*
 * Lays out an HTML table: reads the width, border, cellspacing and cellpadding attributes, keeps
 * its row children, and computes the position and size of every row and cell. Measure first gives
 * each cell a row and column index through OrganizeCells. It then picks column widths, places
 * cells row by row and grows the cells that span rows. On screen (print null) the widths are
 * computed from specified and measured cell widths and stored in drawColumnWidths. A print Measure
 * rescales those stored widths, so a screen Measure has to run before any print Measure.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;
    using Dorvodor.IQ.Reporting;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;

    public class HtmlTable : HtmlDrawableElement
    {
        /// <summary>
        /// Working record for one auto-sized column: its index, the widest measured content among
        /// its non-spanning cells, and the width it is finally given.
        /// </summary>
        private class ColumnSize
        {
            public int Index;
            public int MeasuredWidth;
            public int Width;
        }

        /// <summary>
        /// Column widths from the latest screen Measure, kept as the starting point for print
        /// widths; null until the first screen Measure.
        /// </summary>
        private IList<int> drawColumnWidths;

        internal HtmlTable(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
            foreach (HtmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name.ToLower())
                {
                    case "width":
                        // A value that is not a whole number, such as "100%", leaves the width
                        // unset, so the table takes the width of its bounds; the same leaves the
                        // border, spacing and padding below at 0.
                        int width;
                        if (int.TryParse(attribute.Value, out width))
                            this.Width = width;
                        break;
                    case "border":
                        int border;
                        if (int.TryParse(attribute.Value, out border))
                            this.Border = border;
                        break;
                    case "cellspacing":
                        int cellspacing;
                        if (int.TryParse(attribute.Value, out cellspacing))
                            this.CellSpacing = cellspacing;
                        break;
                    case "cellpadding":
                        int cellpadding;
                        if (int.TryParse(attribute.Value, out cellpadding))
                            this.CellPadding = cellpadding;
                        break;
                }
            }

            // Only the HtmlTableRow entries of Elements become rows, in the order Elements yields
            // them.
            this.Rows = new List<HtmlTableRow>();

            foreach (HtmlElement element in this.Elements)
            {
                HtmlTableRow row = element as HtmlTableRow;

                if (row != null)
                {
                    this.Rows.Add(row);
                }
            }
        }

        public int Border { get; private set; }
        public int CellSpacing { get; private set; }
        public int CellPadding { get; private set; }
        public int Width { get; private set; }
        public List<HtmlTableRow> Rows { get; private set; }

        internal override Size Measure(Graphics graphics, Print print, Rectangle bounds)
        {
            Size size = new Size(bounds.Width, 0);
            // Indexes must be assigned before widths are computed, because both width methods look
            // cells up by ColumnIndex.
            this.OrganizeCells();

            int columnCount = 0;
            foreach (HtmlTableRow row in this.Rows)
            {
                if (row.Cells.Count > columnCount)
                {
                    columnCount = row.Cells.Count;
                }
            }

            if (columnCount > 0)
            {
                size.Width += this.CellSpacing;
            }

            // One CellSpacing covers the gap above the first row, and at the end each row adds its
            // height plus one spacing below it. Two rows of 20 and 30 with spacing 2 give 2 + 22 +
            // 32 = 56.
            if (this.Rows.Count > 0)
            {
                size.Height += this.CellSpacing;
            }

            Size cellSize;
            Size[] rows = new Size[this.Rows.Count];
            size.Width = 0;

            // A width attribute that is 0 or absent uses the full width of the bounds.
            int tableWidth = this.Width > 0 ? this.Width : bounds.Width;
            IList<int> columnWidths = null;

            // print null means a screen layout: the widths are recomputed and stored for later
            // print passes.
            if (print == null)
            {
                this.drawColumnWidths = this.GetDrawColumnWidths(graphics, tableWidth);
                columnWidths = this.drawColumnWidths;
            }
            else
            {
                columnWidths = this.GetPrintColumnWidths(this.drawColumnWidths, tableWidth);
            }

            Rectangle tableBounds = new Rectangle(bounds.X, bounds.Y, 0, 0);

            for (int rowIndex = 0; rowIndex < this.Rows.Count; rowIndex++)
            {
                HtmlTableRow row = this.Rows[rowIndex];
                // Each row starts one CellSpacing in from the table's left edge and one
                // CellSpacing below the current row top.
                Rectangle cellBounds = new Rectangle(tableBounds.X + this.CellSpacing, tableBounds.Y + this.CellSpacing, 0, 0);

                foreach (HtmlTableCell cell in row.Cells)
                {
                    // A spanning cell gets the widths of all its columns plus the spacing between
                    // them.
                    if (cell.ColSpan > 1)
                    {
                        cellBounds.Width = this.GetColumnSpanWidth(columnWidths, cell.ColumnIndex, cell.ColSpan);
                    }
                    else
                    {
                        cellBounds.Width = columnWidths[cell.ColumnIndex];
                    }

                    // The cell is measured with zero height to find its content height; its final
                    // height is set once the row height is known.
                    cellSize = cell.Measure(graphics, print, cellBounds);
                    cell.Bounds = cellBounds;
                    cellBounds.X += cellBounds.Width + this.CellSpacing;

                    if (rows[rowIndex].Height < cellSize.Height)
                    {
                        rows[rowIndex].Height = cellSize.Height;
                    }

                    // A cell from an earlier row that lies left of this cell and whose RowSpan
                    // reaches this row pushes this cell right by that cell's width. For example,
                    // if A sits in row 0 at column 0 with RowSpan 2 and width 50, a row-1 cell at
                    // column 1 moves 50 right. Only cell.Bounds moves; cellBounds.X keeps its
                    // unshifted value, so each later cell repeats this check for itself.
                    for (int previousRowIndex = (rowIndex - 1); previousRowIndex >= 0; previousRowIndex--)
                    {
                        HtmlTableRow previousRow = this.Rows[previousRowIndex];

                        for (int n = 0; n < previousRow.Cells.Count && previousRow.Cells[n].ColumnIndex < cell.ColumnIndex; n++)
                        {
                            HtmlTableCell previousRowCell = previousRow.Cells[n];

                            if (this.Rows[previousRowIndex].Cells[n].RowSpan > (rowIndex - previousRowIndex))
                            {
                                cell.Bounds = new Rectangle(cell.Bounds.X + previousRowCell.Bounds.Width, cell.Bounds.Y, cell.Bounds.Width, cell.Bounds.Height);
                            }
                        }
                    }

                    // The row width follows the last cell placed: its right edge plus trailing
                    // spacing, measured from the table's left edge.
                    rows[rowIndex].Width = cell.Bounds.Right + this.CellSpacing - tableBounds.X;
                }

                // The row is as tall as its tallest cell, before any row-spanning growth.
                row.Bounds = new Rectangle(tableBounds.X, tableBounds.Y, rows[rowIndex].Width, rows[rowIndex].Height);
                int rowWidth = rows[rowIndex].Width;

                // The table is as wide as its widest row.
                if (size.Width < rowWidth)
                {
                    size.Width = rowWidth;
                }

                if (row.Cells.Count > 0)
                {
                    size.Width += this.CellSpacing;
                }

                // Every cell is stretched to the row height and measured again, so it lays out
                // against its final bounds.
                foreach (HtmlTableCell cell in row.Cells)
                {
                    cell.Bounds = new Rectangle(cell.Bounds.X, cell.Bounds.Y, cell.Bounds.Width, rows[rowIndex].Height);
                    cell.Measure(graphics, print, cell.Bounds);
                }

                // The next row starts one CellSpacing below this one.
                tableBounds.Y += rows[rowIndex].Height + this.CellSpacing;
            }

            // This second pass runs once every row height is known and handles the cells that span
            // rows.
            for (int rowIndex = 0; rowIndex < this.Rows.Count; rowIndex++)
            {
                HtmlTableRow row = this.Rows[rowIndex];

                for (int n = 0; n < row.Cells.Count; n++)
                {
                    HtmlTableCell cell = row.Cells[n];

                    // A row-spanning cell's height is its own row plus the heights of each row it
                    // covers; a span past the last row stops at the last row.
                    if (cell.RowSpan > 1)
                    {
                        Rectangle cellBounds = cell.Bounds;
                        int height = cellBounds.Height;

                        for (int i = 1; i < cell.RowSpan && (rowIndex + i) < rows.Length; i++)
                        {
                            int spannedRowIndex = rowIndex + i;
                            height += rows[spannedRowIndex].Height;
                        }

                        cell.Bounds = new Rectangle(cell.Bounds.X, cell.Bounds.Y, cell.Bounds.Width, height);
                        // The cell is re-measured so its content lays out against the enlarged
                        // height.
                        cell.Measure(graphics, print, cell.Bounds);

                        Rectangle previousCellBounds;

                        // The row's bounds grow to cover the spanning cell. rows[] is left as is,
                        // so the table height summed below does not count this growth.
                        if ((previousCellBounds = row.Bounds).Height < height)
                        {
                            row.Bounds = new Rectangle(row.Bounds.X, row.Bounds.Y, row.Bounds.Width, height);
                        }
                    }
                }
            }

            foreach (Size rowSize in rows)
            {
                size.Height += rowSize.Height + this.CellSpacing;
            }

            return size;
        }

        /// <summary>
        /// Adds the widths of columnSpan columns starting at columnIndex, with one CellSpacing
        /// between consecutive columns, and stops at the last known column. With widths [40, 60,
        /// 80] and spacing 2, index 0 span 2 gives 40 + 2 + 60 = 102. Index 1 span 3 gives 60 + 2 +
        /// 80 + 2 = 144, because the spacing test uses the requested span.
        /// </summary>
        private int GetColumnSpanWidth(IList<int> columnWidths, int columnIndex, int columnSpan)
        {
            int width = 0;
            int lastColumnIndex = columnIndex + columnSpan;

            for (int i = columnIndex; i < lastColumnIndex && i < columnWidths.Count; i++)
            {
                width += columnWidths[i];

                if ((i + 1) < lastColumnIndex)
                {
                    width += this.CellSpacing;
                }
            }

            return width;
        }

        /// <summary>
        /// Returns the largest width attribute among non-spanning cells in this column across all
        /// rows. A result of 0 means no cell set a width, which marks the column as auto-sized.
        /// SingleOrDefault throws InvalidOperationException if one row has two cells with this
        /// ColumnIndex.
        /// </summary>
        private int GetSpecifiedColumnWidth(int index)
        {
            int width = 0;

            foreach (HtmlTableRow row in this.Rows)
            {
                HtmlTableCell cell = row.Cells.SingleOrDefault(c => c.ColumnIndex == index);

                if ((cell != null) && (cell.ColSpan <= 1))
                {
                    if (width < cell.Width)
                    {
                        width = cell.Width;
                    }
                }
            }

            return width;
        }

        /// <summary>
        /// Column count comes from the row that reaches furthest, spans included. Columns with a
        /// width attribute keep it; the rest share what remains.
        /// </summary>
        private IList<int> GetDrawColumnWidths(Graphics graphics, int tableWidth)
        {
            List<int> columnWidths = new List<int>();

            // Cells at index 0 with span 1 and at index 1 with span 2 give max(1, 3) = 3 columns.
            // DefaultIfEmpty makes a table with no cells yield 0 columns and an empty list.
            int columnCount = this.Rows.SelectMany(r => r.Cells).Select(c => c.ColumnIndex + Math.Max(c.ColSpan, 1)).DefaultIfEmpty().Max();

            for (int i = 0, j = columnCount; i < j; i++)
            {
                int columnWidth = this.GetSpecifiedColumnWidth(i);
                columnWidths.Add(columnWidth);
            }

            int specifiedWidth = 0;

            for (int n = 0; n < columnWidths.Count; n++)
            {
                specifiedWidth += columnWidths[n];
            }

            // Columns without a specified width are sized from their content.
            List<ColumnSize> autoSizedColumns = new List<ColumnSize>();

            for (int n = 0; n < columnWidths.Count; n++)
            {
                if (columnWidths[n] == 0)
                {
                    autoSizedColumns.Add(new ColumnSize { Index = n });
                }
            }

            // Zero when the specified widths fill or exceed the table width.
            int availableWidth = Math.Max(0, tableWidth - specifiedWidth);

            int totalMeasuredWidth = 0;

            foreach (ColumnSize columnSize in autoSizedColumns)
            {
                foreach (HtmlTableRow row in this.Rows)
                {
                    // Find takes the first cell in the row at this column; spanning cells are left
                    // out of the measurement.
                    HtmlTableCell cell = row.Cells.Find(c => c.ColumnIndex == columnSize.Index);

                    if ((cell != null) && cell.ColSpan <= 1)
                    {
                        // The cell is measured for screen, with the leftover width as its limit.
                        Size measuredSize = cell.Measure(graphics, null, new Rectangle(0, 0, availableWidth, 0));
                        columnSize.MeasuredWidth = Math.Max(columnSize.MeasuredWidth, measuredSize.Width);
                    }
                }

                totalMeasuredWidth += columnSize.MeasuredWidth;
            }

            // When all content fits, each auto column gets exactly its measured width and any
            // leftover space stays unused.
            if (totalMeasuredWidth <= availableWidth)
            {
                foreach (ColumnSize columnSize in autoSizedColumns)
                {
                    columnSize.Width = columnSize.MeasuredWidth;
                    columnWidths[columnSize.Index] = columnSize.Width;
                }
            }
            else
            {
                // Otherwise the leftover width is shared in proportion to the measured widths and
                // truncated: measured widths of 200 and 400 with 300 available give 100 and 200.
                // With nothing available, every auto column gets 0. A total measured width of 0
                // always takes the first branch, so this division never divides by 0.
                for (int i = 0; i < autoSizedColumns.Count; i++)
                {
                    ColumnSize columnSize = autoSizedColumns[i];
                    double columnWidthPercentage = (double)columnSize.MeasuredWidth / totalMeasuredWidth;
                    columnSize.Width = (int)(columnWidthPercentage * availableWidth);
                    columnWidths[columnSize.Index] = columnSize.Width;
                }
            }

            return columnWidths;
        }

        /// <summary>
        /// Starts from the stored screen widths. If they fit within tableWidth they are kept;
        /// otherwise they are scaled in proportion to fill tableWidth. Every width then grows by 5
        /// percent, truncated: widths [100, 300] with tableWidth 200 become 50 and 150, then 52 and
        /// 157.
        /// </summary>
        private IList<int> GetPrintColumnWidths(IList<int> drawColumnWidths, int tableWidth)
        {
            int specifiedTableWidth = 0;
            IList<int> printColumnWidths = new List<int>();

            foreach (int columnWidth in drawColumnWidths)
            {
                specifiedTableWidth += columnWidth;
            }

            if (specifiedTableWidth < tableWidth)
            {
                // A copy, so the 5 percent growth below leaves the stored screen widths as they are.
                printColumnWidths = new List<int>(drawColumnWidths);
            }
            else
            {
                foreach (int columnWidth in drawColumnWidths)
                {
                    double specifiedPercentage = (double)columnWidth / specifiedTableWidth;
                    int printColumnWidth = (int)(specifiedPercentage * tableWidth);
                    printColumnWidths.Add(printColumnWidth);
                }
            }

            for (int i = 0; i < printColumnWidths.Count; i++)
            {
                int columnWidth = printColumnWidths[i];
                printColumnWidths[i] = (int)(columnWidth * 1.05);
            }

            return printColumnWidths;
        }

        /// <summary>
        /// Assigns RowIndex and ColumnIndex in three passes. Only RowIndex survives from the first
        /// pass, since the second pass recomputes every ColumnIndex.
        /// </summary>
        private void OrganizeCells()
        {
            for (int rowIndex = 0; rowIndex < this.Rows.Count; rowIndex++)
            {
                HtmlTableRow row = this.Rows[rowIndex];

                for (int columnIndex = 0; columnIndex < row.Cells.Count; columnIndex++)
                {
                    HtmlTableCell cell = row.Cells[columnIndex];
                    cell.RowIndex = rowIndex;
                    cell.ColumnIndex = columnIndex;
                }
            }

            for (int rowIndex = 0; rowIndex < this.Rows.Count; rowIndex++)
            {
                HtmlTableRow row = this.Rows[rowIndex];
                int columnIndex = 0;

                // The column index advances by ColSpan, or by 1 for a ColSpan of 1 or less, so
                // cells with spans 2 and 1 get columns 0 and 2.
                foreach (HtmlTableCell cell in row.Cells)
                {
                    cell.ColumnIndex = columnIndex;

                    if (cell.ColSpan > 1)
                    {
                        columnIndex += cell.ColSpan;
                    }
                    else
                    {
                        columnIndex++;
                    }
                }
            }

            // Works from the bottom row up. Each row-spanning cell pushes the cells at or right of
            // its column, in the rows it covers, right by its ColSpan (at least 1). If row 0 holds
            // A (RowSpan 2) then B, and row 1 holds C, C moves from column 0 to column 1, under B.
            for (int rowIndex = (this.Rows.Count - 1); rowIndex >= 0; rowIndex--)
            {
                HtmlTableRow row = this.Rows[rowIndex];

                for (int columnIndex = 0; columnIndex < row.Cells.Count; columnIndex++)
                {
                    HtmlTableCell cell = row.Cells[columnIndex];

                    if (cell.RowSpan > 1)
                    {
                        for (int spanRowIndex = (rowIndex + 1); spanRowIndex < (rowIndex + cell.RowSpan) && spanRowIndex < this.Rows.Count; spanRowIndex++)
                        {
                            HtmlTableRow spanRow = this.Rows[spanRowIndex];

                            foreach (HtmlTableCell spanCell in spanRow.Cells.Where(c => c.ColumnIndex >= cell.ColumnIndex))
                            {
                                if (cell.ColSpan > 1)
                                {
                                    spanCell.ColumnIndex += cell.ColSpan;
                                }
                                else
                                {
                                    spanCell.ColumnIndex += 1;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls to this method are compiled only when DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void OutputCellInformation()
        {
            foreach (HtmlTableRow row in this.Rows)
            {
                foreach (HtmlTableCell cell in row.Cells)
                {
                }
            }
        }
    }
}
