using System.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.TouchControls;
using System.Collections.Generic;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using Dorvodor.CE;
using System.Linq;
using System;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class CreateAccountView : ProlinkView, ICreateAccountView
    {
        private const int ToolTipDuration = 10000;
        private bool updatingCountries;
        private string regionDescription;
        private Dorvodor.Prolink.Controls.ToolTip toolTipPasswordRequirements;

        public event EventHandler CountrySelected;
        public event EventHandler Create;
        public event EventHandler Login;
        public event EventHandler PostalCodeChanged;

        public CreateAccountView()
        {
            InitializeComponent();

            toolTipPasswordRequirements = new Dorvodor.Prolink.Controls.ToolTip
                                              {
                                                  BackColor = Color.Cornsilk,
                                                  Title = Strings.PasswordRequirements
                                              };
            // The help image is only loaded on Windows CE. On other platforms the picture box has
            // no image but still responds to clicks.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                alphaPictureBoxPasswordHelp.Image =
                    AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Help.png");
            }
        }

        public override void OnActivated()
        {
            // The layout is refreshed before focusing so hidden fields match the current org
            // reference and loading state.
            UpdateView();
            textBoxUsername.Focus();
            base.OnActivated();
        }

        public override void OnDeactivated()
        {
            // Hides the password tooltip so it does not stay on screen over the next view.
            toolTipPasswordRequirements.Hide();
            base.OnDeactivated();
        }

        private void UpdateView()
        {
            var haveCountry = Country != null;
            // Only the exact code "US" shows the zip code label. With no country selected, the
            // postal code label is used.
            var isUs = haveCountry && Country.CountryCode == "US";
            var postalCodeText = isUs ? Strings.ZipCode : Strings.PostalCode;
            labelPostalCode.Text = String.Format("{0}:", postalCodeText);

            // The pin wheel sits at the same location as comboBoxCountries and covers it while
            // countries load. The combo is also disabled, so no country can be picked from a
            // half-filled list.
            comboBoxCountries.Enabled = !updatingCountries;
            prolinkPinWheelCountry.Visible = updatingCountries;
            if (updatingCountries)
            {
                prolinkPinWheelCountry.StartAnimation();
            }
            else
            {
                prolinkPinWheelCountry.StopAnimation();
            }

            // hide things we won't need if user has organization reference number
            labelAddress1.Visible = !HasOrgReference;
            labelAddress2.Visible = !HasOrgReference;
            labelCity.Visible = !HasOrgReference;
            labelCompany.Visible = !HasOrgReference;
            labelCountry.Visible = !HasOrgReference;
            labelOrgReference.Visible = HasOrgReference;
            labelPostalCode.Visible = !HasOrgReference;
            labelRegion.Visible = !HasOrgReference;
            textBoxAddress1.Visible = !HasOrgReference;
            textBoxAddress2.Visible = !HasOrgReference;
            textBoxCity.Visible = !HasOrgReference;
            textBoxCompany.Visible = !HasOrgReference;
            textBoxOrgReference.Visible = HasOrgReference;
            textBoxPostalCode.Visible = !HasOrgReference;
            comboBoxCountries.Visible = !HasOrgReference;
            comboBoxRegions.Visible = !HasOrgReference;

        }

        private void alphaPictureBoxPasswordHelp_Click(object sender, System.EventArgs e)
        {
            toolTipPasswordRequirements.Show(Strings.PasswordRequirementsDescription,
                                             alphaPictureBoxPasswordHelp,
                                             0,
                                             0,
                                             ToolTipDuration);
        }

        private void buttonCreate_Click(object sender, System.EventArgs e)
        {
            // Closes the touch keyboard before the Create handlers run.
            Keyboard.Hide();

            if (Create != null)
            {
                Create(this, EventArgs.Empty);
            }
        }

        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            RaiseNavigateBack();
        }

        private void comboBoxCountries_Click(object sender, System.EventArgs e)
        {
            // comboBoxCountries is a drop down, so if the touch keyboard is
            // displayed it needs to be closed before showing the drop down list
            Keyboard.Hide();
        }

        private void comboBoxCountries_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // The view is updated before CountrySelected is raised, so the postal code label
            // already matches the new country when listeners run. Setting Country in code does not
            // raise this event.
            UpdateView();

            if (CountrySelected != null)
            {
                CountrySelected(this, EventArgs.Empty);
            }
        }

        public bool HasOrgReference
        {
            get
            {
                return radioButtonOrgReferenceYes.Checked;
            }
            set
            {
                // Both buttons are set explicitly so the pair never shows the same state.
                radioButtonOrgReferenceYes.Checked = value;
                radioButtonOrgReferenceNo.Checked = !value;
            }
        }

        public bool UpdatingCountries
        {
            get
            {
                return updatingCountries;
            }
            set
            {
                // UpdateView only runs when the value actually changes, so setting the same value
                // twice does not restart or stop the pin wheel again.
                if (updatingCountries != value)
                {
                    updatingCountries = value;
                    UpdateView();
                }
            }
        }

        private void linkLabelLogin_Click(object sender, System.EventArgs e)
        {
            if (Login != null)
            {
                Login(this, EventArgs.Empty);
            }
        }

        public string Username
        {
            get
            {
                return textBoxUsername.Text;
            }
            set
            {
                textBoxUsername.Text = value;
            }
        }

        public string Password1
        {
            get
            {
                return textBoxPassword1.Text;
            }
            set
            {
                textBoxPassword1.Text = value;
            }
        }

        public string Password2
        {
            get
            {
                return textBoxPassword2.Text;
            }
            set
            {
                textBoxPassword2.Text = value;
            }
        }

        public string FullName
        {
            get
            {
                return textBoxFullName.Text;
            }
            set
            {
                textBoxFullName.Text = value;
            }
        }

        public string Address1
        {
            get
            {
                return textBoxAddress1.Text;
            }
            set
            {
                textBoxAddress1.Text = value;
            }
        }

        public string Address2
        {
            get
            {
                return textBoxAddress2.Text;
            }
            set
            {
                textBoxAddress2.Text = value;
            }
        }

        public string City
        {
            get
            {
                return textBoxCity.Text;
            }
            set
            {
                textBoxCity.Text = value;
            }
        }

        public SO_Region Region
        {
            get
            {
                if (comboBoxRegions.SelectedItem != null)
                {
                    return (SO_Region)comboBoxRegions.SelectedItem.Tag;

                }

                return null;
            }
            set
            {
                if (value == null)
                {
                    comboBoxRegions.SelectedItem = null;
                    return;
                }

                // SingleOrDefault throws if two items share a region code. With no match, the
                // selection is cleared. The cast relies on every item's Tag being an SO_Region, as
                // ShowRegions sets it.
                comboBoxRegions.SelectedItem =
                    (ProlinkListItem)comboBoxRegions.Items.SingleOrDefault(i => ((SO_Region)i.Tag).RegionCode == value.RegionCode);
            }
        }

        public string RegionDescription
        {
            get
            {
                return regionDescription;
            }
            set
            {
                regionDescription = value;
                // A colon is appended for the label. A null value shows just ":".
                labelRegion.Text = String.Format("{0}:", value);
            }
        }

        public string PostalCode
        {
            get
            {
                return textBoxPostalCode.Text;
            }
            set
            {
                textBoxPostalCode.Text = value;
            }
        }

        public SO_Country Country
        {
            get
            {
                if (comboBoxCountries.SelectedItem != null)
                {
                    return (SO_Country)comboBoxCountries.SelectedItem.Tag;

                }

                return null;
            }
            set
            {
                if (value == null)
                {
                    comboBoxCountries.SelectedItem = null;
                    return;
                }

                // Same rules as Region: a duplicate country code throws, and no match clears the
                // selection.
                comboBoxCountries.SelectedItem =
                    (ProlinkListItem)comboBoxCountries.Items.SingleOrDefault(i => ((SO_Country)i.Tag).CountryCode == value.CountryCode);
            }
        }

        public string CompanyName
        {
            get
            {
                return textBoxCompany.Text;
            }
            set
            {
                textBoxCompany.Text = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return textBoxPhoneNumber.Text;
            }
            set
            {
                textBoxPhoneNumber.Text = value;
            }
        }

        public string Email
        {
            get
            {
                return textBoxEmail.Text;
            }
            set
            {
                textBoxEmail.Text = value;
            }
        }

        public string OrgReference
        {
            get
            {
                // While "No" is selected this returns null, even if the text box still holds text.
                if (!HasOrgReference)
                {
                    return null;
                }
                return textBoxOrgReference.Text;
            }
            set
            {
                // force radio buttons to show correct value
                if (!String.IsNullOrEmpty(value))
                {
                    radioButtonOrgReferenceYes.Checked = true;
                }
                else
                {
                    radioButtonOrgReferenceNo.Checked = true;
                }

                textBoxOrgReference.Text = value;
            }
        }

        public void ShowCountries(List<SO_Country> countries)
        {
            // BeginUpdate and EndUpdate stop the combo from redrawing once per added item.
            comboBoxCountries.BeginUpdate();
            // Clearing the items drops the current selection, so Country returns null until it is
            // set again. A null list throws in the loop.
            comboBoxCountries.Items.Clear();

            foreach (var country in countries)
            {
                comboBoxCountries.Items.Add(new ProlinkListItem(country.Country) { Tag = country });
            }

            comboBoxCountries.EndUpdate();
        }

        public void ShowRegions(List<SO_Region> regions)
        {
            comboBoxRegions.BeginUpdate();
            comboBoxRegions.Items.Clear();

            foreach (var region in regions)
            {
                comboBoxRegions.Items.Add(new ProlinkListItem(region.Region) { Tag = region });
            }

            comboBoxRegions.EndUpdate();
        }

        public void ShowErrorMessage(string message)
        {
            // Passing an empty string clears the error text.
            labelError.Text = message;
        }

        private void radioButtonOrgReferenceYes_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Backspace must stay in the allowed set, or the user could not delete characters. Setting
        /// Handled to true drops every other key, so only letters, digits, space and dash reach the
        /// box.
        /// </summary>
        private void textBoxPostalCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            const int space = 32;
            const int dash = 45;
            const int backspace = 8;
            var valid = Char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == space || e.KeyChar == dash || e.KeyChar == backspace;
            e.Handled = !valid;
        }

        private void textBoxPostalCode_TextChanged(object sender, EventArgs e)
        {
            if (PostalCodeChanged != null)
            {
                PostalCodeChanged(this, EventArgs.Empty);
            }

            UpdateView();
        }
    }
}
