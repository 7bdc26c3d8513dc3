using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;

using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Shell.Entities;

using OpenNETCF.IoC;

using Size = System.Drawing.Size;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// View for managing calibrations.
    /// </summary>
    internal class CalibrationsManagerView : ProlinkView
    {
        /// <summary>
        /// Save is refused once the calibrations folder already holds this many files with the
        /// calibration extension. The count is taken when Save is clicked, so files placed there by
        /// other means also count.
        /// </summary>
        private const int MaxCalibrationFiles = 10;
        /// <summary>
        /// Capacity of the buffer that the vehicle app fills with the calibrations folder path.
        /// </summary>
        private const int MaxPathLength = 260;
        /// <summary>
        /// Capacity of the in/out buffer for the load commands. The vehicle app writes status or
        /// failure text back into the same buffer.
        /// </summary>
        private const int MaxParameterLength = 1024;
        private const string CalibrationFileExtension = ".cal";

        private IContainer components;
        private ProlinkButton buttonSave;
        private ProlinkBackButton buttonBack;
        private ProlinkButton buttonPreview;
        private ProlinkButton buttonLoad;
        private ProlinkButton buttonDelete;
        private LabelEx labelHeader;
        private ProlinkFileList fileList1;

        private string calibrationsPath;
        private FileItem fileItem;
        private Module module;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dorvodor.Prolink.Shell.Views.CalibrationsManagerView));
            this.buttonSave = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonPreview = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonLoad = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonDelete = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelHeader = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.fileList1 = new Dorvodor.Prolink.Controls.ProlinkFileList();
            this.SuspendLayout();
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonPreview
            // 
            resources.ApplyResources(this.buttonPreview, "buttonPreview");
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // buttonLoad
            // 
            resources.ApplyResources(this.buttonLoad, "buttonLoad");
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.Name = "labelHeader";
            // 
            // fileList1
            // 
            this.fileList1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fileList1.InitialDirectory = "\\";
            resources.ApplyResources(this.fileList1, "fileList1");
            this.fileList1.Name = "fileList1";
            this.fileList1.SearchPattern = "*";
            this.fileList1.FileItemsLoaded += new System.EventHandler(this.fileList1_FileItemsLoaded);
            this.fileList1.FileItemSelected += new Dorvodor.Prolink.Controls.FileItemEventHandler(this.fileList1_FileItemSelected);
            // 
            // CalibrationsManagerView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.fileList1);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.buttonPreview);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "CalibrationsManagerView";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationsManagerView"/> class.
        /// </summary>
        public CalibrationsManagerView()
        {
            this.InitializeComponent();

            // Controls are relocalized only for a non-default culture. Otherwise the designer
            // resources stay as applied.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }
        }

        /// <summary>
        /// Gets or sets the task dialog service.
        /// </summary>
        /// <value>The task dialog service.</value>
        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Gets or sets the module for the view.
        /// </summary>
        /// <value>The module.</value>
        public Module Module
        {
            get { return this.module; }
            set
            {
                this.module = value;
                // Assigning a module refreshes the header, which is built from the module's
                // application name, and the button states.
                this.UpdateView();
            }
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        private void UpdateView()
        {
            this.labelHeader.Text = string.Format(CustomResourceManager.Instance.Culture, Strings.CalibrationsManager_Title, this.module.ApplicationName);

            // Delete, Load and Preview need a selected item that is not a directory. With nothing
            // selected, all three are disabled.
            this.buttonDelete.Enabled = (this.fileItem != null) && !this.fileItem.IsDirectory;
            this.buttonLoad.Enabled = (this.fileItem != null) && !this.fileItem.IsDirectory;
            this.buttonPreview.Enabled = (this.fileItem != null) && !this.fileItem.IsDirectory;
        }

        /// <summary>
        /// Called when view has been activated.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            // Retrieve the path to the calibrations folder
            StringBuilder path = new StringBuilder(MaxPathLength);
            // The folder path is asked for on every activation, so a change in the vehicle app's
            // folder shows up the next time the view is shown.
            this.module.RunVehicleAppCommand(VehicleAppCommand.GetCalibrationPath, path);
            this.calibrationsPath = path.ToString();

            // Load the calibration files
            if (Directory.Exists(this.calibrationsPath))
            {
                this.fileList1.InitialDirectory = this.calibrationsPath;
                this.fileList1.SearchPattern = "*" + CalibrationsManagerView.CalibrationFileExtension;
                this.fileList1.LoadFiles();
            }
        }

        /// <summary>
        /// Loads the calibrations.
        /// </summary>
        /// <param name="path">The path.</param>
        private void LoadCalibrations(string path)
        {
            // First see if we can load the calibrations
            bool result = false;
            StringBuilder ioParam = new StringBuilder(MaxParameterLength);
            // This check runs on the UI thread before any wait dialog appears. On refusal, the
            // vehicle app may leave a reason in ioParam, which is shown only when it is non-empty.
            this.module.RunVehicleAppCommand(VehicleAppCommand.CanLoadCalibrationFile, ioParam, ref result);

            if (result)
            {
                // Show the wait message
                this.TaskDialogService.Show(Strings.CalibrationsManager_LoadingCalibrations);

                // Do the work in a thread
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.LoadCalibrationsThread), path);
            }
            else
            {
                if (ioParam.Length > 0)
                {
                    // Display the failure message
                    MessageBoxEx.Show(ioParam.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Loads the calibrations thread.
        /// </summary>
        /// <param name="state">The state.</param>
        private void LoadCalibrationsThread(object state)
        {
            // Load the calibration file
            bool ioResult = false;
            StringBuilder ioParam = new StringBuilder(MaxParameterLength);
            string filePath = (string)state;
            // The file path goes in through the buffer that the command overwrites with status
            // text. The text read back after the call is what the user sees.
            ioParam.Append(filePath);

            // Execute Command 
            this.module.RunVehicleAppCommand(VehicleAppCommand.LoadCalibrationFile, ioParam, ref ioResult);

            // Invoke returns to the UI thread, which owns the wait dialog and message boxes. It
            // blocks this worker until the callback returns.
            this.Invoke((Action)(() => this.LoadCalibrationsCallback(ioResult, ioParam.ToString())));
        }

        /// <summary>
        /// Loads the calibrations callback.
        /// </summary>
        /// <param name="result">if set to <c>true</c> [result].</param>
        /// <param name="statusText">The status text.</param>
        private void LoadCalibrationsCallback(bool result, string statusText)
        {
            // Hide the wait dialog
            this.TaskDialogService.Hide();
            // The vehicle app's own text is shown either way, and only the icon reflects pass or
            // fail.
            MessageBoxIcon icon = result ? MessageBoxIcon.Information : MessageBoxIcon.Error;
            MessageBoxEx.Show(statusText, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// Saves the calibrations.
        /// </summary>
        private void SaveCalibrations()
        {
            // The extension is substituted into the filter text with invariant culture,
            // independent of the UI culture.
            string filter = string.Format(CultureInfo.InvariantCulture, Strings.CalibrationsManager_SaveFilter, CalibrationFileExtension);

            using (ProlinkSaveFileDialog dialog = new ProlinkSaveFileDialog())
            {
                
                // The selected file's name is suggested. When nothing is selected, the name is
                // empty.
                dialog.FileName = this.fileItem != null ? this.fileItem.DisplayName : string.Empty;
                dialog.Filter = filter;
                dialog.FilterIndex = 0;
                dialog.InitialDirectory = this.calibrationsPath;
                dialog.Title = Strings.CalibrationsManager_SaveTitle;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Show the wait message
                    this.TaskDialogService.Show(Strings.CalibrationsManager_SavingCalibrations);

                    // Do the work in a thread
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.SaveCalibrationsThread), dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Saves the calibrations thread.
        /// </summary>
        /// <param name="state">The state.</param>
        private void SaveCalibrationsThread(object state)
        {
            // Save the calibrations
            string path = (string)state;
            bool ioResult = false;
            // Here the buffer's initial capacity comes from the path itself rather than from
            // MaxParameterLength.
            StringBuilder ioParam = new StringBuilder(path);

            this.module.RunVehicleAppCommand(VehicleAppCommand.SaveCalibrationsToFile, ioParam, ref ioResult);

            // Only pass or fail comes back from a save. The messages shown are fixed strings,
            // unlike the load path.
            this.Invoke((Action)(() => this.SaveCalibrationsCallback(ioResult)));
        }

        /// <summary>
        /// Saves the calibrations callback.
        /// </summary>
        /// <param name="result">if set to <c>true</c> [result].</param>
        private void SaveCalibrationsCallback(bool result)
        {
            this.TaskDialogService.Hide();

            if (result)
            {
                // Reload the files
                this.fileList1.LoadFiles();

                // Display the success message
                MessageBoxEx.Show(Strings.CalibrationsManager_SavePass, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Display the failure message
                MessageBoxEx.Show(Strings.CalibrationsManager_SaveFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the back button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        /// <summary>
        /// Handles the delete button click event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Prompt the user to delete the file
            if (this.fileItem != null)
            {
                string message = string.Format(CustomResourceManager.Instance.Culture, Strings.CalibrationsManager_PromptDelete, this.fileItem.DisplayName);
                DialogResult result = MessageBoxEx.Show(message, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // Delete the file
                    File.Delete(this.fileItem.FullName);
                    // The selection is cleared before the reload, so nothing refers to the deleted
                    // file while the list refreshes.
                    this.fileItem = null;

                    // Reload the file list
                    this.fileList1.LoadFiles();
                }
            }
        }

        /// <summary>
        /// Called when the When the user clicks the load button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            // Prompt the user to load the calibrations
            DialogResult result = MessageBoxEx.Show(Strings.CalibrationsManager_PromptLoad, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                this.LoadCalibrations(this.fileItem.FullName);
            }
        }

        /// <summary>
        /// Handles the click event of the preview button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            CalibrationsPreviewSettings settings = new CalibrationsPreviewSettings(this.module, this.fileItem.FullName);
            ApplicationController.NavigateTo("CalibrationsPreview", settings);
        }

        /// <summary>
        /// Called when the When the user clicks to save the calibration.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // When the calibrations folder does not exist, Save does nothing and shows no message.
            if (Directory.Exists(this.calibrationsPath))
            {
                string searchPattern = "*" + CalibrationsManagerView.CalibrationFileExtension;
                var existingFiles = Directory.GetFiles(this.calibrationsPath, searchPattern);

                // With 9 files present a save goes ahead, making 10. With 10 present it is
                // refused, even if the chosen name would overwrite an existing file.
                if (existingFiles.Length >= MaxCalibrationFiles)
                {
                    // Display the failure message
                    MessageBoxEx.Show(Strings.CalibrationsManager_FileLimitReached, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    this.SaveCalibrations();
                }
            }
        }

        /// <summary>
        /// Handles the FileItemSelected event of the fileList1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Dorvodor.Prolink.Controls.FileItemEventArgs"/> instance containing the event data.</param>
        private void fileList1_FileItemSelected(object sender, FileItemEventArgs e)
        {
            // A directory can be selected. UpdateView then keeps the file actions disabled.
            this.fileItem = e.FileItem;
            this.UpdateView();
        }

        /// <summary>
        /// Handles the FileItemsLoaded event of the fileList1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void fileList1_FileItemsLoaded(object sender, EventArgs e)
        {
            // Every reload drops the selection, so the file actions stay disabled until the user
            // picks again.
            this.fileItem = null;
            this.UpdateView();
        }
    }
}
