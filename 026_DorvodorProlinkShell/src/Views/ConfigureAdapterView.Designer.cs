namespace Dorvodor.Prolink.Shell.Views
{
    partial class ConfigureAdapterView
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelErrorMessage = new System.Windows.Forms.Label();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonApply = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.radioButtonManual = new System.Windows.Forms.RadioButton();
            this.labelHeader = new System.Windows.Forms.Label();
            this.radioButtonAuto = new System.Windows.Forms.RadioButton();
            this.labelDhcp = new System.Windows.Forms.Label();
            this.addressBoxPrimaryDns = new Dorvodor.Prolink.Controls.ProlinkIPAddressBox();
            this.addressBoxGateway = new Dorvodor.Prolink.Controls.ProlinkIPAddressBox();
            this.addressBoxSubnet = new Dorvodor.Prolink.Controls.ProlinkIPAddressBox();
            this.addressBoxIP = new Dorvodor.Prolink.Controls.ProlinkIPAddressBox();
            this.labelPrimaryDns = new System.Windows.Forms.Label();
            this.labelGateway = new System.Windows.Forms.Label();
            this.labelSubnetMask = new System.Windows.Forms.Label();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.checkBoxAdapterEnabled = new System.Windows.Forms.CheckBox();
            this.addressBoxSecondaryDns = new Dorvodor.Prolink.Controls.ProlinkIPAddressBox();
            this.labelSecondaryDns = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelErrorMessage
            // 
            this.labelErrorMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelErrorMessage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.labelErrorMessage.Location = new System.Drawing.Point(20, 411);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Size = new System.Drawing.Size(760, 32);
            this.labelErrorMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 8;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(640, 502);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(140, 48);
            this.buttonApply.TabIndex = 9;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // radioButtonManual
            // 
            this.radioButtonManual.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonManual.Location = new System.Drawing.Point(80, 161);
            this.radioButtonManual.Name = "radioButtonManual";
            this.radioButtonManual.Size = new System.Drawing.Size(700, 20);
            this.radioButtonManual.TabIndex = 1;
            this.radioButtonManual.Text = "Manually";
            this.radioButtonManual.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelHeader.Location = new System.Drawing.Point(40, 60);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(1390, 24);
            // 
            // radioButtonAuto
            // 
            this.radioButtonAuto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonAuto.Location = new System.Drawing.Point(80, 129);
            this.radioButtonAuto.Name = "radioButtonAuto";
            this.radioButtonAuto.Size = new System.Drawing.Size(700, 20);
            this.radioButtonAuto.TabIndex = 0;
            this.radioButtonAuto.Text = "Automatically";
            this.radioButtonAuto.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // labelDhcp
            // 
            this.labelDhcp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDhcp.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelDhcp.Location = new System.Drawing.Point(60, 100);
            this.labelDhcp.Name = "labelDhcp";
            this.labelDhcp.Size = new System.Drawing.Size(315, 20);
            this.labelDhcp.Text = "Obtain IP Address";
            // 
            // addressBoxPrimaryDns
            // 
            this.addressBoxPrimaryDns.Location = new System.Drawing.Point(611, 126);
            this.addressBoxPrimaryDns.Name = "addressBoxPrimaryDns";
            this.addressBoxPrimaryDns.Size = new System.Drawing.Size(143, 24);
            this.addressBoxPrimaryDns.TabIndex = 5;
            // 
            // addressBoxGateway
            // 
            this.addressBoxGateway.Location = new System.Drawing.Point(232, 265);
            this.addressBoxGateway.Name = "addressBoxGateway";
            this.addressBoxGateway.Size = new System.Drawing.Size(143, 24);
            this.addressBoxGateway.TabIndex = 4;
            // 
            // addressBoxSubnet
            // 
            this.addressBoxSubnet.Location = new System.Drawing.Point(232, 230);
            this.addressBoxSubnet.Name = "addressBoxSubnet";
            this.addressBoxSubnet.Size = new System.Drawing.Size(143, 24);
            this.addressBoxSubnet.TabIndex = 3;
            // 
            // addressBoxIP
            // 
            this.addressBoxIP.Location = new System.Drawing.Point(232, 195);
            this.addressBoxIP.Name = "addressBoxIP";
            this.addressBoxIP.Size = new System.Drawing.Size(143, 24);
            this.addressBoxIP.TabIndex = 2;
            // 
            // labelPrimaryDns
            // 
            this.labelPrimaryDns.Location = new System.Drawing.Point(485, 129);
            this.labelPrimaryDns.Name = "labelPrimaryDns";
            this.labelPrimaryDns.Size = new System.Drawing.Size(120, 21);
            this.labelPrimaryDns.Text = "Primary DNS:";
            // 
            // labelGateway
            // 
            this.labelGateway.Location = new System.Drawing.Point(106, 268);
            this.labelGateway.Name = "labelGateway";
            this.labelGateway.Size = new System.Drawing.Size(120, 21);
            this.labelGateway.Text = "Gateway:";
            // 
            // labelSubnetMask
            // 
            this.labelSubnetMask.Location = new System.Drawing.Point(106, 233);
            this.labelSubnetMask.Name = "labelSubnetMask";
            this.labelSubnetMask.Size = new System.Drawing.Size(120, 21);
            this.labelSubnetMask.Text = "Subnet Mask:";
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.Location = new System.Drawing.Point(106, 198);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(120, 21);
            this.labelIPAddress.Text = "IP Address:";
            // 
            // checkBoxAdapterEnabled
            // 
            this.checkBoxAdapterEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxAdapterEnabled.Location = new System.Drawing.Point(60, 353);
            this.checkBoxAdapterEnabled.Name = "checkBoxAdapterEnabled";
            this.checkBoxAdapterEnabled.Size = new System.Drawing.Size(720, 30);
            this.checkBoxAdapterEnabled.TabIndex = 7;
            this.checkBoxAdapterEnabled.Text = "Adapter Enabled";
            this.checkBoxAdapterEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxAdapterEnabled_CheckStateChanged);
            // 
            // addressBoxSecondaryDns
            // 
            this.addressBoxSecondaryDns.Location = new System.Drawing.Point(611, 161);
            this.addressBoxSecondaryDns.Name = "addressBoxSecondaryDns";
            this.addressBoxSecondaryDns.Size = new System.Drawing.Size(143, 24);
            this.addressBoxSecondaryDns.TabIndex = 6;
            // 
            // labelSecondaryDns
            // 
            this.labelSecondaryDns.Location = new System.Drawing.Point(485, 164);
            this.labelSecondaryDns.Name = "labelSecondaryDns";
            this.labelSecondaryDns.Size = new System.Drawing.Size(120, 21);
            this.labelSecondaryDns.Text = "Secondary DNS:";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(465, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(315, 20);
            this.label1.Text = "DNS";
            // 
            // ConfigureAdapterView
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.addressBoxSecondaryDns);
            this.Controls.Add(this.labelSecondaryDns);
            this.Controls.Add(this.checkBoxAdapterEnabled);
            this.Controls.Add(this.addressBoxPrimaryDns);
            this.Controls.Add(this.addressBoxGateway);
            this.Controls.Add(this.addressBoxSubnet);
            this.Controls.Add(this.addressBoxIP);
            this.Controls.Add(this.labelPrimaryDns);
            this.Controls.Add(this.labelGateway);
            this.Controls.Add(this.labelSubnetMask);
            this.Controls.Add(this.labelIPAddress);
            this.Controls.Add(this.labelErrorMessage);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.radioButtonManual);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.radioButtonAuto);
            this.Controls.Add(this.labelDhcp);
            this.Name = "ConfigureAdapterView";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelDhcp;
        private System.Windows.Forms.RadioButton radioButtonAuto;
        private System.Windows.Forms.RadioButton radioButtonManual;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonApply;
        private System.Windows.Forms.Label labelErrorMessage;
        private Dorvodor.Prolink.Controls.ProlinkIPAddressBox addressBoxPrimaryDns;
        private Dorvodor.Prolink.Controls.ProlinkIPAddressBox addressBoxGateway;
        private Dorvodor.Prolink.Controls.ProlinkIPAddressBox addressBoxSubnet;
        private Dorvodor.Prolink.Controls.ProlinkIPAddressBox addressBoxIP;
        private System.Windows.Forms.Label labelPrimaryDns;
        private System.Windows.Forms.Label labelGateway;
        private System.Windows.Forms.Label labelSubnetMask;
        private System.Windows.Forms.Label labelIPAddress;
        private System.Windows.Forms.CheckBox checkBoxAdapterEnabled;
        private Dorvodor.Prolink.Controls.ProlinkIPAddressBox addressBoxSecondaryDns;
        private System.Windows.Forms.Label labelSecondaryDns;
        private System.Windows.Forms.Label label1;
    }
}
