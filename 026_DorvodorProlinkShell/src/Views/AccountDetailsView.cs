/*
 * Shows a read-only account summary in which each IAccountDetailsView property reads and writes
 * the Text of one designer label, so the labels themselves hold the view's state. Setting Country,
 * or activating the view, reruns UpdateView, which switches the postal-code and region captions
 * between United States wording and generic wording. The back button only raises a navigate-back
 * request.
 */
using System;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class AccountDetailsView : ProlinkView, IAccountDetailsView
    {
        public AccountDetailsView()
        {
            InitializeComponent();

            // The QR image is loaded from the embedded resource only when the platform is not
            // Win32NT; otherwise the picture box keeps no image from this code.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                alphaPictureBoxQrRegistration.Image = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.qr_registration.png");
            }
        }

        public override void OnActivated()
        {
            // Recomputes the captions on every activation so they match whatever Country currently
            // holds.
            UpdateView();
            base.OnActivated();
        }

        private void UpdateView()
        {
            // The IsNullOrEmpty check runs first so Trim is never called on null. Example: "
            // united states " trims and upper-cases to a match, giving Strings.ZipCode plus a
            // colon; "Canada" or empty gives Strings.PostalCode.
            bool isUnitedStates =
                !String.IsNullOrEmpty(Country) && Country.Trim().ToUpper() == "UNITED STATES";

            labelPostalCodeHeader.Text = String.Format(
                "{0}:", isUnitedStates ? Strings.ZipCode : Strings.PostalCode);
            
            labelRegionHeader.Text = String.Format(
                "{0}:", isUnitedStates ? Strings.State : Strings.Region);
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        #region IAccountDetailsView Members

        public string FullName
        {
            get { return this.labelFullName.Text; }
            set { this.labelFullName.Text = value; }
        }

        public string Address1
        {
            get { return this.labelAddress1.Text; }
            set { this.labelAddress1.Text = value; }
        }

        public string Address2
        {
            get { return this.labelAddress2.Text; }
            set { this.labelAddress2.Text = value; }
        }

        public string City
        {
            get { return this.labelCity.Text; }
            set { this.labelCity.Text = value; }
        }

        public string Region
        {
            get { return this.labelRegion.Text; }
            set { this.labelRegion.Text = value; }
        }

        public string PostalCode
        {
            get { return this.labelPostalCode.Text; }
            set { this.labelPostalCode.Text = value; }
        }

        public string Country
        {
            // Reads back the label text, so UpdateView tests exactly what is displayed.
            get { return this.labelCountry.Text; }
            set
            {
                this.labelCountry.Text = value;
                // Refreshes the captions at once, even while the view is not active.
                UpdateView();
            }
        }

        public string CompanyName
        {
            get { return this.labelCompany.Text; }
            set { this.labelCompany.Text = value; }
        }

        public string UserPhone
        {
            get { return this.labelUserPhone.Text; }
            set { this.labelUserPhone.Text = value; }
        }

        public string CompanyPhone
        {
            get { return this.labelCompanyPhone.Text; }
            set { this.labelCompanyPhone.Text = value; }
        }

        public string Email
        {
            get { return this.labelEmail.Text; }
            set { this.labelEmail.Text = value; }
        }
        #endregion
    }
}
