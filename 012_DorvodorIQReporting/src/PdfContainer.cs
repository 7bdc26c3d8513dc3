using System.Drawing;

namespace Dorvodor.IQ.Reporting
{
    /// <summary>
    /// What PdfReader knows of a document: the xref entries, the root object and the pages.
    /// </summary>
    public struct PdfContainer
    {
        public string[] xrefTableList;
        public int rootObject;
        public PdfPage[] pageList;
    }

    public struct PdfPage
    {
        public int pageMain;
        public int pageContent;
        public int pageWidth;
        public int pageHeight;
        public PdfFont[] pageFonts;
        public PdfImage[] pageImages;
    }

    public struct PdfFont
    {
        public string PdfName;
        public Font Object;
    }

    public struct PdfImage
    {
        public string PdfName;
        public Bitmap Object;
    }
}
