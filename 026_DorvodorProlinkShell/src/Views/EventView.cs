/*
 * Shows the details of one fault. Callers set two header text lines through FaultTitleId and
 * FaultTitleDescription, and send an HTML description that fills a web browser on a single tab
 * page. The Back button calls the base view's RaiseNavigateBack, and the Print button raises Print
 * for whoever subscribed. On explicit disposal the view also removes itself from
 * RootWorkItem.SmartParts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;


namespace Dorvodor.Prolink.Shell.Views
{
    public class EventView : ProlinkView, IEventView
    {
        private IContainer components = null;
        private ProlinkLabel labelFaultDetails;
        private ProlinkLabel labelFaultDescription;
        private ProlinkTabControl prolinkTabControl1;
        private ProlinkTabPage prolinkTabPageDescription;
        private ProlinkWebBrowser prolinkWebBrowserDescription;
        private ProlinkBackButton buttonBack;
        private SideTabPagePanel sideTabPagePanel1;
        private ProlinkLabel labelHeader;
        private ProlinkButton buttonPrint;

        public event EventHandler Print;

        protected override void Dispose(bool disposing)
        {
            // The view is removed from the root work item's SmartParts only on an explicit Dispose
            // call, not when disposing is false.
            if (disposing)
            {
                RootWorkItem.SmartParts.Remove(this);
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelFaultDetails = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelFaultDescription = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.prolinkTabControl1 = new Dorvodor.Prolink.Controls.ProlinkTabControl();
            this.prolinkTabPageDescription = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.prolinkWebBrowserDescription = new Dorvodor.Prolink.Controls.ProlinkWebBrowser();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.sideTabPagePanel1 = new SideTabPagePanel();
            this.buttonPrint = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.prolinkTabControl1.SuspendLayout();
            this.prolinkTabPageDescription.SuspendLayout();
            this.sideTabPagePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFaultDetails
            // 
            this.labelFaultDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFaultDetails.BackColor = System.Drawing.Color.Gray;
            this.labelFaultDetails.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelFaultDetails.ForeColor = System.Drawing.Color.White;
            this.labelFaultDetails.Location = new System.Drawing.Point(4, 2);
            this.labelFaultDetails.Name = "labelFaultDetails";
            this.labelFaultDetails.Size = new System.Drawing.Size(792, 22);
            this.labelFaultDetails.TabIndex = 0;
            this.labelFaultDetails.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.CenterVertical;
            // 
            // labelFaultDescription
            // 
            this.labelFaultDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFaultDescription.AutoEllipsis = true;
            this.labelFaultDescription.BackColor = System.Drawing.Color.Gray;
            this.labelFaultDescription.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelFaultDescription.ForeColor = System.Drawing.Color.White;
            this.labelFaultDescription.Location = new System.Drawing.Point(6, 24);
            this.labelFaultDescription.Name = "labelFaultDescription";
            this.labelFaultDescription.Size = new System.Drawing.Size(790, 22);
            this.labelFaultDescription.TabIndex = 1;
            // 
            // prolinkTabControl1
            // 
            this.prolinkTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageDescription);
            this.prolinkTabControl1.Location = new System.Drawing.Point(2, 46);
            this.prolinkTabControl1.Name = "prolinkTabControl1";
            this.prolinkTabControl1.SelectedIndex = 0;
            this.prolinkTabControl1.SelectedTabColor = System.Drawing.Color.OrangeRed;
            this.prolinkTabControl1.SelectedTabFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.prolinkTabControl1.Size = new System.Drawing.Size(796, 438);
            this.prolinkTabControl1.TabColor = System.Drawing.Color.Salmon;
            this.prolinkTabControl1.TabIndex = 2;
            this.prolinkTabControl1.TabSize = new System.Drawing.Size(119, 60);
            // 
            // prolinkTabPageDescription
            // 
            this.prolinkTabPageDescription.Controls.Add(this.prolinkWebBrowserDescription);
            this.prolinkTabPageDescription.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageDescription.Name = "prolinkTabPageDescription";
            this.prolinkTabPageDescription.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageDescription.Text = "DESCRIPTION";
            // 
            // prolinkWebBrowserDescription
            // 
            this.prolinkWebBrowserDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkWebBrowserDescription.Location = new System.Drawing.Point(0, 0);
            this.prolinkWebBrowserDescription.Name = "prolinkWebBrowserDescription";
            this.prolinkWebBrowserDescription.Size = new System.Drawing.Size(794, 377);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // sideTabPagePanel1
            // 
            this.sideTabPagePanel1.Controls.Add(this.buttonPrint);
            this.sideTabPagePanel1.Controls.Add(this.buttonBack);
            this.sideTabPagePanel1.Controls.Add(this.prolinkTabControl1);
            this.sideTabPagePanel1.Controls.Add(this.labelFaultDescription);
            this.sideTabPagePanel1.Controls.Add(this.labelFaultDetails);
            this.sideTabPagePanel1.Controls.Add(this.labelHeader);
            this.sideTabPagePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sideTabPagePanel1.Location = new System.Drawing.Point(0, 0);
            this.sideTabPagePanel1.Name = "sideTabPagePanel1";
            this.sideTabPagePanel1.Size = new System.Drawing.Size(800, 570);
            this.sideTabPagePanel1.TabType = Dorvodor.Prolink.Controls.TabType.Fault;
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrint.Location = new System.Drawing.Point(660, 502);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(120, 48);
            this.buttonPrint.TabIndex = 6;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeader.BackColor = System.Drawing.Color.Gray;
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelHeader.ForeColor = System.Drawing.Color.White;
            this.labelHeader.Location = new System.Drawing.Point(2, 2);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(796, 44);
            this.labelHeader.TabIndex = 5;
            this.labelHeader.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.CenterVertical;
            // 
            // EventView
            // 
            this.AcceptButton = this.buttonPrint;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.sideTabPagePanel1);
            this.Name = "EventView";
            this.prolinkTabControl1.ResumeLayout(false);
            this.prolinkTabPageDescription.ResumeLayout(false);
            this.sideTabPagePanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }        

        public EventView()
        {
            InitializeComponent();
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            RaiseNavigateBack();
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // With no subscriber attached, a Print click does nothing.
            if (Print != null)
                Print(this, EventArgs.Empty);
        }

        #region IEventView Members

        /// <summary>
        /// The text is stored only in the label, so the getter returns whatever the label currently
        /// shows.
        /// </summary>
        public string FaultTitleId
        {
            get
            {
                return this.labelFaultDetails.Text;
            }
            set
            {
                this.labelFaultDetails.Text = value;
            }
        }

        public string FaultTitleDescription
        {
            get
            {
                return this.labelFaultDescription.Text;
            }
            set
            {
                this.labelFaultDescription.Text = value;
            }
        }

        /// <summary>
        /// Each call replaces the browser's whole document with the given HTML.
        /// </summary>
        public void ShowFaultDescription(string html)
        {
            this.prolinkWebBrowserDescription.DocumentText = html;
        }

        #endregion
    }
}
