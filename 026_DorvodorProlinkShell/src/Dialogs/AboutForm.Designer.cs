using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dorvodor.CE.Device;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Shell.Dialogs
{
    internal partial class AboutForm : ProlinkDialog
    {
        private IContainer components;
        private LabelEx labelExProductName;
        private LabelEx labelExVersion;
        private LabelEx labelExCopyright;
        private LabelEx labelExUsedVirtualMem;
        private LabelEx labelExVirtual;
        private LabelEx labelExTotalPhysicalMem;
        private LabelEx labelExPhysical;
        private ProlinkButton buttonClose;
        private Timer timerRefreshMemInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timerRefreshMemInfo.Enabled = false;
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.labelExProductName = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.labelExVersion = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.labelExCopyright = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.labelExUsedVirtualMem = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.labelExVirtual = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.labelExTotalPhysicalMem = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.labelExPhysical = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.buttonClose = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.timerRefreshMemInfo = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // labelExProductName
            // 
            resources.ApplyResources(this.labelExProductName, "labelExProductName");
            this.labelExProductName.Name = "labelExProductName";
            // 
            // labelExVersion
            // 
            resources.ApplyResources(this.labelExVersion, "labelExVersion");
            this.labelExVersion.Name = "labelExVersion";
            // 
            // labelExCopyright
            // 
            resources.ApplyResources(this.labelExCopyright, "labelExCopyright");
            this.labelExCopyright.Name = "labelExCopyright";
            // 
            // labelExUsedVirtualMem
            // 
            resources.ApplyResources(this.labelExUsedVirtualMem, "labelExUsedVirtualMem");
            this.labelExUsedVirtualMem.ForeColor = System.Drawing.Color.Blue;
            this.labelExUsedVirtualMem.Name = "labelExUsedVirtualMem";
            // 
            // labelExVirtual
            // 
            resources.ApplyResources(this.labelExVirtual, "labelExVirtual");
            this.labelExVirtual.Name = "labelExVirtual";
            // 
            // labelExTotalPhysicalMem
            // 
            resources.ApplyResources(this.labelExTotalPhysicalMem, "labelExTotalPhysicalMem");
            this.labelExTotalPhysicalMem.Name = "labelExTotalPhysicalMem";
            // 
            // labelExPhysical
            // 
            resources.ApplyResources(this.labelExPhysical, "labelExPhysical");
            this.labelExPhysical.Name = "labelExPhysical";
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // timerRefreshMemInfo
            // 
            this.timerRefreshMemInfo.Interval = 1000;
            this.timerRefreshMemInfo.Tick += new System.EventHandler(this.timerRefreshMemInfo_Tick);
            // 
            // AboutForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelExUsedVirtualMem);
            this.Controls.Add(this.labelExVirtual);
            this.Controls.Add(this.labelExTotalPhysicalMem);
            this.Controls.Add(this.labelExPhysical);
            this.Controls.Add(this.labelExCopyright);
            this.Controls.Add(this.labelExVersion);
            this.Controls.Add(this.labelExProductName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AboutForm";
            this.ResumeLayout(false);

        }
    }
}
