namespace Dorvodor.Prolink.Shell.Views
{
    partial class CreateAccountView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCreate = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelUsername = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelPassword1 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelPassword2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.textBoxUsername = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.textBoxPassword1 = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.textBoxPassword2 = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.textBoxFullName = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.textBoxAddress1 = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.textBoxAddress2 = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.textBoxCity = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.comboBoxRegions = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.textBoxPostalCode = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelFullName = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelAddress1 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelAddress2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCity = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelRegion = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelPostalCode = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCountry = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCompany = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.textBoxCompany = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelEmail = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.textBoxEmail = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelError = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.comboBoxCountries = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.labelPhone = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.textBoxPhoneNumber = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.labelUserDetails = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCompanyDetails = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.prolinkPinWheelCountry = new Dorvodor.Prolink.Controls.ProlinkPinWheelWithText();
            this.labelHaveOrgReference = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.radioButtonOrgReferenceYes = new System.Windows.Forms.RadioButton();
            this.radioButtonOrgReferenceNo = new System.Windows.Forms.RadioButton();
            this.textBoxOrgReference = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelOrgReference = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.alphaPictureBoxPasswordHelp = new Dorvodor.IQ.AlphaControls.AlphaPictureBox();
            this.linkLabelLogin = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // buttonCreate
            // 
            this.buttonCreate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCreate.Location = new System.Drawing.Point(640, 502);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(140, 48);
            this.buttonCreate.TabIndex = 36;
            this.buttonCreate.Text = "Create";
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelHeader.Location = new System.Drawing.Point(40, 60);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(618, 24);
            this.labelHeader.TabIndex = 0;
            this.labelHeader.Text = "Create User Account";
            // 
            // labelUsername
            // 
            this.labelUsername.Location = new System.Drawing.Point(40, 145);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(135, 23);
            this.labelUsername.TabIndex = 2;
            this.labelUsername.Text = "Username:";
            this.labelUsername.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelPassword1
            // 
            this.labelPassword1.Location = new System.Drawing.Point(40, 174);
            this.labelPassword1.Name = "labelPassword1";
            this.labelPassword1.Size = new System.Drawing.Size(135, 23);
            this.labelPassword1.TabIndex = 4;
            this.labelPassword1.Text = "Password:";
            this.labelPassword1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelPassword2
            // 
            this.labelPassword2.Location = new System.Drawing.Point(40, 203);
            this.labelPassword2.Name = "labelPassword2";
            this.labelPassword2.Size = new System.Drawing.Size(135, 23);
            this.labelPassword2.TabIndex = 6;
            this.labelPassword2.Text = "Confirm Password:";
            this.labelPassword2.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Location = new System.Drawing.Point(186, 146);
            this.textBoxUsername.MaxLength = 30;
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(200, 23);
            this.textBoxUsername.TabIndex = 3;
            // 
            // textBoxPassword1
            // 
            this.textBoxPassword1.Location = new System.Drawing.Point(186, 175);
            this.textBoxPassword1.MaxLength = 100;
            this.textBoxPassword1.Name = "textBoxPassword1";
            this.textBoxPassword1.PasswordChar = '*';
            this.textBoxPassword1.Size = new System.Drawing.Size(200, 23);
            this.textBoxPassword1.TabIndex = 5;
            // 
            // textBoxPassword2
            // 
            this.textBoxPassword2.Location = new System.Drawing.Point(186, 204);
            this.textBoxPassword2.MaxLength = 100;
            this.textBoxPassword2.Name = "textBoxPassword2";
            this.textBoxPassword2.PasswordChar = '*';
            this.textBoxPassword2.Size = new System.Drawing.Size(200, 23);
            this.textBoxPassword2.TabIndex = 7;
            // 
            // textBoxFullName
            // 
            this.textBoxFullName.Location = new System.Drawing.Point(186, 233);
            this.textBoxFullName.MaxLength = 80;
            this.textBoxFullName.Name = "textBoxFullName";
            this.textBoxFullName.Size = new System.Drawing.Size(200, 23);
            this.textBoxFullName.TabIndex = 9;
            // 
            // textBoxAddress1
            // 
            this.textBoxAddress1.Location = new System.Drawing.Point(558, 204);
            this.textBoxAddress1.MaxLength = 100;
            this.textBoxAddress1.Name = "textBoxAddress1";
            this.textBoxAddress1.Size = new System.Drawing.Size(200, 23);
            this.textBoxAddress1.TabIndex = 25;
            // 
            // textBoxAddress2
            // 
            this.textBoxAddress2.Location = new System.Drawing.Point(558, 233);
            this.textBoxAddress2.MaxLength = 100;
            this.textBoxAddress2.Name = "textBoxAddress2";
            this.textBoxAddress2.Size = new System.Drawing.Size(200, 23);
            this.textBoxAddress2.TabIndex = 27;
            // 
            // textBoxCity
            // 
            this.textBoxCity.Location = new System.Drawing.Point(558, 262);
            this.textBoxCity.MaxLength = 100;
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.Size = new System.Drawing.Size(200, 23);
            this.textBoxCity.TabIndex = 29;
            // 
            // comboBoxRegions
            // 
            this.comboBoxRegions.Location = new System.Drawing.Point(558, 293);
            this.comboBoxRegions.Name = "comboBoxRegions";
            this.comboBoxRegions.Size = new System.Drawing.Size(200, 21);
            this.comboBoxRegions.TabIndex = 31;
            // 
            // textBoxPostalCode
            // 
            this.textBoxPostalCode.InputType = Dorvodor.Prolink.Controls.InputType.AlphaNumeric;
            this.textBoxPostalCode.Location = new System.Drawing.Point(558, 319);
            this.textBoxPostalCode.MaxLength = 12;
            this.textBoxPostalCode.Name = "textBoxPostalCode";
            this.textBoxPostalCode.Size = new System.Drawing.Size(200, 23);
            this.textBoxPostalCode.TabIndex = 33;
            this.textBoxPostalCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPostalCode_KeyPress);
            // 
            // labelFullName
            // 
            this.labelFullName.Location = new System.Drawing.Point(40, 232);
            this.labelFullName.Name = "labelFullName";
            this.labelFullName.Size = new System.Drawing.Size(135, 23);
            this.labelFullName.TabIndex = 8;
            this.labelFullName.Text = "Full Name:";
            this.labelFullName.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelAddress1
            // 
            this.labelAddress1.Location = new System.Drawing.Point(413, 203);
            this.labelAddress1.Name = "labelAddress1";
            this.labelAddress1.Size = new System.Drawing.Size(135, 23);
            this.labelAddress1.TabIndex = 24;
            this.labelAddress1.Text = "Address:";
            this.labelAddress1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelAddress2
            // 
            this.labelAddress2.Location = new System.Drawing.Point(413, 232);
            this.labelAddress2.Name = "labelAddress2";
            this.labelAddress2.Size = new System.Drawing.Size(135, 23);
            this.labelAddress2.TabIndex = 26;
            this.labelAddress2.Text = "Address 2 (optional):";
            this.labelAddress2.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelCity
            // 
            this.labelCity.Location = new System.Drawing.Point(413, 261);
            this.labelCity.Name = "labelCity";
            this.labelCity.Size = new System.Drawing.Size(135, 23);
            this.labelCity.TabIndex = 28;
            this.labelCity.Text = "City:";
            this.labelCity.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelRegion
            // 
            this.labelRegion.Location = new System.Drawing.Point(413, 290);
            this.labelRegion.Name = "labelRegion";
            this.labelRegion.Size = new System.Drawing.Size(135, 23);
            this.labelRegion.TabIndex = 30;
            this.labelRegion.Text = "Region:";
            this.labelRegion.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelPostalCode
            // 
            this.labelPostalCode.Location = new System.Drawing.Point(413, 318);
            this.labelPostalCode.Name = "labelPostalCode";
            this.labelPostalCode.Size = new System.Drawing.Size(135, 23);
            this.labelPostalCode.TabIndex = 32;
            this.labelPostalCode.Text = "Postal Code:";
            this.labelPostalCode.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelCountry
            // 
            this.labelCountry.Location = new System.Drawing.Point(413, 174);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(135, 23);
            this.labelCountry.TabIndex = 21;
            this.labelCountry.Text = "Country:";
            this.labelCountry.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelCompany
            // 
            this.labelCompany.Location = new System.Drawing.Point(413, 145);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(135, 23);
            this.labelCompany.TabIndex = 18;
            this.labelCompany.Text = "Company name:";
            this.labelCompany.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // textBoxCompany
            // 
            this.textBoxCompany.Location = new System.Drawing.Point(558, 146);
            this.textBoxCompany.MaxLength = 100;
            this.textBoxCompany.Name = "textBoxCompany";
            this.textBoxCompany.Size = new System.Drawing.Size(200, 23);
            this.textBoxCompany.TabIndex = 19;
            // 
            // labelEmail
            // 
            this.labelEmail.Location = new System.Drawing.Point(40, 261);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(135, 23);
            this.labelEmail.TabIndex = 10;
            this.labelEmail.Text = "Email:";
            this.labelEmail.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(186, 262);
            this.textBoxEmail.MaxLength = 100;
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(200, 23);
            this.textBoxEmail.TabIndex = 11;
            // 
            // labelError
            // 
            this.labelError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.labelError.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(40, 428);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(738, 32);
            this.labelError.TabIndex = 34;
            this.labelError.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.TopCenter;
            // 
            // comboBoxCountries
            // 
            this.comboBoxCountries.Location = new System.Drawing.Point(558, 177);
            this.comboBoxCountries.Name = "comboBoxCountries";
            this.comboBoxCountries.Size = new System.Drawing.Size(200, 21);
            this.comboBoxCountries.TabIndex = 23;
            this.comboBoxCountries.Click += new System.EventHandler(this.comboBoxCountries_Click);
            this.comboBoxCountries.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCountries_SelectionChangeCommitted);
            // 
            // labelPhone
            // 
            this.labelPhone.Location = new System.Drawing.Point(40, 290);
            this.labelPhone.Name = "labelPhone";
            this.labelPhone.Size = new System.Drawing.Size(135, 23);
            this.labelPhone.TabIndex = 12;
            this.labelPhone.Text = "Phone:";
            this.labelPhone.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // textBoxPhoneNumber
            // 
            this.textBoxPhoneNumber.InputType = Dorvodor.Prolink.Controls.InputType.AlphaNumeric;
            this.textBoxPhoneNumber.Location = new System.Drawing.Point(186, 291);
            this.textBoxPhoneNumber.MaxLength = 30;
            this.textBoxPhoneNumber.Name = "textBoxPhoneNumber";
            this.textBoxPhoneNumber.Size = new System.Drawing.Size(200, 23);
            this.textBoxPhoneNumber.TabIndex = 13;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 35;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelUserDetails
            // 
            this.labelUserDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.labelUserDetails.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelUserDetails.Location = new System.Drawing.Point(40, 105);
            this.labelUserDetails.Name = "labelUserDetails";
            this.labelUserDetails.Size = new System.Drawing.Size(230, 24);
            this.labelUserDetails.TabIndex = 1;
            this.labelUserDetails.Text = "User Details";
            // 
            // labelCompanyDetails
            // 
            this.labelCompanyDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.labelCompanyDetails.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelCompanyDetails.Location = new System.Drawing.Point(413, 105);
            this.labelCompanyDetails.Name = "labelCompanyDetails";
            this.labelCompanyDetails.Size = new System.Drawing.Size(208, 24);
            this.labelCompanyDetails.TabIndex = 17;
            this.labelCompanyDetails.Text = "Company Details";
            // 
            // prolinkPinWheelCountry
            // 
            this.prolinkPinWheelCountry.Location = new System.Drawing.Point(558, 177);
            this.prolinkPinWheelCountry.Name = "prolinkPinWheelCountry";
            this.prolinkPinWheelCountry.Size = new System.Drawing.Size(200, 24);
            this.prolinkPinWheelCountry.Text = "Updating...";
            // 
            // labelHaveOrgReference
            // 
            this.labelHaveOrgReference.Location = new System.Drawing.Point(40, 320);
            this.labelHaveOrgReference.Name = "labelHaveOrgReference";
            this.labelHaveOrgReference.Size = new System.Drawing.Size(135, 35);
            this.labelHaveOrgReference.TabIndex = 14;
            this.labelHaveOrgReference.Text = "Have org reference?\r\n(XX-XXXXX)";
            this.labelHaveOrgReference.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // radioButtonOrgReferenceYes
            // 
            this.radioButtonOrgReferenceYes.Location = new System.Drawing.Point(186, 320);
            this.radioButtonOrgReferenceYes.Name = "radioButtonOrgReferenceYes";
            this.radioButtonOrgReferenceYes.Size = new System.Drawing.Size(100, 40);
            this.radioButtonOrgReferenceYes.TabIndex = 15;
            this.radioButtonOrgReferenceYes.Text = "Yes";
            this.radioButtonOrgReferenceYes.CheckedChanged += new System.EventHandler(this.radioButtonOrgReferenceYes_CheckedChanged);
            // 
            // radioButtonOrgReferenceNo
            // 
            this.radioButtonOrgReferenceNo.Checked = true;
            this.radioButtonOrgReferenceNo.Location = new System.Drawing.Point(300, 320);
            this.radioButtonOrgReferenceNo.Name = "radioButtonOrgReferenceNo";
            this.radioButtonOrgReferenceNo.Size = new System.Drawing.Size(100, 40);
            this.radioButtonOrgReferenceNo.TabIndex = 16;
            this.radioButtonOrgReferenceNo.Text = "No";
            // 
            // textBoxOrgReference
            // 
            this.textBoxOrgReference.Location = new System.Drawing.Point(558, 146);
            this.textBoxOrgReference.MaxLength = 10;
            this.textBoxOrgReference.Name = "textBoxOrgReference";
            this.textBoxOrgReference.Size = new System.Drawing.Size(200, 23);
            this.textBoxOrgReference.TabIndex = 20;
            // 
            // labelOrgReference
            // 
            this.labelOrgReference.Location = new System.Drawing.Point(413, 145);
            this.labelOrgReference.Name = "labelOrgReference";
            this.labelOrgReference.Size = new System.Drawing.Size(135, 23);
            this.labelOrgReference.TabIndex = 0;
            this.labelOrgReference.Text = "Org reference:";
            this.labelOrgReference.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // alphaPictureBoxPasswordHelp
            // 
            this.alphaPictureBoxPasswordHelp.Location = new System.Drawing.Point(103, 177);
            this.alphaPictureBoxPasswordHelp.Name = "alphaPictureBoxPasswordHelp";
            this.alphaPictureBoxPasswordHelp.Size = new System.Drawing.Size(20, 20);
            this.alphaPictureBoxPasswordHelp.Click += new System.EventHandler(this.alphaPictureBoxPasswordHelp_Click);
            // 
            // linkLabelLogin
            // 
            this.linkLabelLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelLogin.Location = new System.Drawing.Point(75, 515);
            this.linkLabelLogin.Name = "linkLabelLogin";
            this.linkLabelLogin.Size = new System.Drawing.Size(559, 24);
            this.linkLabelLogin.TabIndex = 38;
            this.linkLabelLogin.Text = "Login with Existing Account";
            this.linkLabelLogin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabelLogin.Click += new System.EventHandler(this.linkLabelLogin_Click);
            // 
            // CreateAccountView
            // 
            this.AcceptButton = this.buttonCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.linkLabelLogin);
            this.Controls.Add(this.alphaPictureBoxPasswordHelp);
            this.Controls.Add(this.labelHaveOrgReference);
            this.Controls.Add(this.radioButtonOrgReferenceNo);
            this.Controls.Add(this.radioButtonOrgReferenceYes);
            this.Controls.Add(this.labelCompanyDetails);
            this.Controls.Add(this.labelUserDetails);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.labelRegion);
            this.Controls.Add(this.labelCity);
            this.Controls.Add(this.labelAddress2);
            this.Controls.Add(this.labelAddress1);
            this.Controls.Add(this.labelFullName);
            this.Controls.Add(this.comboBoxRegions);
            this.Controls.Add(this.textBoxCity);
            this.Controls.Add(this.textBoxAddress2);
            this.Controls.Add(this.textBoxAddress1);
            this.Controls.Add(this.textBoxFullName);
            this.Controls.Add(this.textBoxPassword1);
            this.Controls.Add(this.textBoxUsername);
            this.Controls.Add(this.labelPassword1);
            this.Controls.Add(this.labelUsername);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.labelPassword2);
            this.Controls.Add(this.labelPhone);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.textBoxPassword2);
            this.Controls.Add(this.textBoxEmail);
            this.Controls.Add(this.textBoxPhoneNumber);
            this.Controls.Add(this.textBoxPostalCode);
            this.Controls.Add(this.labelPostalCode);
            this.Controls.Add(this.labelCountry);
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.textBoxCompany);
            this.Controls.Add(this.labelOrgReference);
            this.Controls.Add(this.textBoxOrgReference);
            this.Controls.Add(this.prolinkPinWheelCountry);
            this.Controls.Add(this.comboBoxCountries);
            this.Name = "CreateAccountView";
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkButton buttonCreate;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelUsername;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelPassword1;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelPassword2;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxUsername;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxPassword1;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxPassword2;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxFullName;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxAddress1;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxAddress2;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxCity;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxRegions;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxPostalCode;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelFullName;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelAddress1;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelAddress2;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCity;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelRegion;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelPostalCode;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCountry;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCompany;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxCompany;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelEmail;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxEmail;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelError;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxCountries;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelPhone;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxPhoneNumber;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelUserDetails;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCompanyDetails;
        private Dorvodor.Prolink.Controls.ProlinkPinWheelWithText prolinkPinWheelCountry;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelHaveOrgReference;
        private System.Windows.Forms.RadioButton radioButtonOrgReferenceYes;
        private System.Windows.Forms.RadioButton radioButtonOrgReferenceNo;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxOrgReference;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOrgReference;
        private Dorvodor.IQ.AlphaControls.AlphaPictureBox alphaPictureBoxPasswordHelp;
        private System.Windows.Forms.LinkLabel linkLabelLogin;
    }
}
