/*
 * Shows a multi-page report one page image at a time, with page navigation and a Print button. The
 * view never changes the page on its own. The Next and Previous buttons raise ShowPage with the
 * requested page number, and the subscriber answers by setting CurrentPage, PageCount and
 * PageImage. Each of those setters calls UpdateView, which turns the buttons on or off and
 * rewrites the "n / total" label from the two stored counters. Pages are numbered from 1, since
 * Previous stays enabled only while currentPage is greater than 1.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.Prolink.Shell.Views
{
    public class PreviewReportView : ProlinkView, IPreviewReportView
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only the CurrentPage setter changes this value. The navigation buttons read it but never
        /// write it.
        /// </summary>
        private int currentPage;
        private int pageCount;

        // Used to notify the presenter that the user has chosen to print
        public event EventHandler Print;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonPrint = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonPreviousPage = new Dorvodor.IQ.AlphaControls.AlphaImageButton();
            this.buttonNextPage = new Dorvodor.IQ.AlphaControls.AlphaImageButton();
            this.labelPage = new System.Windows.Forms.Label();
            this.touchImageViewer1 = new Dorvodor.IQ.TouchControls.TouchImageViewer();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelTitle.Location = new System.Drawing.Point(40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(484, 24);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrint.Location = new System.Drawing.Point(635, 502);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(140, 48);
            this.buttonPrint.TabIndex = 3;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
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
            // buttonPreviousPage
            // 
            this.buttonPreviousPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPreviousPage.Location = new System.Drawing.Point(619, 50);
            this.buttonPreviousPage.Name = "buttonPreviousPage";
            this.buttonPreviousPage.Size = new System.Drawing.Size(32, 32);
            this.buttonPreviousPage.TabIndex = 0;
            this.buttonPreviousPage.Click += new System.EventHandler(this.buttonPreviousPage_Click);
            // 
            // buttonNextPage
            // 
            this.buttonNextPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNextPage.Location = new System.Drawing.Point(728, 50);
            this.buttonNextPage.Name = "buttonNextPage";
            this.buttonNextPage.Size = new System.Drawing.Size(32, 32);
            this.buttonNextPage.TabIndex = 1;
            this.buttonNextPage.Click += new System.EventHandler(this.buttonNextPage_Click);
            // 
            // labelPage
            // 
            this.labelPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelPage.Location = new System.Drawing.Point(657, 60);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new System.Drawing.Size(65, 24);
            this.labelPage.Text = "1 / 2";
            this.labelPage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // touchImageViewer1
            // 
            this.touchImageViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.touchImageViewer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.touchImageViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.touchImageViewer1.FocusDotStyle = Dorvodor.IQ.TouchControls.FocusDotStyle.Abs;
            this.touchImageViewer1.HorizontalScroll = false;
            this.touchImageViewer1.Image = null;
            this.touchImageViewer1.Location = new System.Drawing.Point(60, 100);
            this.touchImageViewer1.Name = "touchImageViewer1";
            this.touchImageViewer1.RestrictedScroll = true;
            this.touchImageViewer1.Size = new System.Drawing.Size(715, 377);
            // 
            // PreviewReportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.touchImageViewer1);
            this.Controls.Add(this.labelPage);
            this.Controls.Add(this.buttonNextPage);
            this.Controls.Add(this.buttonPreviousPage);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.labelTitle);
            this.Name = "PreviewReportView";
            this.ResumeLayout(false);
        }

        private Label labelTitle;
        private ProlinkButton buttonPrint;
        private ProlinkBackButton buttonBack;
        private AlphaImageButton buttonPreviousPage;
        private AlphaImageButton buttonNextPage;
        private Label labelPage;
        private Dorvodor.IQ.TouchControls.TouchImageViewer touchImageViewer1;

        public PreviewReportView()
        {
            InitializeComponent();

            // The alpha images are loaded from embedded resources only when the platform is not
            // Win32NT. Otherwise the buttons keep whatever the designer gave them.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                this.buttonNextPage.ActiveBackgroundImage = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.NextBlue.png");
                this.buttonNextPage.BackgroundImage = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.NextBlack.png");
                this.buttonNextPage.DisabledBackgroundImage = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.NextGray.png");
                this.buttonPreviousPage.ActiveBackgroundImage = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.PreviousBlue.png");
                this.buttonPreviousPage.BackgroundImage = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.PreviousBlack.png");
                this.buttonPreviousPage.DisabledBackgroundImage = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.PreviousGray.png");                
            }
        }

        /// <summary>
        /// For example, currentPage 2 and pageCount 2 turn Next off and Previous on, and the label
        /// shows "2 / 2". With both counters at 0, both buttons are off and the label shows "0 /
        /// 0".
        /// </summary>
        private void UpdateView()
        {
            this.buttonNextPage.Enabled = (this.currentPage < this.pageCount);
            this.buttonPreviousPage.Enabled = (this.currentPage > 1);

            this.labelPage.Text = string.Format("{0} / {1}", this.currentPage, this.pageCount);
        }


        private void buttonBack_Click(object sender, EventArgs e)
        {
            RaiseNavigateBack();
        }

        public event EventHandler<GenericEventArgs<int>> ShowPage;

        private void buttonNextPage_Click(object sender, EventArgs e)
        {
            // The next page number is not range-checked here. UpdateView disables this button once
            // currentPage reaches pageCount.
            if (ShowPage != null)
                ShowPage(this, new GenericEventArgs<int>(this.currentPage + 1));
        }

        private void buttonPreviousPage_Click(object sender, EventArgs e)
        {
            // UpdateView disables this button at page 1 or below, which keeps the request from
            // going under 1.
            if (ShowPage != null)
                ShowPage(this, new GenericEventArgs<int>(this.currentPage - 1));
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            if (Print != null)
                Print(this, EventArgs.Empty);
        }

        #region IPreviewReportView Members

        public int CurrentPage
        {
            get
            {
                return this.currentPage;
            }
            set
            {
                // The value is not checked against pageCount. It is stored as given, and the
                // buttons and label are then recomputed.
                this.currentPage = value;
                UpdateView();
            }
        }

        public System.Drawing.Image PageImage
        {
            get
            {
                return this.touchImageViewer1.Image;
            }
            set
            {
                // UpdateView runs here even though neither counter changes, so the controls
                // reflect the current counters again.
                this.touchImageViewer1.Image = value;
                UpdateView();
            }
        }

        public int PageCount
        {
            get
            {
                return this.pageCount;
            }
            set
            {
                // A new count can leave currentPage above it. In that case Next is disabled and
                // the label shows something like "5 / 3".
                this.pageCount = value;
                UpdateView();
            }
        }

        public string ReportName
        {
            get
            {
                return this.labelTitle.Text;
            }
            set
            {
                this.labelTitle.Text = value;
            }
        }

        #endregion
    }

}
