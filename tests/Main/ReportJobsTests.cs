using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Main.Views;
using Microsoft.Win32;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// Saving a report to a file, managing saved reports and the storage cards they move to,
    /// through 023's presenters and services.
    /// </summary>
    public class ReportJobsTests : IDisposable
    {
        /// <summary>
        /// Arguments of every NavigateTo call, in call order: element 0 is the view name and
        /// element 1 is what was passed to that view.
        /// </summary>
        private readonly List<object[]> navigations = new List<object[]>();
        /// <summary>
        /// Everything this instance put into the root work item, so Dispose can take exactly these
        /// back out.
        /// </summary>
        private readonly List<object> services = new List<object>();

        public ReportJobsTests()
        {
            var navigation = new Fake<INavigationWorkflow>();
            navigation.Called += (name, args) => { if (name == "NavigateTo") navigations.Add(args); };
            ApplicationController.Register(navigation.Object);
            Use<ITaskDialogService>(new Fake<ITaskDialogService>().Object);
            Use<IMessageDialogService>(new Fake<IMessageDialogService>().Object);
            Use<IPrintReportService>(new Fake<IPrintReportService>().Object);
            Use<IStorageCardService>(new Fake<IStorageCardService>().Object);
        }

        private T Navigated<T>(string view)
        {
            // Single throws unless the view was navigated to exactly once, so a test may open a
            // given view only once.
            return (T)navigations.Single(n => (string)n[0] == view)[1];
        }

        [Fact]
        public void Save_to_file_asks_for_a_name_and_destination()
        {
            var pdf = new Printer { Name = "Save to file", Driver = (int)PrinterType.Pdf, IsDefault = true };
            var shop = new Printer { Name = "Shop", Driver = (int)PrinterType.HP_PCL_5e };
            Use<IPrinterSettings>(new Fake<IPrinterSettings>().With("Printers", new List<Printer> { pdf, shop }).Object);
            var view = new Fake<ISelectPrinterView>();
            var presenter = new SelectPrinterPresenter(view.Object);
            RootWorkItem.Items.Add(presenter, Guid.NewGuid().ToString());
            string destination = null;
            Printer selected = null;

            // With print to file not allowed, no printer is preselected even though the PDF
            // printer is the default.
            presenter.Settings = new SelectPrinterSettings { AllowPrintToFile = false };
            view.Raise("Activated", new GenericEventArgs<ISmartPart>(null));
            Assert.Null(view.Object.SelectedPrinter);

            presenter.Settings = new SelectPrinterSettings
            {
                AllowPrintToFile = true,
                DefaultFilename = "session",
                OnDestinationSelected = d => destination = d,
                OnPrinterSelected = p => selected = p
            };
            view.Raise("Activated", new GenericEventArgs<ISmartPart>(null));
            // Once print to file is allowed, the default PDF printer is preselected.
            Assert.Same(pdf, view.Object.SelectedPrinter);
            view.Raise("Print", EventArgs.Empty);

            var options = Navigated<SelectDestinationOptions>("SelectDestination");
            Assert.True(options.PromptForFilename);
            Assert.Equal("session", options.DefaultFilename);
            // Calling the callback plays the destination view's part; the presenter has to hand on
            // both the path and the chosen printer.
            options.OnDestinationSelected(@"\Storage Card\brakes.pdf");
            Assert.Equal(@"\Storage Card\brakes.pdf", destination);
            Assert.Same(pdf, selected);
        }

        [Fact]
        public void Storage_manager_profiles_are_the_attached_cards()
        {
            // As setup-device.sh lays them: the SD card's profile names its folder at the root.
            const string profile = @"System\StorageManager\Profiles\SDMemory";
            // CreateSubKey opens the key if it already exists, so repeated runs just rewrite the
            // value.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(profile))
            {
                key.SetValue("Folder", "Storage Card");
            }
            Directory.CreateDirectory(@"\Storage Card");
            var service = new StorageCardService();
            var attached = new ManualResetEvent(false);
            // The event may fire on another thread; a ManualResetEvent keeps a Set made before
            // WaitOne is reached.
            service.StorageCardAttached += (s, e) => { if (e.Value == @"\Storage Card") attached.Set(); };
            try
            {
                service.Start();
                Assert.True(attached.WaitOne(5000));
                Assert.Contains(@"\Storage Card", service.AttachedStorageCards);
                Assert.Contains(StorageCard.GetStorageCards(), c => c.DirectoryInfo.Name == "Storage Card");
            }
            finally
            {
                service.Dispose();
            }
        }

        [Fact]
        public void Manage_reports_previews_a_report_and_moves_it_to_a_card()
        {
            // A fresh folder for every run; the card is a sibling folder, so the move crosses
            // directories.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string card = Directory.CreateDirectory(folder + "-card").FullName;
            string path = Path.Combine(Directory.CreateDirectory(folder).FullName, "session.pdf");
            // Disposing the controller closes the PDF before the presenters read it.
            using (var font = new Font(FontFamily.GenericSansSerif, 12))
            using (var controller = new PdfPrintController { Filename = path })
            {
                controller.StartDocument();
                controller.DrawText("VIN: 1XKYD49X2PJ401234", font);
                controller.EndDocument();
            }
            var view = new Fake<IManageReportsView>().With("SelectedReportItems", new List<ReportItem> { new ReportItem(path, "session.pdf", DateTime.Now) });
            RootWorkItem.Items.Add(new ManageReportsPresenter(view.Object), Guid.NewGuid().ToString());
            var displayed = new ManualResetEvent(false);
            // Attached only after the presenter is added, so a call made while adding it does not
            // count. The move ends on another thread and signals by refreshing the list.
            view.Called += (name, args) => { if (name == "SetDisplayedReportItems") displayed.Set(); };

            view.Raise("Preview", EventArgs.Empty);
            var preview = new Fake<IPreviewReportView>();
            RootWorkItem.Items.Add(new PreviewReportPresenter(preview.Object) { ReportPath = Navigated<string>("PreviewReport") }, Guid.NewGuid().ToString());
            preview.Raise("Activated", new GenericEventArgs<ISmartPart>(null));
            Assert.Equal("session", preview.Object.ReportName);
            Assert.Equal(1, preview.Object.PageCount);
            // The renderer drew the text on the page.
            var page = (Bitmap)preview.Object.PageImage;
            // Looks for a pixel darker than half brightness in the top third and left half of the
            // page, where the text begins.
            Assert.Contains(Enumerable.Range(0, page.Height / 3), y => Enumerable.Range(0, page.Width / 2).Any(x => page.GetPixel(x, y).GetBrightness() < 0.5));
            preview.Raise("NavigateBack", EventArgs.Empty);

            view.Raise("MoveToStorageCard", EventArgs.Empty);
            var options = Navigated<SelectDestinationOptions>("SelectDestination");
            Assert.False(options.ShowInternalDestination);
            options.OnDestinationSelected(card);
            Assert.True(displayed.WaitOne(10000));
            Assert.True(File.Exists(Path.Combine(card, "session.pdf")));
            // The report is moved, not copied.
            Assert.False(File.Exists(path));
        }

        private void Use<T>(T service)
        {
            // The root work item holds one service per type, so any existing one is removed before
            // adding.
            if (RootWorkItem.Services.Contains<T>())
                RootWorkItem.Services.Remove(RootWorkItem.Services.Get<T>());
            RootWorkItem.Services.Add<T>(service);
            services.Add(service);
        }

        /// <summary>
        /// Only the instances this test added are removed; a service it replaced is not put back.
        /// </summary>
        public void Dispose()
        {
            // The root work item is shared by the tests of this run.
            foreach (object service in services)
                RootWorkItem.Services.Remove(service);
        }
    }
}
