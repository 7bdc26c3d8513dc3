/*
 * Presents a menu of device setup actions. Each action button click becomes an event that the
 * subscribing code handles, and Back navigates away through the base view. The factory reset
 * button is shown only while EnableFactoryReset is true. That flag is applied immediately when it
 * changes and again on every activation.
 */
using System;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class ConfigureDeviceView : ProlinkView, IConfigureDeviceView
    {
        #region Fields

        /// <summary>
        /// Starts false, so the reset button is hidden until it is enabled.
        /// </summary>
        private bool enableFactoryReset = false;

        #endregion

        #region Events

        public event EventHandler ManageNetworks;
        public event EventHandler ManagePrinters;
        public event EventHandler SetDateTime;
        public event EventHandler CalibrateTouchscreen;
        public event EventHandler RegisterDevice;
        public event EventHandler PerformFactoryReset;

        #endregion

        #region Properties

        public bool EnableFactoryReset
        {
            get
            {
                return this.enableFactoryReset;
            }
            set
            {
                // Assigning the current value again skips the visibility update.
                if (this.enableFactoryReset != value)
                {
                    this.enableFactoryReset = value;
                    this.UpdateView();
                }
            }
        }

        #endregion

        #region Constructors

        public ConfigureDeviceView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Reapplies the reset button's visibility so it matches the flag each time the view is
        /// shown.
        /// </summary>
        public override void OnActivated()
        {
            this.UpdateView();
            base.OnActivated();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Visibility is the only state derived here, taken from the stored flag.
        /// </summary>
        private void UpdateView()
        {
            this.buttonPerformFactoryReset.Visible = this.enableFactoryReset;
            return;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Navigation goes through the base view rather than an event of this class.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        /// <summary>
        /// Each action handler checks for subscribers first, because raising an event with none
        /// attached would throw; with no subscriber the click does nothing.
        /// </summary>
        private void buttonCalibrateTouchscreen_Click(object sender, EventArgs e)
        {
            if (this.CalibrateTouchscreen != null)
                this.CalibrateTouchscreen(this, EventArgs.Empty);
        }

        private void buttonManageNetworks_Click(object sender, EventArgs e)
        {
            if (this.ManageNetworks != null)
                this.ManageNetworks(this, EventArgs.Empty);
        }

        private void buttonManagePrinters_Click(object sender, EventArgs e)
        {
            if (this.ManagePrinters != null)
                this.ManagePrinters(this, EventArgs.Empty);
        }

        private void buttonRegisterDevice_Click(object sender, EventArgs e)
        {
            if (this.RegisterDevice != null)
                this.RegisterDevice(this, EventArgs.Empty);
        }

        private void buttonSetDateTime_Click(object sender, EventArgs e)
        {
            if (this.SetDateTime != null)
                this.SetDateTime(this, EventArgs.Empty);
        }
        /// <summary>
        /// Reachable only while the button is visible, which requires EnableFactoryReset to be
        /// true.
        /// </summary>
        private void buttonPerformFactoryReset_Click(object sender, EventArgs e)
        {
            if (this.PerformFactoryReset != null)
                this.PerformFactoryReset(this, EventArgs.Empty);
        }
        #endregion
    }
}
