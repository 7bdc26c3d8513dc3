#region Using statements

using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Shell.Entities;
using Dorvodor.Prolink.Shell.Services;
using Dorvodor.Prolink.Shell.Views;
using OpenNETCF.IoC;
using IXS = Dorvodor.IQ.Xvds;

#endregion

namespace Dorvodor.Prolink.Shell.TabPages
{
	/// <summary>
	/// Displays datapoints that can be calibrated for the selected vehicle system controller.
	/// </summary>
	
	internal class CalibrationPage : SideTabPage
	{
		#region Contants and Fields

		private enum ListConfig
		{
			Category,
			Datapoint
		}
		private const int ValueColumnWidth = 140;
		private const int ScrollAreaHeight = 68;
		private const int MediumDutyEcmModuleId = 6;

		private int currentPageIndexCategories;
		private int currentPageIndexDatapoints;

		private bool programmingRequired;
		private bool canSaveCalibrations;
		private bool displayCalibrations;
		private bool displayEmptyCategories;
		private bool showProgramButton;
		private bool startingTest;

		private ListConfig listConfig;
		private IXS.Module selectedModule;
		private IXS.Category selectedCategory;
		private Dorvodor.Prolink.Controls.ToolTip toolTip;
		private readonly IConnectionService ConnectionService = RootWorkItem.Services.Get<IConnectionService>();
		private readonly GuiExtensionService GuiExtensionService = RootWorkItem.Services.Get<GuiExtensionService>();
		private readonly ISettings Settings = RootWorkItem.Services.Get<ISettings>();
		private readonly ITaskDialogService TaskDialogService = RootWorkItem.Services.Get<ITaskDialogService>();
		private readonly IXS.XvdsClient XvdsClient = RootWorkItem.Services.Get<IXS.XvdsClient>();

		#endregion

		#region Constructors

		public CalibrationPage()
		{
			InitializeComponent();

			if (CustomResourceManager.Instance.IsDefaultCulture == false)
			{
				CustomResourceManager.Instance.UpdateControls(this);
			}
		}

		#endregion

		#region Properties

		private OpenNETCF.IoC.UI.Workspace WorkspaceBody
		{
			get { return RootWorkItem.Workspaces.Get<OpenNETCF.IoC.UI.Workspace>("workspace:Body"); }
		}

		private OpenNETCF.IoC.UI.Workspace WorkspaceHeader
		{
			get { return RootWorkItem.Workspaces.Get<OpenNETCF.IoC.UI.Workspace>("workspace:Header"); }
		}

		#endregion

		/// <summary>
		/// Occurs when the Categories button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonCategories_Click(object sender, EventArgs e)
		{
			HideToolTip();
			DisplayCalibrationCategories(selectedModule);
		}

		private void buttonManageCals_Click(object sender, EventArgs e)
		{
			ApplicationController.NavigateTo("CalibrationsManager", selectedModule);
		}

		/// <summary>
		/// Occurs when the Next Page button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonNextPage_Click(object sender, EventArgs e)
		{
			calibrationList1.ScrollNextPage();
			UpdateView();
		}

		/// <summary>
		/// Occurs when the Previous Page button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonPreviousPage_Click(object sender, EventArgs e)
		{
			calibrationList1.ScrollPreviousPage();
			UpdateView();
		}

		/// <summary>
		/// Occurs when the Program button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonProgram_Click(object sender, EventArgs e)
		{
			TaskDialogService.Show(Strings.CalibrationPage_ProgrammingCalibrations);
			ThreadPool.QueueUserWorkItem(ProgramCalibrationsThread);
		}

		/// <summary>
		/// Occurs when the Scroll Down button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonScrollModules_Click(object sender, EventArgs e)
		{
			moduleList1.ScrollByPage();
			UpdateView();
		}

		private void calibrationList1_ItemActivate(object sender, EventArgs e)
		{
			ListItem item = calibrationList1.SelectedItem;

			if (item != null)
			{
				IXS.Category category = item.Tag as IXS.Category;

				if (category != null)
				{
					selectedCategory = category;
					selectedCategory.Select();
					DisplayCalibrationDatapoints(category);

					// DisplayCalibrationDatapoints switches listConfig to Datapoint only when the
					// category has datapoints. If listConfig is still Category here, nothing was
					// loaded and the category list is rebuilt.
					if (listConfig != ListConfig.Datapoint)
					{
						// The selected category is empty.
						MessageBoxEx.Show(String.Format(Strings.CategoryIsEmpty, selectedCategory.Description), MessageBoxButtons.OK, MessageBoxIcon.Information);
						calibrationList1.SelectedIndex = -1;
						selectedCategory = null;
						DisplayCalibrationCategories(selectedModule);
					}
				}
				else
				{
					IXS.Datapoint datapoint = item.Tag as IXS.Datapoint;

					if (datapoint != null)
					{
						// This stays set from the time the test is queued until OnTestEnded.
						// During that time OnDeselecting and OnDeselected skip their navigation
						// checks and event cleanup, because GuiExtensionService.TestRunning may
						// not be true yet.
						startingTest = true;
						WorkspaceHeader.Enabled = false;
						TaskView view = RootWorkItem.SmartParts.GetOrCreate<TaskView>("view:Task");
						view.BackColor = Color.DarkGray;
						view.Message = Strings.CalibrationPage_StartingCalibration;
						WorkspaceBody.Show(view);
						// The test is run off the UI thread. The task view stays visible until the
						// TestStarted handler or OnTestEnded hides it.
						ThreadPool.QueueUserWorkItem(StartTestThread, datapoint);
					}
				}
			}
		}

		/// <summary>
		/// Occurs when the calibration list is resized.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void calibrationList1_Resize(object sender, EventArgs e)
		{
			switch (listConfig)
			{
				case ListConfig.Category:
				{
					// Align the one column to the list width.
					if (this.calibrationList1.Columns.Count > 0)
					{
						this.calibrationList1.Columns[0].Width = this.calibrationList1.Width;
					}

					break;
				}

				case ListConfig.Datapoint:
				{
					// Align the first column to the list width minus the value column width.
					if (this.calibrationList1.Columns.Count > 0)
					{
						this.calibrationList1.Columns[0].Width = calibrationList1.Width - ValueColumnWidth;
					}

					break;
				}
			}
		}

		private void calibrationList1_TapAndHoldDetected(object sender, MouseEventArgs e)
		{
			if (toolTip == null)
			{
				toolTip = new Dorvodor.Prolink.Controls.ToolTip();
				toolTip.BackColor = Color.FromArgb(255, 203, 99);
				toolTip.Font = new Font("Tahoma", 14F, FontStyle.Regular);
				toolTip.TitleFont = new Font("Tahoma", 14F, FontStyle.Bold);
			}

			ListItem item = calibrationList1.GetItemAt(e.X, e.Y);

			if (item != null)
			{
				IXS.Datapoint datapoint = item.Tag as IXS.Datapoint;

				if (datapoint != null)
				{
					// For the tooltips, we need the vehicle module name and ECU ID along with the description for the title.
					this.toolTip.Title = string.Format(CustomResourceManager.Instance.Culture, "{0} - {1}", datapoint.Module.Name, datapoint.Module.EcuId);
					this.toolTip.Show(datapoint.LongDescription, this.calibrationList1, e.X, e.Y, this.Settings.ToolTipDuration);
				}
			}
		}

		/// <summary>
		/// Occurs when an item in the module list is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void moduleList1_ItemActivate(object sender, EventArgs e)
		{
			ListItem item = moduleList1.SelectedItem;

			if (item == null)
			{
				return;
			}

			IXS.Module module = item.Tag as IXS.Module;

			// Prevent postbacks when the selected module has not changed.
			if (module != null && module == selectedModule)
			{
				return;
			}

			// An existing module is selected and is different from the new selection.
			if (selectedModule != null)
			{
				// End the existing calibration.
				bool allowNavigation;
				// Switching modules first ends calibration on the current module; this can prompt
				// about unprogrammed changes.
				EndCalibration(out allowNavigation);

				if (allowNavigation)
				{
					// Reset the selected category and module.
					selectedCategory = null;
					selectedModule = null;
				}
				else
				{
					// Allow navigation was cancelled, reselect the previously selected module.
					for (int i = 0; i < moduleList1.Items.Count; i++)
					{
						IXS.Module tmpModule = moduleList1.Items[i].Tag as IXS.Module;

						if (tmpModule != null && tmpModule == selectedModule)
						{
							moduleList1.SelectedIndex = i;
							break;
						}
					}

					return;
				}
			}

			// A new module has been selected.
			if (module != null)
			{
				selectedModule = module;
				currentPageIndexCategories = 0;
				// The latch is released only by StartCalibrationThread's UI callback. Every
				// increment must be matched there, or pending disconnects stay blocked.
				ConnectionService.IncrementBlockPendingDisconnectLatch();
				TaskDialogService.Show(Strings.CalibrationPage_LoadingCalibrationData);
				ThreadPool.QueueUserWorkItem(StartCalibrationThread);
			}
		}

		private void guiExtension_TestEnding(object sender, EventArgs e)
		{
		}

		private void guiExtension_TestEnded(object sender, EventArgs e)
		{
			OnTestEnded();
		}

		private void guiExtension_TestStarting(object sender, EventArgs e)
		{
		}

		private void guiExtension_TestStarted(object sender, EventArgs e)
		{
			OpenNETCF.IoC.UI.ISmartPart taskView = RootWorkItem.SmartParts.Get("view:Task");

			if (taskView != null)
			{
				WorkspaceBody.Hide(taskView);
			}
		}

		private void OnTestEnded()
		{
			startingTest = false;
			RefreshDatapointValues();
			// SHOW_MENU reports through the ref argument whether unwritten changes now exist. The
			// header stays disabled while they do, so navigation cannot skip the prompt.
			selectedModule.RunVehicleAppCommand(IXS.VehicleAppCommand.SHOW_MENU, ref programmingRequired);
			WorkspaceHeader.Enabled = !programmingRequired;
			OpenNETCF.IoC.UI.ISmartPart taskView = RootWorkItem.SmartParts.Get("view:Task");

			if (taskView != null)
			{
				WorkspaceBody.Hide(taskView);
			}

			calibrationList1.SelectedIndex = -1;
			UpdateView();
		}

		private void AddEventHandlers()
		{
			GuiExtensionService.TestEnding += guiExtension_TestEnding;
			GuiExtensionService.TestEnded += guiExtension_TestEnded;
			GuiExtensionService.TestStarting += guiExtension_TestStarting;
			GuiExtensionService.TestStarted += guiExtension_TestStarted;
			XvdsClient.UnitTypeChanged += xvdsClient_UnitTypeChanged;
		}

		private void RemoveEventHandlers()
		{
			GuiExtensionService.TestEnding -= guiExtension_TestEnding;
			GuiExtensionService.TestEnded -= guiExtension_TestEnded;
			GuiExtensionService.TestStarting -= guiExtension_TestStarting;
			GuiExtensionService.TestStarted -= guiExtension_TestStarted;
			XvdsClient.UnitTypeChanged -= xvdsClient_UnitTypeChanged;
		}

		/// <summary>
		/// Returns a value indicating whether navigation away can occur.
		/// </summary>
		/// <returns>true if navigation away can occur; otherwise false.</returns>
		public bool AllowNavigation()
		{
			// While a test runs, navigation is always refused, with no prompt.
			if (GuiExtensionService.TestRunning)
			{
				return false;
			}

			if (moduleList1.SelectedItem == null)
			{
				return true;
			}

			// On a wireless connection this returns true without calling EndCalibration, so
			// USER_END is not sent and no prompt appears.
			if (ConnectionService.ConnectionType == ConnectionType.Wireless)
			{
				return true;
			}

			bool allowNavigation;
			// The result depends on the user's answer and on the module's USER_END reply.
			EndCalibration(out allowNavigation);
			return allowNavigation;
		}

		/// <summary>
		/// Sets the list columns and coordinates based on the list configuration.
		/// </summary>
		private void ConfigureList(ListConfig config)
		{
			// This is set before the columns are rebuilt, so a Resize raised by the Bounds change
			// below sizes columns for the new layout.
			this.listConfig = config;
			calibrationList1.BeginUpdate();
			calibrationList1.Columns.Clear();

			switch (config)
			{
				case ListConfig.Category:
				{
					// One column of equivalent to the width of the control.
					ListColumnHeader listColumnHeader1 = new ListColumnHeader();
					listColumnHeader1.Text = Strings.CalibrationPage_AvailableCategories;
					listColumnHeader1.Width = calibrationList1.Width;

					this.calibrationList1.Columns.Add(listColumnHeader1);

					// Set the coordinates for the calibration list.
					this.calibrationList1.Bounds = new Rectangle(listPanel1.DisplayRectangle.X, listPanel1.DisplayRectangle.Y, this.calibrationList1.Width, listPanel1.DisplayRectangle.Height - CalibrationPage.ScrollAreaHeight);

					// Disable Tap-and-Hold item selection actions
					this.calibrationList1.TapAndHold = false;

					break;
				}

				case ListConfig.Datapoint:
				{
					// Two columns: one for descriptions, one for values.
					ListColumnHeader listColumnHeader1 = new ListColumnHeader();
					listColumnHeader1.Text = Strings.CalibrationPage_Datapoints;
					listColumnHeader1.Width = calibrationList1.Width - ValueColumnWidth;

					ListColumnHeader listColumnHeader2 = new ListColumnHeader();
					listColumnHeader2.Text = Strings.CalibrationPage_Column2Header;
					listColumnHeader2.Width = ValueColumnWidth;

					this.calibrationList1.Columns.Add(listColumnHeader1);
					this.calibrationList1.Columns.Add(listColumnHeader2);

					// Set the coordinates for the calibration list.
					this.calibrationList1.Bounds = new System.Drawing.Rectangle(listPanel1.DisplayRectangle.X, labelCategory.Bottom, this.calibrationList1.Width, listPanel1.DisplayRectangle.Height - CalibrationPage.ScrollAreaHeight - labelCategory.Bottom);

					// Enable Tap-and-Hold item selection actions
					this.calibrationList1.TapAndHold = true;

					break;
				}
			}

			calibrationList1.EndUpdate();
		}

		/// <summary>
		/// Deselects the module, empties the list of its categories and sets fields to null.
		/// </summary>
		private void DeselectModuleListItem()
		{
			moduleList1.SelectedIndex = -1;
			calibrationList1.Items.Clear();
			selectedCategory = null;
			selectedModule = null;
		}

		/// <summary>
		/// Populates the calibrations list with categories from the selected module.
		/// </summary>
		/// <param name="module"></param>
		private void DisplayCalibrationCategories(IXS.Module module)
		{
			if (module == null)
			{
				throw new ArgumentNullException("module");
			}
			
			ConfigureList(ListConfig.Category);
			// The second argument is the inverse of the module's DISPLAY_EMPTY_CATEGORY answer,
			// which is read in StartCalibrationThread.
			var categories = module.GetCategories(IXS.CategoryType.Actuator, !displayEmptyCategories);
			calibrationList1.BeginUpdate();
			calibrationList1.Items.Clear();
			foreach (IXS.Category category in categories)
			{
				ListItem item = new ListItem(category.Description);
				item.Tag = category;
				calibrationList1.Items.Add(item);
			}

			calibrationList1.EndUpdate();

			// Categories fill whole pages; for example 23 items at 10 viewable per page gives
			// Math.Ceiling(2.3) = 3 pages. If ViewableItemCount is zero, the double division
			// yields infinity or NaN and the int cast does not give a usable page count.
			int totalPages = (int)Math.Ceiling((double)calibrationList1.Items.Count/calibrationList1.ViewableItemCount);

			// Display the last page, if necessary.
			if (currentPageIndexCategories >= totalPages)
			{
				// The number of total pages changed.
				currentPageIndexCategories = Math.Max(0, totalPages - 1);
			}

			// With the index clamped, TopIndex lands on the first item of that page; page 2 at 10
			// items per page gives TopIndex 20.
			calibrationList1.TopIndex = currentPageIndexCategories*calibrationList1.ViewableItemCount;
			UpdateView();

			// The empty-module prompt comes after UpdateView so the hidden, empty list is already
			// shown behind the message box. The module is deselected only on OK.
			if (categories.Count == 0)
			{
				if (MessageBoxEx.Show(Strings.CalibrationPage_NoCalibrationsForSelectedModule, MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
				{
					DeselectModuleListItem();
				}
			}
		}

		/// <summary>
		/// Populates the calibrations list with datapoints from the selected category.
		/// </summary>
		/// <param name="category"></param>
		private void DisplayCalibrationDatapoints(IXS.Category category)
		{
			// Get a list of all datapoints to display.
			var datapoints = category.GetDatapoints(IXS.DatapointAttributes.Value | IXS.DatapointAttributes.Variable | IXS.DatapointAttributes.ReadOnly, true, true);

			if (datapoints.Count > 0)
			{
				ConfigureList(ListConfig.Datapoint);
				calibrationList1.BeginUpdate();
				calibrationList1.Items.Clear();

				foreach (IXS.Datapoint datapoint in datapoints)
				{
					ListItem item = new ListItem(datapoint.LongDescription);

					// Read-only datapoints are listed for information but cannot be selected or
					// activated, so no test starts on them.
					if (datapoint.IsReadOnly)
					{
						item.ForeColor = SystemColors.GrayText;
						item.ActivationEnabled = false;
						item.SelectionEnabled = false;
					}

					// For module ID 6, an "N/A" value, compared case-insensitively, is shown as a
					// blank cell. RefreshDatapointValues applies the same rule and must stay in
					// step with this line.
					item.SubItems.Add((selectedModule.ModuleId == MediumDutyEcmModuleId) &&
					                  (String.Compare(datapoint.ValueWithUnit, "N/A", StringComparison.OrdinalIgnoreCase) == 0)
						                  ? String.Empty
						                  : datapoint.ValueWithUnit);
					item.Tag = datapoint;
					calibrationList1.Items.Add(item);
				}

				calibrationList1.EndUpdate();

				UpdateView();
			}
		}

		/// <summary>
		/// Concludes the currently running calibration.
		/// </summary>
		/// <param name="allowNavigation">Allows the workspace header buttons to process clicks.</param>
		private void EndCalibration(out bool allowNavigation)
		{
			bool forcedEnd = false;

			if (programmingRequired)
			{
				DialogResult result = MessageBoxEx.Show(Strings.CalibrationPage_PromptUnprogrammedCalibrations, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (result == DialogResult.Yes)
				{
					// The yes button was clicked, force exit button handling.
					programmingRequired = false;
					forcedEnd = true;
					WorkspaceHeader.Enabled = true;
				}
				else
				{
					// Prevent exit button handling.
					allowNavigation = false;
					return;
				}
            }

			if (selectedModule == null)
			{
				allowNavigation = true;
				return;
			}

			bool userEnd = false;
			// USER_END is sent even on a forced end, so the module still closes its session.
			selectedModule.RunVehicleAppCommand(IXS.VehicleAppCommand.USER_END, ref userEnd);
			allowNavigation = userEnd;

			if (forcedEnd)
			{
				allowNavigation = true;
			}
		}

		private void HideToolTip()
		{
			if (this.toolTip != null)
			{
				this.toolTip.Hide();
			}
		}

		protected override void OnDeselected(object caller, SideTabControlEventArgs e)
		{
			// Unsubscribe from events, as there's no point in listening if this page is no longer visible.
			if (!startingTest && !GuiExtensionService.TestRunning)
			{
				RemoveEventHandlers();

				foreach (IXS.Module module in this.XvdsClient.Modules)
				{
					module.RunVehicleAppCommand(IXS.VehicleAppCommand.BANNER_END);
				}
			}

			base.OnDeselected(caller, e);
		}

		protected override void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
		{
			// Do not process events during feature testing.
			if (!startingTest && !GuiExtensionService.TestRunning)
			{
				if (AllowNavigation())
				{
					// Hide the tool tip.
					HideToolTip();
				}
				else
				{
					e.Cancel = true;
				}
			}

			base.OnDeselecting(caller, e);
		}

		protected override void OnSelected(object caller, SideTabControlEventArgs e)
		{
			// Re-entry during a test skips setup, which avoids subscribing the handlers a second
			// time.
			if (!GuiExtensionService.TestRunning)
			{
				AddEventHandlers();

				foreach (IXS.Module module in this.XvdsClient.Modules)
				{
					module.RunVehicleAppCommand(IXS.VehicleAppCommand.BANNER_START);
				}

				// Refresh the module list if it's empty.
				if (moduleList1.Items.Count == 0)
				{
					RefreshModuleList();
					UpdateView();
				}

				// Re-select the last selected category (or clear selection if not available).
				if (selectedCategory != null)
				{
					selectedCategory.Select();
				}

				// Update item data based on the available data.
				switch (listConfig)
				{
					case ListConfig.Category:
					{
						// Refresh the category list, which excludes empty categories based on the stored configuration.
						if (selectedModule != null)
						{
							if (displayCalibrations)
							{
								DisplayCalibrationCategories(selectedModule);
							}
							else
							{
								DeselectModuleListItem();
							}
						}

						break;
					}
					case ListConfig.Datapoint:
					{
						RefreshDatapointValues();
						break;
					}
				}

				// Re-selecting the tab restarts the calibration session for the remembered module,
				// because OnDeselected sent BANNER_END.
				if (selectedModule != null)
				{
					// A module is selected - start calibration for new selection.
					ConnectionService.IncrementBlockPendingDisconnectLatch();
					TaskDialogService.Show(Strings.CalibrationPage_LoadingCalibrationData);
					ThreadPool.QueueUserWorkItem(StartCalibrationThread);
				}
				else
				{
					// No module selected, make sure the UI shows the right options available.
					UpdateView();
				}
			}

			base.OnSelected(caller, e);
		}

		private void ProgramCalibrationsThread(object state)
		{
			// This runs on a pool thread; the selected module was read here, not locked.
			if (selectedModule != null)
			{
				bool programmingSuccessful = false;
				IXS.XvdsResult commandResult = selectedModule.RunVehicleAppCommand(IXS.VehicleAppCommand.PROGRAM, ref programmingSuccessful);

				switch (commandResult)
				{
					case IXS.XvdsResult.Success:
					// Success and AllFailed both count as a finished attempt, and the header is
					// unlocked.
					case IXS.XvdsResult.AllFailed:
					{
						// Programming attempted once, don't try again.
						programmingRequired = false;
						break;
					}
	
					case IXS.XvdsResult.Cancel:
					{
						// Programming was cancelled; leave programming required state as is.
						break;
					}
	
					// Any other result also clears the flag, so only Cancel keeps the page locked.
					default:
					{
						// The calibrations were not programmed successfully; go back to prior state.
						programmingRequired = false;
						break;
					}
				}
	
				// Update the datapoint values if the test didn't go sour and the module selection hasn't changed.
				base.Invoke((Action)delegate
				            {
					            RefreshDatapointValues();
					            TaskDialogService.Hide();
					            WorkspaceHeader.Enabled = !programmingRequired;
					            UpdateView();
				            });
			}
		}

		private void RefreshDatapointValues()
		{
			calibrationList1.BeginUpdate();

			foreach (ListItem item in calibrationList1.Items)
			{
				IXS.Datapoint datapoint = item.Tag as IXS.Datapoint;

				if (datapoint != null)
				{
					datapoint.UpdateAttributes(IXS.DatapointAttributes.Value | IXS.DatapointAttributes.Variable);
					// SubItems[0] is the value column; the description is the item's own text.
					item.SubItems[0].Text = (selectedModule.ModuleId == MediumDutyEcmModuleId) &&
					                        (String.Compare(datapoint.ValueWithUnit, "N/A", StringComparison.OrdinalIgnoreCase) ==
					                         0)
						                        ? String.Empty
						                        : datapoint.ValueWithUnit;
				}
			}

			calibrationList1.EndUpdate();
		}

		private void RefreshModuleList()
		{
			moduleList1.BeginUpdate();
			moduleList1.Items.Clear();

			foreach (IXS.Module module in XvdsClient.Modules)
			{
				if (module.NeedsGuiSupport)
				{
					ListItem item = new ListItem();

					// Channel 0 gets no channel suffix; other channels add one to tell apart
					// modules with the same name.
					if (module.Channel == 0)
					{
						item.Text = module.ShortName + Dorvodor.CE.EnvironmentEx.NewLine + module.ApplicationName;
					}
					else
					{
						item.Text = module.ShortName + Dorvodor.CE.EnvironmentEx.NewLine + module.ApplicationName + " - " + string.Format(Strings.Channel, module.Channel);
					}

					item.Tag = module;
					moduleList1.Items.Add(item);
				}
			}

			moduleList1.EndUpdate();
		}

		/// <summary>
		/// Starts the calibration process in this xvds client.
		/// </summary>
		private void StartCalibrationThread(object state)
		{
			// Get the status of availibilty of "Calibration Prog" button.
			this.showProgramButton = false;
			selectedModule.RunVehicleAppCommand(IXS.VehicleAppCommand.USER_START, ref showProgramButton);

			// Get the availibilty status of "Save Calibration Manager" - cached for quick access in OnDeselecting.
			canSaveCalibrations = false;
			selectedModule.RunVehicleAppCommand(IXS.VehicleAppCommand.IsSavingCalibrationsSupported, ref canSaveCalibrations);

			// Get if empty categories are displayed, if the need arises.
			displayEmptyCategories = false;
			selectedModule.RunVehicleAppCommand(IXS.VehicleAppCommand.DISPLAY_EMPTY_CATEGORY, ref displayEmptyCategories);

			// Get if calibrations exist.
			displayCalibrations = false;
			selectedModule.RunVehicleAppCommand(IXS.VehicleAppCommand.DISPLAY_CAL_ALLOWED, ref displayCalibrations);

			// Update the UI.
			base.Invoke((Action)delegate
			            {
				            TaskDialogService.Hide();

				            if (displayCalibrations)
				            {
					            DisplayCalibrationCategories(selectedModule);
				            }
				            else
				            {
					            DeselectModuleListItem();
				            }

				            UpdateView();
				            // The latch is released on the UI thread after the list has been
				            // rebuilt.
				            ConnectionService.DecrementBlockPendingDisconnectLatch();
			            });
		}

		private void StartTestThread(object datapointObject)
		{
			IXS.Datapoint datapoint = datapointObject as IXS.Datapoint;

			GxArchitecture arch = GuiExtensionService.RunTest(datapoint, WorkspaceBody);
			// Old-architecture tests run synchronously inside RunTest and raise no TestEnded
			// event, so the page finishes the test itself.
			if (arch == GxArchitecture.Old)
			{
				// GuiExtensionService.TestEnded events are for async tests.
				// This one has to manually call the OnTestEnded method.

				base.Invoke((Action)delegate
				{
					OnTestEnded();
				});
			}
		}

		/// <summary>
		/// Updates the visiblity and enabled state of the HMI controls to be consistent with the current state of the page.
		/// </summary>
		private void UpdateView()
		{
			bool testRunning = GuiExtensionService.TestRunning;

			if (testRunning)
			{
				this.buttonManageCals.Enabled = false;
				this.buttonProgram.Enabled = false;
			}
			else
			{
				// Update custom save button availibility.
				this.buttonManageCals.Enabled = !programmingRequired;
				this.buttonManageCals.Visible = canSaveCalibrations && displayCalibrations;

				// Update the availibility of the program button.
				this.buttonProgram.Enabled = programmingRequired;
				// The program button is shown only when the module allows it and the list has
				// items. It is enabled only while there are pending changes.
				this.buttonProgram.Visible = calibrationList1.Items.Count > 0 ? showProgramButton : false;
			}

			// Update the page scrolling buttons.

			buttonNextPage.Enabled = calibrationList1.CanScrollNext;
			buttonPreviousPage.Enabled = calibrationList1.CanScrollPrevious;

			int totalPages = calibrationList1.TotalPages;

			// Update the name of the item category and page number.
			if (totalPages > 0)
			{
				int currentPage = 0;

				switch (listConfig)
				{
					case ListConfig.Category:
					{
						// The current page index is taken from TopIndex. Integer division gives
						// TopIndex 20 at 10 per page as index 2, shown as page 3. The index is
						// kept per mode so returning to categories restores the page.
						currentPageIndexCategories = calibrationList1.TopIndex/calibrationList1.ViewableItemCount;
						currentPage = currentPageIndexCategories + 1;
						break;
					}
					case ListConfig.Datapoint:
					{
						currentPageIndexDatapoints = calibrationList1.TopIndex/calibrationList1.ViewableItemCount;
						currentPage = currentPageIndexDatapoints + 1;
						break;
					}
				}

				labelExPage.Text = String.Format(CustomResourceManager.Instance.Culture, Strings.CalibrationPage_PageCounter, currentPage, totalPages);
			}
			else
			{
				labelExPage.Text = String.Empty;
			}

			labelCategory.Text = (selectedCategory != null) ? String.Format(" {0}", selectedCategory.Description) : String.Empty;

			// Enable / Disable list and scroll buttons as necessary.

			if (calibrationList1.Items.Count > 0)
			{
				buttonCategories.Visible = (listConfig == ListConfig.Datapoint);
				buttonNextPage.Visible = true;
				buttonPreviousPage.Visible = true;
				calibrationList1.Visible = true;
				labelCategory.Visible = (listConfig == ListConfig.Datapoint);
				labelExPage.Visible = true;
			}
			else
			{
				buttonCategories.Visible = false;
				buttonNextPage.Visible = false;
				buttonPreviousPage.Visible = false;
				calibrationList1.Visible = false;
				labelCategory.Visible = false;
				labelExPage.Visible = false;
			}

			int startIndex = moduleList1.GetNextPageStartIndex();
			int endIndex = moduleList1.GetNextPageEndIndex();
			int count = moduleList1.Items.Count;
			int pageItemCount = moduleList1.ViewableItemCount;

			// Equal start and end indexes mean the next page holds one module, so the singular
			// text is used.
			if (startIndex == endIndex)
			{
				buttonScrollModules.Text = String.Format(CustomResourceManager.Instance.Culture, Strings.CalibrationPage_ViewNextModule, startIndex, count);
			}
			else
			{
				buttonScrollModules.Text = String.Format(CustomResourceManager.Instance.Culture, Strings.CalibrationPage_ViewNextModules, startIndex, endIndex, count);
			}

			buttonScrollModules.Visible = count > pageItemCount;
		}

		private void xvdsClient_UnitTypeChanged(object sender, IXS.UnitTypeChangedEventArgs e)
		{
			// Only unit changes for the shown module reformat the values. The event may arrive off
			// the UI thread, so the update is marshalled.
			if (e.Module == selectedModule)
			{
				base.Invoke((Action)delegate
				            {
					            RefreshDatapointValues();
				            });
			}
		}

		#region IDisposable

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are attached to long-lived services; detaching them lets the page be
				// collected and stops callbacks into disposed controls.
				RemoveEventHandlers();
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationPage));
			this.moduleList1 = new Dorvodor.Prolink.Controls.CategoryList();
			this.listPanel1 = new Dorvodor.Prolink.Controls.ListPanel();
			this.labelCategory = new Dorvodor.CE.Windows.Forms.LabelEx();
			this.buttonCategories = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.buttonNextPage = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.labelExPage = new Dorvodor.CE.Windows.Forms.LabelEx();
			this.buttonPreviousPage = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.calibrationList1 = new Dorvodor.Prolink.Controls.CalibrationList();
			this.buttonManageCals = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.buttonProgram = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.buttonScrollModules = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.listPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// moduleList1
			// 
			this.moduleList1.Activation = System.Windows.Forms.ItemActivation.OneClick;
			resources.ApplyResources(this.moduleList1, "moduleList1");
			this.moduleList1.BackColor = System.Drawing.Color.White;
			this.moduleList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.moduleList1.IndicatorColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.moduleList1.ItemHeight = 80;
			this.moduleList1.Name = "moduleList1";
			this.moduleList1.ItemActivate += new System.EventHandler(this.moduleList1_ItemActivate);
			// 
			// listPanel1
			// 
			resources.ApplyResources(this.listPanel1, "listPanel1");
			this.listPanel1.BackColor = System.Drawing.Color.LightGray;
			this.listPanel1.Controls.Add(this.labelCategory);
			this.listPanel1.Controls.Add(this.buttonCategories);
			this.listPanel1.Controls.Add(this.buttonNextPage);
			this.listPanel1.Controls.Add(this.labelExPage);
			this.listPanel1.Controls.Add(this.buttonPreviousPage);
			this.listPanel1.Controls.Add(this.calibrationList1);
			this.listPanel1.DisplayArrow = true;
			this.listPanel1.Name = "listPanel1";
			this.listPanel1.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelCategory
			// 
			resources.ApplyResources(this.labelCategory, "labelCategory");
			this.labelCategory.BackColor = System.Drawing.Color.DimGray;
			this.labelCategory.ForeColor = System.Drawing.Color.White;
			this.labelCategory.Name = "labelCategory";
			// 
			// buttonCategories
			// 
			resources.ApplyResources(this.buttonCategories, "buttonCategories");
			this.buttonCategories.Name = "buttonCategories";
			this.buttonCategories.Click += new System.EventHandler(this.buttonCategories_Click);
			// 
			// buttonNextPage
			// 
			resources.ApplyResources(this.buttonNextPage, "buttonNextPage");
			this.buttonNextPage.Name = "buttonNextPage";
			this.buttonNextPage.Click += new System.EventHandler(this.buttonNextPage_Click);
			// 
			// labelExPage
			// 
			resources.ApplyResources(this.labelExPage, "labelExPage");
			this.labelExPage.BackColor = System.Drawing.Color.LightGray;
			this.labelExPage.Name = "labelExPage";
			// 
			// buttonPreviousPage
			// 
			resources.ApplyResources(this.buttonPreviousPage, "buttonPreviousPage");
			this.buttonPreviousPage.Name = "buttonPreviousPage";
			this.buttonPreviousPage.Click += new System.EventHandler(this.buttonPreviousPage_Click);
			// 
			// calibrationList1
			// 
			this.calibrationList1.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.calibrationList1.AlternateItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(214)))), ((int)(((byte)(255)))));
			resources.ApplyResources(this.calibrationList1, "calibrationList1");
			this.calibrationList1.BackColor = System.Drawing.Color.LightGray;
			this.calibrationList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.calibrationList1.ColumnHeight = 60;
			this.calibrationList1.FullRowSelect = true;
			this.calibrationList1.ItemHeight = 50;
			this.calibrationList1.Name = "calibrationList1";
			this.calibrationList1.ItemActivate += new System.EventHandler(this.calibrationList1_ItemActivate);
			this.calibrationList1.TapAndHoldDetected += new System.Windows.Forms.MouseEventHandler(this.calibrationList1_TapAndHoldDetected);
			this.calibrationList1.Resize += new System.EventHandler(this.calibrationList1_Resize);
			// 
			// buttonManageCals
			// 
			resources.ApplyResources(this.buttonManageCals, "buttonManageCals");
			this.buttonManageCals.Name = "buttonManageCals";
			this.buttonManageCals.Click += new System.EventHandler(this.buttonManageCals_Click);
			// 
			// buttonProgram
			// 
			resources.ApplyResources(this.buttonProgram, "buttonProgram");
			this.buttonProgram.Name = "buttonProgram";
			this.buttonProgram.Click += new System.EventHandler(this.buttonProgram_Click);
			// 
			// buttonScrollModules
			// 
			resources.ApplyResources(this.buttonScrollModules, "buttonScrollModules");
			this.buttonScrollModules.Name = "buttonScrollModules";
			this.buttonScrollModules.Shading = true;
			this.buttonScrollModules.Click += new System.EventHandler(this.buttonScrollModules_Click);
			// 
			// CalibrationPage
			// 
			this.Controls.Add(this.buttonManageCals);
			this.Controls.Add(this.listPanel1);
			this.Controls.Add(this.buttonProgram);
			this.Controls.Add(this.buttonScrollModules);
			this.Controls.Add(this.moduleList1);
			resources.ApplyResources(this, "$this");
			this.Name = "CalibrationPage";
			this.TabType = Dorvodor.Prolink.Controls.TabType.Neutral;
			this.listPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private Dorvodor.Prolink.Controls.CategoryList moduleList1;
		private Dorvodor.Prolink.Controls.ProlinkButton buttonScrollModules;
		private Dorvodor.Prolink.Controls.ProlinkButton buttonProgram;
		private Dorvodor.Prolink.Controls.ListPanel listPanel1;
		private Dorvodor.Prolink.Controls.CalibrationList calibrationList1;
		private Dorvodor.Prolink.Controls.ProlinkButton buttonPreviousPage;
		private Dorvodor.Prolink.Controls.ProlinkButton buttonNextPage;
		private Dorvodor.CE.Windows.Forms.LabelEx labelExPage;
		private Dorvodor.Prolink.Controls.ProlinkButton buttonManageCals;
		private Dorvodor.Prolink.Controls.ProlinkButton buttonCategories;
		private Dorvodor.CE.Windows.Forms.LabelEx labelCategory;

		#endregion

	}
}
