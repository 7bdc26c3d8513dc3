using Dorvodor.Prolink.Controls;
namespace Dorvodor.Prolink.Shell.Views
{
    partial class SystemDetailsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.labelHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.prolinkApplicationList = new Dorvodor.Prolink.Controls.ProlinkList();
            this.labelInstalledApplications = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelBundleVersion = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelBundleVersionHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelRegistryVersion = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelRegistryVersionHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelFirmwareVersion = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelFirmwareVersionHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelBootloaderVersion = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelBootloaderVersionHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOsVersion = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOsVersionHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelProductId = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelProductIdHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelSerialNumber = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelSerialNumberHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCableId = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCableIdHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrgName = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrgNameHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrgReference = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrgReferenceHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelDeviceNickname = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelDeviceNicknameHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelBundleNumber = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelBundleNumberHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeader.Location = new System.Drawing.Point(40, 60);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(744, 24);
            this.labelHeader.TabIndex = 23;
            this.labelHeader.Text = "System Details";
            // 
            // prolinkApplicationList
            // 
            this.prolinkApplicationList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.prolinkApplicationList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.prolinkApplicationList.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.prolinkApplicationList.Font = new System.Drawing.Font("Tahoma", 10F);
            this.prolinkApplicationList.HeaderFont = new System.Drawing.Font("Tahoma", 10F);
            this.prolinkApplicationList.Location = new System.Drawing.Point(440, 120);
            this.prolinkApplicationList.Name = "prolinkApplicationList";
            this.prolinkApplicationList.Size = new System.Drawing.Size(340, 350);
            this.prolinkApplicationList.TabIndex = 0;
            this.prolinkApplicationList.ValueMember = null;
            // 
            // labelInstalledApplications
            // 
            this.labelInstalledApplications.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInstalledApplications.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInstalledApplications.Location = new System.Drawing.Point(440, 100);
            this.labelInstalledApplications.Name = "labelInstalledApplications";
            this.labelInstalledApplications.Size = new System.Drawing.Size(340, 18);
            this.labelInstalledApplications.TabIndex = 8;
            this.labelInstalledApplications.Text = "Installed Applications:";
            // 
            // labelBundleVersion
            // 
            this.labelBundleVersion.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBundleVersion.Location = new System.Drawing.Point(206, 232);
            this.labelBundleVersion.Name = "labelBundleVersion";
            this.labelBundleVersion.Size = new System.Drawing.Size(200, 18);
            this.labelBundleVersion.TabIndex = 9;
            // 
            // labelBundleVersionHeader
            // 
            this.labelBundleVersionHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBundleVersionHeader.Location = new System.Drawing.Point(60, 232);
            this.labelBundleVersionHeader.Name = "labelBundleVersionHeader";
            this.labelBundleVersionHeader.Size = new System.Drawing.Size(140, 18);
            this.labelBundleVersionHeader.TabIndex = 10;
            this.labelBundleVersionHeader.Text = "Bundle Version:";
            // 
            // labelRegistryVersion
            // 
            this.labelRegistryVersion.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRegistryVersion.Location = new System.Drawing.Point(206, 342);
            this.labelRegistryVersion.Name = "labelRegistryVersion";
            this.labelRegistryVersion.Size = new System.Drawing.Size(200, 18);
            this.labelRegistryVersion.TabIndex = 11;
            // 
            // labelRegistryVersionHeader
            // 
            this.labelRegistryVersionHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRegistryVersionHeader.Location = new System.Drawing.Point(60, 342);
            this.labelRegistryVersionHeader.Name = "labelRegistryVersionHeader";
            this.labelRegistryVersionHeader.Size = new System.Drawing.Size(140, 18);
            this.labelRegistryVersionHeader.TabIndex = 12;
            this.labelRegistryVersionHeader.Text = "Registry Version:";
            // 
            // labelFirmwareVersion
            // 
            this.labelFirmwareVersion.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFirmwareVersion.Location = new System.Drawing.Point(206, 320);
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            this.labelFirmwareVersion.Size = new System.Drawing.Size(200, 18);
            this.labelFirmwareVersion.TabIndex = 13;
            // 
            // labelFirmwareVersionHeader
            // 
            this.labelFirmwareVersionHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFirmwareVersionHeader.Location = new System.Drawing.Point(60, 320);
            this.labelFirmwareVersionHeader.Name = "labelFirmwareVersionHeader";
            this.labelFirmwareVersionHeader.Size = new System.Drawing.Size(140, 18);
            this.labelFirmwareVersionHeader.TabIndex = 14;
            this.labelFirmwareVersionHeader.Text = "Firmware Version:";
            // 
            // labelBootloaderVersion
            // 
            this.labelBootloaderVersion.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBootloaderVersion.Location = new System.Drawing.Point(206, 298);
            this.labelBootloaderVersion.Name = "labelBootloaderVersion";
            this.labelBootloaderVersion.Size = new System.Drawing.Size(200, 18);
            this.labelBootloaderVersion.TabIndex = 15;
            // 
            // labelBootloaderVersionHeader
            // 
            this.labelBootloaderVersionHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBootloaderVersionHeader.Location = new System.Drawing.Point(60, 298);
            this.labelBootloaderVersionHeader.Name = "labelBootloaderVersionHeader";
            this.labelBootloaderVersionHeader.Size = new System.Drawing.Size(140, 18);
            this.labelBootloaderVersionHeader.TabIndex = 16;
            this.labelBootloaderVersionHeader.Text = "Bootloader Version:";
            // 
            // labelOsVersion
            // 
            this.labelOsVersion.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOsVersion.Location = new System.Drawing.Point(206, 276);
            this.labelOsVersion.Name = "labelOsVersion";
            this.labelOsVersion.Size = new System.Drawing.Size(200, 18);
            this.labelOsVersion.TabIndex = 17;
            // 
            // labelOsVersionHeader
            // 
            this.labelOsVersionHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOsVersionHeader.Location = new System.Drawing.Point(60, 276);
            this.labelOsVersionHeader.Name = "labelOsVersionHeader";
            this.labelOsVersionHeader.Size = new System.Drawing.Size(140, 18);
            this.labelOsVersionHeader.TabIndex = 18;
            this.labelOsVersionHeader.Text = "OS Version:";
            // 
            // labelProductId
            // 
            this.labelProductId.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProductId.Location = new System.Drawing.Point(206, 188);
            this.labelProductId.Name = "labelProductId";
            this.labelProductId.Size = new System.Drawing.Size(200, 18);
            this.labelProductId.TabIndex = 19;
            // 
            // labelProductIdHeader
            // 
            this.labelProductIdHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProductIdHeader.Location = new System.Drawing.Point(60, 188);
            this.labelProductIdHeader.Name = "labelProductIdHeader";
            this.labelProductIdHeader.Size = new System.Drawing.Size(140, 18);
            this.labelProductIdHeader.TabIndex = 20;
            this.labelProductIdHeader.Text = "Product ID:";
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSerialNumber.Location = new System.Drawing.Point(206, 166);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(200, 18);
            this.labelSerialNumber.TabIndex = 21;
            // 
            // labelSerialNumberHeader
            // 
            this.labelSerialNumberHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSerialNumberHeader.Location = new System.Drawing.Point(60, 166);
            this.labelSerialNumberHeader.Name = "labelSerialNumberHeader";
            this.labelSerialNumberHeader.Size = new System.Drawing.Size(140, 18);
            this.labelSerialNumberHeader.TabIndex = 22;
            this.labelSerialNumberHeader.Text = "Serial Number:";
            // 
            // labelCableId
            // 
            this.labelCableId.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCableId.Location = new System.Drawing.Point(206, 254);
            this.labelCableId.Name = "labelCableId";
            this.labelCableId.Size = new System.Drawing.Size(200, 18);
            this.labelCableId.TabIndex = 6;
            // 
            // labelCableIdHeader
            // 
            this.labelCableIdHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCableIdHeader.Location = new System.Drawing.Point(60, 254);
            this.labelCableIdHeader.Name = "labelCableIdHeader";
            this.labelCableIdHeader.Size = new System.Drawing.Size(140, 18);
            this.labelCableIdHeader.TabIndex = 7;
            this.labelCableIdHeader.Text = "Cable ID:";
            // 
            // labelOrgName
            // 
            this.labelOrgName.AutoEllipsis = true;
            this.labelOrgName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOrgName.Location = new System.Drawing.Point(206, 100);
            this.labelOrgName.Name = "labelOrgName";
            this.labelOrgName.Size = new System.Drawing.Size(200, 18);
            this.labelOrgName.TabIndex = 4;
            // 
            // labelOrgNameHeader
            // 
            this.labelOrgNameHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOrgNameHeader.Location = new System.Drawing.Point(60, 100);
            this.labelOrgNameHeader.Name = "labelOrgNameHeader";
            this.labelOrgNameHeader.Size = new System.Drawing.Size(140, 18);
            this.labelOrgNameHeader.TabIndex = 5;
            this.labelOrgNameHeader.Text = "Org Name:";
            // 
            // labelOrgReference
            // 
            this.labelOrgReference.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOrgReference.Location = new System.Drawing.Point(206, 122);
            this.labelOrgReference.Name = "labelOrgReference";
            this.labelOrgReference.Size = new System.Drawing.Size(200, 18);
            this.labelOrgReference.TabIndex = 2;
            // 
            // labelOrgReferenceHeader
            // 
            this.labelOrgReferenceHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOrgReferenceHeader.Location = new System.Drawing.Point(60, 122);
            this.labelOrgReferenceHeader.Name = "labelOrgReferenceHeader";
            this.labelOrgReferenceHeader.Size = new System.Drawing.Size(140, 18);
            this.labelOrgReferenceHeader.TabIndex = 3;
            this.labelOrgReferenceHeader.Text = "Org Reference:";
            // 
            // labelDeviceNickname
            // 
            this.labelDeviceNickname.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDeviceNickname.Location = new System.Drawing.Point(206, 144);
            this.labelDeviceNickname.Name = "labelDeviceNickname";
            this.labelDeviceNickname.Size = new System.Drawing.Size(200, 18);
            this.labelDeviceNickname.TabIndex = 0;
            // 
            // labelDeviceNicknameHeader
            // 
            this.labelDeviceNicknameHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDeviceNicknameHeader.Location = new System.Drawing.Point(60, 144);
            this.labelDeviceNicknameHeader.Name = "labelDeviceNicknameHeader";
            this.labelDeviceNicknameHeader.Size = new System.Drawing.Size(140, 18);
            this.labelDeviceNicknameHeader.TabIndex = 1;
            this.labelDeviceNicknameHeader.Text = "Device Nickname:";
            // 
            // labelBundleNumber
            // 
            this.labelBundleNumber.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBundleNumber.Location = new System.Drawing.Point(206, 210);
            this.labelBundleNumber.Name = "labelBundleNumber";
            this.labelBundleNumber.Size = new System.Drawing.Size(200, 18);
            this.labelBundleNumber.TabIndex = 24;
            // 
            // labelBundleNumberHeader
            // 
            this.labelBundleNumberHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBundleNumberHeader.Location = new System.Drawing.Point(60, 210);
            this.labelBundleNumberHeader.Name = "labelBundleNumberHeader";
            this.labelBundleNumberHeader.Size = new System.Drawing.Size(140, 18);
            this.labelBundleNumberHeader.TabIndex = 25;
            this.labelBundleNumberHeader.Text = "Bundle Number:";
            // 
            // SystemDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelBundleNumber);
            this.Controls.Add(this.labelBundleNumberHeader);
            this.Controls.Add(this.labelDeviceNickname);
            this.Controls.Add(this.labelDeviceNicknameHeader);
            this.Controls.Add(this.labelOrgReference);
            this.Controls.Add(this.labelOrgReferenceHeader);
            this.Controls.Add(this.labelOrgName);
            this.Controls.Add(this.labelOrgNameHeader);
            this.Controls.Add(this.labelCableId);
            this.Controls.Add(this.labelCableIdHeader);
            this.Controls.Add(this.labelInstalledApplications);
            this.Controls.Add(this.labelBundleVersion);
            this.Controls.Add(this.labelBundleVersionHeader);
            this.Controls.Add(this.labelRegistryVersion);
            this.Controls.Add(this.labelRegistryVersionHeader);
            this.Controls.Add(this.labelFirmwareVersion);
            this.Controls.Add(this.labelFirmwareVersionHeader);
            this.Controls.Add(this.labelBootloaderVersion);
            this.Controls.Add(this.labelBootloaderVersionHeader);
            this.Controls.Add(this.labelOsVersion);
            this.Controls.Add(this.labelOsVersionHeader);
            this.Controls.Add(this.labelProductId);
            this.Controls.Add(this.labelProductIdHeader);
            this.Controls.Add(this.labelSerialNumber);
            this.Controls.Add(this.labelSerialNumberHeader);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.prolinkApplicationList);
            this.Name = "SystemDetailsView";
            this.ResumeLayout(false);

        }

        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelHeader;
        private Dorvodor.Prolink.Controls.ProlinkList prolinkApplicationList;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelBundleVersion;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelBundleVersionHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelRegistryVersion;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelRegistryVersionHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelFirmwareVersion;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelFirmwareVersionHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelBootloaderVersion;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelBootloaderVersionHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOsVersion;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOsVersionHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelProductId;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelProductIdHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelSerialNumber;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelSerialNumberHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelInstalledApplications;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCableId;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCableIdHeader;
        private ProlinkLabel labelOrgName;
        private ProlinkLabel labelOrgNameHeader;
        private ProlinkLabel labelOrgReference;
        private ProlinkLabel labelOrgReferenceHeader;
        private ProlinkLabel labelDeviceNickname;
        private ProlinkLabel labelDeviceNicknameHeader;
        private ProlinkLabel labelBundleNumber;
        private ProlinkLabel labelBundleNumberHeader;
        #endregion
    }
}
