/*
 * Shows a full-screen web page, with the header workspace hidden, for the case the title label
 * describes: more information is needed before the Internet can be reached. OnActivated saves the
 * header's visibility and, on Windows Embedded Compact, the soft input panel auto-deploy state,
 * then turns auto-deploy on, picks an input method and loads Url. The Navigated handler uses the
 * primed flag to ignore the first load of Url and to navigate back on the next one. OnDeactivated
 * puts back the saved values and asks ICheckInternetService to clear and refresh, so it relies on
 * OnActivated having run first.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Shell.Views
{
    public class CaptivePortalView : ProlinkView
    {
        /// <summary>
        /// Loaded on activation; the Navigated handler compares each navigated URL's start with
        /// this value, ignoring case.
        /// </summary>
        private const string Url = "http://neverssl.com/";

        public CaptivePortalView()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Fields

        private System.ComponentModel.IContainer components;

        private ProlinkWebBrowser prolinkWebBrowser1;

        private ProlinkLabel labelTitle;
        private Button buttonBack;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

        /// <summary>
        /// False from activation until the first navigation matching Url; while true, the next
        /// matching navigation returns to the previous view.
        /// </summary>
        private bool primed;
        /// <summary>
        /// Header workspace visibility saved in OnActivated and restored in OnDeactivated.
        /// </summary>
        private bool headerVisible;
        /// <summary>
        /// Auto-deploy state read in OnActivated and written back in OnDeactivated.
        /// </summary>
        private SIP_AUTODEPLOY_STATE sipState;

        #endregion


        #region Interop

        /// <summary>
        /// Declared order gives INHERIT = 0, DISABLE = 1, ENABLE = 2, the values passed to and read
        /// from the two coredll functions.
        /// </summary>
        public enum SIP_AUTODEPLOY_STATE
        {
            INHERIT,
            DISABLE,
            ENABLE
        }

        [DllImport("coredll.dll")]
        public static extern int SHSipGetAutoDeploy(IntPtr hWnd, out SIP_AUTODEPLOY_STATE st);

        [DllImport("coredll.dll")]
        public static extern int SHSipSetAutoDeploy(IntPtr hWnd, SIP_AUTODEPLOY_STATE st);

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.prolinkWebBrowser1 = new Dorvodor.Prolink.Controls.ProlinkWebBrowser();
            this.labelTitle = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.buttonBack = new System.Windows.Forms.Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.SuspendLayout();
            // 
            // prolinkWebBrowser1
            // 
            this.prolinkWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkWebBrowser1.Location = new System.Drawing.Point(0, 32);
            this.prolinkWebBrowser1.Name = "prolinkWebBrowser1";
            this.prolinkWebBrowser1.Size = new System.Drawing.Size(800, 538);
            this.prolinkWebBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.prolinkWebBrowser1_Navigated);
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelTitle.Location = new System.Drawing.Point(0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(800, 32);
            this.labelTitle.TabIndex = 13;
            this.labelTitle.Text = "Additional information is required to access the Internet";
            this.labelTitle.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.BackColor = System.Drawing.Color.Black;
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.buttonBack.ForeColor = System.Drawing.Color.Red;
            this.buttonBack.Location = new System.Drawing.Point(768, 0);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(32, 32);
            this.buttonBack.TabIndex = 12;
            this.buttonBack.Text = "X";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // CaptivePortalView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.prolinkWebBrowser1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.labelTitle);
            this.Name = "CaptivePortalView";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);
        } 

        #endregion

        [OpenNETCF.IoC.ServiceDependency]
        private ICheckInternetService CheckInternetService { get; set; }

        public override void OnActivated()
        {
            var headerWorkspace = (Control)OpenNETCF.IoC.RootWorkItem.Workspaces.Get("workspace:Header");
            this.headerVisible = headerWorkspace.Visible;
            headerWorkspace.Visible = false;

            if (DevicePlatform.IsWindowsEmbeddedCompact)
            {
                // Read before overriding so the user's setting can be restored on deactivation;
                // the int result is not checked.
                SHSipGetAutoDeploy(this.Handle, out this.sipState);
                SHSipSetAutoDeploy(this.Handle, SIP_AUTODEPLOY_STATE.ENABLE);
            }

            // Input method is set before the page loads.
            SetInputPanelMethod();
            // Reset before the Url is assigned so the first matching Navigated of this visit only
            // primes.
            this.primed = false;
            prolinkWebBrowser1.Url = new Uri(Url);
            base.OnActivated();
        }

        public override void OnDeactivated()
        {
            var headerWorkspace = (Control)OpenNETCF.IoC.RootWorkItem.Workspaces.Get("workspace:Header");
            headerWorkspace.Visible = this.headerVisible;

            if (DevicePlatform.IsWindowsEmbeddedCompact)
            {
                SHSipSetAutoDeploy(this.Handle, this.sipState);
            }

            CheckInternetService.Clear();
            CheckInternetService.Refresh();

            base.OnDeactivated();
        }

        private void SetInputPanelMethod()
        {
            // Takes the first method named "XAMLIM"; if none matches, the current input method
            // stays as it was.
            foreach (Microsoft.WindowsCE.Forms.InputMethod method in this.inputPanel1.InputMethods)
            {
                if (method.Name == "XAMLIM")
                {
                    this.inputPanel1.CurrentInputMethod = method;
                    break;
                }
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void prolinkWebBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Look: When we first load the page we will get redirected, we want to do nothing as we primed the captive portal and we dont want any more feedback
            // on the second attempt to browser neverssl, when we do get the first piece of feedback we will automatically navigate back to the internet connect view - rather than making the user tap back

            if (e.Url.OriginalString.StartsWith(Url, StringComparison.OrdinalIgnoreCase))
            {
                // Trace: first Navigated to Url sets primed; non-matching URLs change nothing; the
                // next Url match calls NavigateBack.
                if (this.primed)
                {
                    ApplicationController.NavigateBack();
                }
                
                this.primed = true;
            }
        }
    }
}
