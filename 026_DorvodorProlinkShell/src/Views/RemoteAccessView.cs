/*
 * Shows the device name, gateway availability, remote-access status and the wireless and Ethernet
 * IP and MAC addresses, all set through the IRemoteAccessView properties. Two boolean fields hold
 * the gateway and remote-access state. Setting either property, or activating the view, rewrites
 * the three state-dependent labels through UpdateView. The toggle button never changes the state
 * itself: it raises EnableRemoteAccess or DisableRemoteAccess, and the labels change only when
 * RemoteAccessEnabled is later set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    public class RemoteAccessView : ProlinkView, IRemoteAccessView
    {
        /// <summary>
        /// Backing fields for the two state properties, read by UpdateView; both start false.
        /// </summary>
        private bool gatewayAvailable;
        private bool remoteAccessEnabled;

        public RemoteAccessView()
        {
            InitializeComponent();
        }

        public override void OnActivated()
        {
            // Rebuilds the state labels from the stored flags on every activation; if neither
            // property was set, this shows NotAvailable, Disabled and an Enable button.
            UpdateView();
            base.OnActivated();
        }

        /// <summary>
        /// Updates the controls that represent the current state.
        /// </summary>
        private void UpdateView()
        {
            labelGatewayStatus.Text = gatewayAvailable ? Strings.Available : Strings.NotAvailable;
            labelStatus.Text = remoteAccessEnabled ? Strings.Enabled : Strings.Disabled;
            // The button shows the opposite action of the status: when enabled is true the status
            // reads Enabled and the button reads Disable.
            buttonToggle.Text = remoteAccessEnabled ? Strings.Disable : Strings.Enable;
        }
        #region IRemoteAccessView Members

        /// <summary>
        /// The string properties have no backing field; each reads and writes its label's Text
        /// directly, so the getter returns whatever the label currently shows.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return this.labelDeviceName.Text;
            }
            set
            {
                this.labelDeviceName.Text = value;
            }
        }

        public bool RemoteAccessEnabled
        {
            get
            {
                return remoteAccessEnabled;
            }
            set
            {
                // The field is stored before UpdateView runs so the refreshed labels use the new
                // value.
                remoteAccessEnabled = value;
                UpdateView();
            }
        }

        public string EthernetIpAddress
        {
            get
            {
                return this.labelEthernetIp.Text;
            }
            set
            {
                this.labelEthernetIp.Text = value;
            }
        }

        public string EthernetMacAddress
        {
            get
            {
                return this.labelEthernetMac.Text;
            }
            set
            {
                this.labelEthernetMac.Text = value;
            }
        }

        public string WirelessIpAddress
        {
            get
            {
                return this.labelWirelessIp.Text;
            }
            set
            {
                this.labelWirelessIp.Text = value;
            }
        }

        public string WirelessMacAddress
        {
            get
            {
                return this.labelWirelessMac.Text;
            }
            set
            {
                this.labelWirelessMac.Text = value;
            }
        }

        public bool GatewayAvailable
        {
            get
            {
                return gatewayAvailable;
            }
            set
            {
                gatewayAvailable = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Both events are raised only by the toggle click, with this view as sender and
        /// EventArgs.Empty.
        /// </summary>
        public event EventHandler DisableRemoteAccess;

        public event EventHandler EnableRemoteAccess;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container is released here, and only when disposing is true and it is not
            // null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void buttonToggle_Click(object sender, EventArgs e)
        {
            // Picks the event from the current flag; e.g. with RemoteAccessEnabled true a click
            // raises DisableRemoteAccess. With no subscriber the click does nothing, and the flag
            // stays the same until a handler sets it.
            if (RemoteAccessEnabled)
            {
                if (this.DisableRemoteAccess != null)
                {
                    DisableRemoteAccess(this, EventArgs.Empty);
                }
            }
            else if (this.EnableRemoteAccess != null)
            {
                EnableRemoteAccess(this, EventArgs.Empty);
            }
        }

        private void prolinkBackButton1_Click(object sender, EventArgs e)
        {
            // Navigation back is left to the base view's RaiseNavigateBack.
            RaiseNavigateBack();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Declared null and not assigned in InitializeComponent.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelHeader = new System.Windows.Forms.Label();
            this.buttonToggle = new ProlinkButton();
            this.labelStatusHeader = new System.Windows.Forms.Label();
            this.labelDeviceNameHeader = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelDeviceName = new System.Windows.Forms.Label();
            this.labelGatewayStatus = new System.Windows.Forms.Label();
            this.labelGatewayHeader = new System.Windows.Forms.Label();
            this.labelWirelessIp = new System.Windows.Forms.Label();
            this.labelWirelessIPHeader = new System.Windows.Forms.Label();
            this.labelWirelessMac = new System.Windows.Forms.Label();
            this.labelWirelessMacHeader = new System.Windows.Forms.Label();
            this.labelEthernetMac = new System.Windows.Forms.Label();
            this.labelEthernetMacHeader = new System.Windows.Forms.Label();
            this.labelEthernetIp = new System.Windows.Forms.Label();
            this.labelEthernetIPHeader = new System.Windows.Forms.Label();
            this.labelWirelessHeader = new System.Windows.Forms.Label();
            this.labelEthernet = new System.Windows.Forms.Label();
            this.prolinkBackButton1 = new ProlinkBackButton();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelHeader.Location = new System.Drawing.Point(40, 60);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(740, 24);
            this.labelHeader.Text = "Remote Access";
            // 
            // buttonToggle
            // 
            this.buttonToggle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonToggle.Location = new System.Drawing.Point(640, 502);
            this.buttonToggle.Name = "buttonToggle";
            this.buttonToggle.Size = new System.Drawing.Size(140, 48);
            this.buttonToggle.TabIndex = 1;
            this.buttonToggle.Click += new EventHandler(buttonToggle_Click);
            // 
            // labelStatusHeader
            // 
            this.labelStatusHeader.Location = new System.Drawing.Point(60, 100);
            this.labelStatusHeader.Name = "labelStatusHeader";
            this.labelStatusHeader.Size = new System.Drawing.Size(101, 16);
            this.labelStatusHeader.Text = "Status:";
            // 
            // labelDeviceNameHeader
            // 
            this.labelDeviceNameHeader.Location = new System.Drawing.Point(60, 154);
            this.labelDeviceNameHeader.Name = "labelDeviceNameHeader";
            this.labelDeviceNameHeader.Size = new System.Drawing.Size(101, 16);
            this.labelDeviceNameHeader.Text = "Device Name:";
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.Location = new System.Drawing.Point(174, 100);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(602, 16);
            // 
            // labelDeviceName
            // 
            this.labelDeviceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDeviceName.Location = new System.Drawing.Point(174, 154);
            this.labelDeviceName.Name = "labelDeviceName";
            this.labelDeviceName.Size = new System.Drawing.Size(602, 16);
            // 
            // labelGatewayStatus
            // 
            this.labelGatewayStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGatewayStatus.Location = new System.Drawing.Point(174, 120);
            this.labelGatewayStatus.Name = "labelGatewayStatus";
            this.labelGatewayStatus.Size = new System.Drawing.Size(602, 16);
            // 
            // labelGatewayHeader
            // 
            this.labelGatewayHeader.Location = new System.Drawing.Point(60, 120);
            this.labelGatewayHeader.Name = "labelGatewayHeader";
            this.labelGatewayHeader.Size = new System.Drawing.Size(101, 16);
            this.labelGatewayHeader.Text = "Gateway:";
            // 
            // labelWirelessIp
            // 
            this.labelWirelessIp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWirelessIp.Location = new System.Drawing.Point(174, 215);
            this.labelWirelessIp.Name = "labelWirelessIp";
            this.labelWirelessIp.Size = new System.Drawing.Size(602, 16);
            // 
            // labelWirelessIPHeader
            // 
            this.labelWirelessIPHeader.Location = new System.Drawing.Point(67, 215);
            this.labelWirelessIPHeader.Name = "labelWirelessIPHeader";
            this.labelWirelessIPHeader.Size = new System.Drawing.Size(101, 16);
            this.labelWirelessIPHeader.Text = "IP Address:";
            // 
            // labelWirelessMac
            // 
            this.labelWirelessMac.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWirelessMac.Location = new System.Drawing.Point(174, 235);
            this.labelWirelessMac.Name = "labelWirelessMac";
            this.labelWirelessMac.Size = new System.Drawing.Size(602, 16);
            // 
            // labelWirelessMacHeader
            // 
            this.labelWirelessMacHeader.Location = new System.Drawing.Point(67, 235);
            this.labelWirelessMacHeader.Name = "labelWirelessMacHeader";
            this.labelWirelessMacHeader.Size = new System.Drawing.Size(101, 16);
            this.labelWirelessMacHeader.Text = "MAC Address:";
            // 
            // labelEthernetMac
            // 
            this.labelEthernetMac.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelEthernetMac.Location = new System.Drawing.Point(174, 310);
            this.labelEthernetMac.Name = "labelEthernetMac";
            this.labelEthernetMac.Size = new System.Drawing.Size(602, 16);
            // 
            // labelEthernetMacHeader
            // 
            this.labelEthernetMacHeader.Location = new System.Drawing.Point(67, 310);
            this.labelEthernetMacHeader.Name = "labelEthernetMacHeader";
            this.labelEthernetMacHeader.Size = new System.Drawing.Size(101, 16);
            this.labelEthernetMacHeader.Text = "MAC Address:";
            // 
            // labelEthernetIp
            // 
            this.labelEthernetIp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelEthernetIp.Location = new System.Drawing.Point(174, 290);
            this.labelEthernetIp.Name = "labelEthernetIp";
            this.labelEthernetIp.Size = new System.Drawing.Size(602, 16);
            // 
            // labelEthernetIPHeader
            // 
            this.labelEthernetIPHeader.Location = new System.Drawing.Point(67, 290);
            this.labelEthernetIPHeader.Name = "labelEthernetIPHeader";
            this.labelEthernetIPHeader.Size = new System.Drawing.Size(101, 16);
            this.labelEthernetIPHeader.Text = "IP Address:";
            // 
            // labelWirelessHeader
            // 
            this.labelWirelessHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWirelessHeader.Location = new System.Drawing.Point(60, 195);
            this.labelWirelessHeader.Name = "labelWirelessHeader";
            this.labelWirelessHeader.Size = new System.Drawing.Size(716, 16);
            this.labelWirelessHeader.Text = "Wireless";
            // 
            // labelEthernet
            // 
            this.labelEthernet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelEthernet.Location = new System.Drawing.Point(60, 270);
            this.labelEthernet.Name = "labelEthernet";
            this.labelEthernet.Size = new System.Drawing.Size(716, 16);
            this.labelEthernet.Text = "Ethernet";
            // 
            // prolinkBackButton1
            // 
            this.prolinkBackButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.prolinkBackButton1.Location = new System.Drawing.Point(20, 502);
            this.prolinkBackButton1.Name = "prolinkBackButton1";
            this.prolinkBackButton1.Size = new System.Drawing.Size(48, 48);
            this.prolinkBackButton1.TabIndex = 0;
            this.prolinkBackButton1.Click += new EventHandler(prolinkBackButton1_Click);
            // 
            // RemoteAccessView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelEthernet);
            this.Controls.Add(this.labelWirelessHeader);
            this.Controls.Add(this.labelEthernetMac);
            this.Controls.Add(this.labelEthernetMacHeader);
            this.Controls.Add(this.labelEthernetIp);
            this.Controls.Add(this.labelEthernetIPHeader);
            this.Controls.Add(this.labelWirelessMac);
            this.Controls.Add(this.labelWirelessMacHeader);
            this.Controls.Add(this.labelWirelessIp);
            this.Controls.Add(this.labelWirelessIPHeader);
            this.Controls.Add(this.labelGatewayStatus);
            this.Controls.Add(this.labelGatewayHeader);
            this.Controls.Add(this.labelDeviceName);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelDeviceNameHeader);
            this.Controls.Add(this.labelStatusHeader);
            this.Controls.Add(this.buttonToggle);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.prolinkBackButton1);
            this.Name = "RemoteAccessView";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Controls created and laid out in InitializeComponent; only buttonToggle and
        /// prolinkBackButton1 have click handlers.
        /// </summary>
        private Label labelHeader;
        private ProlinkButton buttonToggle;
        private Label labelStatusHeader;
        private Label labelDeviceNameHeader;
        private Label labelStatus;
        private Label labelDeviceName;
        private Label labelGatewayStatus;
        private Label labelGatewayHeader;
        private Label labelWirelessIp;
        private Label labelWirelessIPHeader;
        private Label labelWirelessMac;
        private Label labelWirelessMacHeader;
        private Label labelEthernetMac;
        private Label labelEthernetMacHeader;
        private Label labelEthernetIp;
        private Label labelEthernetIPHeader;
        private Label labelWirelessHeader;
        private Label labelEthernet;
        private ProlinkBackButton prolinkBackButton1;

        #endregion
    }
}
