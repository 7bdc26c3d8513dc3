namespace Dorvodor.Prolink.Shell
{
    using Dorvodor.IQ.Reporting;

    /// <summary>
    /// Printer.Driver numbers that the printer views compare with: the save-to-file printer that
    /// Program adds has the PDF writer's number, which the views call PDF and XPS.
    /// </summary>
    public static class PrinterDriver
    {
        public const int PDF = (int)PrinterType.Pdf;

        public const int XPS = PDF;
    }
}
