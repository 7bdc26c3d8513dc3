/*
 * Reads each page's content stream from a PdfReader and replays a small set of PDF drawing
 * operators as calls on an IPrintController. Print checks a 1-based page range, then runs
 * PrintPage and EndPage for each page, calling StartPage before every page except the first.
 * PrintPage finds the page's content object through its xref entry and cuts out the text between
 * "stream" and "endstream". It then scans that text line by line: BT…ET blocks become DrawText,
 * q…Q blocks become DrawImage, and lines with rg/RG color operators become lines, rectangles or
 * dots. Coordinates are converted from points to the controller's units, and y values are flipped
 * against the page height.
 */
using System;
using System.Drawing;
using System.Globalization;
using Dorvodor.IQ.Reporting;

namespace Dorvodor.IQ.Reporting
{
  public class PdfRenderer : IDisposable
  {
    /// <summary>
    /// Receives every page and drawing call; its Units property sets the target unit for every
    /// converted coordinate.
    /// </summary>
    private IPrintController controller;
    private PdfReader reader;
    /// <summary>
    /// Set only by the path constructor, so Dispose closes only a reader this object opened; a
    /// reader passed in by the caller stays open.
    /// </summary>
    private bool readerCreatedLocally;

    /// <summary>
    /// The controller is checked before the reader is created, so a null controller throws before
    /// the file is opened.
    /// </summary>
    public PdfRenderer(IPrintController controller, string path)
    {
      if (controller == null)
      {
        throw new ArgumentNullException("controller");
      }
      this.controller = controller;
      this.reader = new PdfReader(path);
      this.readerCreatedLocally = true;
    }

    /// <summary>
    /// Wraps an existing reader without taking ownership of it.
    /// </summary>
    public PdfRenderer(IPrintController controller, PdfReader reader)
    {
      if (controller == null)
      {
        throw new ArgumentNullException("controller");
      }
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }
      this.controller = controller;
      this.reader = reader;
    }

    /// <summary>
    /// Print counts pages from 1, while GetPageSize and PrintPage take zero-based indices.
    /// </summary>
    public int PageCount
    {
      get
      {
        return this.reader.mainContainer.pageList.Length;
      }
    }

    /// <summary>
    /// Returns the raw width and height stored by the reader, not converted to the controller's
    /// units.
    /// </summary>
    public Size GetPageSize(int pageIndex)
    {
      return new Size(this.reader.mainContainer.pageList[pageIndex].pageWidth, this.reader.mainContainer.pageList[pageIndex].pageHeight);
    }

    public void Print()
    {
      this.Print(1, this.PageCount);
    }

    /// <summary>
    /// Both bounds are 1-based and inclusive; an endPage below 1 is caught only by the startPage
    /// &gt; endPage check. For example, Print(2, 4) renders indices 1, 2 and 3 and calls StartPage
    /// before indices 2 and 3 only, while EndPage follows every page.
    /// </summary>
    public void Print(int startPage, int endPage)
    {
      if (startPage < 1)
      {
        throw new ArgumentException("Start page less than 1");
      }
      if (startPage > this.PageCount)
      {
        throw new ArgumentException("Start page greater than page count");
      }
      if (endPage > this.PageCount)
      {
        throw new ArgumentException("End page greater than page count");
      }
      if (startPage > endPage)
      {
        throw new ArgumentException("Start page greater than end page");
      }
      for (int i = startPage - 1; i <= endPage - 1; i++)
      {
        if (i > startPage - 1)
        {
          controller.StartPage();
        }
        PrintPage(i);
        controller.EndPage();
      }
    }

    /// <summary>
    /// Returns without drawing anything when the reader has no stream.
    /// </summary>
    private void PrintPage(int pageIndex)
    {
      if (reader.stream == null) return;

      UnitsConverter.ConvertValue((double)this.reader.mainContainer.pageList[pageIndex].pageWidth, Units.Points, this.controller.Units);
      // Page height in controller units is the base for turning PDF's bottom-up y values into
      // top-down positions.
      double pageHeight = UnitsConverter.ConvertValue((double)this.reader.mainContainer.pageList[pageIndex].pageHeight, Units.Points, this.controller.Units);

      long index = -1L;
      int contentObject = this.reader.mainContainer.pageList[pageIndex].pageContent;
      // The xref entry starts with the object's offset followed by a space; the number before that
      // first space is where the search begins.
      long streamStart = (long)Convert.ToInt32(this.reader.mainContainer.xrefTableList[contentObject].Substring(0, this.reader.mainContainer.xrefTableList[contentObject].IndexOf(' ')));

      // The stream data starts right after the first "stream" keyword found from that offset and
      // ends at the next "endstream".
      streamStart = this.reader.IndexOf("stream", streamStart) + ((long)"stream".Length);
      string str = this.reader.Substring(streamStart, (int)(this.reader.IndexOf("endstream", streamStart) - streamStart));

      // Carriage returns become line feeds, so CRLF and lone CR both end up as plain line breaks
      // before splitting.
      str = str.Replace('\r', '\n');

      // Repeats until no pair remains, because one Replace pass turns three feeds into two.
      for (; str.IndexOf("\n\n") >= 0; str = str.Replace("\n\n", "\n"))
        ;

      var lines = str.Trim().Split('\n');

      for (int i = 0; i < lines.Length; i++)
      {
        string currentLine = lines[i].Trim();
        if (string.IsNullOrEmpty(currentLine)) continue;

        if (currentLine.StartsWith("BT", StringComparison.Ordinal))
        {
          int line_num;
          // Counts lines from BT up to the first line that contains "ET" but not "TJ"; a line
          // containing TJ never ends the block.
          for (line_num = 0; lines[i + line_num].IndexOf("ET") < 0 || lines[i + line_num].IndexOf("TJ") >= 0; line_num++)
            ;

          double tm_x, tm_y, size;
          string text;
          int fi;
          Color color;

          // A value of -1 marks position, size and font as not found, and text is drawn only when
          // the block set all of them; color defaults to black.
          tm_x = tm_y = size = -1;
          text = string.Empty;
          fi = -1;
          color = Color.Black;

          for (int line_pos = 0; line_pos < line_num; line_pos++)
          {
            string currentBTLine = lines[i + line_pos].Trim();
            // For "/F1 12 Tf" the tokens are F1, 12 and Tf, giving size 12 and the first page font
            // whose PdfName contains "F1".
            if (currentBTLine.EndsWith("Tf", StringComparison.Ordinal))
            {
              index = (currentBTLine.IndexOf('/') + 1);

              var fontParams = currentBTLine.Substring((int)index).Trim().Split(' ');
              if (fontParams.Length >= 3)
              {
                for (int k = 0; k < reader.mainContainer.pageList[pageIndex].pageFonts.Length; k++)
                {
                  if (reader.mainContainer.pageList[pageIndex].pageFonts[k].PdfName.IndexOf(fontParams[0]) >= 0)
                  {
                    fi = k;
                    break;
                  }
                }
                size = Convert.ToDouble(fontParams[1], CultureInfo.InvariantCulture);
              }
              continue;
            }
            // The first two numbers become x and y in controller units; if a block has several Td
            // lines, the last one wins.
            if (currentBTLine.EndsWith("Td", StringComparison.Ordinal))
            {
              index = reader.FindNumber(currentBTLine, 0);
              var txtPrms = currentBTLine.Substring((int)index).Trim().Split(' ');
              if (txtPrms.Length >= 3)
              {
                tm_x = UnitsConverter.ConvertValue(Convert.ToDouble(txtPrms[0], CultureInfo.InvariantCulture), Units.Points, controller.Units);
                tm_y = UnitsConverter.ConvertValue(Convert.ToDouble(txtPrms[1], CultureInfo.InvariantCulture), Units.Points, controller.Units);
              }
              continue;
            }
            // Applied only before any text has been collected; components from 0 to 1 are scaled
            // by 255, so "1 0 0.5 rg" gives (255, 0, 127).
            if (currentBTLine.EndsWith("rg", StringComparison.Ordinal))
            {
              if (string.IsNullOrEmpty(text))
              {
                var colorParams = currentBTLine.Split(' ');
                double r = Convert.ToDouble(colorParams[0], CultureInfo.InvariantCulture) * 255;
                double g = Convert.ToDouble(colorParams[1], CultureInfo.InvariantCulture) * 255;
                double b = Convert.ToDouble(colorParams[2], CultureInfo.InvariantCulture) * 255;
                color = Color.FromArgb((int)r, (int)g, (int)b);
              }
              continue;
            }
            if (currentBTLine.EndsWith("TJ", StringComparison.Ordinal))
            {
              // When "[(" is not on this line, earlier block lines are prepended one at a time
              // until it appears, which rejoins an array split across lines.
              index = currentBTLine.IndexOf("[(");
              if (index < 0L)
              {
                for (int t = 1; t <= line_pos; t++)
                {
                  currentBTLine = lines[i + line_pos - t] + currentBTLine;
                  index = currentBTLine.IndexOf("[(");
                  if (index >= 0L)
                  {
                    break;
                  }
                }
              }
              if (index >= 0L)
              {
                index += "[(".Length;
                string tjText = currentBTLine.Substring((int)index, currentBTLine.IndexOf(")]", (int)index) - (int)index);
                index = 0L;
                int segmentStart = (int)index;
                // Each unescaped ')' closes a string and appends it with a tab, and the next
                // unescaped '(' starts the next one, so numbers between strings are dropped. For
                // "[(Ab) -20 (cd)]", tjText is "Ab) -20 (cd" and text becomes "Ab\tcd".
                while ((index = tjText.IndexOf(')', (int)index)) >= 0L)
                {
                  if (index == 0L || tjText[(int)index - 1] != '\\')
                  {
                    text = text + tjText.Substring(segmentStart, (int)index - segmentStart) + '\t';
                    segmentStart = (int)(index = index + 1L);
                    long nextOpen = tjText.IndexOf('(', (int)index);
                    index = (int)nextOpen;
                    if (nextOpen >= 0L && tjText[(int)index - 1] != '\\')
                    {
                      segmentStart = (int)index + 1;
                    }
                  }
                  else
                  {
                    // A backslash-escaped ')' belongs to the string, so scanning continues past
                    // it.
                    index += 1L;
                  }
                }
                text = text + tjText.Substring(segmentStart);
              }
              else
              {
                // A TJ line with no array discards any text collected so far in this block.
                text = string.Empty;
              }
            }
          }
          // Lands on the closing line, which the loop increment then steps past.
          i += line_num;
          if (tm_x >= 0 && tm_y >= 0 && size >= 0 && fi >= 0)
          {
            // Uses the matched page font's name and style, with the Tf size as the point size.
            var _font = new Font(this.reader.mainContainer.pageList[pageIndex].pageFonts[fi].Object.Name, (float)size, this.reader.mainContainer.pageList[pageIndex].pageFonts[fi].Object.Style);

            double fontHeight = UnitsConverter.ConvertValue(size, Units.Points, this.controller.Units);

            double left = tm_x;
            // Top edge is the baseline plus the font size, flipped: with the controller in points,
            // page height 792, y 700 and size 12 give top 80.
            double top = pageHeight - (tm_y + fontHeight);

            // Positions that would fall above or left of the page are clamped to 0.
            if (left < 0) left = 0;
            if (top < 0) top = 0;

            // Escapes are undone only after segmenting, so escaped parentheses no longer split
            // strings.
            text = text.Replace("\\(", "(").Replace("\\)", ")").Replace("\\\\", "\\");

            this.controller.DrawText(text, _font, left, top, color);
          }
        }
        else if (currentLine.EndsWith("q", StringComparison.Ordinal))
        {
          int line_num;
          for (line_num = 0; lines[i + line_num].IndexOf('Q') < 0; line_num++)
            ;

          string resource_name = string.Empty;
          double CTM_x, CTM_y, CTM_h, CTM_w;
          CTM_x = CTM_y = CTM_h = CTM_w = -1;
          int fi = -1;

          // With no page images, fi stays -1, so the draw check below fails before it reads
          // pageImages.
          if (reader.mainContainer.pageList[pageIndex].pageImages != null)
          {
            for (int line_pos = 0; line_pos < line_num; line_pos++)
            {
              lines[i + line_pos] = lines[i + line_pos].Trim();
              if (lines[i + line_pos].IndexOf("cm") >= 0)
              {
                var imgCoords = lines[i + line_pos].Split(' ');
                // Tokens 0, 3, 4 and 5 go to CTM_w, CTM_y, CTM_x and CTM_h; tokens 1 and 2 are
                // skipped.
                if (imgCoords.Length >= 7)
                {
                  int fieldsPos = 0;
                  CTM_w = UnitsConverter.ConvertValue(Convert.ToDouble(imgCoords[fieldsPos++], CultureInfo.InvariantCulture), Units.Points, controller.Units);
                  fieldsPos++;
                  fieldsPos++;
                  CTM_y = UnitsConverter.ConvertValue(Convert.ToDouble(imgCoords[fieldsPos++], CultureInfo.InvariantCulture), Units.Points, controller.Units);
                  CTM_x = UnitsConverter.ConvertValue(Convert.ToDouble(imgCoords[fieldsPos++], CultureInfo.InvariantCulture), Units.Points, controller.Units);
                  CTM_h = UnitsConverter.ConvertValue(Convert.ToDouble(imgCoords[fieldsPos++], CultureInfo.InvariantCulture), Units.Points, controller.Units);
                }
                // Any cm lines that follow directly are skipped, so only the first one in a run is
                // read.
                while (lines[i + line_pos + 1].IndexOf("cm") >= 0)
                {
                  line_pos++;
                }
              }
              else if (lines[i + line_pos].IndexOf("Do") >= 0)
              {
                // Takes the name between '/' and the next space and matches it by substring
                // against the image PdfNames.
                int nameIndex = lines[i + line_pos].IndexOf('/') + '/'.ToString().Length;
                resource_name = lines[i + line_pos].Substring(nameIndex, lines[i + line_pos].IndexOf(' ', nameIndex) - nameIndex);
                for (int k = 0; k < reader.mainContainer.pageList[pageIndex].pageImages.Length; k++)
                {
                  if (reader.mainContainer.pageList[pageIndex].pageImages[k].PdfName.IndexOf(resource_name) >= 0)
                  {
                    fi = k;
                    break;
                  }
                }
              }
            }
          }
          i += line_num;

          // Draws only when an image matched and all four values read from cm are non-negative.
          if (fi >= 0 && fi < this.reader.mainContainer.pageList[pageIndex].pageImages.Length && CTM_x >= 0d
            && CTM_y >= 0d && CTM_h >= 0d && CTM_w >= 0d)
          {

            double imageLeft = CTM_x;
            double imageTop = pageHeight - (CTM_y + CTM_h);

            if (imageLeft < 0) imageLeft = 0;
            if (imageTop < 0) imageTop = 0;

            this.controller.DrawImage(this.reader.mainContainer.pageList[pageIndex].pageImages[fi].Object, imageLeft, imageTop, CTM_w, CTM_y, Color.Transparent);
          }
        }
        else if (currentLine.IndexOf(" rg", StringComparison.Ordinal) != -1 ||
          currentLine.IndexOf(" RG", StringComparison.Ordinal) != -1)
        {
          var prms = currentLine.Split(' ');
          double clr_r = 0, clr_g = 0, clr_b = 0, linewidh = 0;
          Color color = Color.Black;
          bool fill = false;

          // RG is used when present, otherwise rg; the three tokens before it are 0–1 components
          // scaled to 0–255.
          int pos = Array.IndexOf(prms, "RG");
          
          if (pos == -1)
            pos = Array.IndexOf(prms, "rg");

          if (pos != -1)
          {
            clr_r = Convert.ToDouble(prms[pos - 3], CultureInfo.InvariantCulture);
            clr_g = Convert.ToDouble(prms[pos - 2], CultureInfo.InvariantCulture);
            clr_b = Convert.ToDouble(prms[pos - 1], CultureInfo.InvariantCulture);

            clr_r = clr_r * 255;
            clr_g = clr_g * 255;
            clr_b = clr_b * 255;
            color = Color.FromArgb((int)clr_r, (int)clr_g, (int)clr_b);
          }

          // Line width stays 0 when the line has no w operator.
          pos = Array.IndexOf(prms, "w");
          if (pos != -1)
          {
            linewidh = Convert.ToDouble(prms[pos - 1], CultureInfo.InvariantCulture);
            linewidh = UnitsConverter.ConvertValue(linewidh, Units.Points, controller.Units);
          }

          pos = Array.IndexOf(prms, "f");
          if (pos != -1)
            fill = true;

          if (currentLine.IndexOf(" l", StringComparison.Ordinal) != -1)
          {
            // The first m and l operators give the endpoints, and both y values are flipped
            // against the page height.
            int pos_move = Array.IndexOf(prms, "m");
            double m_x = Convert.ToDouble(prms[pos_move - 2], CultureInfo.InvariantCulture);
            double m_y = Convert.ToDouble(prms[pos_move - 1], CultureInfo.InvariantCulture);
            int pos_line = Array.IndexOf(prms, "l");
            double l_x = Convert.ToDouble(prms[pos_line - 2], CultureInfo.InvariantCulture);
            double l_y = Convert.ToDouble(prms[pos_line - 1], CultureInfo.InvariantCulture);
            double x1 = UnitsConverter.ConvertValue(m_x, Units.Points, controller.Units);
            double y1 = pageHeight - UnitsConverter.ConvertValue(m_y, Units.Points, controller.Units);
            double x2 = UnitsConverter.ConvertValue(l_x, Units.Points, controller.Units);
            double y2 = pageHeight - UnitsConverter.ConvertValue(l_y, Units.Points, controller.Units);

            controller.DrawLine(color, linewidh, x1, y1, x2, y2);
          }
          else if (currentLine.IndexOf(" re", StringComparison.Ordinal) != -1)
          {
            int pos_re = Array.IndexOf(prms, "re");
            double re_x = Convert.ToDouble(prms[pos_re - 4], CultureInfo.InvariantCulture);
            double re_y = Convert.ToDouble(prms[pos_re - 3], CultureInfo.InvariantCulture);
            double re_w = Convert.ToDouble(prms[pos_re - 2], CultureInfo.InvariantCulture);
            double re_h = Convert.ToDouble(prms[pos_re - 1], CultureInfo.InvariantCulture);

            re_w = UnitsConverter.ConvertValue(re_w, Units.Points, controller.Units);
            re_h = UnitsConverter.ConvertValue(re_h, Units.Points, controller.Units);

            double x = UnitsConverter.ConvertValue(re_x, Units.Points, controller.Units);
            // Subtracting the height makes y the top edge: with the controller in points, page
            // height 792, y 100 and h 50 give 642. The rectangle is passed as two opposite
            // corners.
            double y = pageHeight - UnitsConverter.ConvertValue(re_y, Units.Points, controller.Units) - re_h;

            if (fill)
              controller.DrawSolidRectangle(color, x, y, x + re_w, y + re_h);
            else
              controller.DrawRectangle(color, x, y, x + re_w, y + re_h);
          }
          else if (currentLine.IndexOf(" m", StringComparison.Ordinal) != -1)
          {
            // Two moves to the same point with line cap style 1 (the J operator) become a dot
            // drawn by DrawCircle at the line width; other cases draw nothing.
            int pos1 = Array.IndexOf(prms, "m");
            if (pos1 == -1) continue;
            int pos2 = Array.IndexOf(prms, "m", pos1 + 1);
            if (pos2 == -1) continue;

            double m1_x = Convert.ToDouble(prms[pos1 - 2], CultureInfo.InvariantCulture);
            double m1_y = Convert.ToDouble(prms[pos1 - 1], CultureInfo.InvariantCulture);
            double m2_x = Convert.ToDouble(prms[pos2 - 2], CultureInfo.InvariantCulture);
            double m2_y = Convert.ToDouble(prms[pos2 - 1], CultureInfo.InvariantCulture);

            if (m1_x == m2_x && m1_y == m2_y)
            {
              var pos3 = Array.IndexOf(prms, "J");
              if (pos3 == -1) continue;
              var cnt = Convert.ToInt32(prms[pos3 - 1]);

              if (cnt != 1) continue;

              var newX = UnitsConverter.ConvertValue(m1_x, Units.Points, controller.Units);
              var newY = pageHeight - UnitsConverter.ConvertValue(m1_y, Units.Points, controller.Units);

              this.controller.DrawCircle(color, newX, newY, linewidh);
            }
          }
        }
      }
    }

    /// <summary>
    /// Suppresses finalization and closes the reader only when this instance opened it.
    /// </summary>
    public void Dispose()
    {
      GC.SuppressFinalize(this);

      if (readerCreatedLocally)
        reader.Dispose();
    }
  }
}
