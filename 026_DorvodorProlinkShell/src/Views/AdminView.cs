/*
 * Presents an administration menu as a Windows Forms view of ten resource-laid-out buttons. Nine
 * of the buttons turn a click into a matching public event, and the back button hands off to the
 * base view's back navigation. A single flag records whether updates are available and decides
 * whether the install-updates button shows a warning image. That image is refreshed both when the
 * flag changes and whenever the view is activated.
 */
using System;
using System.Windows.Forms;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.Prolink.Shell.Views
{
    public class AdminView : ProlinkView, IAdminView
    {
        private System.ComponentModel.IContainer components;
        private ProlinkButton buttonRegisterSoftware;
        private ProlinkButton buttonInstallUpdates;
        private ProlinkButton buttonViewSystemDetails;
        private ProlinkButton buttonConfigureDevice;
        private ProlinkButton buttonAdvancedTools;
        private ProlinkButton buttonManageReports;
        private ProlinkBackButton buttonBack;
        private ProlinkButton buttonViewAccountDetails;
        private ProlinkButton buttonManageApplications;
        private ProlinkButton buttonVideos;

        /// <summary>
        /// Backing field for UpdatesAvailable; it starts false, so no warning image shows until a
        /// caller sets it to true.
        /// </summary>
        private bool updatesAvailable;

        public event EventHandler RegisterSoftware;

        public event EventHandler InstallUpdates;

        public event EventHandler ViewSystemDetails;

        public event EventHandler ConfigureDevice;

        public event EventHandler AdvancedTools;

        public event EventHandler ManageApplications;

        public event EventHandler ManageReports;

        public event EventHandler ViewAccountDetails;

        public event EventHandler BrowseVideos;

        public AdminView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal and only if one exists; base
        /// disposal runs either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each button takes its layout and text from the resource entry keyed by its name, and its
        /// Click is wired to the handler below; layout stays suspended until all ten controls are
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminView));
            this.buttonRegisterSoftware = new ProlinkButton();
            this.buttonInstallUpdates = new ProlinkButton();
            this.buttonViewSystemDetails = new ProlinkButton();
            this.buttonConfigureDevice = new ProlinkButton();
            this.buttonAdvancedTools = new ProlinkButton();
            this.buttonManageReports = new ProlinkButton();
            this.buttonBack = new ProlinkBackButton();
            this.buttonViewAccountDetails = new ProlinkButton();
            this.buttonManageApplications = new ProlinkButton();
            this.buttonVideos = new ProlinkButton();
            this.SuspendLayout();
            // 
            // buttonRegisterSoftware
            // 
            resources.ApplyResources(this.buttonRegisterSoftware, "buttonRegisterSoftware");
            this.buttonRegisterSoftware.Name = "buttonRegisterSoftware";
            this.buttonRegisterSoftware.Click += new System.EventHandler(this.buttonRegisterSoftware_Click);
            // 
            // buttonInstallUpdates
            // 
            resources.ApplyResources(this.buttonInstallUpdates, "buttonInstallUpdates");
            this.buttonInstallUpdates.Name = "buttonInstallUpdates";
            this.buttonInstallUpdates.Click += new System.EventHandler(this.buttonInstallUpdates_Click);
            // 
            // buttonViewSystemDetails
            // 
            resources.ApplyResources(this.buttonViewSystemDetails, "buttonViewSystemDetails");
            this.buttonViewSystemDetails.Name = "buttonViewSystemDetails";
            this.buttonViewSystemDetails.Click += new System.EventHandler(this.buttonViewSystemDetails_Click);
            // 
            // buttonConfigureDevice
            // 
            resources.ApplyResources(this.buttonConfigureDevice, "buttonConfigureDevice");
            this.buttonConfigureDevice.Name = "buttonConfigureDevice";
            this.buttonConfigureDevice.Click += new System.EventHandler(this.buttonConfigureDevice_Click);
            // 
            // buttonAdvancedTools
            // 
            resources.ApplyResources(this.buttonAdvancedTools, "buttonAdvancedTools");
            this.buttonAdvancedTools.Name = "buttonAdvancedTools";
            this.buttonAdvancedTools.Click += new System.EventHandler(this.buttonAdvancedTools_Click);
            // 
            // buttonManageReports
            // 
            resources.ApplyResources(this.buttonManageReports, "buttonManageReports");
            this.buttonManageReports.Name = "buttonManageReports";
            this.buttonManageReports.Click += new System.EventHandler(this.buttonManageReports_Click);
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonViewAccountDetails
            // 
            resources.ApplyResources(this.buttonViewAccountDetails, "buttonViewAccountDetails");
            this.buttonViewAccountDetails.Name = "buttonViewAccountDetails";
            this.buttonViewAccountDetails.Click += new System.EventHandler(this.buttonViewAccountDetails_Click);
            // 
            // buttonManageApplications
            // 
            resources.ApplyResources(this.buttonManageApplications, "buttonManageApplications");
            this.buttonManageApplications.Name = "buttonManageApplications";
            this.buttonManageApplications.Click += new System.EventHandler(this.buttonManageApplications_Click);
            // 
            // buttonVideos
            // 
            resources.ApplyResources(this.buttonVideos, "buttonVideos");
            this.buttonVideos.Name = "buttonVideos";
            this.buttonVideos.Click += new System.EventHandler(this.buttonVideos_Click);
            // 
            // AdminView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonVideos);
            this.Controls.Add(this.buttonViewAccountDetails);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonManageReports);
            this.Controls.Add(this.buttonAdvancedTools);
            this.Controls.Add(this.buttonConfigureDevice);
            this.Controls.Add(this.buttonViewSystemDetails);
            this.Controls.Add(this.buttonManageApplications);
            this.Controls.Add(this.buttonInstallUpdates);
            this.Controls.Add(this.buttonRegisterSoftware);
            this.Name = "AdminView";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The image is refreshed before base activation, so a flag set while the view was hidden
        /// is shown when it reappears.
        /// </summary>
        public override void OnActivated()
        {
            UpdateView();

            base.OnActivated();
        }

        /// <summary>
        /// Loads the warning image from an embedded resource on every refresh; assigning null
        /// removes any icon shown earlier.
        /// </summary>
        private void UpdateView()
        {
            if (updatesAvailable)
            {
                buttonInstallUpdates.AlphaImage = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Warning_Triangle_48x48.png");
            }
            else
            {
                buttonInstallUpdates.AlphaImage = null;
            }
        }

        public bool UpdatesAvailable 
        {
            get
            {
                return updatesAvailable;
            }
            set
            {
                // Assigning the current value again is ignored, so repeated sets do not reload the
                // image.
                if (updatesAvailable != value)
                {
                    updatesAvailable = value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Each handler raises its event with the view, not the button, as sender; with no
        /// subscriber the click does nothing.
        /// </summary>
        private void buttonRegisterSoftware_Click(object sender, EventArgs e)
        {
            if (RegisterSoftware != null)
            {
                RegisterSoftware(this, EventArgs.Empty);
            }
        }

        private void buttonInstallUpdates_Click(object sender, EventArgs e)
        {
            if (InstallUpdates != null)
            {
                InstallUpdates(this, EventArgs.Empty);
            }
        }

        private void buttonViewSystemDetails_Click(object sender, EventArgs e)
        {
            if (ViewSystemDetails != null)
            {
                ViewSystemDetails(this, EventArgs.Empty);
            }
        }

        private void buttonConfigureDevice_Click(object sender, EventArgs e)
        {
            if (ConfigureDevice != null)
            {
                ConfigureDevice(this, EventArgs.Empty);
            }
        }

        private void buttonAdvancedTools_Click(object sender, EventArgs e)
        {
            if (AdvancedTools != null)
            {
                AdvancedTools(this, EventArgs.Empty);
            }
        }

        private void buttonManageApplications_Click(object sender, EventArgs e)
        {
            if (ManageApplications != null)
            {
                ManageApplications(this, EventArgs.Empty);
            }
        }

        private void buttonManageReports_Click(object sender, EventArgs e)
        {
            if (ManageReports != null)
            {
                ManageReports(this, EventArgs.Empty);
            }
        }

        private void buttonViewAccountDetails_Click(object sender, EventArgs e)
        {
            if (ViewAccountDetails != null)
            {
                ViewAccountDetails(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Back has no event of its own here and goes through the base view's navigation instead.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            RaiseNavigateBack();
        }

        /// <summary>
        /// The videos button raises BrowseVideos, whose name does not follow the button's.
        /// </summary>
        private void buttonVideos_Click(object sender, EventArgs e)
        {
            if (BrowseVideos != null)
            {
                BrowseVideos(this, EventArgs.Empty);
            }
        }
    }
}
