/*
 * Shows the calibration values stored in one file for one module, as a list of descriptions and
 * values. The caller sets Module and CalibrationsPath before activation, and setting the path puts
 * the file name in the header. On the first activation a pool thread asks the module to prepare
 * the file and reads back the id of the resulting category. It then hands that category to the UI
 * thread, which fills the list. While the view is active it listens for unit-type changes on its
 * own module and rewrites the shown values.
 */
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using OpenNETCF.IoC;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Shell.Views
{
    internal class CalibrationsPreviewView : ProlinkView
    {
        /// <summary>
        /// Set on the first activation so the file is read once per view, however often it is
        /// activated again.
        /// </summary>
        private bool previewLoaded;
        private Dorvodor.IQ.Xvds.Module module;
        private string calibrationsPath;

        private IContainer components;
        private ProlinkBackButton buttonBack;
        private CalibrationList calibrationList1;
        private ListColumnHeader listColumnHeaderParam;
        private ListColumnHeader listColumnHeaderValue;
        private ListPanel listPanel1;
        private LabelEx labelHeader;

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        [ServiceDependency]
        private XvdsClient XvdsClient { get; set; }

        /// <summary>
        /// Capacity of both buffers handed to the prepare command: the path text and the bytes that
        /// receive the category id.
        /// </summary>
        private const Int32 MaxParameterLength = 1024;

        public CalibrationsPreviewView()
        {
            InitializeComponent();
            if (!CustomResourceManager.Instance.IsDefaultCulture)
                CustomResourceManager.Instance.UpdateControls(this);
        }

        public Dorvodor.IQ.Xvds.Module Module
        {
            get { return module; }
            set { module = value; }
        }

        public string CalibrationsPath
        {
            get
            {
                return calibrationsPath;
            }
            set
            {
                calibrationsPath = value;
                // The header takes only the file name, so a path ending in cal.bin shows cal.bin
                // in the title format.
                UpdateView();
            }
        }

        private void UpdateView()
        {
            string name = Path.GetFileName(calibrationsPath);
            labelHeader.Text = string.Format(Strings.CalibrationsPreview_Title, name);
        }

        private void LoadDatapoints(Category category)
        {
            var datapoints = category.GetDatapoints(DatapointAttributes.AllAttributes, true, true);

            // Batches the clear and all additions so the list repaints once at EndUpdate.
            calibrationList1.BeginUpdate();
            calibrationList1.Items.Clear();
            foreach (var datapoint in datapoints)
            {
                var item = new ListItem(datapoint.LongDescription);
                // For module id 6, a value equal to "N/A" in any letter case is shown as an empty
                // cell; otherwise the value with its unit is shown.
                item.SubItems.Add(module.ModuleId == 6 && string.Compare(datapoint.ValueWithUnit, "N/A", StringComparison.OrdinalIgnoreCase) == 0 ? string.Empty : datapoint.ValueWithUnit);
                item.Tag = datapoint;
                calibrationList1.Items.Add(item);
            }
            // Orders the rows by the ascending sort set on the list in InitializeComponent.
            calibrationList1.Sort();
            calibrationList1.EndUpdate();
        }

        public override void OnActivated()
        {
            base.OnActivated();
            if (!previewLoaded)
            {
                // Set before the work is queued, so a second activation during the read starts no
                // second read.
                previewLoaded = true;
                TaskDialogService.Show(Strings.CalibrationsPreview_ReadingCalibrations);
                ThreadPool.QueueUserWorkItem(new WaitCallback(PreviewCalibrationsThread));
            }
            // Added on every activation and removed in OnDeactivated, so the handler is attached
            // only while the view is shown.
            XvdsClient.UnitTypeChanged += XvdsClient_UnitTypeChanged;
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            XvdsClient.UnitTypeChanged -= XvdsClient_UnitTypeChanged;
        }

        private void PreviewCalibrationsThread(Object state)
        {
            bool error = false;
            byte[] catId = new byte[MaxParameterLength];
            StringBuilder path = new StringBuilder(MaxParameterLength);
            path.Append(calibrationsPath);
            module.RunVehicleAppCommand(VehicleAppCommand.PrepareCalibrations, path, catId, ref error);
            // The command's result is true when the file was prepared (as for the other
            // calibration commands), so false is the failure.
            if (!error)
            {
                // Runs on a pool thread, so the dialog is hidden through Invoke on the UI thread;
                // no list is loaded on this path.
                this.Invoke(new Action(() => TaskDialogService.Hide()));
                return;
            }
            // The first four bytes of the buffer, in the machine's byte order, form the category
            // id.
            int intValue = BitConverter.ToInt32(catId, 0);
            // Get the prepared category
            Category calibrations = module.GetCategoryById(intValue);
            this.Invoke(new Action(() => PreviewCalibrationsCallback(calibrations)));
        }

        private void PreviewCalibrationsCallback(Category category)
        {
            LoadDatapoints(category);
            // Runs after the list is filled and before the reading dialog is hidden.
            module.RunVehicleAppCommand(VehicleAppCommand.RestoreWithNewKey);
            TaskDialogService.Hide();
        }

        private void RefreshCalibrationValues()
        {
            calibrationList1.BeginUpdate();
            foreach (ListItem item in calibrationList1.Items)
            {
                var datapoint = item.Tag as Datapoint;
                if (datapoint != null)
                {
                    // Re-reads the datapoint so ValueWithUnit reflects the current unit type, then
                    // applies the same module-6 "N/A" rule as LoadDatapoints.
                    datapoint.UpdateAttributes(DatapointAttributes.AllAttributes);
                    item.SubItems[0].Text = module.ModuleId == 6 && string.Compare(datapoint.ValueWithUnit, "N/A", StringComparison.OrdinalIgnoreCase) == 0 ? string.Empty : datapoint.ValueWithUnit;
                }
            }
            calibrationList1.EndUpdate();
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void parameterList1_Resize(object sender, EventArgs e)
        {
            // The value column keeps its width and the parameter column takes the rest, e.g. a
            // 480-wide list with a 180-wide value column gives 300.
            listColumnHeaderParam.Width = calibrationList1.Width - listColumnHeaderValue.Width;
        }

        private void XvdsClient_UnitTypeChanged(object sender, UnitTypeChangedEventArgs e)
        {
            // We need to ignore this if it doesn't belong to this view
            if (e.Module != module)
                return;
            // The event may arrive off the UI thread, so the refresh is marshalled with Invoke.
            this.Invoke(new Action(() => RefreshCalibrationValues()));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handler here too, so a view disposed while still active leaves no
                // subscription on the client.
                XvdsClient.UnitTypeChanged -= XvdsClient_UnitTypeChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CalibrationsPreviewView));
            this.buttonBack = new ProlinkBackButton();
            this.calibrationList1 = new CalibrationList();
            this.listColumnHeaderParam = new ListColumnHeader();
            this.listColumnHeaderValue = new ListColumnHeader();
            this.listPanel1 = new ListPanel();
            this.labelHeader = new LabelEx();
            this.listPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
            // 
            // calibrationList1
            // 
            this.calibrationList1.AlternateItemColor = Color.FromArgb(191, 214, 255);
            resources.ApplyResources(this.calibrationList1, "calibrationList1");
            this.calibrationList1.BackColor = Color.LightGray;
            this.calibrationList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.calibrationList1.ColumnHeight = 60;
            this.calibrationList1.Columns.AddRange(new ListColumnHeader[] {
                this.listColumnHeaderParam,
                this.listColumnHeaderValue});
            this.calibrationList1.FullRowSelect = true;
            this.calibrationList1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.calibrationList1.ItemHeight = 50;
            this.calibrationList1.MultiSelect = false;
            this.calibrationList1.Name = "calibrationList1";
            this.calibrationList1.SelectedItem = null;
            this.calibrationList1.Sorting = Dorvodor.Prolink.Controls.SortOrder.Ascending;
            this.calibrationList1.VerticalScrollBar = true;
            this.calibrationList1.Resize += new EventHandler(this.parameterList1_Resize);
            // 
            // listColumnHeaderParam
            // 
            this.listColumnHeaderParam.Spring = true;
            resources.ApplyResources(this.listColumnHeaderParam, "listColumnHeaderParam");
            // 
            // listColumnHeaderValue
            // 
            resources.ApplyResources(this.listColumnHeaderValue, "listColumnHeaderValue");
            // 
            // listPanel1
            // 
            resources.ApplyResources(this.listPanel1, "listPanel1");
            this.listPanel1.BackColor = Color.LightGray;
            this.listPanel1.Controls.Add(this.calibrationList1);
            this.listPanel1.Name = "listPanel1";
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.Name = "labelHeader";
            // 
            // CalibrationsPreviewView
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.listPanel1);
            this.Controls.Add(this.buttonBack);
            this.Name = "CalibrationsPreviewView";
            this.listPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
