using System.Drawing;
using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Shell.Views
{
    partial class ConfigureDeviceView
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
            this.buttonManageNetworks = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonManagePrinters = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonSetDateTime = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonCalibrateTouchscreen = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonPerformFactoryReset = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonRegisterDevice = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.SuspendLayout();
            // 
            // buttonManageNetworks
            // 
            this.buttonManageNetworks.Location = new Point(54, 26);
            this.buttonManageNetworks.Name = "buttonManageNetworks";
            this.buttonManageNetworks.Size = new Size(200, 120);
            this.buttonManageNetworks.TabIndex = 0;
            this.buttonManageNetworks.Text = "Manage Networks";
            this.buttonManageNetworks.Click += new System.EventHandler(this.buttonManageNetworks_Click);
            // 
            // buttonManagePrinters
            // 
            this.buttonManagePrinters.Location = new Point(300, 26);
            this.buttonManagePrinters.Name = "buttonManagePrinters";
            this.buttonManagePrinters.Size = new Size(200, 120);
            this.buttonManagePrinters.TabIndex = 1;
            this.buttonManagePrinters.Text = "Manage Printers";
            this.buttonManagePrinters.Click += new System.EventHandler(this.buttonManagePrinters_Click);
            // 
            // buttonSetDateTime
            // 
            this.buttonSetDateTime.Location = new Point(546, 26);
            this.buttonSetDateTime.Name = "buttonSetDateTime";
            this.buttonSetDateTime.Size = new Size(200, 120);
            this.buttonSetDateTime.TabIndex = 2;
            this.buttonSetDateTime.Text = "Set Date/Time";
            this.buttonSetDateTime.Click += new System.EventHandler(this.buttonSetDateTime_Click);
            // 
            // buttonCalibrateTouchscreen
            // 
            this.buttonCalibrateTouchscreen.Location = new Point(54, 180);
            this.buttonCalibrateTouchscreen.Name = "buttonCalibrateTouchscreen";
            this.buttonCalibrateTouchscreen.Size = new Size(200, 120);
            this.buttonCalibrateTouchscreen.TabIndex = 3;
            this.buttonCalibrateTouchscreen.Text = "Calibrate Touchscreen";
            this.buttonCalibrateTouchscreen.Click += new System.EventHandler(this.buttonCalibrateTouchscreen_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(48, 48);
            this.buttonBack.TabIndex = 6;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonPerformFactoryReset
            // 
            this.buttonPerformFactoryReset.Location = new Point(546, 180);
            this.buttonPerformFactoryReset.Name = "buttonPerformFactoryReset";
            this.buttonPerformFactoryReset.Size = new Size(200, 120);
            this.buttonPerformFactoryReset.TabIndex = 4;
            this.buttonPerformFactoryReset.Text = "Perform Factory Reset";
            this.buttonPerformFactoryReset.Click += new System.EventHandler(this.buttonPerformFactoryReset_Click);
            // 
            // buttonRegisterDevice
            // 
            this.buttonRegisterDevice.Location = new Point(300, 180);
            this.buttonRegisterDevice.Name = "buttonRegisterDevice";
            this.buttonRegisterDevice.Size = new Size(200, 120);
            this.buttonRegisterDevice.TabIndex = 5;
            this.buttonRegisterDevice.Text = "Register Device";
            this.buttonRegisterDevice.Click += new System.EventHandler(this.buttonRegisterDevice_Click);
            // 
            // ConfigureDeviceView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(buttonRegisterDevice);
            this.Controls.Add(buttonPerformFactoryReset);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonCalibrateTouchscreen);
            this.Controls.Add(this.buttonSetDateTime);
            this.Controls.Add(this.buttonManagePrinters);
            this.Controls.Add(this.buttonManageNetworks);
            this.Name = "ConfigureDeviceView";
            this.ResumeLayout(false);
        }

        #endregion

        private ProlinkButton buttonManageNetworks;
        private ProlinkButton buttonManagePrinters;
        private ProlinkButton buttonSetDateTime;
        private ProlinkButton buttonCalibrateTouchscreen;
        private ProlinkBackButton buttonBack;
        private ProlinkButton buttonPerformFactoryReset;
        private ProlinkButton buttonRegisterDevice;
    }
}
