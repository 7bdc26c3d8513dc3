using Dorvodor.IQ.Reporting;

namespace Dorvodor.Prolink.Main.Reports
{
    /// <summary>
    /// Represents a PDF report.
    /// </summary>
    class PdfReport : IReport
    {
        /// <summary>
        /// A report built from a path opens its own reader for each Print call and disposes it
        /// afterwards.
        /// </summary>
        public PdfReport(string path)
        {
            Path = path;
        }

        /// <summary>
        /// A report built from a reader uses that reader; Print does not dispose it, so the caller
        /// keeps ownership.
        /// </summary>
        public PdfReport(PdfReader reader)
        {
            PdfReader = reader;
        }

        /// <summary>
        /// Gets the path to the PDF report file.
        /// </summary>
        public string Path { get; private set; }

        public PdfReader PdfReader { get; private set; }

        /// <summary>
        /// Gets or sets the print controller for the implementing device.
        /// </summary>
        public IPrintController PrintController { get; set; }

        /// <summary>
        /// Prints the report.
        /// </summary>
        public void Print()
        {
            // PrintController must be set before Print, since it is passed to the renderer in both
            // branches.
            if (PdfReader == null)
            {
                using (var reader = new PdfReader(Path))
                {
                    using (var renderer = new PdfRenderer(PrintController, reader))
                    {
                        renderer.Print();
                    }
                }
            }
            else
            {
                using (var renderer = new PdfRenderer(PrintController, PdfReader))
                {
                    renderer.Print();
                }
            }
        }
    }
}
