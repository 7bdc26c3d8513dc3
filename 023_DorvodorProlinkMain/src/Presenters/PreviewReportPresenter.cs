using System;
using System.Drawing;
using System.IO;
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Reports;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Shows a saved PDF report one page at a time, each page drawn by the report renderer on a
    /// bitmap, and prints it through the print service.
    /// </summary>
    public class PreviewReportPresenter
    {
        PdfReader reader;

        public PreviewReportPresenter(IPreviewReportView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
            View.Print += View_Print;
            View.ShowPage += View_ShowPage;
        }

        IPreviewReportView View { get; set; }

        public string ReportPath { get; set; }

        [ServiceDependency]
        IPrintReportService PrintReportService { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // A reader from an earlier activation is closed before the report path is opened
            // again.
            CloseReport();
            reader = new PdfReader(ReportPath);
            View.ReportName = Path.GetFileNameWithoutExtension(ReportPath);
            View.PageCount = reader.mainContainer.pageList.Length;
            ShowPage(1);
        }

        void View_ShowPage(object sender, GenericEventArgs<int> e)
        {
            // Requests outside 1 to PageCount are ignored and leave the current page shown.
            if (e.Value >= 1 && e.Value <= View.PageCount)
            {
                ShowPage(e.Value);
            }
        }

        void ShowPage(int page)
        {
            // The view numbers pages from 1 and the list from 0.
            var pageInfo = reader.mainContainer.pageList[page - 1];
            // This is pixels per point. At 96 per inch it is 96 / 72 ≈ 1.333, so a 612 × 792 point
            // page gives an 816 × 1056 bitmap.
            double pixels = UnitsConverter.ConvertValue(1, Units.Points, Units.Pixels);
            // Disposing the controller releases only its Graphics. The bitmap stays with the view.
            using (var controller = new ImagePrintController(new Size((int)(pageInfo.pageWidth * pixels), (int)(pageInfo.pageHeight * pixels))))
            using (var renderer = new PdfRenderer(controller, reader))
            {
                renderer.Print(page, page);
                // The old image is disposed only after the view holds the new one, so the view
                // never shows a disposed bitmap.
                Image previous = View.PageImage;
                View.PageImage = controller.Image;
                View.CurrentPage = page;
                if (previous != null)
                {
                    previous.Dispose();
                }
            }
        }

        void View_Print(object sender, EventArgs e)
        {
            // The report is built inside the print service from the path, not from the reader
            // opened here.
            PrintReportService.Start(() => new PdfReport(ReportPath), false, false);
        }

        void View_Disposed(object sender, EventArgs e)
        {
            CloseReport();
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            CloseReport();
            ApplicationController.NavigateBack();
        }

        void CloseReport()
        {
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
        }
    }
}
