namespace Dorvodor.Prolink.Shell.Views
{
    partial class AddWirelessNetworkView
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelNetworkName = new System.Windows.Forms.Label();
            this.textBoxNetworkName = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelAuthentication = new System.Windows.Forms.Label();
            this.comboBoxAuthentication = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.comboBoxSecurity = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.labelSecurity = new System.Windows.Forms.Label();
            this.textBoxPassword = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.buttonConnect = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.labelError = new System.Windows.Forms.Label();
            this.checkBoxShowPassword = new System.Windows.Forms.CheckBox();
            this.labelPasswordIndex = new System.Windows.Forms.Label();
            this.comboBoxPasswordIndex = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.checkBoxHidden = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelTitle.Location = new System.Drawing.Point(40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(740, 24);
            this.labelTitle.Text = "##";
            // 
            // labelNetworkName
            // 
            this.labelNetworkName.Location = new System.Drawing.Point(60, 103);
            this.labelNetworkName.Name = "labelNetworkName";
            this.labelNetworkName.Size = new System.Drawing.Size(143, 16);
            this.labelNetworkName.Text = "Network Name:";
            // 
            // textBoxNetworkName
            // 
            this.textBoxNetworkName.Location = new System.Drawing.Point(215, 100);
            this.textBoxNetworkName.MaxLength = 32;
            this.textBoxNetworkName.Name = "textBoxNetworkName";
            this.textBoxNetworkName.Size = new System.Drawing.Size(216, 23);
            this.textBoxNetworkName.TabIndex = 0;
            this.textBoxNetworkName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // labelAuthentication
            // 
            this.labelAuthentication.Location = new System.Drawing.Point(60, 169);
            this.labelAuthentication.Name = "labelAuthentication";
            this.labelAuthentication.Size = new System.Drawing.Size(143, 16);
            this.labelAuthentication.Text = "Authentication:";
            // 
            // comboBoxAuthentication
            // 
            this.comboBoxAuthentication.Location = new System.Drawing.Point(215, 166);
            this.comboBoxAuthentication.Name = "comboBoxAuthentication";
            this.comboBoxAuthentication.Size = new System.Drawing.Size(216, 21);
            this.comboBoxAuthentication.TabIndex = 2;
            this.comboBoxAuthentication.SelectedIndexChanged += new System.EventHandler(this.comboBoxAuthentication_SelectedIndexChanged);
            // 
            // comboBoxSecurity
            // 
            this.comboBoxSecurity.Location = new System.Drawing.Point(215, 198);
            this.comboBoxSecurity.Name = "comboBoxSecurity";
            this.comboBoxSecurity.Size = new System.Drawing.Size(216, 21);
            this.comboBoxSecurity.TabIndex = 3;
            this.comboBoxSecurity.SelectedIndexChanged += new System.EventHandler(this.comboBoxSecurity_SelectedIndexChanged);
            // 
            // labelSecurity
            // 
            this.labelSecurity.Location = new System.Drawing.Point(60, 201);
            this.labelSecurity.Name = "labelSecurity";
            this.labelSecurity.Size = new System.Drawing.Size(143, 16);
            this.labelSecurity.Text = "Security:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(215, 261);
            this.textBoxPassword.MaxLength = 64;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(216, 23);
            this.textBoxPassword.TabIndex = 5;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(60, 264);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(143, 16);
            this.labelPassword.Text = "Password:";
            // 
            // buttonConnect
            // 
            this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConnect.Enabled = false;
            this.buttonConnect.Location = new System.Drawing.Point(640, 502);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(140, 48);
            this.buttonConnect.TabIndex = 8;
            this.buttonConnect.Text = "##";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 7;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelError
            // 
            this.labelError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelError.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(40, 360);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(740, 32);
            this.labelError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // checkBoxShowPassword
            // 
            this.checkBoxShowPassword.Location = new System.Drawing.Point(215, 287);
            this.checkBoxShowPassword.Name = "checkBoxShowPassword";
            this.checkBoxShowPassword.Size = new System.Drawing.Size(216, 26);
            this.checkBoxShowPassword.TabIndex = 6;
            this.checkBoxShowPassword.Text = "Show Password";
            this.checkBoxShowPassword.CheckStateChanged += new System.EventHandler(this.checkBoxShowPassword_CheckStateChanged);
            // 
            // labelPasswordIndex
            // 
            this.labelPasswordIndex.Location = new System.Drawing.Point(60, 233);
            this.labelPasswordIndex.Name = "labelPasswordIndex";
            this.labelPasswordIndex.Size = new System.Drawing.Size(143, 16);
            this.labelPasswordIndex.Text = "Password Index:";
            // 
            // comboBoxPasswordIndex
            // 
            this.comboBoxPasswordIndex.Location = new System.Drawing.Point(215, 230);
            this.comboBoxPasswordIndex.Name = "comboBoxPasswordIndex";
            this.comboBoxPasswordIndex.Size = new System.Drawing.Size(216, 21);
            this.comboBoxPasswordIndex.TabIndex = 4;
            // 
            // checkBoxHidden
            // 
            this.checkBoxHidden.Location = new System.Drawing.Point(215, 126);
            this.checkBoxHidden.Name = "checkBoxHidden";
            this.checkBoxHidden.Size = new System.Drawing.Size(216, 26);
            this.checkBoxHidden.TabIndex = 1;
            this.checkBoxHidden.Text = "Hidden";
            // 
            // AddWirelessNetworkView
            // 
            this.AcceptButton = this.buttonConnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.checkBoxHidden);
            this.Controls.Add(this.comboBoxPasswordIndex);
            this.Controls.Add(this.labelPasswordIndex);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.checkBoxShowPassword);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.textBoxNetworkName);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelNetworkName);
            this.Controls.Add(this.comboBoxAuthentication);
            this.Controls.Add(this.labelAuthentication);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.comboBoxSecurity);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelSecurity);
            this.Name = "AddWirelessNetworkView";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelNetworkName;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxNetworkName;
        private System.Windows.Forms.Label labelAuthentication;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxAuthentication;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxSecurity;
        private System.Windows.Forms.Label labelSecurity;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxPassword;
        private System.Windows.Forms.Label labelPassword;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonConnect;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.CheckBox checkBoxShowPassword;
        private System.Windows.Forms.Label labelPasswordIndex;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxPasswordIndex;
        private System.Windows.Forms.CheckBox checkBoxHidden;
    }
}
