/*
 * Adapts the reporting print-controller interface to the print object, which renders pages on a
 * printer chosen by port and type. Callers work in inches. Each coordinate and size is converted
 * to PrintUnits, shifted by the margins when OriginAtMargins is set, and passed to print, whose
 * measure unit is points. A text cursor (textX, textY) lets text calls without coordinates stack
 * down the page. When the cursor would pass the printable height, the page is ended and the cursor
 * resets, and the next text call starts a new page. StartDocument must run first: it hands the
 * settings in info to print and opens the first page, and EndDocument or Dispose finishes the job.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Win32;

namespace Dorvodor.IQ.Reporting
{
    public class PrintCEPrintController : IPrintController, IDisposable
    {
        /// <summary>
        /// Unit of the values kept in textY and the info margins, and of the values passed to
        /// print. It is static, so every instance shares it.
        /// </summary>
        private static Units PrintUnits;

        private PrintCE print;
        /// <summary>
        /// Holds the print settings (paper, port, printer, orientation, colour mode, margins),
        /// which are passed to print in StartDocument. The margins are whole numbers in PrintUnits.
        /// </summary>
        private PrintInfo info;
        /// <summary>
        /// Text cursor in PrintUnits, measured from the margin corner when OriginAtMargins is set.
        /// StartPage and EndPage reset it to zero.
        /// </summary>
        private double textX;
        private double textY;
        private bool originAtMargins;
        /// <summary>
        /// True between a successful StartPage and the next EndPage. CheckStartPage and Dispose
        /// read it.
        /// </summary>
        private bool pageStarted;


        /// <summary>
        /// StartDocument uses these credentials only when Port is Network and this flag is set.
        /// </summary>
        private bool requiresAuthentication = false;
        private string location = null;
        private string username = null;
        private string password = null;
        private string domain = null;

        /// <summary>
        /// Sets the defaults: note paper, Bluetooth port, portrait orientation, laser printer, and
        /// 1-inch margins converted to PrintUnits and truncated to int. Points are set as print's
        /// measure unit, and silent mode is turned on.
        /// </summary>
        public PrintCEPrintController()
        {
            print = new PrintCE();
            print.Init("XXXX-XXXX-XXXX-XXXX");
            print.MeasureUnit = MeasureUnit.Points;
            print.SilentMode = true;

            info = new PrintInfo();
            info.paper = (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_NOTE;
            info.port = (int)Port.Bluetooth;
            info.portrait = true;
            info.printer = (int)PrinterType.Laser;
            info.bottom_margin = (int)UnitsConverter.ConvertValue(1, Reporting.Units.Inches, PrintUnits);
            info.left_margin = (int)UnitsConverter.ConvertValue(1, Reporting.Units.Inches, PrintUnits);
            info.right_margin = (int)UnitsConverter.ConvertValue(1, Reporting.Units.Inches, PrintUnits);
            info.top_margin = (int)UnitsConverter.ConvertValue(1, Reporting.Units.Inches, PrintUnits);
        }

        /// <summary>
        /// Port, Printer and ColorMode only cast to and from the integer fields of info, which
        /// reach print in StartDocument.
        /// </summary>
        public Port Port
        {
            get { return (Port)this.info.port; }
            set { this.info.port = (int)value; }
        }

        public PrinterType Printer
        {
            get { return (PrinterType)this.info.printer; }
            set { this.info.printer = (int)value; }
        }

        public ColorMode ColorMode
        {
            get { return (ColorMode)this.info.color_mode; }
            set { this.info.color_mode = (int)value; }
        }

        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                // A non-empty value is also written as SelPath under a per-user registry key,
                // which is created if absent. A null or empty value only clears the field and
                // leaves the registry as it was.
                if (false == string.IsNullOrEmpty(value))
                {
                    RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Inesoft\PrintCE\Netprinters");

                    key.SetValue("SelPath", value);
                    key.Close();
                }
                this.location = value;
            }
        }

        public bool RequiresAuthentication
        {
            get
            {
                return requiresAuthentication;
            }
            set
            {
                this.requiresAuthentication = value;
            }
        }

        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                this.username = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                this.password = value;
            }
        }

        public string Domain
        {
            get
            {
                return domain;
            }
            set
            {
                this.domain = value;
            }
        }

        /// <summary>
        /// Opens a page lazily. After EndPage has reset textY to zero and cleared pageStarted, the
        /// next text call lands here and starts a fresh page. Shape and image calls do not call
        /// this.
        /// </summary>
        private void CheckStartPage()
        {
            if (this.textY == 0 && !pageStarted)
            {
                StartPage();
            }
        }

        /// <summary>
        /// Advances the cursor, or ends the page instead when the new position would pass the
        /// printable height, which leaves textY at zero. Example with a printable height of 648:
        /// textY 640 plus 12 gives 652, so EndPage runs and the cursor goes back to the top.
        /// </summary>
        private void IncrementTextY(double amount)
        {
            if ((this.textY + amount) > this.PrintablePageHeightInPoints)
            {
                this.EndPage();
            }
            else
            {
                this.textY += amount;
            }
        }

        /// <summary>
        /// print holds one current font, so each text draw or measure first copies the Font's name,
        /// size and style flags into it.
        /// </summary>
        private void UpdatePrintFont(Font font)
        {
            print.FontBold = (font.Style & FontStyle.Bold) == FontStyle.Bold;
            print.FontItalic = (font.Style & FontStyle.Italic) == FontStyle.Italic;
            print.FontName = font.Name;
            print.FontSize = font.Size;
            print.FontStrike = (font.Style & FontStyle.Strikeout) == FontStyle.Strikeout;
            print.FontUnderline = (font.Style & FontStyle.Underline) == FontStyle.Underline;
        }

        /// <summary>
        /// Starts from left and top. Right is tested after Center, and VerticalCenter after Bottom,
        /// so Center with Right gives right alignment, and Bottom with VerticalCenter gives
        /// vertical centring.
        /// </summary>
        private void UpdateTextAlignment(TextAlignment alignment)
        {
            print.TextHorAlign = TextHorAlign.Left;
            if ((alignment & TextAlignment.Center) == TextAlignment.Center)
            {
                print.TextHorAlign = TextHorAlign.Center;
            }

            if ((alignment & TextAlignment.Right) == TextAlignment.Right)
            {
                print.TextHorAlign = TextHorAlign.Right;
            }

            if ((alignment & TextAlignment.Bottom) == TextAlignment.Bottom)
            {
                print.TextVertAlign = TextVertAlign.Bottom;
            }
            else
            {
                print.TextVertAlign = TextVertAlign.Top;
            }

            if ((alignment & TextAlignment.VerticalCenter) == TextAlignment.VerticalCenter)
            {
                print.TextVertAlign = TextVertAlign.Center;
            }
        }

        /// <summary>
        /// Expects x already in PrintUnits, because left_margin is stored in PrintUnits. Callers
        /// convert first and then translate.
        /// </summary>
        private double TranslateXCoordinate(double x)
        {
            if (this.originAtMargins)
            {
                x = x + info.left_margin;
            }

            return x;
        }

        private double TranslateYCoordinate(double y)
        {
            if (this.originAtMargins)
            {
                y = y + info.top_margin;
            }

            return y;
        }

        #region IPrintController Members

        /// <summary>
        /// Fixed to inches, so every public coordinate, size and margin is read and written in
        /// inches.
        /// </summary>
        public Units Units
        {
            get { return Reporting.Units.Inches; }
        }

        public string Filename { get; set; }

        /// <summary>
        /// Reading converts the cursor to inches. Setting a value past the printable height ends
        /// the page and leaves the cursor at zero instead of storing the value.
        /// </summary>
        public double TextY
        {
            get
            {
                return UnitsConverter.ConvertValue(this.textY, PrintUnits, this.Units);
            }
            set
            {
                double val = UnitsConverter.ConvertValue(value, this.Units, PrintUnits);
                if (val > this.PrintablePageHeightInPoints)
                {
                    EndPage();
                }
                else
                {
                    this.textY = val;
                }
            }
        }

        public double MarginBottom
        {
            get
            {
                return UnitsConverter.ConvertValue(this.info.bottom_margin, PrintUnits, this.Units);
            }
            set
            {
                // Stored as an int in PrintUnits, so fractions are truncated. If PrintUnits are
                // points, 0.51 inch (36.72) is stored as 36 and reads back as 0.5.
                this.info.bottom_margin = (int)UnitsConverter.ConvertValue(value, this.Units, PrintUnits);
            }
        }

        public double MarginLeft
        {
            get
            {
                return UnitsConverter.ConvertValue(this.info.left_margin, PrintUnits, this.Units);
            }
            set
            {
                this.info.left_margin = (int)UnitsConverter.ConvertValue(value, this.Units, PrintUnits);
            }
        }

        public double MarginRight
        {
            get
            {
                return UnitsConverter.ConvertValue(this.info.right_margin, PrintUnits, this.Units);
            }
            set
            {
                this.info.right_margin = (int)UnitsConverter.ConvertValue(value, this.Units, PrintUnits);
            }
        }

        public double MarginTop
        {
            get
            {
                return UnitsConverter.ConvertValue(this.info.top_margin, PrintUnits, this.Units);
            }
            set
            {
                this.info.top_margin = (int)UnitsConverter.ConvertValue(value, this.Units, PrintUnits);
            }
        }

        /// <summary>
        /// When true, drawing coordinates are measured from the top-left margin corner instead of
        /// the page corner.
        /// </summary>
        public bool OriginAtMargins
        {
            get
            {
                return this.originAtMargins;
            }
            set
            {
                this.originAtMargins = value;
            }
        }

        public double PageHeight
        {
            get
            {
                return UnitsConverter.ConvertValue(print.PageHeight, PrintUnits, this.Units);
            }
        }

        public double PageWidth
        {
            get
            {
                return UnitsConverter.ConvertValue(print.PageWidth, PrintUnits, this.Units);
            }
        }

        /// <summary>
        /// Any non-portrait setting reads back as Landscape.
        /// </summary>
        public PaperOrientation PaperOrientation
        {
            get
            {
                if (this.info.portrait == false)
                {
                    return PaperOrientation.Landscape;
                }
                return PaperOrientation.Portrait;
            }

            set
            {
                this.info.portrait = value == PaperOrientation.Portrait;
            }
        }

        /// <summary>
        /// Every branch of the getter returns Letter, whatever paper code info holds.
        /// </summary>
        public PaperSelection PaperSelection
        {
            get
            {
                if (this.Printer == PrinterType.PocketJetII || this.Printer == PrinterType.PocketJet200)
                {
                    switch (this.info.paper)
                    {
                        case (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_DEFAULT:
                            return PaperSelection.Letter;
                        default:
                            return PaperSelection.Letter;
                    }
                }
                else if (this.Printer == PrinterType.AdobePDF)
                {
                    switch (this.info.paper)
                    {
                        case (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_LETTER:
                            return PaperSelection.Letter;
                        default:
                            return PaperSelection.Letter;
                    }
                }
                else
                {
                    switch (this.info.paper)
                    {
                        case (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_NOTE:
                            return PaperSelection.Letter;
                        default:
                            return PaperSelection.Letter;
                    }
                }
            }

            // Every value maps to one paper code chosen only by printer type: DEFAULT for the two
            // PocketJet types, LETTER for AdobePDF and NOTE otherwise. Set Printer first, because
            // the branch is picked from its current value.
            set
            {
                if (this.Printer == PrinterType.PocketJetII || this.Printer == PrinterType.PocketJet200)
                {
                    switch (value)
                    {
                        case PaperSelection.Letter:
                            this.info.paper = (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_DEFAULT;
                            break;
                        default:
                            this.info.paper = (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_DEFAULT;
                            break;
                    }
                }
                else if (this.Printer == PrinterType.AdobePDF)
                {
                    switch (value)
                    {
                        case PaperSelection.Letter:
                            this.info.paper = (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_LETTER;
                            break;
                        default:
                            this.info.paper = (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_LETTER;
                            break;
                    }
                }
                else
                {
                    switch (value)
                    {
                        case PaperSelection.Letter:
                            this.info.paper = (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_NOTE;
                            break;
                        default:
                            this.info.paper = (int)PrintInfo.PaperConstants.PRINTER_PAPERSIZE_NOTE;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The origin is the margin corner and the size is the page less both margins, all in
        /// inches.
        /// </summary>
        public RectangleF PrintableArea
        {
            get
            {
                double width = UnitsConverter.ConvertValue((print.PageWidth - info.left_margin - info.right_margin), PrintUnits, this.Units);
                double height = UnitsConverter.ConvertValue((print.PageHeight - info.top_margin - info.bottom_margin), PrintUnits, this.Units);
                return new RectangleF((float)this.MarginLeft, (float)this.MarginTop, (float)width, (float)height);
            }
        }

        /// <summary>
        /// Page height less the top and bottom margins, in print's units. IncrementTextY and TextY
        /// use it as the limit for the text cursor.
        /// </summary>
        private double PrintablePageHeightInPoints
        {
            get { return (print.PageHeight - info.top_margin - info.bottom_margin); }
        }

        private double PrintablePageWidthInPoints
        {
            get { return print.PageWidth - info.left_margin - info.right_margin; }
        }

        /// <summary>
        /// Always returns false and does nothing else.
        /// </summary>
        public bool AbortDocument()
        {
            return false;
        }

        /// <summary>
        /// EndPage always returns true, so this always calls EndDoc, and a result of 0 counts as
        /// success.
        /// </summary>
        public bool EndDocument()
        {
            if (this.EndPage())
            {
                int result = print.EndDoc();
                return (result == 0);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Applies info with IntPtr.Zero as the window handle, then opens the document. Returns
        /// false if setup fails or StartDoc does not return 1.
        /// </summary>
        public bool StartDocument()
        {
            if (print.SilentPrintSetup(IntPtr.Zero, this.info))
            {
                int result = 0;
                if (this.Port == IQ.Reporting.Port.Network && this.requiresAuthentication)
                {
                    string userlogin = null;

                    if (string.IsNullOrEmpty(domain))
                    {
                        userlogin = username;
                    }
                    else
                    {
                        userlogin = string.Format(@"{0}\{1}", domain, username);
                    }

                    // A Win32Exception here surfaces as PrintException, so callers see one failure
                    // type.
                    try
                    {
                        result = print.StartDoc(userlogin, password);
                    }
                    catch (Win32Exception)
                    {
                        throw new PrintException("Could not connect to printer");
                    }
                }
                else
                {
                    result = print.StartDoc();
                }

                // On success the first page is opened at once, so callers can draw right away.
                // StartPage throws instead of returning false.
                if (result == 1)
                {
                    return this.StartPage();
                }
            }

            return false;
        }

        /// <summary>
        /// Does not call print. It only clears pageStarted and the cursor, so the next text call
        /// starts a new page through CheckStartPage.
        /// </summary>
        public bool EndPage()
        {
            this.pageStarted = false;
            this.textX = 0.0;
            this.textY = 0.0;
            return true;
        }

        /// <summary>
        /// A result other than 1 throws PrintException. On success the cursor returns to the top of
        /// the page.
        /// </summary>
        public bool StartPage()
        {
            int result = print.StartPage();
            if (result == 1)
            {
                this.pageStarted = true;
                this.textX = 0.0;
                this.textY = 0.0;
                return true;
            }
            else
            {
                throw new PrintException("Could not connect to printer");
            }
        }

        /// <summary>
        /// The centre is converted and shifted by the margins. The radius is a length, so it is
        /// only converted. Both the line colour and the fill colour are set to color.
        /// </summary>
        public void DrawCircle(Color color, double x1, double y1, double radius)
        {
            double x = UnitsConverter.ConvertValue(x1, this.Units, PrintUnits);
            double y = UnitsConverter.ConvertValue(y1, this.Units, PrintUnits);
            double r = UnitsConverter.ConvertValue(radius, this.Units, PrintUnits);

            x = TranslateXCoordinate(x);
            y = TranslateYCoordinate(y);

            print.LineColor = color;
            print.FillColor = color;

            print.DrawCircle(x, y, r);
        }

        /// <summary>
        /// The position is converted and shifted by the margins. Width and height are lengths, so
        /// they are only converted.
        /// </summary>
        public void DrawImage(Bitmap image, double x, double y, double width, double height, Color transparent)
        {
            double x1 = UnitsConverter.ConvertValue(x, this.Units, PrintUnits);
            double y1 = UnitsConverter.ConvertValue(y, this.Units, PrintUnits);
            double width1 = UnitsConverter.ConvertValue(width, this.Units, PrintUnits);
            double height1 = UnitsConverter.ConvertValue(height, this.Units, PrintUnits);

            x1 = TranslateXCoordinate(x1);
            y1 = TranslateYCoordinate(y1);

            this.print.DrawBitmap(image, x1, y1, width1, height1, false);
        }

        /// <summary>
        /// Uses a black pen.
        /// </summary>
        public void DrawLine(double penWidth, double xStart, double yStart, double xEnd, double yEnd)
        {
            DrawLine(Color.Black, penWidth, xStart, yStart, xEnd, yEnd);
        }

        /// <summary>
        /// The pen width is converted but not shifted. Both end points are converted and shifted by
        /// the margins.
        /// </summary>
        public void DrawLine(Color color, double penWidth, double xStart, double yStart, double xEnd, double yEnd)
        {
            double width = UnitsConverter.ConvertValue(penWidth, this.Units, PrintUnits);
            double x1 = UnitsConverter.ConvertValue(xStart, this.Units, PrintUnits);
            double y1 = UnitsConverter.ConvertValue(yStart, this.Units, PrintUnits);
            double x2 = UnitsConverter.ConvertValue(xEnd, this.Units, PrintUnits);
            double y2 = UnitsConverter.ConvertValue(yEnd, this.Units, PrintUnits);

            x1 = TranslateXCoordinate(x1);
            y1 = TranslateYCoordinate(y1);
            x2 = TranslateXCoordinate(x2);
            y2 = TranslateYCoordinate(y2);

            this.print.LineColor = color;
            this.print.LineWidth = width;
            this.print.DrawLine(x1, y1, x2, y2);
        }

        /// <summary>
        /// Both coordinate pairs are converted and shifted as points, so x2, y2 is the opposite
        /// corner, not a width and height.
        /// </summary>
        public void DrawRectangle(Color color, double x1, double y1, double x2, double y2)
        {
            double x = UnitsConverter.ConvertValue(x1, this.Units, PrintUnits);
            double y = UnitsConverter.ConvertValue(y1, this.Units, PrintUnits);
            double x_end = UnitsConverter.ConvertValue(x2, this.Units, PrintUnits);
            double y_end = UnitsConverter.ConvertValue(y2, this.Units, PrintUnits);

            x = TranslateXCoordinate(x);
            y = TranslateYCoordinate(y);
            x_end = TranslateXCoordinate(x_end);
            y_end = TranslateYCoordinate(y_end);

            this.print.LineColor = color;
            this.print.DrawRect(x, y, x_end, y_end);
        }

        /// <summary>
        /// Handles corners the same way as DrawRectangle. color is used both for the outline and as
        /// the fill.
        /// </summary>
        public void DrawSolidRectangle(Color color, double x1, double y1, double x2, double y2)
        {
            double x = UnitsConverter.ConvertValue(x1, this.Units, PrintUnits);
            double y = UnitsConverter.ConvertValue(y1, this.Units, PrintUnits);
            double x_end = UnitsConverter.ConvertValue(x2, this.Units, PrintUnits);
            double y_end = UnitsConverter.ConvertValue(y2, this.Units, PrintUnits);

            x = TranslateXCoordinate(x);
            y = TranslateYCoordinate(y);
            x_end = TranslateXCoordinate(x_end);
            y_end = TranslateYCoordinate(y_end);

            this.print.LineColor = color;
            this.print.DrawSolidRect(x, y, x_end, y_end, color);
        }

        /// <summary>
        /// Draws left-aligned text at the cursor and advances the cursor.
        /// </summary>
        public void DrawText(string text, Font font)
        {
            this.DrawText(text, font, TextAlignment.Left);
        }

        public void DrawText(string text, Font font, double x, double y)
        {
            this.DrawText(text, font, x, y, Color.Black);
        }

        /// <summary>
        /// Draws at an absolute position in the given colour. The cursor is not moved, though a
        /// page may be opened first.
        /// </summary>
        public void DrawText(string text, Font font, double x, double y, Color color)
        {
            this.CheckStartPage();

            UpdatePrintFont(font);
            UpdateTextAlignment(TextAlignment.Left);

            double x1 = UnitsConverter.ConvertValue(x, this.Units, PrintUnits);
            double y1 = UnitsConverter.ConvertValue(y, this.Units, PrintUnits);

            x1 = TranslateXCoordinate(x1);
            y1 = TranslateYCoordinate(y1);

            this.print.TextColor = color;
            this.print.DrawText(text, x1, y1);
        }

        /// <summary>
        /// Draws one line at the cursor inside a box as wide as the printable area, so hAlign
        /// positions it within the margins. The cursor then moves down by the text height.
        /// </summary>
        public void DrawText(string text, Font font, TextAlignment hAlign)
        {
            this.CheckStartPage();

            UpdatePrintFont(font);
            UpdateTextAlignment(hAlign);

            double x = TranslateXCoordinate(this.textX);
            double y = TranslateYCoordinate(this.textY);

            double height = this.print.GetTextHeight(text);

            this.print.DrawTextFlow(text, x, y, this.PrintablePageWidthInPoints, height);
            IncrementTextY(height);
        }

        /// <summary>
        /// Measures the height of the text wrapped to the printable width, draws it at the cursor
        /// and moves the cursor down by that height.
        /// </summary>
        public void DrawTextFlow(string text, Font font)
        {
            this.CheckStartPage();

            UpdatePrintFont(font);
            UpdateTextAlignment(TextAlignment.Left);

            double x = TranslateXCoordinate(this.textX);
            double y = TranslateYCoordinate(this.textY);

            double height = this.print.GetTextFlowHeight(text, this.PrintablePageWidthInPoints);

            this.print.DrawTextFlow(text, x, y, this.PrintablePageWidthInPoints, height);
            IncrementTextY(height);
        }

        public void DrawTextFlow(string text, Font font, double x, double y)
        {
            DrawTextFlow(text, font, x, y, Color.Black);
        }

        /// <summary>
        /// The width runs from x to the right edge of the printable width. x is converted without
        /// the margin shift, subtracted from the printable width and converted back to inches. If
        /// PrintUnits are points, a printable width of 468 and an x of 1 inch (72) give 396 points,
        /// which is 5.5 inches.
        /// </summary>
        public void DrawTextFlow(string text, Font font, double x, double y, Color color)
        {
            double x1 = UnitsConverter.ConvertValue(x, this.Units, PrintUnits);
            double width = UnitsConverter.ConvertValue(this.PrintablePageWidthInPoints - x1,
                Reporting.Units.Points, this.Units);
            DrawTextFlow(text, font, x, y, width, color);
        }

        /// <summary>
        /// Wraps the text into the given width at an absolute position. The cursor does not move.
        /// </summary>
        public void DrawTextFlow(string text, Font font, double x, double y, double width, Color color)
        {
            this.CheckStartPage();

            UpdatePrintFont(font);
            UpdateTextAlignment(TextAlignment.Left);

            double x1 = UnitsConverter.ConvertValue(x, this.Units, PrintUnits);
            double y1 = UnitsConverter.ConvertValue(y, this.Units, PrintUnits);
            double width1 = UnitsConverter.ConvertValue(width, this.Units, PrintUnits);

            x1 = TranslateXCoordinate(x1);
            y1 = TranslateYCoordinate(y1);

            double height = this.print.GetTextFlowHeight(text, width1);

            this.print.TextColor = color;
            this.print.DrawTextFlow(text, x1, y1, width1, height);
        }

        /// <summary>
        /// Measures with the font applied but without opening a page, and converts the results back
        /// to inches.
        /// </summary>
        public SizeF MeasureText(string text, Font font)
        {
            UpdatePrintFont(font);

            double height = this.print.GetTextHeight(text);
            double width = this.print.GetTextWidth(text);

            double height1 = UnitsConverter.ConvertValue(height, PrintUnits, this.Units);
            double width1 = UnitsConverter.ConvertValue(width, PrintUnits, this.Units);

            return new SizeF((float)width1, (float)height1);
        }

        /// <summary>
        /// Converts the width to PrintUnits for wrapping and returns the wrapped height in inches.
        /// </summary>
        public double MeasureTextFlowHeight(string text, Font font, double width)
        {
            UpdatePrintFont(font);

            double width1 = UnitsConverter.ConvertValue(width, this.Units, PrintUnits);
            double height = this.print.GetTextFlowHeight(text, width1);

            return UnitsConverter.ConvertValue(height, PrintUnits, this.Units);
        }

        /// <summary>
        /// Finishes the document only while a page is open, then releases print. After an EndPage,
        /// no EndDoc is sent from here.
        /// </summary>
        public void Dispose()
        {
            if (this.pageStarted)
            {
                this.EndDocument();
            }

            this.print.UnInit();
        }
        #endregion
    }
}
