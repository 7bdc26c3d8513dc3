using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using OpenNETCF.IoC.UI;

using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Shell;

namespace Dorvodor.Prolink.Shell.Views
{
    partial class ManageNetworksView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            this.buttonWirelessNetworks = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonConfigureWirelessAdapter = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonConfigureEthernetAdapter = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonConfigureProxy = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonNetworkAdapterStatus = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.SuspendLayout();
            // 
            // buttonWirelessNetworks
            // 
            this.buttonWirelessNetworks.Location = new System.Drawing.Point(54, 26);
            this.buttonWirelessNetworks.Name = "buttonWirelessNetworks";
            this.buttonWirelessNetworks.Size = new System.Drawing.Size(200, 120);
            this.buttonWirelessNetworks.SubTextColor = System.Drawing.Color.Blue;
            this.buttonWirelessNetworks.TabIndex = 0;
            this.buttonWirelessNetworks.Text = "Wireless Networks";
            this.buttonWirelessNetworks.Click += new System.EventHandler(this.buttonWirelessNetworks_Click);
            // 
            // buttonConfigureWirelessAdapter
            // 
            this.buttonConfigureWirelessAdapter.Location = new System.Drawing.Point(300, 26);
            this.buttonConfigureWirelessAdapter.Name = "buttonConfigureWirelessAdapter";
            this.buttonConfigureWirelessAdapter.Size = new System.Drawing.Size(200, 120);
            this.buttonConfigureWirelessAdapter.TabIndex = 1;
            this.buttonConfigureWirelessAdapter.Text = "Configure Wireless Adapter";
            this.buttonConfigureWirelessAdapter.Click += new System.EventHandler(this.buttonConfigureWirelessAdapter_Click);
            // 
            // buttonConfigureEthernetAdapter
            // 
            this.buttonConfigureEthernetAdapter.Location = new System.Drawing.Point(546, 26);
            this.buttonConfigureEthernetAdapter.Name = "buttonConfigureEthernetAdapter";
            this.buttonConfigureEthernetAdapter.Size = new System.Drawing.Size(200, 120);
            this.buttonConfigureEthernetAdapter.TabIndex = 2;
            this.buttonConfigureEthernetAdapter.Text = "Configure Ethernet Adapter";
            this.buttonConfigureEthernetAdapter.Click += new System.EventHandler(this.buttonConfigureEthernetAdapter_Click);
            // 
            // buttonConfigureProxy
            // 
            this.buttonConfigureProxy.Location = new System.Drawing.Point(54, 180);
            this.buttonConfigureProxy.Name = "buttonConfigureProxy";
            this.buttonConfigureProxy.Size = new System.Drawing.Size(200, 120);
            this.buttonConfigureProxy.TabIndex = 3;
            this.buttonConfigureProxy.Text = "Configure Proxy";
            this.buttonConfigureProxy.Click += new System.EventHandler(this.buttonConfigureProxy_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNetworkAdapterStatus
            // 
            this.buttonNetworkAdapterStatus.Location = new System.Drawing.Point(300, 180);
            this.buttonNetworkAdapterStatus.Name = "buttonNetworkAdapterStatus";
            this.buttonNetworkAdapterStatus.Size = new System.Drawing.Size(200, 120);
            this.buttonNetworkAdapterStatus.TabIndex = 5;
            this.buttonNetworkAdapterStatus.Text = "Network Adapter\r\nStatus";
            this.buttonNetworkAdapterStatus.Click += new System.EventHandler(this.buttonNetworkAdapterStatus_Click);
            // 
            // ManageNetworksView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonNetworkAdapterStatus);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonConfigureProxy);
            this.Controls.Add(this.buttonConfigureEthernetAdapter);
            this.Controls.Add(this.buttonConfigureWirelessAdapter);
            this.Controls.Add(this.buttonWirelessNetworks);
            this.Name = "ManageNetworksView";
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkButton buttonWirelessNetworks;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonConfigureWirelessAdapter;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonConfigureEthernetAdapter;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonConfigureProxy;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonNetworkAdapterStatus;

    }
}
