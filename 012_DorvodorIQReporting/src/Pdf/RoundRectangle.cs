/*
 * Builds PDF path operators for a rounded rectangle with an optional inner band, after checking
 * the sizes. The outline starts on the left edge just above the lower-left corner and runs
 * clockwise. Each straight edge is followed by a Bézier curve for the next corner, and b closes
 * the path, fills it with MainBG and strokes it in BorderColor. Circularity sets how far each
 * corner's control points sit from the curve ends toward the square corner: 0 puts them on the
 * ends and 1 puts both on the corner.
 */
using System;

namespace Dorvodor.IQ.Reporting.Pdf
{
    public class RoundRectangle
    {
        /// <summary>
        /// Coordinates are in PDF space, with y growing upward from LLX, LLY. Each argument check
        /// throws System.Exception before any text is built.
        /// </summary>
        public string DrawRoundRectangle(int LLX, int LLY, int rrWidth, int rrHeight, int CornerRadius, double Circularity,
                                         int HeaderHeight, int TextBoxHeight, int Border, ColorSpec BorderColor, ColorSpec MainBG, ColorSpec TextBoxBG)
        {
            // Integer division: with an rrHeight of 101 the limit is 50, so a radius of 51 throws.
            if (CornerRadius > (rrHeight / 2))
            {
                throw new System.Exception("The corner radius cannot be more than half the height of the rectangle.");
            }

            if (HeaderHeight < CornerRadius)
            {
                throw new System.Exception("The header height must be at least the same as the corner radius.");
            }

            // Rejects a TextBoxHeight greater than rrHeight + 2 * CornerRadius. A height of zero
            // skips the band entirely.
            if (TextBoxHeight > (rrHeight + (2 * CornerRadius)))
            {
                throw new System.Exception("The textbox height cannot be more than the height of the rectangle less twice the corner radius.");
            }

            // Only a negative width throws; a width of zero passes.
            if (Border < 0)
            {
                throw new System.Exception("The border width must be at least one.");
            }

            string PdfText = "";
            // Sets the stroke colour, fill colour and line width once. The textbox further down
            // changes only the fill and the width, so its outline keeps BorderColor.
            string picText = "B\r\n" +
                             "{0} {1} {2} RG\r\n" +
                             "{3} {4} {5} rg\r\n" +
                             "{6} w\r\n";

            //Draw the border of the bounding rectangle
            PdfText = string.Format(System.Globalization.CultureInfo.InvariantCulture, picText, BorderColor.red, BorderColor.green, BorderColor.blue,
                MainBG.red, MainBG.green, MainBG.blue, Border);

            //Draw the lower left line and then the corner
            int startX = LLX;
            // Worked example with LLX 0, LLY 0, rrWidth 200, rrHeight 100, CornerRadius 10 and
            // Circularity 0.5: the path moves to (0,10), lines to (0,90), then curves via (0,95)
            // and (5,100) to (10,100), and so on around the shape.
            int startY = LLY + CornerRadius;
            PdfText += string.Format("{0} {1} m\r\n", startX.ToString(), startY.ToString());

            startY = LLY + rrHeight - CornerRadius;
            PdfText += string.Format("{0} {1} l\r\n", startX, startY);

            // In each curve, endY holds the second control point's y, while endX and endY1 hold
            // the curve's end point. The (int) casts truncate Circularity * CornerRadius, so 5.5
            // becomes 5.
            int controlX1 = startX;
            int controlY1 = startY + (int)(Circularity * CornerRadius);
            int controlX2 = startX + CornerRadius - (int)(Circularity * CornerRadius);
            int endY = startY + CornerRadius;
            int endX = startX + CornerRadius;
            int endY1 = startY + CornerRadius;
            PdfText += string.Format("{0} {1} {2} {3} {4} {5} c\r\n",
                           controlX1.ToString(), controlY1.ToString(), controlX2.ToString(), endY.ToString(), endX.ToString(), endY1.ToString());

            //Top line and then the corner
            startX = LLX + rrWidth - CornerRadius;
            // The top edge ends where the upper-right curve begins, CornerRadius short of the
            // right side.
            startY = LLY + rrHeight;
            PdfText += string.Format("{0} {1} l\r\n", startX.ToString(), startY.ToString());

            controlX1 = LLX + rrWidth - CornerRadius + (int)(CornerRadius * Circularity);
            controlY1 = LLY + rrHeight;
            controlX2 = LLX + rrWidth;
            endY = LLY + rrHeight - CornerRadius + (int)(CornerRadius * Circularity);
            endX = LLX + rrWidth;
            endY1 = LLY + rrHeight - CornerRadius;
            PdfText += string.Format("{0} {1} {2} {3} {4} {5} c\r\n",
                       controlX1.ToString(), controlY1.ToString(), controlX2.ToString(), endY.ToString(), endX.ToString(), endY1.ToString());

            //Lower right line and then the corner
            startX = endX;
            startY = LLY + CornerRadius;
            PdfText += string.Format("{0} {1} l\r\n", startX.ToString(), startY.ToString());

            // The right side runs down to LLY + CornerRadius, and this curve then turns into the
            // bottom edge.
            controlX1 = startX;
            controlY1 = LLY + CornerRadius - (int)(CornerRadius * Circularity);
            controlX2 = LLX + rrWidth - CornerRadius + (int)(CornerRadius * Circularity);
            endY = LLY;
            endX = LLX + rrWidth - CornerRadius;
            endY1 = LLY;
            PdfText += string.Format("{0} {1} {2} {3} {4} {5} c\r\n",
                       controlX1.ToString(), controlY1.ToString(), controlX2.ToString(), endY.ToString(), endX.ToString(), endY1.ToString());

            //Bottom line and then the corner
            startX = LLX + CornerRadius;
            startY = LLY;
            PdfText += string.Format("{0} {1} l\r\n", startX.ToString(), startY.ToString());

            // The last curve ends at (LLX, LLY + CornerRadius), the move-to point, so b closes a
            // path whose ends already meet.
            controlX1 = LLX + CornerRadius - (int)(CornerRadius * Circularity);
            controlY1 = LLY;
            controlX2 = LLX;
            endY = LLY + CornerRadius - (int)(CornerRadius * Circularity);
            endX = LLX;
            endY1 = LLY + CornerRadius;
            PdfText += string.Format("{0} {1} {2} {3} {4} {5} c\r\n",
                       controlX1.ToString(), controlY1.ToString(), controlX2.ToString(), endY.ToString(), endX.ToString(), endY1.ToString());

            //Thats the end of the path.
            PdfText += "b\r\n";

            //Draw the textbox, if required
            if (TextBoxHeight != 0)
            {
                // Any non-zero height draws the band, including a negative one.
                picText = "B\r\n" +
                          "{0} w\r\n" +
                          "{1} {2} {3} rg\r\n";
                PdfText += string.Format(System.Globalization.CultureInfo.InvariantCulture, picText, Border, TextBoxBG.red, TextBoxBG.green, TextBoxBG.blue);

                startX = LLX;
                startY = LLY + HeaderHeight;
                // endX and endY are reused as the width and height for the re operator, not as a
                // corner. The band spans the full rrWidth and starts HeaderHeight above LLY.
                endX = rrWidth;
                endY = TextBoxHeight;

                picText = "{0} {1} {2} {3} re\r\n";
                PdfText += string.Format(picText, startX, startY, endX, endY);
                PdfText += "b\r\n";
            }
            return PdfText;
        }

    }
}
