using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Dorvodor.CE.Device;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;

namespace Dorvodor.Prolink.Shell.Dialogs
{
    /// <summary>
    /// This dialog displays information about the Prolink application.
    /// </summary>
    internal partial class AboutForm : ProlinkDialog
    {
        /// <summary>
        /// Built from resources first, then adjusted in code, so anything set here overrides the
        /// values the resource file applies.
        /// </summary>
        public AboutForm()
        {
            // Must run first, because the font change and UpdateControls below work on the labels
            // it creates.
            InitializeComponent();
            // Because there are so many different AboutForms (one for each app)
            // that are separately translated but reuse this base form, presenting
            // a titlebar inside the form makes a lot more sense and gives each
            // application a place where it can present localized title text.
            this.labelExProductName.Font = new Font("OPTIAS", 16, FontStyle.Regular);

            // Localize the dialog if necessary.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                // Called only for a non-default culture; the default culture's text already comes
                // from the resources applied in InitializeComponent.
                CustomResourceManager.Instance.UpdateControls(this);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Stop the timer before closing so a pending Tick cannot refresh labels on a form that
            // is being torn down. Dispose also disables it.
            timerRefreshMemInfo.Enabled = false;
            Close();
        }

        private void timerRefreshMemInfo_Tick(object sender, EventArgs e)
        {
            RefreshMemoryInformation();
            // Invalidate so OnPaintClientArea repaints the gradient and redraws the labels with
            // their new text.
            Invalidate();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // All labels are filled before the timer starts, so the first frame already shows
            // values rather than waiting a second for the first Tick.
            RefreshAssemblyInformation();
            RefreshSystemBundleInformation();
            RefreshMemoryInformation();
            // From here on the memory figures refresh every 1000 ms until Close or Dispose.
            timerRefreshMemInfo.Enabled = true;
        }

        protected override void OnPaintClientArea(PaintEventArgs e)
        {
            // Paint a gradient from the Light Blue color to the background color
            // of this form over the top half of the form.
            Rectangle gradientRectangle = this.DisplayRectangle;
            // The gradient covers only the top half. For example, a 272-pixel-high client area
            // gets a 136-pixel band.
            gradientRectangle.Height /= 2;
            GraphicsEx.DrawGradient(e.Graphics, gradientRectangle, ProlinkColors.LightBlue, this.BackColor, FillDirection.Down);
            
            // Redraw the Labels that aren't transparent, because we just painted
            // the gradient and erased the Labels.
            foreach (Control control in Controls)
            {
                // Only LabelEx controls are redrawn by hand; other controls such as the close
                // button paint themselves.
                LabelEx labelEx = control as LabelEx;
                if (labelEx != null)
                {
                    // Labels outside the invalidated region are skipped so that small repaints
                    // stay cheap.
                    if (e.ClipRectangle.IntersectsWith(labelEx.Bounds))
                    {
                        labelEx.DrawTransparent(e.Graphics);
                    }
                }
            }

            // The base paint runs last, after the gradient and labels.
            base.OnPaintClientArea(e);
        }
        
        private void RefreshAssemblyInformation()
        {
            // Change the Product Name label (not localizable) depending on the product.
            if (ActivationCodeManager.ProductId == ProductId.ProLinkUltra)
            {
                // The product name comes from invariant strings, so it stays the same in every
                // culture.
                labelExProductName.Text = InvariantStrings.ProLinkUltra;
            }
            else
            {
                labelExProductName.Text = InvariantStrings.ProLinkIq2;
            }

            this.labelExCopyright.Text = AssemblyCopyright;
        }

        private void RefreshSystemBundleInformation()
		{
            // The version is formatted with the app's culture rather than the thread culture, so
            // it matches the rest of the localized UI.
            labelExVersion.Text = string.Format(CustomResourceManager.Instance.Culture, 
                Strings.AboutBox_BundleVersion, ActivationCodeManager.SystemBundleInformation.Version);
		}

		private void RefreshMemoryInformation()
		{
            // Bytes are divided by 1024 to show KB. For example, 67,108,864 bytes becomes 65536,
            // shown as "65,536" with N0 in an English culture.
            int totalPhysicalMemory = MemoryManagement.TotalPhysicalMemory / 1024;
            string totalPhysicalMemoryText = totalPhysicalMemory.ToString("N0", CustomResourceManager.Instance.Culture);
            
            // Used memory is derived as total minus available, then converted to KB the same way.
            int usedVirtualMemory = (MemoryManagement.TotalVirtualMemory - MemoryManagement.AvailableVirtualMemory) / 1024;
            string usedVirtualMemoryText = usedVirtualMemory.ToString("N0", CustomResourceManager.Instance.Culture);

            labelExTotalPhysicalMem.Text = string.Format(Strings.KB, totalPhysicalMemoryText);
            labelExUsedVirtualMem.Text = string.Format(Strings.KB, usedVirtualMemoryText);
		}

		private Assembly ExecutingAssembly
		{
			get
            {
                return Assembly.GetExecutingAssembly();
			}
		}

		private string AssemblyCompany
		{
			get
            {
                AssemblyCompanyAttribute attribute = (AssemblyCompanyAttribute)
                    Attribute.GetCustomAttribute(ExecutingAssembly, typeof(AssemblyCompanyAttribute), false);
                return attribute.Company;
            }
        }
        
		private string AssemblyCopyright
		{
			get
            {
                AssemblyCopyrightAttribute attribute = (AssemblyCopyrightAttribute)
                    Attribute.GetCustomAttribute(ExecutingAssembly, typeof(AssemblyCopyrightAttribute), false);
                return attribute.Copyright;
            }
        }
        
		private string AssemblyTitle
		{
			get
            {
                AssemblyTitleAttribute attribute = (AssemblyTitleAttribute)
                    Attribute.GetCustomAttribute(ExecutingAssembly, typeof(AssemblyTitleAttribute), false);
                return attribute.Title;
            }
        }
        
		private string AssemblyVersion
		{
			get
            {
                return ExecutingAssembly.GetName().Version.ToString();
            }
        }
    }
}
