/*
 * Shows an editable copy of one network adapter's settings and keeps the controls consistent with
 * each other. Each settings property reads or writes a control directly, so the view keeps no copy
 * of the values apart from the adapter type. Changes to the enabled check box or either radio
 * button run UpdateView, which re-derives which inputs are editable. Apply only raises
 * UpdateSettings, and the handler reads the properties back and may report a problem through
 * ShowErrorMessage.
 */
using System;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class ConfigureAdapterView : ProlinkView, IConfigureAdapterView
    {
        #region Fields

        /// <summary>
        /// Kept because the header label only holds the formatted text, not the raw type.
        /// </summary>
        private string adapterType;

        #endregion

        #region Events

        public event EventHandler UpdateSettings;

        #endregion

        #region Properties

        public string AdapterType
        {
            get
            {
                return this.adapterType;
            }
            set
            {
                this.adapterType = value;
                // The header is rebuilt from the Strings.ConfigureAdaptor format each time the
                // type is assigned.
                this.labelHeader.Text = string.Format(Strings.ConfigureAdaptor, value);
            }
        }

        public bool IsAdapterEnabled
        {
            get
            {
                return this.checkBoxAdapterEnabled.Checked;
            }
            set
            {
                this.checkBoxAdapterEnabled.Checked = value;
            }
        }

        /// <summary>
        /// True means the address is obtained automatically, false means it is entered manually.
        /// </summary>
        public bool IsDhcpEnabled
        {
            get
            {
                return this.radioButtonAuto.Checked;
            }
            set
            {
                this.radioButtonAuto.Checked = value;
                // Both buttons are set explicitly because unchecking one radio button does not
                // check the other, which would leave neither selected when false is assigned.
                this.radioButtonManual.Checked = !value;
            }
        }

        /// <summary>
        /// Returns the box text exactly as typed, with no parsing or validation, and likewise for
        /// the other address properties.
        /// </summary>
        public string IPAddress
        {
            get
            {
                return this.addressBoxIP.Text;
            }
            set
            {
                this.addressBoxIP.Text = value;
            }
        }

        public string SubnetMask
        {
            get
            {
                return this.addressBoxSubnet.Text;
            }
            set
            {
                this.addressBoxSubnet.Text = value;
            }
        }

        public string Gateway
        {
            get
            {
                return this.addressBoxGateway.Text;
            }
            set
            {
                this.addressBoxGateway.Text = value;
            }
        }

        public string PrimaryDns
        {
            get
            {
                return this.addressBoxPrimaryDns.Text;
            }
            set
            {
                this.addressBoxPrimaryDns.Text = value;
            }
        }

        public string SecondaryDns
        {
            get
            {
                return this.addressBoxSecondaryDns.Text;
            }
            set
            {
                this.addressBoxSecondaryDns.Text = value;
            }
        }

        #endregion

        #region Constructors

        public ConfigureAdapterView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Re-derives enabled states before activation completes, so the controls match whatever
        /// values were assigned while the view was hidden.
        /// </summary>
        public override void OnActivated()
        {
            this.UpdateView();
            base.OnActivated();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Example: adapter enabled with Automatically selected gives editable DNS boxes but
        /// disabled IP, subnet and gateway. Adapter disabled turns off every input and both radio
        /// buttons, leaving only the check box usable.
        /// </summary>
        private void UpdateView()
        {
            bool manualView =
                this.checkBoxAdapterEnabled.Checked && this.radioButtonManual.Checked;

            this.addressBoxGateway.Enabled = manualView;
            this.addressBoxIP.Enabled = manualView;
            this.addressBoxSubnet.Enabled = manualView;
            // DNS servers stay editable under automatic addressing, so they depend only on the
            // adapter being enabled.
            this.addressBoxPrimaryDns.Enabled = this.checkBoxAdapterEnabled.Checked;
            this.addressBoxSecondaryDns.Enabled = this.checkBoxAdapterEnabled.Checked;
            this.labelGateway.Enabled = manualView;
            this.labelIPAddress.Enabled = manualView;
            this.labelSubnetMask.Enabled = manualView;
            this.labelPrimaryDns.Enabled = this.checkBoxAdapterEnabled.Checked;
            this.labelSecondaryDns.Enabled = this.checkBoxAdapterEnabled.Checked;
            this.radioButtonAuto.Enabled = this.checkBoxAdapterEnabled.Checked;
            this.radioButtonManual.Enabled = this.checkBoxAdapterEnabled.Checked;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Apply is also the form's accept button, so Enter reaches this handler too.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (this.UpdateSettings != null)
                this.UpdateSettings(this, EventArgs.Empty);
        }
        
        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        private void checkBoxAdapterEnabled_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }

        /// <summary>
        /// Shared by both radio buttons, so one switch runs it twice: once for the button being
        /// cleared and once for the button being set.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateView();
            // Under automatic addressing the address boxes are disabled, so the on-screen keyboard
            // is hidden.
            if (this.radioButtonAuto.Checked)
                Keyboard.Hide();
        }

        #endregion

        /// <summary>
        /// Only sets the label; the text stays until this is called again.
        /// </summary>
        public void ShowErrorMessage(string message)
        {
            this.labelErrorMessage.Text = message;
        }
    }
}
