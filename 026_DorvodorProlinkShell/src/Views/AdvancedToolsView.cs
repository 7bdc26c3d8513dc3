/*
 * A menu screen with six tool buttons and a back button. Each tool button only raises its matching
 * event with empty arguments, so the work of each tool happens in whichever subscriber handles it.
 * Two logging flags are set from outside through properties, and the sub-text of the two logging
 * buttons is rewritten whenever a flag changes or the view is activated. ShowPdfViewer is the one
 * action this class carries out itself: it lets the user pick a PDF and starts an external viewer
 * process on that file.
 */
namespace Dorvodor.Prolink.Shell.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Controls;
    using Strings = Dorvodor.Prolink.Common.Strings;
    using Dorvodor.Prolink.Main.Views;

    public class AdvancedToolsView : ProlinkView, IAdvancedToolsView
    {
        /// <summary>
        /// Put into the localized filter format in ShowPdfViewer so the dialog offers files with
        /// this extension.
        /// </summary>
        private const string PdfFileExtension = ".pdf";
        /// <summary>
        /// Absolute device path handed as is to Process.Start in ShowPdfViewer.
        /// </summary>
        private const string PdfViewerFilename = "\\Hard Disk\\DORVODOR\\xVDS\\PDFViewer\\PdfViewer.exe";

        /// <summary>
        /// Both flags start false, so both logging buttons read as disabled the first time
        /// UpdateView runs.
        /// </summary>
        private bool scanVehicleLoggingEnabled;
        private bool guiLoggingEnabled;

        private IContainer components = null;
        private ProlinkButton buttonBusDiagnostics;
        private ProlinkButton buttonRemoteAccess;
        private ProlinkBackButton buttonBack;
        private ProlinkButton buttonScanVehicleLogging;
        private ProlinkButton buttonGuiLogging;
        private ProlinkButton buttonPdfViewer;
        private ProlinkButton buttonSecureGateway;

        public event EventHandler BusDiagnostics;
        public event EventHandler RemoteAccess;
        public event EventHandler ScanVehicleLogging;
        public event EventHandler GuiLogging;
        public event EventHandler PdfViewer;
        public event EventHandler SecureGateway;

        public AdvancedToolsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The constructor never calls UpdateView, so the logging sub-texts are first filled in
        /// here or by a property change.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            this.UpdateView();
        }

        /// <summary>
        /// Reads only the two public flags, so calling it again with unchanged state just writes
        /// the same text.
        /// </summary>
        private void UpdateView()
        {
            this.buttonGuiLogging.SubText = this.GuiLoggingEnabled ? Strings.LoggingEnabled : Strings.LoggingDisabled;
            this.buttonScanVehicleLogging.SubText = this.ScanVehicleLoggingEnabled ? Strings.LoggingEnabled : Strings.LoggingDisabled;
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        /// <summary>
        /// Each tool handler raises its event only when a subscriber exists; with none, a click
        /// does nothing.
        /// </summary>
        private void buttonBusDiagnostics_Click(object sender, EventArgs e)
        {
            if (this.BusDiagnostics != null)
            {
                this.BusDiagnostics(this, EventArgs.Empty);
            }
        }

        private void buttonRemoteAccess_Click(object sender, EventArgs e)
        {
            if (this.RemoteAccess != null)
            {
                this.RemoteAccess(this, EventArgs.Empty);
            }
        }

        private void buttonScanVehicleLogging_Click(object sender, EventArgs e)
        {
            if (this.ScanVehicleLogging != null)
            {
                this.ScanVehicleLogging(this, EventArgs.Empty);
            }
        }

        private void buttonGuiLogging_Click(object sender, EventArgs e)
        {
            if (this.GuiLogging != null)
            {
                this.GuiLogging(this, EventArgs.Empty);
            }
        }

        private void buttonPdfViewer_Click(object sender, EventArgs e)
        {
            if (this.PdfViewer != null)
            {
                this.PdfViewer(this, EventArgs.Empty);
            }
        }

        private void buttonSecureGateway_Click(object sender, EventArgs e)
        {
            if (this.SecureGateway != null)
            {
                this.SecureGateway(this, EventArgs.Empty);
            }
        }

        public bool ScanVehicleLoggingEnabled
        {
            get 
            {
                return this.scanVehicleLoggingEnabled; 
            }

            // Unchanged values skip UpdateView, so repeated assignment of the same state does not
            // rewrite the sub-text.
            set 
            {
                if (this.scanVehicleLoggingEnabled != value)
                {
                    this.scanVehicleLoggingEnabled = value;

                    this.UpdateView();
                }
            }
        }

        public bool GuiLoggingEnabled
        {
            get
            {
                return this.guiLoggingEnabled;
            }

            set
            {
                if (this.guiLoggingEnabled != value)
                {
                    this.guiLoggingEnabled = value;

                    this.UpdateView();
                }
            }
        }

        /// <summary>
        /// The PdfViewer button only raises its event and nothing in this class calls this method,
        /// so a subscriber has to call it for the dialog to appear.
        /// </summary>
        public void ShowPdfViewer()
        {
            // Initialize filter string
            string filter = string.Format(System.Globalization.CultureInfo.InvariantCulture, Strings.OpenFileDialog_PdfFilter, PdfFileExtension);

            using (ProlinkOpenFileDialog openFilesDialog = new ProlinkOpenFileDialog())
            {
                openFilesDialog.ListExternalDrivesOnly = true;
                openFilesDialog.FileName = string.Empty;
                openFilesDialog.Filter = filter;
                openFilesDialog.FilterIndex = 0;
                openFilesDialog.Title = Strings.OpenFileDialog_OpenPdfTitle;
                openFilesDialog.InitialDirectory = "\\";

                // If the root directory is missing, no dialog is shown and the method returns
                // without doing anything.
                if (Directory.Exists(openFilesDialog.InitialDirectory))
                {
                    if (openFilesDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Returns without waiting for the viewer to exit. A cancelled dialog
                        // launches nothing. The path is quoted, as it holds spaces and backslashes.
                        System.Diagnostics.Process.Start(PdfViewerFilename, "\"" + openFilesDialog.FileName + "\"");
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Position, size and text of each button come from the resources under its own name. Only
        /// the two logging buttons get blue sub-text.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedToolsView));
            this.buttonBusDiagnostics = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonRemoteAccess = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonScanVehicleLogging = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonGuiLogging = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonPdfViewer = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonSecureGateway = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.SuspendLayout();
            // 
            // buttonBusDiagnostics
            // 
            resources.ApplyResources(this.buttonBusDiagnostics, "buttonBusDiagnostics");
            this.buttonBusDiagnostics.Name = "buttonBusDiagnostics";
            this.buttonBusDiagnostics.Click += new System.EventHandler(this.buttonBusDiagnostics_Click);
            // 
            // buttonRemoteAccess
            // 
            resources.ApplyResources(this.buttonRemoteAccess, "buttonRemoteAccess");
            this.buttonRemoteAccess.Name = "buttonRemoteAccess";
            this.buttonRemoteAccess.Click += new System.EventHandler(this.buttonRemoteAccess_Click);
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonScanVehicleLogging
            // 
            resources.ApplyResources(this.buttonScanVehicleLogging, "buttonScanVehicleLogging");
            this.buttonScanVehicleLogging.Name = "buttonScanVehicleLogging";
            this.buttonScanVehicleLogging.SubTextColor = System.Drawing.Color.Blue;
            this.buttonScanVehicleLogging.Click += new System.EventHandler(this.buttonScanVehicleLogging_Click);
            // 
            // buttonGuiLogging
            // 
            resources.ApplyResources(this.buttonGuiLogging, "buttonGuiLogging");
            this.buttonGuiLogging.Name = "buttonGuiLogging";
            this.buttonGuiLogging.SubTextColor = System.Drawing.Color.Blue;
            this.buttonGuiLogging.Click += new System.EventHandler(this.buttonGuiLogging_Click);
            // 
            // buttonPdfViewer
            // 
            resources.ApplyResources(this.buttonPdfViewer, "buttonPdfViewer");
            this.buttonPdfViewer.Name = "buttonPdfViewer";
            this.buttonPdfViewer.Click += new System.EventHandler(this.buttonPdfViewer_Click);
            // 
            // buttonSecureGateway
            // 
            resources.ApplyResources(this.buttonSecureGateway, "buttonSecureGateway");
            this.buttonSecureGateway.Name = "buttonSecureGateway";
            this.buttonSecureGateway.Click += new System.EventHandler(this.buttonSecureGateway_Click);
            // 
            // AdvancedToolsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonSecureGateway);
            this.Controls.Add(this.buttonPdfViewer);
            this.Controls.Add(this.buttonGuiLogging);
            this.Controls.Add(this.buttonScanVehicleLogging);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonRemoteAccess);
            this.Controls.Add(this.buttonBusDiagnostics);
            this.Name = "AdvancedToolsView";
            this.ResumeLayout(false);

        }
    }
}
