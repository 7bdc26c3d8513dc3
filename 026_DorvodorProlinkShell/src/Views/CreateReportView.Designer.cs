namespace Dorvodor.Prolink.Shell.Views
{
    partial class CreateReportView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnsubscribeCurrentDatapoints();
                this.checkBoxCheckedImage.Dispose();
                this.checkBoxUncheckedImage.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateReportView));
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonPrint = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelExSystemDetails = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.checkBoxExSystemDetails = new Dorvodor.CE.Windows.Forms.CheckBoxEx();
            this.labelExCalibrations = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.checkBoxExCalibrations = new Dorvodor.CE.Windows.Forms.CheckBoxEx();
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelExEvents = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.checkBoxExEvents = new Dorvodor.CE.Windows.Forms.CheckBoxEx();
            this.buttonSelectParams = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelExTripData = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.checkBoxExTripData = new Dorvodor.CE.Windows.Forms.CheckBoxEx();
            this.labelExQuickList = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.checkBoxExQuickList = new Dorvodor.CE.Windows.Forms.CheckBoxEx();
            this.labelExParameters = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.checkBoxExParameters = new Dorvodor.CE.Windows.Forms.CheckBoxEx();
            this.labelExFaults = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.checkBoxExFaults = new Dorvodor.CE.Windows.Forms.CheckBoxEx();
            this.labelExVehicleInfo = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.checkBoxExVehicleInfo = new Dorvodor.CE.Windows.Forms.CheckBoxEx();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonPrint
            // 
            resources.ApplyResources(this.buttonPrint, "buttonPrint");
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // labelExSystemDetails
            // 
            resources.ApplyResources(this.labelExSystemDetails, "labelExSystemDetails");
            this.labelExSystemDetails.Name = "labelExSystemDetails";
            this.labelExSystemDetails.Click += new System.EventHandler(this.labelExSystemDetails_Click);
            // 
            // checkBoxExSystemDetails
            // 
            resources.ApplyResources(this.checkBoxExSystemDetails, "checkBoxExSystemDetails");
            this.checkBoxExSystemDetails.FlatAppearance.BorderSize = 0;
            this.checkBoxExSystemDetails.FlatAppearance.TransparentColor = System.Drawing.Color.Magenta;
            this.checkBoxExSystemDetails.Name = "checkBoxExSystemDetails";
            this.checkBoxExSystemDetails.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelExCalibrations
            // 
            resources.ApplyResources(this.labelExCalibrations, "labelExCalibrations");
            this.labelExCalibrations.Name = "labelExCalibrations";
            this.labelExCalibrations.Click += new System.EventHandler(this.labelExCalibrations_Click);
            // 
            // checkBoxExCalibrations
            // 
            resources.ApplyResources(this.checkBoxExCalibrations, "checkBoxExCalibrations");
            this.checkBoxExCalibrations.FlatAppearance.BorderSize = 0;
            this.checkBoxExCalibrations.FlatAppearance.TransparentColor = System.Drawing.Color.Magenta;
            this.checkBoxExCalibrations.Name = "checkBoxExCalibrations";
            this.checkBoxExCalibrations.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.Name = "labelHeader";
            // 
            // labelExEvents
            // 
            resources.ApplyResources(this.labelExEvents, "labelExEvents");
            this.labelExEvents.Name = "labelExEvents";
            this.labelExEvents.Click += new System.EventHandler(this.labelExEvents_Click);
            // 
            // checkBoxExEvents
            // 
            resources.ApplyResources(this.checkBoxExEvents, "checkBoxExEvents");
            this.checkBoxExEvents.FlatAppearance.BorderSize = 0;
            this.checkBoxExEvents.FlatAppearance.TransparentColor = System.Drawing.Color.Magenta;
            this.checkBoxExEvents.Name = "checkBoxExEvents";
            this.checkBoxExEvents.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // buttonSelectParams
            // 
            resources.ApplyResources(this.buttonSelectParams, "buttonSelectParams");
            this.buttonSelectParams.Name = "buttonSelectParams";
            this.buttonSelectParams.Click += new System.EventHandler(this.buttonSelectParams_Click);
            // 
            // labelExTripData
            // 
            resources.ApplyResources(this.labelExTripData, "labelExTripData");
            this.labelExTripData.Name = "labelExTripData";
            this.labelExTripData.Click += new System.EventHandler(this.labelExTripData_Click);
            // 
            // checkBoxExTripData
            // 
            resources.ApplyResources(this.checkBoxExTripData, "checkBoxExTripData");
            this.checkBoxExTripData.FlatAppearance.BorderSize = 0;
            this.checkBoxExTripData.FlatAppearance.TransparentColor = System.Drawing.Color.Magenta;
            this.checkBoxExTripData.Name = "checkBoxExTripData";
            this.checkBoxExTripData.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelExQuickList
            // 
            resources.ApplyResources(this.labelExQuickList, "labelExQuickList");
            this.labelExQuickList.Name = "labelExQuickList";
            this.labelExQuickList.Click += new System.EventHandler(this.labelExQuickList_Click);
            // 
            // checkBoxExQuickList
            // 
            resources.ApplyResources(this.checkBoxExQuickList, "checkBoxExQuickList");
            this.checkBoxExQuickList.FlatAppearance.BorderSize = 0;
            this.checkBoxExQuickList.FlatAppearance.TransparentColor = System.Drawing.Color.Magenta;
            this.checkBoxExQuickList.Name = "checkBoxExQuickList";
            this.checkBoxExQuickList.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelExParameters
            // 
            resources.ApplyResources(this.labelExParameters, "labelExParameters");
            this.labelExParameters.Name = "labelExParameters";
            this.labelExParameters.Click += new System.EventHandler(this.labelExParameters_Click);
            // 
            // checkBoxExParameters
            // 
            resources.ApplyResources(this.checkBoxExParameters, "checkBoxExParameters");
            this.checkBoxExParameters.FlatAppearance.BorderSize = 0;
            this.checkBoxExParameters.FlatAppearance.TransparentColor = System.Drawing.Color.Magenta;
            this.checkBoxExParameters.Name = "checkBoxExParameters";
            this.checkBoxExParameters.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelExFaults
            // 
            resources.ApplyResources(this.labelExFaults, "labelExFaults");
            this.labelExFaults.Name = "labelExFaults";
            this.labelExFaults.Click += new System.EventHandler(this.labelExFaults_Click);
            // 
            // checkBoxExFaults
            // 
            resources.ApplyResources(this.checkBoxExFaults, "checkBoxExFaults");
            this.checkBoxExFaults.FlatAppearance.BorderSize = 0;
            this.checkBoxExFaults.FlatAppearance.TransparentColor = System.Drawing.Color.Magenta;
            this.checkBoxExFaults.Name = "checkBoxExFaults";
            this.checkBoxExFaults.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelExVehicleInfo
            // 
            resources.ApplyResources(this.labelExVehicleInfo, "labelExVehicleInfo");
            this.labelExVehicleInfo.Name = "labelExVehicleInfo";
            this.labelExVehicleInfo.Click += new System.EventHandler(this.labelExVehicleInfo_Click);
            // 
            // checkBoxExVehicleInfo
            // 
            resources.ApplyResources(this.checkBoxExVehicleInfo, "checkBoxExVehicleInfo");
            this.checkBoxExVehicleInfo.FlatAppearance.BorderSize = 0;
            this.checkBoxExVehicleInfo.FlatAppearance.TransparentColor = System.Drawing.Color.Magenta;
            this.checkBoxExVehicleInfo.Name = "checkBoxExVehicleInfo";
            this.checkBoxExVehicleInfo.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // CreateReportView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelExSystemDetails);
            this.Controls.Add(this.checkBoxExSystemDetails);
            this.Controls.Add(this.labelExCalibrations);
            this.Controls.Add(this.checkBoxExCalibrations);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.labelExEvents);
            this.Controls.Add(this.checkBoxExEvents);
            this.Controls.Add(this.buttonSelectParams);
            this.Controls.Add(this.labelExTripData);
            this.Controls.Add(this.checkBoxExTripData);
            this.Controls.Add(this.labelExQuickList);
            this.Controls.Add(this.checkBoxExQuickList);
            this.Controls.Add(this.labelExParameters);
            this.Controls.Add(this.checkBoxExParameters);
            this.Controls.Add(this.labelExFaults);
            this.Controls.Add(this.checkBoxExFaults);
            this.Controls.Add(this.labelExVehicleInfo);
            this.Controls.Add(this.checkBoxExVehicleInfo);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonPrint);
            this.Name = "CreateReportView";
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkButton buttonPrint;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExSystemDetails;
        private Dorvodor.CE.Windows.Forms.CheckBoxEx checkBoxExSystemDetails;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExCalibrations;
        private Dorvodor.CE.Windows.Forms.CheckBoxEx checkBoxExCalibrations;
        private System.Windows.Forms.Label labelHeader;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExEvents;
        private Dorvodor.CE.Windows.Forms.CheckBoxEx checkBoxExEvents;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonSelectParams;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExTripData;
        private Dorvodor.CE.Windows.Forms.CheckBoxEx checkBoxExTripData;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExQuickList;
        private Dorvodor.CE.Windows.Forms.CheckBoxEx checkBoxExQuickList;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExParameters;
        private Dorvodor.CE.Windows.Forms.CheckBoxEx checkBoxExParameters;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExFaults;
        private Dorvodor.CE.Windows.Forms.CheckBoxEx checkBoxExFaults;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExVehicleInfo;
        private Dorvodor.CE.Windows.Forms.CheckBoxEx checkBoxExVehicleInfo;
    }
}
