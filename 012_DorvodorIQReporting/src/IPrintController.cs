using System;
using System.Drawing;

namespace Dorvodor.IQ.Reporting
{
    /// <summary>
    /// A print target that reports draw on: a printer through PrintCE or a PDF file.
    /// </summary>
    public interface IPrintController : IDisposable
    {
        /// <summary>
        /// Every coordinate, size and margin of this target is in these units.
        /// </summary>
        Units Units { get; }

        string Filename { get; set; }

        /// <summary>
        /// The running cursor for text drawn without a position, measured from the top of the
        /// printable area.
        /// </summary>
        double TextY { get; set; }

        double MarginBottom { get; set; }

        double MarginLeft { get; set; }

        double MarginRight { get; set; }

        double MarginTop { get; set; }

        /// <summary>
        /// When true, positioned drawing is measured from the left and top margins instead of the
        /// page corner.
        /// </summary>
        bool OriginAtMargins { get; set; }

        double PageHeight { get; }

        double PageWidth { get; }

        PaperOrientation PaperOrientation { get; set; }

        PaperSelection PaperSelection { get; set; }

        /// <summary>
        /// The part of the page inside the margins.
        /// </summary>
        RectangleF PrintableArea { get; }

        /// <summary>
        /// Each returns whether the step succeeded.
        /// </summary>
        bool AbortDocument();

        bool EndDocument();

        bool StartDocument();

        bool EndPage();

        bool StartPage();

        void DrawCircle(Color color, double x1, double y1, double radius);

        void DrawImage(Bitmap image, double x, double y, double width, double height, Color transparent);

        void DrawLine(double penWidth, double xStart, double yStart, double xEnd, double yEnd);

        void DrawLine(Color color, double penWidth, double xStart, double yStart, double xEnd, double yEnd);

        void DrawRectangle(Color color, double x1, double y1, double x2, double y2);

        void DrawSolidRectangle(Color color, double x1, double y1, double x2, double y2);

        /// <summary>
        /// Text drawn without a position goes at the running cursor and moves it down.
        /// </summary>
        void DrawText(string text, Font font);

        void DrawText(string text, Font font, double x, double y);

        void DrawText(string text, Font font, double x, double y, Color color);

        void DrawText(string text, Font font, TextAlignment hAlign);

        /// <summary>
        /// Flow text wraps at spaces.
        /// </summary>
        void DrawTextFlow(string text, Font font);

        void DrawTextFlow(string text, Font font, double x, double y);

        void DrawTextFlow(string text, Font font, double x, double y, Color color);

        void DrawTextFlow(string text, Font font, double x, double y, double width, Color color);

        SizeF MeasureText(string text, Font font);

        /// <summary>
        /// The height the text takes once wrapped to width.
        /// </summary>
        double MeasureTextFlowHeight(string text, Font font, double width);
    }
}
