/*
 * Shows a list of printers for the user to pick from and reports the user's actions to whatever
 * subscribes to its events. SetDisplayedPrinters fills the list with one item per printer, keeping
 * the Printer object in each item's Tag. SelectedPrinter reads and sets the selection through
 * those tags. UpdateView refreshes the print button when the view is activated and on every
 * selection change. The icon images are created only when the platform is not Win32NT, and Dispose
 * releases them under that same test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime;
using System.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
    public class SelectPrinterView : ProlinkView, ISelectPrinterView
    {
        #region Private Members

        /// <summary>
        /// These indices are positions in alphaImageList, so they must follow the order of the
        /// Images.Add calls in the constructor.
        /// </summary>
        private const int IndexPrinter = 0;
        private const int IndexPrinterDefault = 1;
        private const int IndexPdf = 2;
        private const int IndexPdfDefault = 3;
        
        private AlphaImage alphaImagePrinter;
        private AlphaImage alphaImagePrinterDefault;
        private AlphaImage alphaImagePdf;
        private AlphaImage alphaImagePdfDefault;
        private AlphaImageList alphaImageList;

        private IContainer components;
        private ProlinkBackButton buttonBack;
        private Label labelTitle;
        private ProlinkList prolinkListPrinters;
        private ProlinkButton buttonPrint;
        private LinkLabel linkLabelAddPrinter;

        #endregion

        public SelectPrinterView()
        {
            InitializeComponent();

            // Only do this if we are running on a CE machine
            if (Environment.OSVersion.Platform != System.PlatformID.Win32NT)
            {
                alphaImagePrinter = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.LaserPrinter.png");
                alphaImagePrinterDefault = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.LaserPrinterDefault.png");
                alphaImagePdf = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.pdf.png");
                alphaImagePdfDefault = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.pdfDefault.png");                
                alphaImageList = new AlphaImageList();
                alphaImageList.ImageSize = new Size(32, 32);
                alphaImageList.Images.Add(alphaImagePrinter);
                alphaImageList.Images.Add(alphaImagePrinterDefault);
                alphaImageList.Images.Add(alphaImagePdf);
                alphaImageList.Images.Add(alphaImagePdfDefault);
                // On Win32NT no image list is assigned, and the image indices given to list items
                // have no images behind them.
                this.prolinkListPrinters.AlphaImageList = alphaImageList;
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();
            this.UpdateView();
        }

        /// <summary>
        /// Sets the button text to Next when the selected printer uses the PDF driver and to Print
        /// otherwise. It disables the button when nothing is selected, so Print cannot be raised
        /// without a selection.
        /// </summary>
        private void UpdateView()
        {
            Printer printer = null;
            bool isPdf = false;
            if (this.prolinkListPrinters.SelectedItem != null)
            {
                printer = ((ProlinkListItem)this.prolinkListPrinters.SelectedItem).Tag as Printer;
                if (printer.Driver == PrinterDriver.PDF)
                {
                    isPdf = true;
                }
            }          
            
            this.buttonPrint.Text = isPdf ? Strings.Next : Strings.Print;
            this.buttonPrint.Enabled = printer != null;
        }

        #region Events

        public event EventHandler AddPrinter;
        public event EventHandler Print;
        #endregion

        #region Control Event Handler

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // The null check means a click with no subscriber does nothing.
            if (Print != null)
            {
                Print(this, EventArgs.Empty);
            }
        }

        private void linkLabelAddPrinter_Click(object sender, EventArgs e)
        {
            if (AddPrinter != null)
            {
                AddPrinter(this, EventArgs.Empty);
            }
        }

        private void prolinklistPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        #endregion

        #region ISelectPrinter Members

        /// <summary>
        /// Reads the first selected index and returns that item's Tag as a Printer, or null when
        /// nothing is selected.
        /// </summary>
        public Printer SelectedPrinter
        {
            get
            {
                if (prolinkListPrinters.SelectedIndices.Count > 0)
                {
                    int index = prolinkListPrinters.SelectedIndices[0];
                    return (Printer)prolinkListPrinters.Items[index].Tag;
                }
                return null;
            }
            set
            {
                // Items are matched by printer name, not by reference, and every other item is
                // deselected. With null, only items whose printer name is null stay selected. Two
                // printers with the same name are both selected.
                string name = value != null ? value.Name : null;

                foreach (ProlinkListItem item in prolinkListPrinters.Items)
                {
                    Printer p = (Printer)item.Tag;
                    item.Selected = (p.Name == name);
                }
            }
        }

        /// <summary>
        /// Replaces the whole list. Passing null leaves it empty. BeginUpdate and EndUpdate wrap
        /// the rebuild so the control redraws once.
        /// </summary>
        public void SetDisplayedPrinters(IEnumerable<Printer> printers)
        {
            prolinkListPrinters.BeginUpdate();
            prolinkListPrinters.Items.Clear();
            if (printers != null)
            {
                foreach (Printer printer in printers)
                {
                    int imageIndex = -1;
                    string displayName = null;
                    // PDF printers show their plain name. Other printers are labelled with the USB
                    // format when Location is null or empty, and with the network format
                    // otherwise. For example, a non-PDF default printer with a location gets image
                    // index 1 and a network label.
                    if (printer.Driver == PrinterDriver.PDF)
                    {
                        imageIndex = printer.IsDefault ? IndexPdfDefault : IndexPdf;
                        displayName = printer.Name;  
                    }
                    else
                    {
                        imageIndex = printer.IsDefault ? IndexPrinterDefault : IndexPrinter;
                        if (string.IsNullOrEmpty(printer.Location))
                        {
                            displayName = string.Format(Strings.FormatUSB, printer.Name);
                        }
                        else
                        {
                            displayName = string.Format(Strings.FormatNetwork, printer.Name);
                        }      
                    }

                    // Tag holds the Printer so that SelectedPrinter and UpdateView can get it back
                    // from the item.
                    ProlinkListItem item = new ProlinkListItem(displayName)
                    {
                        ImageIndex = imageIndex,
                        ShowSeparator = true,
                        Tag = printer
                    };

                    prolinkListPrinters.Items.Add(item);
                }
            }

           prolinkListPrinters.EndUpdate();
        }
        #endregion

        #region Disposal
        protected override void Dispose(bool disposing)
        {            
            // This uses the constructor's platform test, so the images are disposed only when they
            // were created; on Win32NT the fields are still null.
            if (disposing && Environment.OSVersion.Platform != System.PlatformID.Win32NT)
            {
                alphaImagePdf.Dispose();
                alphaImagePdfDefault.Dispose();
                alphaImagePrinter.Dispose();
                alphaImagePrinterDefault.Dispose();
                alphaImageList.Dispose();
            }

            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the child controls inside SuspendLayout and ResumeLayout. The printer list is
        /// anchored on all four sides, so it grows with the view, while the back and print buttons
        /// stay pinned to the bottom corners.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonBack = new ProlinkBackButton();
            this.labelTitle = new Label();
            this.prolinkListPrinters = new ProlinkList();
            this.buttonPrint = new ProlinkButton();
            this.linkLabelAddPrinter = new LinkLabel();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonBack.Location = new Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(48, 48);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.labelTitle.Location = new Point(40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(740, 24);
            this.labelTitle.Text = "Select Printer";
            // 
            // prolinkListPrinters
            // 
            this.prolinkListPrinters.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.prolinkListPrinters.BorderStyle = BorderStyle.FixedSingle;
            this.prolinkListPrinters.HideSelection = false;
            this.prolinkListPrinters.Location = new Point(60, 100);
            this.prolinkListPrinters.Name = "prolinkListPrinters";
            this.prolinkListPrinters.Size = new Size(720, 300);
            this.prolinkListPrinters.TabIndex = 0;
            this.prolinkListPrinters.SelectedIndexChanged += new EventHandler(this.prolinklistPrinters_SelectedIndexChanged);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonPrint.Location = new Point(640, 502);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new Size(140, 48);
            this.buttonPrint.TabIndex = 2;
            this.buttonPrint.Click += new EventHandler(this.buttonPrint_Click);
            // 
            // linkLabelAddPrinter
            // 
            this.linkLabelAddPrinter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.linkLabelAddPrinter.Location = new Point(60, 440);
            this.linkLabelAddPrinter.Name = "linkLabelAddPrinter";
            this.linkLabelAddPrinter.Size = new Size(720, 20);
            this.linkLabelAddPrinter.TabIndex = 4;
            this.linkLabelAddPrinter.Text = "Add Printer";
            this.linkLabelAddPrinter.Click += new EventHandler(this.linkLabelAddPrinter_Click);
            // 
            // SelectPrinterView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.linkLabelAddPrinter);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.prolinkListPrinters);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.labelTitle);
            this.Name = "SelectPrinterView";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
