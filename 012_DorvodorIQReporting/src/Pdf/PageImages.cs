/*
 * Builds PDF content-stream text for one image: it saves the graphics state, scales the unit
 * square to a dspWidth by dspHeight box at LLX, LLY, paints the named image XObject with Do, and
 * restores the state.
 */
namespace Dorvodor.IQ.Reporting.Pdf
{
    public class PageImages
    {
        public string ShowImage(string ImageName, int LLX, int LLY, int dspWidth, int dspHeight)
        {
            string PdfText = "";
            PdfText = PdfText + string.Format("q\r\n{0} 0 0 {1} {2} {3} cm\r\n", dspWidth.ToString(), dspHeight.ToString(),
                                              LLX.ToString(), LLY.ToString());
            //Finish the drawing
            PdfText += string.Format("1 0 0 1 0 0 cm\r\n/{0} Do\r\nQ\r\n", ImageName);
            return PdfText;
        }
    }
}
