/*
 * Shows a list of printers with action buttons and raises an event for each button the user
 * clicks. Callers fill the list through SetDisplayedPrinters and refresh single rows through
 * UpdatePrinter. Each list row keeps its Printer in Tag, which SelectedPrinter, UpdateItem and
 * UpdateView all read back. UpdateItem picks each row's icon index and text, and UpdateView turns
 * buttons on or off for the current selection. Off Win32NT, the constructor builds an alpha image
 * list whose image order matches the index constants, and Dispose releases it under the same
 * platform check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.IQ.AlphaControls;
using System.Drawing;

namespace Dorvodor.Prolink.Shell.Views
{
    public class ManagePrintersView : ProlinkView, IManagePrintersView
    {
        #region Event Handlers

        /// <summary>
        /// Every event is raised with EventArgs.Empty, so handlers must read SelectedPrinter to
        /// learn which printer is meant.
        /// </summary>
        public event EventHandler AddPrinter;

        public event EventHandler ChangeSettings;

        public event EventHandler DeletePrinter;

        public event EventHandler PrintTestPage;

        public event EventHandler SetAsDefault;

        #endregion

        #region Fields

        /// <summary>
        /// These four indices must match the order in which the constructor adds images to the
        /// alpha image list: plain printer, default printer, PDF, default PDF.
        /// </summary>
        private const Int32 IndexPrinter = 0;
        private const Int32 IndexPrinterDefault = 1;
        private const Int32 IndexPdf = 2;
        private const Int32 IndexPdfDefault = 3;

        #endregion

        #region Private Properties

        protected override void Dispose(bool disposing)
        {
            // The alpha images are created only when the platform is not Win32NT, so the same test
            // guards their disposal; on Win32NT these fields are never assigned.
            if (disposing && System.Environment.OSVersion.Platform != System.PlatformID.Win32NT)
            {
                this.alphaImagePdf.Dispose();
                this.alphaImagePdfDefault.Dispose();
                this.alphaImagePrinter.Dispose();
                this.alphaImagePrinterDefault.Dispose();
                this.alphaImageList.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IManagePrintersView Members

        public Printer SelectedPrinter
        {
            get
            {
                // Only the first selected index is used; with nothing selected the getter returns
                // null.
                if (prolinkListPrinters.SelectedIndices.Count > 0)
                {
                    Int32 index = prolinkListPrinters.SelectedIndices[0];
                    return (Printer) prolinkListPrinters.Items[index].Tag;
                }
                return null;
            }
            set
            {
                // Rows are matched by Name, not by reference, so a different Printer object with
                // the same name still selects its row; every other row is deselected, and rows
                // with repeated names would all be selected.
                String name = (value != null) ? value.Name : null;
                foreach (ProlinkListItem item in prolinkListPrinters.Items)
                {
                    Printer printer = (Printer)item.Tag;
                    item.Selected = (printer.Name == name);
                }
            }
        }

        public void SetDisplayedPrinters(IEnumerable<Printer> printers)
        {
            // BeginUpdate and EndUpdate bracket the rebuild, and Clear drops every old row first,
            // so a null sequence leaves the list empty.
            prolinkListPrinters.BeginUpdate();
            prolinkListPrinters.Items.Clear();
            if (printers != null)
            {
                foreach (Printer printer in printers)
                {
                    ProlinkListItem listItem = new ProlinkListItem()
                    {
                        ShowSeparator = true,
                        Tag = printer
                    };
                    // The row gets its icon and text from the printer before it is added, so it
                    // never shows blank.
                    UpdateItem(listItem, printer);
                    prolinkListPrinters.Items.Add(listItem);
                }
            }
            prolinkListPrinters.EndUpdate();
            // Clearing the list drops any selection, so UpdateView is needed here to disable the
            // buttons that need a selected printer.
            UpdateView();
        }

        /// <summary>
        /// The row is found by comparing Tag to printer, and Tag is typed as object, so this is a
        /// reference match: printer must be the same instance given to SetDisplayedPrinters.
        /// </summary>
        public void UpdatePrinter(Printer printer)
        {
            UpdateItem(printer);
            UpdateView();
        }

        #endregion

        #region Constructors

        public ManagePrintersView()
        {
            InitializeComponent();
            // On windows, we do not need the Alpha image list.
            if (System.Environment.OSVersion.Platform != System.PlatformID.Win32NT)
            {
                // The four icons are loaded from embedded resources by their full manifest names.
                this.alphaImagePrinter = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.LaserPrinter.png");
                this.alphaImagePrinterDefault = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.LaserPrinterDefault.png");
                this.alphaImagePdf = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.pdf.png");
                this.alphaImagePdfDefault = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.pdfDefault.png");
                this.alphaImageList = new AlphaImageList();
                this.alphaImageList.ImageSize = new Size(32, 32);
                // The order of these Add calls sets image indices 0 to 3, which the Index
                // constants rely on.
                this.alphaImageList.Images.Add(this.alphaImagePrinter);
                this.alphaImageList.Images.Add(this.alphaImagePrinterDefault);
                this.alphaImageList.Images.Add(this.alphaImagePdf);
                this.alphaImageList.Images.Add(this.alphaImagePdfDefault);

                this.prolinkListPrinters.AlphaImageList = this.alphaImageList;
            }

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Button states are refreshed before the base activation runs, so they reflect the current
        /// selection whenever the view is shown again.
        /// </summary>
        public override void OnActivated()
        {
            UpdateView();
            base.OnActivated();
        }

        #endregion

        #region Private Methods

        private void UpdateItem(Printer printer)
        {
            ProlinkListItem item = prolinkListPrinters.Items.Cast<ProlinkListItem>().SingleOrDefault(i => i.Tag == printer);
            UpdateItem(item, printer);
        }

        private void UpdateItem(ProlinkListItem item, Printer printer)
        {
            // XPS printers use the PDF icons and show their bare name; for example, a default XPS
            // printer gets index 3. Other printers use the printer icons and a name formatted with
            // the USB format when Location is null or empty, or the network format otherwise.
            if (printer.Driver == PrinterDriver.XPS)
            {
                item.ImageIndex = (printer.IsDefault) ? IndexPdfDefault : IndexPdf;
                item.Text = printer.Name;
            }
            else
            {
                item.ImageIndex = (printer.IsDefault) ? IndexPrinterDefault : IndexPrinter;
                if (String.IsNullOrEmpty(printer.Location))
                {
                    item.Text = String.Format(Strings.FormatUSB, printer.Name);
                }
                else
                {
                    item.Text = String.Format(Strings.FormatNetwork, printer.Name);
                }
            }
        }

        private void UpdateView()
        {
            // Change, Delete and Print Test Page need a selected printer that is not XPS. Set as
            // Default needs a selected printer that is not already the default, and XPS printers
            // are allowed. For example, selecting a non-default XPS printer enables only Set as
            // Default, and with no selection all four buttons are disabled.
            Boolean hasSelection = (prolinkListPrinters.SelectedItem != null);
            Boolean isDefault = false;
            Boolean isXps = false;

            if (hasSelection)
            {
                Printer printer = (Printer) prolinkListPrinters.SelectedItem.Tag;
                isDefault = printer.IsDefault;
                isXps = (printer.Driver == PrinterDriver.XPS);
            }

            buttonChange.Enabled = hasSelection && !isXps;
            buttonDelete.Enabled = hasSelection && !isXps;
            buttonPrintTestPage.Enabled = hasSelection && !isXps;
            buttonSetAsDefault.Enabled = hasSelection && !isDefault;
        }

        /// <summary>
        /// Handles the user clicking on the back button.
        /// </summary>
        /// <param name="sender">The object sending the message.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Going back is left to the base view and raises no event from this class.
            base.RaiseNavigateBack();
        }

        /// <summary>
        /// Handles the user clicking the change settings button.
        /// </summary>
        /// <param name="sender">The object sending the message.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonChange_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing; the button is enabled only for a selected
            // printer that is not XPS.
            if (ChangeSettings != null)
            {
                ChangeSettings(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the user clicking the delete printer button.
        /// </summary>
        /// <param name="sender">The object sending the message.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // The view removes nothing itself; any subscriber must remove the printer and then
            // supply the new list through SetDisplayedPrinters.
            if (DeletePrinter != null)
            {
                DeletePrinter(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the user clicking the print test page button.
        /// </summary>
        /// <param name="sender">The object sending the message.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonPrintTestPage_Click(object sender, EventArgs e)
        {
            if (PrintTestPage != null)
            {
                PrintTestPage(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the user clicking the set as default button.
        /// </summary>
        /// <param name="sender">The object sending the message.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonSetAsDefault_Click(object sender, EventArgs e)
        {
            // A subscriber that changes IsDefault should call UpdatePrinter so that the icon and
            // the Set as Default button are refreshed.
            if (SetAsDefault != null)
            {
                SetAsDefault(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the user clicking on the add printer link.
        /// </summary>
        /// <param name="sender">The object sending the message.</param>
        /// <param name="e">The event arguments.</param>
        private void linkLabelAddPrinter_Click(object sender, EventArgs e)
        {
            // Unlike the other actions, this link stays enabled whether or not a printer is
            // selected.
            if (AddPrinter != null)
            {
                AddPrinter(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the user selecting a printer.
        /// </summary>
        /// <param name="sender">The object sending the message.</param>
        /// <param name="e">The event arguments.</param>
        private void prolinkListPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change in selection re-evaluates which buttons are enabled.
            UpdateView();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ProlinkBackButton buttonBack;
        private ProlinkButton buttonChange;
        private System.Windows.Forms.Label labelTitle;
        private ProlinkButton buttonSetAsDefault;
        private ProlinkButton buttonPrintTestPage;
        private System.Windows.Forms.LinkLabel linkLabelAddPrinter;
        /// <summary>
        /// Each row of this list carries its Printer in Tag; off Win32NT the constructor also
        /// assigns it the alpha image list.
        /// </summary>
        private ProlinkList prolinkListPrinters;
        private ProlinkButton buttonDelete;
        // For Windows Compact Framework only
        private AlphaImage alphaImagePrinter;
        private AlphaImage alphaImagePrinterDefault;
        private AlphaImage alphaImagePdf;
        private AlphaImage alphaImagePdfDefault;
        private AlphaImageList alphaImageList;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonChange = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonSetAsDefault = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonPrintTestPage = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.linkLabelAddPrinter = new System.Windows.Forms.LinkLabel();
            this.prolinkListPrinters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.buttonDelete = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChange.Location = new System.Drawing.Point(640, 502);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(140, 48);
            this.buttonChange.TabIndex = 6;
            this.buttonChange.Text = "Change Settings";
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelTitle.Location = new System.Drawing.Point(40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(740, 24);
            this.labelTitle.Text = "Manage Printers";
            // 
            // buttonSetAsDefault
            // 
            this.buttonSetAsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetAsDefault.Location = new System.Drawing.Point(334, 502);
            this.buttonSetAsDefault.Name = "buttonSetAsDefault";
            this.buttonSetAsDefault.Size = new System.Drawing.Size(140, 48);
            this.buttonSetAsDefault.TabIndex = 4;
            this.buttonSetAsDefault.Text = "Set as Default";
            this.buttonSetAsDefault.Click += new System.EventHandler(this.buttonSetAsDefault_Click);
            // 
            // buttonPrintTestPage
            // 
            this.buttonPrintTestPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrintTestPage.Location = new System.Drawing.Point(181, 502);
            this.buttonPrintTestPage.Name = "buttonPrintTestPage";
            this.buttonPrintTestPage.Size = new System.Drawing.Size(140, 48);
            this.buttonPrintTestPage.TabIndex = 3;
            this.buttonPrintTestPage.Text = "Print Test Page";
            this.buttonPrintTestPage.Click += new System.EventHandler(this.buttonPrintTestPage_Click);
            // 
            // linkLabelAddPrinter
            // 
            this.linkLabelAddPrinter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelAddPrinter.Location = new System.Drawing.Point(60, 440);
            this.linkLabelAddPrinter.Name = "linkLabelAddPrinter";
            this.linkLabelAddPrinter.Size = new System.Drawing.Size(720, 20);
            this.linkLabelAddPrinter.TabIndex = 1;
            this.linkLabelAddPrinter.Text = "Add Printer";
            this.linkLabelAddPrinter.Click += new System.EventHandler(this.linkLabelAddPrinter_Click);
            // 
            // prolinkListPrinters
            // 
            this.prolinkListPrinters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prolinkListPrinters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.prolinkListPrinters.HideSelection = false;
            this.prolinkListPrinters.IconList = null;
            this.prolinkListPrinters.Location = new System.Drawing.Point(60, 100);
            this.prolinkListPrinters.Name = "prolinkListPrinters";
            this.prolinkListPrinters.Size = new System.Drawing.Size(720, 300);
            this.prolinkListPrinters.TabIndex = 0;
            this.prolinkListPrinters.SelectedIndexChanged += new System.EventHandler(this.prolinkListPrinters_SelectedIndexChanged);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Location = new System.Drawing.Point(487, 502);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(140, 48);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // ManagePrintersView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.prolinkListPrinters);
            this.Controls.Add(this.linkLabelAddPrinter);
            this.Controls.Add(this.buttonPrintTestPage);
            this.Controls.Add(this.buttonSetAsDefault);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonChange);
            this.Controls.Add(this.labelTitle);
            this.Name = "ManagePrintersView";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
