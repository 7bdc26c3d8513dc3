// Stand-in for the PrintCE printer library (its managed wrapper classes PrintCE and PrintInfo over
// the native PrintCE.dll). Printers are devices: this stand-in has no output device. It checks the
// set-up and the job sequence as a printer would, measures text with System.Drawing, accepts every
// page and sends it nowhere. A network printer is reached through the path the caller writes to
// HKCU\Software\Inesoft\PrintCE\Netprinters\SelPath; a log-on with no user name is refused.

using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;

namespace Dorvodor.IQ.Reporting
{
    public enum MeasureUnit
    {
        Points
    }

    public enum TextHorAlign
    {
        Left,
        Center,
        Right
    }

    public enum TextVertAlign
    {
        Top,
        Center,
        Bottom
    }

    public class PrintInfo
    {
        public enum PaperConstants
        {
            PRINTER_PAPERSIZE_DEFAULT = 0,
            PRINTER_PAPERSIZE_LETTER = 1,
            PRINTER_PAPERSIZE_NOTE = 18
        }

        public int paper;
        public int port;
        public int printer;
        public int color_mode;
        public bool portrait = true;
        public int left_margin;
        public int right_margin;
        public int top_margin;
        public int bottom_margin;
    }

    public class PrintCE
    {
        private const int NetworkPort = 1;
        private const int HighestPort = 2;
        private const int HighestDriver = 19;
        private const int ErrorBadNetPath = 53;
        private const int ErrorLogonFailure = 1326;

        private bool initialized;
        private PrintInfo info;
        private bool documentOpen;

        public MeasureUnit MeasureUnit { get; set; }
        public bool SilentMode { get; set; }

        public string FontName { get; set; }
        public double FontSize { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontStrike { get; set; }
        public bool FontUnderline { get; set; }

        public TextHorAlign TextHorAlign { get; set; }
        public TextVertAlign TextVertAlign { get; set; }
        public Color TextColor { get; set; }
        public Color LineColor { get; set; }
        public Color FillColor { get; set; }
        public double LineWidth { get; set; }

        /// <summary>
        /// Letter paper (8.5 x 11 inches) in points; every supported paper size is letter sized.
        /// </summary>
        public double PageWidth
        {
            get { return (info == null || info.portrait) ? 612 : 792; }
        }

        public double PageHeight
        {
            get { return (info == null || info.portrait) ? 792 : 612; }
        }

        public void Init(string licenseKey)
        {
            this.initialized = true;
            this.FontName = "Arial";
            this.FontSize = 10;
        }

        public void UnInit()
        {
            this.initialized = false;
            this.documentOpen = false;
        }

        public bool SilentPrintSetup(IntPtr owner, PrintInfo printInfo)
        {
            if (!initialized || printInfo == null || printInfo.printer < 0 || printInfo.printer > HighestDriver
                || printInfo.port < 0 || printInfo.port > HighestPort)
            {
                return false;
            }

            this.info = printInfo;
            return true;
        }

        public int StartDoc()
        {
            if (info == null || (info.port == NetworkPort && NetworkPath() == null))
            {
                return 0;
            }

            return OpenDocument();
        }

        public int StartDoc(string user, string password)
        {
            if (info == null)
            {
                return 0;
            }

            if (NetworkPath() == null)
            {
                throw new Win32Exception(ErrorBadNetPath);
            }

            if (string.IsNullOrEmpty(user))
            {
                throw new Win32Exception(ErrorLogonFailure);
            }

            return OpenDocument();
        }

        public int StartPage()
        {
            if (!documentOpen)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Returns 0 when the job is closed; -1 when none was open.
        /// </summary>
        public int EndDoc()
        {
            if (!documentOpen)
            {
                return -1;
            }

            documentOpen = false;
            return 0;
        }

        /// <summary>
        /// An empty body: this stub draws nothing, and neither do the other Draw methods, whereas
        /// PrintCE renders each call onto the page.
        /// </summary>
        public void DrawText(string text, double x, double y)
        {
        }

        public void DrawTextFlow(string text, double x, double y, double width, double height)
        {
        }

        public void DrawLine(double x1, double y1, double x2, double y2)
        {
        }

        public void DrawRect(double x1, double y1, double x2, double y2)
        {
        }

        public void DrawSolidRect(double x1, double y1, double x2, double y2, Color color)
        {
        }

        public void DrawCircle(double x, double y, double radius)
        {
        }

        public void DrawBitmap(Bitmap image, double x, double y, double width, double height, bool stretch)
        {
        }

        public double GetTextWidth(string text)
        {
            return Measure(text, 0).Width;
        }

        public double GetTextHeight(string text)
        {
            return Measure(text, 0).Height;
        }

        public double GetTextFlowHeight(string text, double width)
        {
            return Measure(text, width).Height;
        }

        private int OpenDocument()
        {
            documentOpen = true;
            return 1;
        }

        private static string NetworkPath()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Inesoft\PrintCE\Netprinters"))
            {
                return key == null ? null : key.GetValue("SelPath") as string;
            }
        }

        private SizeF Measure(string text, double width)
        {
            FontStyle style = (FontBold ? FontStyle.Bold : 0) | (FontItalic ? FontStyle.Italic : 0)
                | (FontStrike ? FontStyle.Strikeout : 0) | (FontUnderline ? FontStyle.Underline : 0);

            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontName, (float)FontSize, style, GraphicsUnit.Point))
            {
                graphics.PageUnit = GraphicsUnit.Point;
                return width > 0
                    ? graphics.MeasureString(text, font, (int)width)
                    : graphics.MeasureString(string.IsNullOrEmpty(text) ? " " : text, font);
            }
        }
    }
}
