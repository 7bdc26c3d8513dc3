/*
 * Prompts the user to correct a VIN by rechecking the text box contents with VinValidator on load
 * and after every edit, and showing the matching status message under the box. The OK and Skip
 * buttons close the dialog with OK and Cancel results.
 */
using System;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Shell.Dialogs
{
    public partial class InvalidVinForm : ProlinkDialog
    {
        public InvalidVinForm()
        {
            this.InitializeComponent();

            // Enter triggers OK and Escape triggers Skip, so the dialog can be closed from the
            // keyboard.
            this.AcceptButton = this.buttonOkay;
            this.CancelButton = this.buttonCancel;
        }

        public string Vin
        {
            get { return textBoxVin.Text; }
            set { textBoxVin.Text = value; }
        }

        protected override void OnLoad( EventArgs e )
        {
            // Selecting the preset VIN means the first keystroke replaces it.
            textBoxVin.SelectAll();

            UpdateView();

            base.OnLoad( e );
        }

        private void UpdateView()
        {
            labelVinError.Text = GetVinStatusDescription( VinValidator.CheckIsValid( textBoxVin.Text ) );
        }

        private string GetVinStatusDescription( VinValidator.VinCheckStatus vinStatus )
        {
            switch( vinStatus )
            {
                case VinValidator.VinCheckStatus.ContainsInvalidCharacters:
                    return Strings.VinContainsInvalidCharacters;

                case VinValidator.VinCheckStatus.Invalid:
                    return Strings.VinIsInvalid;

                case VinValidator.VinCheckStatus.TooShort:
                    return Strings.VinStatusTooShort;
            }

            // Any status not listed above clears the error label, which replaces the designer's
            // placeholder text.
            return string.Empty;
        }

        private void textBoxVin_TextChanged( object sender, EventArgs e )
        {
            UpdateView();
        }
    }
}
