namespace Dorvodor.IQ.SimpleHtml.Helpers
{
    using System.Drawing;
    using Dorvodor.IQ.Reporting;

    /// <summary>
    /// Lays out and prints an HTML document on an off-screen surface, so that neither needs a
    /// window handle or the UI thread.
    /// </summary>
    public static class HtmlLayoutHelper
    {
        public static Size Measure(HtmlDocument document, Rectangle bounds)
        {
            using (Bitmap surface = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(surface))
            {
                return document.Measure(graphics, null, bounds);
            }
        }

        public static void Print(HtmlDocument document, IPrintController controller)
        {
            using (Bitmap surface = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(surface))
            {
                document.Print(graphics, controller);
            }
        }
    }
}
