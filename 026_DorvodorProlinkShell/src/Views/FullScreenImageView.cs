/*
 * Shows a picture full screen, either a raster Image in touchImageViewer or SVG bytes in
 * esvgControl, and tracks in displayMode which one was last given a non-null value. Setting Image
 * or SvgData swaps which control is visible, fits the content and refreshes the zoom buttons. The
 * zoom buttons scale the active control's zoom by ZoomFactor, and UpdateView enables them only
 * while the zoom lies between 0.1 and 10. Print forwards button clicks to subscribers, and
 * GetImage returns the shown picture as a Bitmap, exporting SVG through a file first. Activation
 * hides the header workspace and deactivation restores its saved visibility.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    public class FullScreenImageView : ProlinkView, IFullScreenImageView
    {
        #region Fields

        /// <summary>
        /// GetImage writes the SVG export here and reads it back, so each export overwrites the
        /// previous one.
        /// </summary>
        private const string ExportImagePath = @"\Windows\exportfullscreen.png";
        /// <summary>
        /// One step per button press: zoom in goes 1.0 to 1.2 to 1.44, and zoom out divides by the
        /// same factor.
        /// </summary>
        private const float ZoomFactor = 1.2f;

        /// <summary>
        /// Starts as Image (0) until a setter changes it; chooses which control the zoom buttons,
        /// UpdateView and GetImage act on.
        /// </summary>
        private DisplayMode displayMode;
        private byte[] svgData;
        private bool headerVisible;
        /// <summary>
        /// Backing delegate for the Print event; null while nobody subscribes.
        /// </summary>
        private EventHandler printHandler;

        private System.ComponentModel.IContainer components;
        private ProlinkButton buttonPrint;
        private Dorvodor.IQ.TouchControls.TouchImageViewer touchImageViewer;
        private Button buttonZoomOut;
        private Button buttonZoomIn;
        private Jalvirix.eSVG.ESVGControl esvgControl;
        private Button buttonExit;

        #endregion

        #region Constructor

        public FullScreenImageView()
        {
            InitializeComponent();

            // Set SVG properties
            esvgControl.Border = 0;
            esvgControl.PanMode = true;
            esvgControl.Popup = false;
        }

        #endregion

        #region Methods

        public override void OnActivated()
        {
            var headerWorkspace = (Control)OpenNETCF.IoC.RootWorkItem.Workspaces.Get("workspace:Header");
            this.headerVisible = headerWorkspace.Visible;
            headerWorkspace.Visible = false;

            UpdateView();

            base.OnActivated();
        }

        public override void OnDeactivated()
        {
            var headerWorkspace = (Control)OpenNETCF.IoC.RootWorkItem.Workspaces.Get("workspace:Header");
            headerWorkspace.Visible = this.headerVisible;

            base.OnDeactivated();
        }

        private void UpdateView()
        {
            if (this.displayMode == DisplayMode.Image)
            {
                // Bounds are checked only before a press, so zoom can pass them by one step: at
                // 9.5 zoom in stays enabled, a press gives 11.4, and the button then disables.
                buttonZoomIn.Enabled = (this.touchImageViewer.Image != null && this.touchImageViewer.ZoomFactor < 10.0);
                buttonZoomOut.Enabled = (this.touchImageViewer.Image != null && this.touchImageViewer.ZoomFactor > 0.1);
            }
            else
            {
                // The same 0.1 to 10 range applies to esvgControl.Zoom, without an image check.
                buttonZoomIn.Enabled = (this.esvgControl.Zoom < 10.0);
                buttonZoomOut.Enabled = (this.esvgControl.Zoom > 0.1);
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            RaiseNavigateBack();
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing.
            if (this.printHandler != null)
            {
                printHandler(this, EventArgs.Empty);
            }
        }

        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            if (displayMode == DisplayMode.Image)
            {
                // TouchImageViewer has special zoom functions
                this.touchImageViewer.ZoomFactor /= ZoomFactor;
            }
            else
            {
                this.esvgControl.Zoom /= ZoomFactor;
            }

            UpdateView();
        }

        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            if (displayMode == DisplayMode.Image)
            {
                // TouchImageViewer has special zoom functions
                this.touchImageViewer.ZoomFactor *= ZoomFactor;
            }
            else
            {
                // Same scaling as the image branch, applied to the SVG control.
                this.esvgControl.Zoom *= ZoomFactor;
            }

            UpdateView();
        }

        #endregion

        public event EventHandler Print
        {
            add
            {
                // Adds and removes are serialised; Delegate.Combine and Delegate.Remove build a
                // new delegate each time instead of changing the old one.
                lock (this)
                {
                    this.printHandler = (EventHandler)Delegate.Combine(this.printHandler, value);
                }
            }
            remove
            {
                lock (this)
                {
                    this.printHandler = (EventHandler)Delegate.Remove(this.printHandler, value);
                }
            }
        }

        #region IFullScreenImageView Members

        public Image Image
        {
            get
            {
                return this.touchImageViewer.Image;
            }
            set
            {
                // FitImage runs even when value is null.
                this.touchImageViewer.Image = value;
                this.touchImageViewer.FitImage();
                // A null image leaves displayMode and visibility unchanged, so an SVG already
                // shown stays on screen.
                if (value != null)
                {
                    this.displayMode = DisplayMode.Image;
                    this.touchImageViewer.Visible = true;
                    this.esvgControl.Visible = false;
                }
                UpdateView();
            }
        }

        public byte[] SvgData
        {
            get
            {
                return this.svgData;
            }
            set
            {
                this.svgData = value;
                // Null only clears the stored bytes; the mode and the control's loaded document
                // stay as they were.
                if (value != null)
                {
                    this.displayMode = DisplayMode.Svg;
                    this.esvgControl.Visible = true;
                    this.touchImageViewer.Visible = false;
                    // Loads the stored bytes with their full length, then centres the viewport so
                    // the whole drawing is visible.
                    this.esvgControl.SetDocumentData(this.svgData, this.svgData.Length);
                    this.esvgControl.ZoomToViewPortAndCenter();
                }

                UpdateView();
            }
        }

        public Bitmap GetImage()
        {
            switch (this.displayMode)
            {
                case DisplayMode.Image:
                    return (Bitmap)this.touchImageViewer.Image;
                case DisplayMode.Svg:
                    // Renders the control's whole visible area at its current size to
                    // ExportImagePath; if export fails, execution falls through to return null.
                    if (this.esvgControl.ExportImage(0, 0, this.esvgControl.Width, this.esvgControl.Height, FullScreenImageView.ExportImagePath, 0))
                    {
                        // Loads the exported file as a new Bitmap.
                        return new Bitmap(FullScreenImageView.ExportImagePath);
                    }

                    break;
            }

            return null;
        }

        /// <summary>
        /// Image is 0, so a new view reports Image mode before any setter runs.
        /// </summary>
        private enum DisplayMode { Image = 0, Svg = 1 }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonPrint = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.touchImageViewer = new Dorvodor.IQ.TouchControls.TouchImageViewer();
            this.buttonZoomOut = new System.Windows.Forms.Button();
            this.buttonZoomIn = new System.Windows.Forms.Button();
            this.esvgControl = new Jalvirix.eSVG.ESVGControl();
            this.buttonExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPrint.Location = new System.Drawing.Point(640, 502);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(140, 48);
            this.buttonPrint.TabIndex = 0;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // touchImageViewer
            // 
            this.touchImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.touchImageViewer.Location = new System.Drawing.Point(0, 0);
            this.touchImageViewer.Name = "touchImageViewer";
            this.touchImageViewer.Size = new System.Drawing.Size(800, 570);
            // 
            // buttonZoomOut
            // 
            this.buttonZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZoomOut.BackColor = System.Drawing.Color.LightGray;
            this.buttonZoomOut.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
            this.buttonZoomOut.Location = new System.Drawing.Point(747, 303);
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.Size = new System.Drawing.Size(50, 40);
            this.buttonZoomOut.TabIndex = 5;
            this.buttonZoomOut.Text = "-";
            this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
            // 
            // buttonZoomIn
            // 
            this.buttonZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZoomIn.BackColor = System.Drawing.Color.LightGray;
            this.buttonZoomIn.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
            this.buttonZoomIn.Location = new System.Drawing.Point(747, 257);
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.Size = new System.Drawing.Size(50, 40);
            this.buttonZoomIn.TabIndex = 6;
            this.buttonZoomIn.Text = "+";
            this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
            // 
            // esvgControl
            // 
            this.esvgControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.esvgControl.Location = new System.Drawing.Point(0, 0);
            this.esvgControl.Name = "esvgControl";
            this.esvgControl.Size = new System.Drawing.Size(800, 570);
            this.esvgControl.TabIndex = 0;
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.BackColor = System.Drawing.Color.Black;
            this.buttonExit.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.buttonExit.ForeColor = System.Drawing.Color.Red;
            this.buttonExit.Location = new System.Drawing.Point(768, 0);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(32, 32);
            this.buttonExit.TabIndex = 11;
            this.buttonExit.Text = "X";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // FullScreenImageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonZoomOut);
            this.Controls.Add(this.buttonZoomIn);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.touchImageViewer);
            this.Controls.Add(this.esvgControl);
            this.Name = "FullScreenImageView";
            this.ResumeLayout(false);
        }
    }
}
