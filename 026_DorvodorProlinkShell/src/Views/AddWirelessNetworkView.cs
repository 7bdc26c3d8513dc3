/*
 * Implements the form for adding a new wireless network profile or modifying an existing one. A
 * caller fills the authentication, cipher and key index lists through the Display methods and
 * reads or sets the field values through the interface properties. User actions are reported back
 * through the AuthenticationSelected, Connect and Modify events. Every edit, selection or check
 * change goes through UpdateView, which recomputes the title, button text, which fields are
 * enabled, password masking and whether the connect button may be pressed. The isPreferred flag
 * switches the whole view between add mode and modify mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NativeWifi;

using Dorvodor.IQ.TouchControls;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main.Views;

using Dot11AuthAlgorithm = NativeWifi.Wlan.Dot11AuthAlgorithm;
using Dot11CipherAlgorithm = NativeWifi.Wlan.Dot11CipherAlgorithm;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class AddWirelessNetworkView : ProlinkView, IAddWirelessNetworkView
    {
        /// <summary>
        /// Backing field for IsPreferred; true puts the view in modify mode, which changes the
        /// title and button text, locks the network name box and makes the button raise Modify
        /// instead of Connect.
        /// </summary>
        private bool isPreferred;

        /// <summary>
        /// Raised after the authentication selection changes, once UpdateView has already refreshed
        /// the view.
        /// </summary>
        public event EventHandler AuthenticationSelected;
        /// <summary>
        /// Connect is raised by the button in add mode and Modify in modify mode; only one of the
        /// two fires per click.
        /// </summary>
        public event EventHandler Connect;
        public event EventHandler Modify;

        public AddWirelessNetworkView()
            : base()
        {
            this.InitializeComponent();
        }

        #region IAddWirelessNetworkView Members

        /// <summary>
        /// Gets or sets a value indicating whether the selected wireless network is preferred.
        /// </summary>
        /// <value><c>true</c> if the selected wireless network is preferred; otherwise, <c>false</c>.</value>
        public bool IsPreferred
        {
            get { return this.isPreferred; }
            set
            {
                // Refreshes only on a real change, so assigning the same value again does no work.
                if (this.isPreferred != value)
                {
                    this.isPreferred = value;
                    this.UpdateView();
                }
            }
        }

        /// <summary>
        /// Gets or sets the network name.
        /// </summary>
        /// <value>The network name.</value>
        public string NetworkName
        {
            get { return this.textBoxNetworkName.Text; }
            set { this.textBoxNetworkName.Text = value; }
        }

        /// <summary>
        /// Reads and writes the Hidden check box directly; that box has no change handler, so
        /// toggling it does not trigger UpdateView.
        /// </summary>
        public bool Hidden
        {
            get { return this.checkBoxHidden.Checked; }
            set { this.checkBoxHidden.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return this.textBoxPassword.Text; }
            set { this.textBoxPassword.Text = value; }
        }

        public int PasswordIndex
        {
            // Parses the selected item's text as an integer; with no selection this dereferences
            // null and throws.
            get { return Convert.ToInt32(this.comboBoxPasswordIndex.SelectedItem.Text); }
            set
            {
                // Linear search that selects the first item whose text parses to the value; if
                // none matches, the previous selection is kept.
                foreach (ProlinkListItem item in this.comboBoxPasswordIndex.Items)
                {
                    int indexValue = Convert.ToInt32(item.Text);

                    if (indexValue == value)
                    {
                        this.comboBoxPasswordIndex.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the authentication mode.
        /// </summary>
        /// <value>The authentication mode.</value>
        public Dot11AuthAlgorithm AuthenticationMode
        {
            // The enum value is carried in each item's Tag, as set by DisplayAuthenticationModes.
            get { return (Dot11AuthAlgorithm)this.comboBoxAuthentication.SelectedItem.Tag; }
            set
            {
                // Matches on the Tag enum and selects the first hit; an unknown value leaves the
                // selection unchanged.
                foreach (ProlinkListItem item in this.comboBoxAuthentication.Items)
                {
                    Dot11AuthAlgorithm authentication = (Dot11AuthAlgorithm)item.Tag;

                    if (authentication == value)
                    {
                        this.comboBoxAuthentication.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the security mode.
        /// </summary>
        /// <value>The security mode.</value>
        public Dot11CipherAlgorithm Security
        {
            get { return (Dot11CipherAlgorithm)this.comboBoxSecurity.SelectedItem.Tag; }
            set
            {
                foreach (ProlinkListItem item in this.comboBoxSecurity.Items)
                {
                    Dot11CipherAlgorithm security = (Dot11CipherAlgorithm)item.Tag;

                    if (security == value)
                    {
                        this.comboBoxSecurity.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Displays the authentication modes.
        /// </summary>
        /// <param name="authenticationModes">The authentication modes.</param>
        public void DisplayAuthenticationModes(IEnumerable<Dot11AuthAlgorithm> authenticationModes)
        {
            // BeginUpdate and EndUpdate batch the refill, and clearing the list drops any previous
            // selection, which UpdateView treats as not ready to connect.
            this.comboBoxAuthentication.BeginUpdate();
            this.comboBoxAuthentication.Items.Clear();

            foreach (Dot11AuthAlgorithm authentication in authenticationModes)
            {
                // Modes without a known text are shown as Unknown but keep their real enum value
                // in Tag.
                string authenticationText = this.ConvertAuthenticationToString(authentication);
                ProlinkListItem item = new ProlinkListItem(authenticationText) { Tag = authentication };

                this.comboBoxAuthentication.Items.Add(item);
            }

            this.comboBoxAuthentication.EndUpdate();
        }

        /// <summary>
        /// Displays the encryption modes.
        /// </summary>
        /// <param name="encryptionModes">The encryption modes.</param>
        public void DisplayEncryptionModes(IEnumerable<Dot11CipherAlgorithm> encryptionModes)
        {
            // Captures the current cipher so it can be reselected after the list is rebuilt; with
            // no selection, None is the value looked for.
            Dot11CipherAlgorithm security = Dot11CipherAlgorithm.None;

            if (this.comboBoxSecurity.SelectedItem != null)
            {
                security = (Dot11CipherAlgorithm)this.comboBoxSecurity.SelectedItem.Tag;
            }

            // Falls back to the first entry when the previous cipher is absent. For example,
            // previous TKIP with a new list of None and WEP leaves 0, so None is selected;
            // previous CCMP with a list of TKIP and CCMP gives 1.
            int selectedIndex = 0;

            this.comboBoxSecurity.BeginUpdate();
            this.comboBoxSecurity.Items.Clear();

            foreach (Dot11CipherAlgorithm encryption in encryptionModes)
            {
                string encryptionText = this.ConvertEncryptionToString(encryption);
                ProlinkListItem item = new ProlinkListItem(encryptionText) { Tag = encryption };

                this.comboBoxSecurity.Items.Add(item);

                // There is no break here, so if a value appears twice, the last match's index
                // wins.
                if (encryption == security)
                {
                    selectedIndex = item.Index;
                }
            }

            // Skips selection on an empty list, where setting index 0 would be out of range.
            if (this.comboBoxSecurity.Items.Count > 0)
            {
                this.comboBoxSecurity.SelectedIndex = selectedIndex;
            }

            this.comboBoxSecurity.EndUpdate();
        }

        /// <summary>
        /// Displays the network key indices.
        /// </summary>
        /// <param name="indices">The indices.</param>
        public void DisplayNetworkKeyIndices(IEnumerable<int> indices)
        {
            // Unlike the other two lists, this binds the sequence as a data source instead of
            // building items.
            this.comboBoxPasswordIndex.DataSource = indices;
        }

        public void ShowErrorMessage(string message)
        {
            // The red, centered label keeps this text until the next call.
            this.labelError.Text = message;
        }
        #endregion

        #region ProlinkView Members

        /// <summary>
        /// Occurs when the view has been activated in the user interface.
        /// </summary>
        public override void OnActivated()
        {
            // Refreshes before base activation so the title, button text and enabled states match
            // the current values when the view is shown.
            this.UpdateView();

            base.OnActivated();
        }

        #endregion

        /// <summary>
        /// Maps an authentication enum to display text; RSNA appears as WPA2 and RSNA_PSK as
        /// WPA2-PSK.
        /// </summary>
        private string ConvertAuthenticationToString(Dot11AuthAlgorithm authentication)
        {
            switch (authentication)
            {
                case Dot11AuthAlgorithm.IEEE80211_Open: return Strings.Open;
                case Dot11AuthAlgorithm.IEEE80211_SharedKey: return Strings.Shared;
                case Dot11AuthAlgorithm.WPA: return Strings.WPA;
                case Dot11AuthAlgorithm.WPA_PSK: return Strings.WPA_PSK;
                case Dot11AuthAlgorithm.RSNA: return Strings.WPA2;
                case Dot11AuthAlgorithm.RSNA_PSK: return Strings.WPA2_PSK;
                default: return Strings.Unknown;
            }
        }

        /// <summary>
        /// All three WEP variants share one label, and CCMP is shown as AES.
        /// </summary>
        private string ConvertEncryptionToString(Dot11CipherAlgorithm encryption)
        {
            switch (encryption)
            {
                case Dot11CipherAlgorithm.None: return Strings.None;
                case Dot11CipherAlgorithm.WEP:
                case Dot11CipherAlgorithm.WEP40:
                case Dot11CipherAlgorithm.WEP104: return Strings.WEP;
                case Dot11CipherAlgorithm.TKIP: return Strings.TKIP;
                case Dot11CipherAlgorithm.CCMP: return Strings.AES;
                default: return Strings.Unknown;
            }
        }

        /// <summary>
        /// Derives all control states from current values; the enable and mask settings come first,
        /// then the connect check, which returns at the first failing rule.
        /// </summary>
        private void UpdateView()
        {
            this.buttonConnect.Text = this.IsPreferred ? Strings.Modify : Strings.Connect;
            this.labelTitle.Text = this.IsPreferred ? Strings.UpdateWirelessNetwork : Strings.AddWirelessNetwork;

            this.textBoxNetworkName.Enabled = !this.IsPreferred;

            Dot11CipherAlgorithm security = Dot11CipherAlgorithm.None;

            if (this.comboBoxSecurity.SelectedItem != null)
            {
                security = (Dot11CipherAlgorithm)this.comboBoxSecurity.SelectedItem.Tag;
            }

            // The null character shows the password in plain text, and '*' masks it.
            this.textBoxPassword.PasswordChar = this.checkBoxShowPassword.Checked ? '\0' : '*';

            this.labelPassword.Enabled = (security != Dot11CipherAlgorithm.None);
            this.textBoxPassword.Enabled = (security != Dot11CipherAlgorithm.None);

            // Exact comparison, so only the plain WEP value enables the key index; WEP40 or WEP104
            // leave it disabled.
            this.labelPasswordIndex.Enabled = (security == Dot11CipherAlgorithm.WEP);
            this.comboBoxPasswordIndex.Enabled = (security == Dot11CipherAlgorithm.WEP);

            // Show Password is usable only while the password box is.
            this.checkBoxShowPassword.Enabled = this.textBoxPassword.Enabled;

            // A name, an authentication selection and a cipher selection are all required before
            // connecting.
            if (String.IsNullOrEmpty(this.textBoxNetworkName.Text))
            {
                this.buttonConnect.Enabled = false;
                return;
            }

            if (this.comboBoxAuthentication.SelectedItem == null)
            {
                this.buttonConnect.Enabled = false;
                return;
            }

            if (this.comboBoxSecurity.SelectedItem == null)
            {
                this.buttonConnect.Enabled = false;
                return;
            }

            // With no cipher the password is ignored; for example, a name with Open authentication
            // and None cipher enables the button with an empty password, while WEP with an empty
            // password keeps it disabled.
            if (security == Dot11CipherAlgorithm.None)
            {
                this.buttonConnect.Enabled = true;
                return;
            }
            else
            {
                this.buttonConnect.Enabled = !String.IsNullOrEmpty(this.textBoxPassword.Text);
            }
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // With no subscriber to the matching event, the click does nothing.
            if (this.IsPreferred)
            {
                if (this.Modify != null)
                {
                    this.Modify(this, EventArgs.Empty);
                }
            }
            else
            {
                if (this.Connect != null)
                {
                    this.Connect(this, EventArgs.Empty);
                }
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Navigation back is delegated to the base view.
            this.RaiseNavigateBack();
        }

        private void checkBoxShowPassword_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }

        private void comboBoxAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refreshes first, so listeners see the updated view state.
            this.UpdateView();

            if (this.AuthenticationSelected != null)
            {
                this.AuthenticationSelected(this, EventArgs.Empty);
            }
        }

        private void comboBoxSecurity_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }

        /// <summary>
        /// Shared by the network name and password boxes; any text change re-evaluates the connect
        /// button.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }
    }
}
