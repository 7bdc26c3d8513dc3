namespace Dorvodor.Prolink.Shell.Views
{
    partial class AccountDetailsView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountDetailsView));
            this.labelHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelFullName = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelAddress1 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelAddress2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCity = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelRegion = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelPostalCode = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelFullNameHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelAddress1Header = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelAddress2Header = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCityHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelRegionHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelPostalCodeHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCountryHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCompanyHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCompany = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelEmailHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelEmail = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCountry = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelUserPhoneHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelUserPhone = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.labelUserDetails = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCompanyDetails = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.panelOut = new System.Windows.Forms.Panel();
            this.panelIn = new System.Windows.Forms.Panel();
            this.alphaPictureBoxQrRegistration = new Dorvodor.IQ.AlphaControls.AlphaPictureBox();
            this.labelQrMessage = new System.Windows.Forms.Label();
            this.labelCompanyPhoneHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCompanyPhone = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.panelIn.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelHeader.Location = new System.Drawing.Point(40, 60);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(618, 24);
            this.labelHeader.TabIndex = 0;
            this.labelHeader.Text = "Account Details";
            // 
            // labelFullName
            // 
            this.labelFullName.Location = new System.Drawing.Point(181, 145);
            this.labelFullName.Name = "labelFullName";
            this.labelFullName.Size = new System.Drawing.Size(200, 23);
            this.labelFullName.TabIndex = 9;
            // 
            // labelAddress1
            // 
            this.labelAddress1.Location = new System.Drawing.Point(558, 203);
            this.labelAddress1.Name = "labelAddress1";
            this.labelAddress1.Size = new System.Drawing.Size(200, 23);
            this.labelAddress1.TabIndex = 25;
            // 
            // labelAddress2
            // 
            this.labelAddress2.Location = new System.Drawing.Point(558, 232);
            this.labelAddress2.Name = "labelAddress2";
            this.labelAddress2.Size = new System.Drawing.Size(200, 23);
            this.labelAddress2.TabIndex = 27;
            // 
            // labelCity
            // 
            this.labelCity.Location = new System.Drawing.Point(558, 261);
            this.labelCity.Name = "labelCity";
            this.labelCity.Size = new System.Drawing.Size(200, 23);
            this.labelCity.TabIndex = 29;
            // 
            // labelRegion
            // 
            this.labelRegion.Location = new System.Drawing.Point(558, 290);
            this.labelRegion.Name = "labelRegion";
            this.labelRegion.Size = new System.Drawing.Size(200, 21);
            this.labelRegion.TabIndex = 31;
            // 
            // labelPostalCode
            // 
            this.labelPostalCode.Location = new System.Drawing.Point(558, 319);
            this.labelPostalCode.Name = "labelPostalCode";
            this.labelPostalCode.Size = new System.Drawing.Size(200, 23);
            this.labelPostalCode.TabIndex = 33;
            // 
            // labelFullNameHeader
            // 
            this.labelFullNameHeader.Location = new System.Drawing.Point(40, 145);
            this.labelFullNameHeader.Name = "labelFullNameHeader";
            this.labelFullNameHeader.Size = new System.Drawing.Size(135, 23);
            this.labelFullNameHeader.TabIndex = 8;
            this.labelFullNameHeader.Text = "Full Name:";
            // 
            // labelAddress1Header
            // 
            this.labelAddress1Header.Location = new System.Drawing.Point(413, 203);
            this.labelAddress1Header.Name = "labelAddress1Header";
            this.labelAddress1Header.Size = new System.Drawing.Size(135, 23);
            this.labelAddress1Header.TabIndex = 24;
            this.labelAddress1Header.Text = "Address:";
            // 
            // labelAddress2Header
            // 
            this.labelAddress2Header.Location = new System.Drawing.Point(413, 232);
            this.labelAddress2Header.Name = "labelAddress2Header";
            this.labelAddress2Header.Size = new System.Drawing.Size(135, 23);
            this.labelAddress2Header.TabIndex = 26;
            this.labelAddress2Header.Text = "Address 2:";
            // 
            // labelCityHeader
            // 
            this.labelCityHeader.Location = new System.Drawing.Point(413, 261);
            this.labelCityHeader.Name = "labelCityHeader";
            this.labelCityHeader.Size = new System.Drawing.Size(135, 23);
            this.labelCityHeader.TabIndex = 28;
            this.labelCityHeader.Text = "City:";
            // 
            // labelRegionHeader
            // 
            this.labelRegionHeader.Location = new System.Drawing.Point(413, 290);
            this.labelRegionHeader.Name = "labelRegionHeader";
            this.labelRegionHeader.Size = new System.Drawing.Size(135, 23);
            this.labelRegionHeader.TabIndex = 30;
            this.labelRegionHeader.Text = "Region:";
            // 
            // labelPostalCodeHeader
            // 
            this.labelPostalCodeHeader.Location = new System.Drawing.Point(413, 319);
            this.labelPostalCodeHeader.Name = "labelPostalCodeHeader";
            this.labelPostalCodeHeader.Size = new System.Drawing.Size(135, 23);
            this.labelPostalCodeHeader.TabIndex = 32;
            this.labelPostalCodeHeader.Text = "Postal Code:";
            // 
            // labelCountryHeader
            // 
            this.labelCountryHeader.Location = new System.Drawing.Point(413, 174);
            this.labelCountryHeader.Name = "labelCountryHeader";
            this.labelCountryHeader.Size = new System.Drawing.Size(135, 23);
            this.labelCountryHeader.TabIndex = 21;
            this.labelCountryHeader.Text = "Country:";
            // 
            // labelCompanyHeader
            // 
            this.labelCompanyHeader.Location = new System.Drawing.Point(413, 145);
            this.labelCompanyHeader.Name = "labelCompanyHeader";
            this.labelCompanyHeader.Size = new System.Drawing.Size(135, 23);
            this.labelCompanyHeader.TabIndex = 18;
            this.labelCompanyHeader.Text = "Company Name:";
            // 
            // labelCompany
            // 
            this.labelCompany.Location = new System.Drawing.Point(558, 145);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(200, 23);
            this.labelCompany.TabIndex = 19;
            // 
            // labelEmailHeader
            // 
            this.labelEmailHeader.Location = new System.Drawing.Point(40, 174);
            this.labelEmailHeader.Name = "labelEmailHeader";
            this.labelEmailHeader.Size = new System.Drawing.Size(135, 23);
            this.labelEmailHeader.TabIndex = 10;
            this.labelEmailHeader.Text = "Email:";
            // 
            // labelEmail
            // 
            this.labelEmail.Location = new System.Drawing.Point(181, 174);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(200, 23);
            this.labelEmail.TabIndex = 11;
            // 
            // labelCountry
            // 
            this.labelCountry.Location = new System.Drawing.Point(558, 174);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(200, 21);
            this.labelCountry.TabIndex = 23;
            // 
            // labelUserPhoneHeader
            // 
            this.labelUserPhoneHeader.Location = new System.Drawing.Point(40, 203);
            this.labelUserPhoneHeader.Name = "labelUserPhoneHeader";
            this.labelUserPhoneHeader.Size = new System.Drawing.Size(135, 23);
            this.labelUserPhoneHeader.TabIndex = 12;
            this.labelUserPhoneHeader.Text = "Phone:";
            // 
            // labelUserPhone
            // 
            this.labelUserPhone.Location = new System.Drawing.Point(181, 203);
            this.labelUserPhone.Name = "labelUserPhone";
            this.labelUserPhone.Size = new System.Drawing.Size(200, 23);
            this.labelUserPhone.TabIndex = 13;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 35;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelUserDetails
            // 
            this.labelUserDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelUserDetails.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelUserDetails.Location = new System.Drawing.Point(40, 105);
            this.labelUserDetails.Name = "labelUserDetails";
            this.labelUserDetails.Size = new System.Drawing.Size(230, 24);
            this.labelUserDetails.TabIndex = 1;
            this.labelUserDetails.Text = "User Details";
            // 
            // labelCompanyDetails
            // 
            this.labelCompanyDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCompanyDetails.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelCompanyDetails.Location = new System.Drawing.Point(413, 105);
            this.labelCompanyDetails.Name = "labelCompanyDetails";
            this.labelCompanyDetails.Size = new System.Drawing.Size(208, 24);
            this.labelCompanyDetails.TabIndex = 17;
            this.labelCompanyDetails.Text = "Company Details";
            // 
            // panelOut
            // 
            this.panelOut.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelOut.Location = new System.Drawing.Point(131, 381);
            this.panelOut.Name = "panelOut";
            this.panelOut.Size = new System.Drawing.Size(527, 138);
            // 
            // panelIn
            // 
            this.panelIn.Controls.Add(this.alphaPictureBoxQrRegistration);
            this.panelIn.Controls.Add(this.labelQrMessage);
            this.panelIn.Location = new System.Drawing.Point(134, 384);
            this.panelIn.Name = "panelIn";
            this.panelIn.Size = new System.Drawing.Size(521, 132);
            // 
            // alphaPictureBoxQrRegistration
            // 
            this.alphaPictureBoxQrRegistration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.alphaPictureBoxQrRegistration.Location = new System.Drawing.Point(3, 3);
            this.alphaPictureBoxQrRegistration.Name = "alphaPictureBoxQrRegistration";
            this.alphaPictureBoxQrRegistration.Size = new System.Drawing.Size(125, 125);
            // 
            // labelQrMessage
            // 
            this.labelQrMessage.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelQrMessage.Location = new System.Drawing.Point(145, 17);
            this.labelQrMessage.Name = "labelQrMessage";
            this.labelQrMessage.Size = new System.Drawing.Size(362, 90);
            this.labelQrMessage.Text = "To make changes to your account, visit registration.example, scan the QR code, or call support.";
            // 
            // labelCompanyPhoneHeader
            // 
            this.labelCompanyPhoneHeader.Location = new System.Drawing.Point(413, 348);
            this.labelCompanyPhoneHeader.Name = "labelCompanyPhoneHeader";
            this.labelCompanyPhoneHeader.Size = new System.Drawing.Size(135, 23);
            this.labelCompanyPhoneHeader.TabIndex = 36;
            this.labelCompanyPhoneHeader.Text = "Phone:";
            // 
            // labelCompanyPhone
            // 
            this.labelCompanyPhone.Location = new System.Drawing.Point(558, 348);
            this.labelCompanyPhone.Name = "labelCompanyPhone";
            this.labelCompanyPhone.Size = new System.Drawing.Size(200, 23);
            this.labelCompanyPhone.TabIndex = 37;
            // 
            // AccountDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelCompanyPhoneHeader);
            this.Controls.Add(this.labelCompanyPhone);
            this.Controls.Add(this.panelIn);
            this.Controls.Add(this.panelOut);
            this.Controls.Add(this.labelCompanyDetails);
            this.Controls.Add(this.labelUserDetails);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.labelRegionHeader);
            this.Controls.Add(this.labelCityHeader);
            this.Controls.Add(this.labelAddress2Header);
            this.Controls.Add(this.labelAddress1Header);
            this.Controls.Add(this.labelFullNameHeader);
            this.Controls.Add(this.labelRegion);
            this.Controls.Add(this.labelCity);
            this.Controls.Add(this.labelAddress2);
            this.Controls.Add(this.labelAddress1);
            this.Controls.Add(this.labelFullName);
            this.Controls.Add(this.labelUserPhoneHeader);
            this.Controls.Add(this.labelEmailHeader);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.labelUserPhone);
            this.Controls.Add(this.labelPostalCode);
            this.Controls.Add(this.labelPostalCodeHeader);
            this.Controls.Add(this.labelCountryHeader);
            this.Controls.Add(this.labelCompanyHeader);
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.labelCountry);
            this.Name = "AccountDetailsView";
            this.panelIn.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkLabel labelHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelFullName;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelAddress1;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelAddress2;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCity;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelRegion;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelPostalCode;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelFullNameHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelAddress1Header;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelAddress2Header;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCityHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelRegionHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelPostalCodeHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCountryHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCompanyHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCompany;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelEmailHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelEmail;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCountry;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelUserPhoneHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelUserPhone;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelUserDetails;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCompanyDetails;
        private System.Windows.Forms.Panel panelOut;
        private System.Windows.Forms.Panel panelIn;
        private Dorvodor.IQ.AlphaControls.AlphaPictureBox alphaPictureBoxQrRegistration;
        private System.Windows.Forms.Label labelQrMessage;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCompanyPhoneHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCompanyPhone;
    }
}
