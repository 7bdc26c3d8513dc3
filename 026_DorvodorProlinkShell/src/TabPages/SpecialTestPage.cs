/*
 * Runs special tests for vehicle modules: a module list sits beside one paged list that shows
 * either a module's test categories or its test datapoints. Tapping a module sends it an
 * activation command and fills the paged list, tapping a category opens its datapoints, and
 * tapping a datapoint hands the test to GuiExtensionService on a pool thread behind a task view.
 * ConfigureList, the Display methods and UpdateListControls share listConfig, the selections and
 * uniqueCategoryNames, so a list is configured and filled before its pager is refreshed. Tab
 * selection attaches test events and turns each module's specific configuration on, and
 * deselection reverses both.
 */
namespace Dorvodor.Prolink.Shell.TabPages
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Threading;

    using Dorvodor.CE;
    using Dorvodor.CE.Windows.Forms;
    using Dorvodor.IQ.Common;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Controls;
    using Strings = Dorvodor.Prolink.Common.Strings;
    using Dorvodor.Prolink.Infrastructure.Services;
    using Dorvodor.Prolink.Shell.Entities;
    using Dorvodor.Prolink.Shell.Services;
    using Dorvodor.Prolink.Shell.Views;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;

    internal class SpecialTestPage : SideTabPage
    {
        /// <summary>
        /// Height in pixels kept free below the paged list for the previous and next buttons and
        /// the page label; ConfigureList takes it off the panel height in every layout.
        /// </summary>
        private const int ScrollAreaHeight = 68;

        /// <summary>
        /// The services are resolved from the root container once, when the page is constructed,
        /// and kept for the page's lifetime.
        /// </summary>
        private readonly IConnectionService ConnectionService = RootWorkItem.Services.Get<IConnectionService>();
        private readonly GuiExtensionService GuiExtensionService = RootWorkItem.Services.Get<GuiExtensionService>();
        private readonly ISettings Settings = RootWorkItem.Services.Get<ISettings>();

        private readonly XvdsClient XvdsClient = RootWorkItem.Services.Get<XvdsClient>();

        /// <summary>
        /// Zero-based page index of the category list, saved by UpdateListControls and used by
        /// DisplaySpecialTestCategories to reopen the same page after the user returns from a
        /// category's datapoints.
        /// </summary>
        private int currentPageCategories;
        private int currentPageDatapoints;
        /// <summary>
        /// Count of distinct category descriptions for the selected module; a value of 1 makes the
        /// page skip the category level and list datapoints directly, and values above 1 show the
        /// back-to-categories button and category label.
        /// </summary>
        private int uniqueCategoryNames;

        /// <summary>
        /// Starts true and turns false for this page instance once the user ticks "do not show
        /// again" on the caution dialog and confirms it.
        /// </summary>
        private bool showCaution;

        /// <summary>
        /// Tells which layout the paged list currently has; being an enum field it starts as
        /// Category before any list has been configured.
        /// </summary>
        private ListConfig listConfig;

        private Module selectedModule;
        private Category selectedCategory;

        private Dorvodor.Prolink.Controls.ToolTip toolTip;

        private System.ComponentModel.IContainer components;
        private Dorvodor.Prolink.Controls.CategoryList moduleList1;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonScrollModules;
        private Dorvodor.Prolink.Controls.CalibrationList calibrationList1;
        private Dorvodor.Prolink.Controls.ListPanel listPanel1;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonPreviousPage;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonNextPage;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExPage;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonCategories;
        private Dorvodor.Prolink.Controls.GradientLabel gradientLabelCategory;

        /// <summary>
        /// The two layouts of the paged list: a list of categories, or a list of datapoints that
        /// can be tapped to start a test.
        /// </summary>
        private enum ListConfig
        {
            Category,
            Datapoint
        }

        public SpecialTestPage()
        {
            this.InitializeComponent();

            // Only non-default cultures need the controls' text replaced after the designer has
            // applied the default resources.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }

            this.showCaution = true;
        }

        private Workspace WorkspaceBody
        {
            get
            {
                // Looked up by name on every access rather than cached, so each caller gets
                // whatever workspace the root work item currently holds.
                return RootWorkItem.Workspaces.Get<Workspace>("workspace:Body");
            }
        }

        private Workspace WorkspaceHeader
        {
            get
            {
                return RootWorkItem.Workspaces.Get<Workspace>("workspace:Header");
            }
        }

        private void buttonCategories_Click(object sender, EventArgs e)
        {
            this.HideToolTip();
            // Goes back from a category's datapoints to the category list of the same module,
            // which restores the category page last viewed.
            this.DisplaySpecialTestCategories(this.selectedModule);
        }

        private void buttonNextPage_Click(object sender, EventArgs e)
        {
            this.calibrationList1.ScrollNextPage();
            // Paging changes TopIndex, so the page counter and button states are recalculated
            // after each scroll.
            this.UpdateListControls();
        }

        private void buttonPreviousPage_Click(object sender, EventArgs e)
        {
            this.calibrationList1.ScrollPreviousPage();
            this.UpdateListControls();
        }

        private void buttonScrollModules_Click(object sender, EventArgs e)
        {
            this.moduleList1.ScrollByPage();
            // The button text names the range of the next page, so it is rebuilt after every
            // scroll.
            this.UpdateScrollModulesButton();
        }

        private void moduleList1_ItemActivate(object sender, EventArgs e)
        {
            var target = this.moduleList1.SelectedItem;

            if (target != null)
            {
                var module = target.Tag as Module;

                if (module != null)
                {
                    // UIs are team player specific and can only handle one at a time
                    if (module == this.selectedModule) return;

                    this.selectedModule = module;

                    bool success = false;

                    // The module reports through the ref flag whether it accepted the activation;
                    // only then are its tests listed, otherwise the module selection is dropped
                    // again.
                    this.selectedModule.RunVehicleAppCommand(VehicleAppCommand.GxModuleActive, ref success);

                    if (success)
                    {
                        this.DisplaySpecialTestCategories(this.selectedModule);

                        // The caution is shown only when the module actually has something listed;
                        // if the dialog is closed without OK the method returns and the caution
                        // setting is left as it was.
                        if (this.showCaution && this.calibrationList1.Items.Count > 0)
                        {
                            using (var htmlMessageBox = new HtmlMessageBox())
                            {
                                htmlMessageBox.Buttons = MessageBoxButtons.OK;
                                htmlMessageBox.DoNotShowAgainChecked = false;
                                htmlMessageBox.DoNotShowAgainVisible = true;
                                htmlMessageBox.FooterBackColor = Color.Yellow;
                                htmlMessageBox.HeaderBackColor = Color.Black;
                                htmlMessageBox.HeaderFont = new Font("Tahoma", 28F, FontStyle.Regular);
                                htmlMessageBox.HeaderForeColor = Color.Yellow;
                                htmlMessageBox.HeaderText = Strings.SpecialTestPage_CautionHeader;
                                htmlMessageBox.Html = Strings.SpecialTestPage_CautionHtml;
                                htmlMessageBox.Icon = MessageBoxIcon.Warning;

                                if (htmlMessageBox.ShowDialog() != DialogResult.OK) return;

                                // Checking "do not show again" suppresses the caution for every
                                // later module selection on this page.
                                this.showCaution = !htmlMessageBox.DoNotShowAgainChecked;
                            }
                        }
                    }
                    else
                    {
                        this.DeselectModuleListItem();
                    }
                }
            }
        }

        private void calibrationList1_ItemActivate(object sender, EventArgs e)
        {
            var target = this.calibrationList1.SelectedItem;

            if (target != null)
            {
                var category = target.Tag as Category;

                if (category != null)
                {
                    this.selectedCategory = category;
                    // Datapoints are fetched after the category is selected, so the selection is
                    // made before the list is rebuilt.
                    this.selectedCategory.Select();

                    this.DisplaySpecialTestDatapoints(category);

                    // If the category had no special tests, DisplaySpecialTestDatapoints leaves
                    // the list unchanged in category layout, so the tapped row is simply
                    // unselected and no category is remembered.
                    if (this.listConfig != ListConfig.Datapoint)
                    {
                        this.calibrationList1.SelectedIndex = -1;
                        this.selectedCategory = null;
                    }

                    return;
                }

                var datapoint = target.Tag as Datapoint;

                if (datapoint != null)
                {
                    // The header is disabled while the test starts and is enabled again by
                    // OnTestEnded, either from the TestEnded event or from the classic path in
                    // StartTestThread.
                    this.WorkspaceHeader.Enabled = false;

                    TaskView view = RootWorkItem.SmartParts.GetOrCreate<TaskView>("view:Task");

                    view.BackColor = Color.DarkGray;
                    view.Message = Strings.SpecialTestPage_StartingSpecialTest;

                    this.WorkspaceBody.Show(view);

                    // The test runs on a pool thread so this UI handler returns at once and the
                    // task view can paint while RunTest blocks.
                    ThreadPool.QueueUserWorkItem(this.StartTestThread, datapoint);
                }
            }
        }

        private void calibrationList1_Resize(object sender, EventArgs e)
        {
            if (this.calibrationList1.Columns.Count > 0)
            {
                // Keeps the single column as wide as the list so the header spans it after any
                // layout change.
                this.calibrationList1.Columns[0].Width = this.calibrationList1.Width;
            }
        }

        private void calibrationList1_TapAndHoldDetected(object sender, MouseEventArgs e)
        {
            // The tooltip is created on the first tap-and-hold and then reused for every later one
            // on this page.
            if (this.toolTip == null)
            {
                this.toolTip = new Dorvodor.Prolink.Controls.ToolTip();
                this.toolTip.BackColor = Color.FromArgb(255, 203, 99);
                this.toolTip.Font = new Font("Tahoma", 14F, FontStyle.Regular);
                this.toolTip.TitleFont = new Font("Tahoma", 14F, FontStyle.Bold);
            }

            var target = this.calibrationList1.GetItemAt(e.X, e.Y);

            if (target != null)
            {
                var datapoint = target.Tag as Datapoint;

                // Only datapoint rows get a tooltip; category rows and empty space under the
                // finger show nothing.
                if (datapoint != null)
                {
                    this.toolTip.Title = string.Format(CustomResourceManager.Instance.Culture, "{0} - {1}", datapoint.Module.Name, datapoint.Module.EcuId);
                    this.toolTip.Show(datapoint.LongDescription, this.calibrationList1, e.X, e.Y, this.Settings.ToolTipDuration);
                }
            }
        }

        private void guiExtension_TestEnding(object sender, EventArgs e)
        {
            // Clears the highlighted datapoint so it is not left selected after the test finishes.
            this.calibrationList1.SelectedIndex = -1;
        }

        private void guiExtension_TestEnded(object sender, EventArgs e)
        {
            this.OnTestEnded();
        }

        private void guiExtension_TestStarting(object sender, EventArgs e)
        {
        }

        private void guiExtension_TestStarted(object sender, EventArgs e)
        {
            // Once the test has started the placeholder task view is removed from the body
            // workspace, if it is still registered.
            var view = RootWorkItem.SmartParts.Get("view:Task");

            if (view != null)
            {
                this.WorkspaceBody.Hide(view);
            }
        }

        /// <summary>
        /// Shared end-of-test cleanup: restores the header disabled when the test was launched and
        /// removes the task view if one is registered.
        /// </summary>
        private void OnTestEnded()
        {
            this.WorkspaceHeader.Enabled = true;

            var view = RootWorkItem.SmartParts.Get("view:Task");

            if (view != null)
            {
                this.WorkspaceBody.Hide(view);
            }
        }

        /// <summary>
        /// Subscribed in OnSelected and removed in OnDeselected and Dispose, so the page reacts to
        /// test events only while it is the active tab.
        /// </summary>
        private void AddEventHandlers()
        {
            this.GuiExtensionService.TestEnding += this.guiExtension_TestEnding;
            this.GuiExtensionService.TestEnded += this.guiExtension_TestEnded;
            this.GuiExtensionService.TestStarting += this.guiExtension_TestStarting;
            this.GuiExtensionService.TestStarted += this.guiExtension_TestStarted;
        }

        private void RemoveEventHandlers()
        {
            this.GuiExtensionService.TestEnding -= this.guiExtension_TestEnding;
            this.GuiExtensionService.TestEnded -= this.guiExtension_TestEnded;
            this.GuiExtensionService.TestStarting -= this.guiExtension_TestStarting;
            this.GuiExtensionService.TestStarted -= this.guiExtension_TestStarted;
        }

        private void ConfigureList(ListConfig config)
        {
            // The layout is recorded first because UpdateListControls and the ItemActivate handler
            // branch on listConfig after the list is filled.
            this.listConfig = config;

            this.calibrationList1.BeginUpdate();

            // The list always has exactly one column, rebuilt here with the header text of the
            // chosen layout.
            this.calibrationList1.Columns.Clear();

            switch (config)
            {
                case ListConfig.Category:
                    var columnHeader = new ListColumnHeader();
                    columnHeader.Text = Strings.SpecialTestPage_AvailableCategories;
                    columnHeader.Width = this.calibrationList1.Width;
                    this.calibrationList1.Columns.Add(columnHeader);

                    // Category layout fills the panel from its top down to the pager row, e.g. a
                    // display height of 400 gives a list 332 pixels tall.
                    this.calibrationList1.Bounds = new Rectangle(this.listPanel1.DisplayRectangle.X, this.listPanel1.DisplayRectangle.Y,
                        this.calibrationList1.Width, this.listPanel1.DisplayRectangle.Height - ScrollAreaHeight);

                    this.calibrationList1.TapAndHold = false;
                    break;

                case ListConfig.Datapoint:
                    var columnHeader2 = new ListColumnHeader();
                    columnHeader2.Text = Strings.SpecialTestPage_AvailableTests;
                    columnHeader2.Width = this.calibrationList1.Width;
                    this.calibrationList1.Columns.Add(columnHeader2);

                    // The category label and back button are only shown when there are several
                    // categories, so with one category the list takes the full height.
                    if (this.uniqueCategoryNames == 1)
                    {
                        // Hide label pertaining to category name since there is only one category
                        this.calibrationList1.Bounds = new Rectangle(this.listPanel1.DisplayRectangle.X, this.listPanel1.DisplayRectangle.Y,
                            this.calibrationList1.Width, this.listPanel1.DisplayRectangle.Height - ScrollAreaHeight);
                    }
                    else
                    {
                        // The list starts below the category label and loses its height as well,
                        // e.g. display height 400 and label bottom 40 leave 400 - 68 - 40 = 292
                        // pixels.
                        this.calibrationList1.Bounds = new Rectangle(this.listPanel1.DisplayRectangle.X, this.gradientLabelCategory.Bottom,
                            this.calibrationList1.Width, this.listPanel1.DisplayRectangle.Height - ScrollAreaHeight - this.gradientLabelCategory.Bottom);

                        this.calibrationList1.TapAndHold = true;
                    }
                    break;
            }

            this.calibrationList1.EndUpdate();
        }

        private void DeselectModuleListItem()
        {
            // Clears both lists' selection state and the remembered module, so tapping the same
            // module again is treated as a new selection.
            this.moduleList1.SelectedIndex = -1;
            this.calibrationList1.Items.Clear();
            this.selectedCategory = null;
            this.selectedModule = null;

            // The emptied list hides its pager and category label too.
            this.UpdateListControls();
        }

        private void DisplaySpecialTestCategories(Module module)
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }

            // Categories are counted by description, so two categories with the same text count
            // once: "A", "A", "B" gives 2 and shows the category list with all three rows, while
            // "A", "A" gives 1 and merges the datapoints of both.
            var categories = module.GetCategories(CategoryType.HasTests, true);

            var uniqueCategories = new List<string>();

            foreach (var category in categories)
            {
                if (!uniqueCategories.Contains(category.Description))
                {
                    uniqueCategories.Add(category.Description);
                }
            }

            this.uniqueCategoryNames = uniqueCategories.Count;

            // If there is only one category, the datapoints are shown directly
            // instead of the category that holds them
            if (this.uniqueCategoryNames == 1)
            {
                // With a single distinct category name the category level is skipped and the
                // module's datapoints are listed together.
                this.DisplaySpecialTestDatapoints(module);
            }
            else
            {
                this.ConfigureList(ListConfig.Category);

                this.calibrationList1.BeginUpdate();
                this.calibrationList1.Items.Clear();

                foreach (var category in categories)
                {
                    var item = new ListItem(category.Description);
                    item.Tag = category;
                    this.calibrationList1.Items.Add(item);
                }

                this.calibrationList1.EndUpdate();

                // Restore previous page
                this.calibrationList1.TopIndex = (this.currentPageCategories * this.calibrationList1.ViewableItemCount);

                this.UpdateListControls();
            }

            // Covers both paths: no categories at all leaves an empty category list, and one
            // category without special tests leaves an empty datapoint list; either way the user
            // is told and the module is deselected.
            if (this.calibrationList1.Items.Count == 0)
            {
                MessageBoxEx.Show(Strings.SpecialTestPage_NoSpecialTestsAvailable, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DeselectModuleListItem();
            }
        }

        /// <summary>
        /// Lists one category's special-test datapoints with their current values; when there are
        /// none the list and its layout are left as they were, which calibrationList1_ItemActivate
        /// relies on.
        /// </summary>
        private void DisplaySpecialTestDatapoints(Category category)
        {
            var datapoints = category.GetDatapoints(DatapointAttributes.SpecialTest, true, true);

            if (datapoints.Count > 0)
            {
                this.ConfigureList(ListConfig.Datapoint);

                this.calibrationList1.BeginUpdate();
                this.calibrationList1.Items.Clear();

                foreach (var datapoint in datapoints)
                {
                    var item = new ListItem(datapoint.LongDescription);

                    // Read-only datapoints stay visible but grayed and are set not to activate or
                    // select, so they never reach the test-start branch.
                    if (datapoint.IsReadOnly)
                    {
                        item.ForeColor = SystemColors.GrayText;
                        item.ActivationEnabled = false;
                        item.SelectionEnabled = false;
                    }

                    item.SubItems.Add(datapoint.ValueWithUnit);
                    item.Tag = datapoint;

                    this.calibrationList1.Items.Add(item);
                }

                this.calibrationList1.EndUpdate();

                this.UpdateListControls();
            }
        }

        /// <summary>
        /// Merges the special-test datapoints of all the module's test categories into one list,
        /// without the value column shown per category; an empty category list leaves the paged
        /// list untouched.
        /// </summary>
        private void DisplaySpecialTestDatapoints(Module module)
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }

            var categories = module.GetCategories(CategoryType.HasTests, true);

            if (categories.Count > 0)
            {
                this.ConfigureList(ListConfig.Datapoint);

                this.calibrationList1.BeginUpdate();

                this.calibrationList1.Items.Clear();

                // Collect all the datapoints under the various categories and show them in one big pile
                foreach (var category in categories)
                {
                    var datapoints = category.GetDatapoints(DatapointAttributes.SpecialTest, true, true);

                    foreach (var datapoint in datapoints)
                    {
                        var item = new ListItem(datapoint.LongDescription);

                        if (datapoint.IsReadOnly)
                        {
                            item.ForeColor = SystemColors.GrayText;
                            item.ActivationEnabled = false;
                            item.SelectionEnabled = false;
                        }

                        item.Tag = datapoint;

                        this.calibrationList1.Items.Add(item);
                    }
                }

                this.calibrationList1.EndUpdate();

                this.UpdateListControls();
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
            // Teardown is skipped while a test runs or while the task view is about to be shown,
            // so the test events stay subscribed and the modules stay configured until the test
            // finishes.
            if (!this.GuiExtensionService.TestRunning && !(this.WorkspaceBody.PendingActiveSmartPart is TaskView))
            {
                this.RemoveEventHandlers();

                foreach (var module in this.XvdsClient.Modules)
                {
                    module.RunVehicleAppCommand(VehicleAppCommand.GxSpecificConfigDeactive);
                }
            }

            base.OnDeselected(caller, e);
        }

        protected override void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
            // Cancelling here stops the user from leaving the tab while a test is running.
            if (this.GuiExtensionService.TestRunning)
            {
                e.Cancel = true;
            }
            else
            {
                this.HideToolTip();
            }

            base.OnDeselecting(caller, e);
        }

        protected override void OnSelected(object caller, SideTabControlEventArgs e)
        {
            // Paired with the decrement at the end, so the whole page setup runs between the two
            // latch calls.
            this.ConnectionService.IncrementBlockPendingDisconnectLatch();

            // While a test is running, selection leaves the handlers and module state as they are,
            // since OnDeselected did not tear them down.
            if (!this.GuiExtensionService.TestRunning)
            {
                this.AddEventHandlers();

                foreach (var module in this.XvdsClient.Modules)
                {
                    module.RunVehicleAppCommand(VehicleAppCommand.GxSpecificConfigActive);
                }

                // Avoid refreshing module list if it has already been populated by earlier actions
                if (this.moduleList1.Items.Count == 0)
                {
                    this.RefreshModuleList();
                    this.UpdateScrollModulesButton();
                }

                // The remembered category is selected again so it stays selected after the tab
                // comes back.
                if (this.selectedCategory != null)
                {
                    this.selectedCategory.Select();
                }

                if (this.listConfig == ListConfig.Category && this.selectedModule != null)
                {
                    // Normal behavior is to show the same list of categories as shown when SpecialTestPage_ItemActivate is triggered
                    this.DisplaySpecialTestCategories(this.selectedModule);
                }

                // Refreshes the pager and visibility even when no list was rebuilt, since the list
                // may still hold datapoints from before.
                this.UpdateListControls();
            }

            base.OnSelected(caller, e);

            this.ConnectionService.DecrementBlockPendingDisconnectLatch();
        }

        /// <summary>
        /// Appends items without clearing first, so it is called only while the module list is
        /// still empty.
        /// </summary>
        private void RefreshModuleList()
        {
            this.moduleList1.BeginUpdate();

            foreach (var module in this.XvdsClient.Modules)
            {
                if (module.NeedsGuiSupport)
                {
                    var listItem = new ListItem();

                    // Channel 0 gets no channel suffix; any other channel appends a formatted
                    // channel label after the application name.
                    if ( module.Channel == 0)
                    {
                        listItem.Text = module.ShortName + EnvironmentEx.NewLine + module.ApplicationName;
                    }
                    else
                    {
                        listItem.Text = module.ShortName + EnvironmentEx.NewLine + module.ApplicationName + " - " + string.Format(Strings.Channel, module.Channel);
                    }

                    listItem.Tag = module;

                    this.moduleList1.Items.Add(listItem);
                }
            }

            this.moduleList1.EndUpdate();
        }

        /// <summary>
        /// Runs on a pool thread; RunTest blocks until it returns an architecture, and only the
        /// classic result needs the cleanup marshalled back to the UI thread here.
        /// </summary>
        private void StartTestThread(object datapointObject)
        {
            var datapoint = (Datapoint)datapointObject;

            var architecture = this.GuiExtensionService.RunTest(datapoint, this.WorkspaceBody);

            if (architecture == GxArchitecture.Classic)
            {
                // RunTest timed out waiting for test to end, set up another callback to wait for test to end normally
                try
                {
                    // Invoke runs OnTestEnded on the control's UI thread, because the header and
                    // workspace are changed there.
                    this.Invoke(new Action(() =>
                    {
                        this.OnTestEnded();
                    }));
                }
                catch (ObjectDisposedException)
                {
                    // Form was disposed before test exited naturally, no cleanup necessary
                }
            }
        }

        private void UpdateListControls()
        {
            // Button enabling follows the list's own scroll limits, while their visibility is
            // decided below from the item count.
            this.buttonNextPage.Enabled = this.calibrationList1.CanScrollNext;
            this.buttonPreviousPage.Enabled = this.calibrationList1.CanScrollPrevious;

            var totalPages = this.calibrationList1.TotalPages;

            if (totalPages > 0)
            {
                var currentPage = 0;

                switch (this.listConfig)
                {
                    case ListConfig.Category:
                        // Integer division turns the top row into a zero-based page, e.g. TopIndex
                        // 16 with 8 visible rows is index 2, shown as page 3.
                        this.currentPageCategories = this.calibrationList1.TopIndex / this.calibrationList1.ViewableItemCount;
                        currentPage = this.currentPageCategories + 1;
                        break;

                    case ListConfig.Datapoint:
                        this.currentPageDatapoints = this.calibrationList1.TopIndex / this.calibrationList1.ViewableItemCount;
                        currentPage = this.currentPageDatapoints + 1;
                        break;
                }

                this.labelExPage.Text = string.Format(CustomResourceManager.Instance.Culture, Strings.SpecialTestPage_PageCounter, currentPage, totalPages);
            }
            else
            {
                this.labelExPage.Text = string.Empty;
            }

            // The leading space pads the category name inside the gradient label; with no selected
            // category the label is emptied.
            this.gradientLabelCategory.Text = this.selectedCategory != null ? string.Format(" {0}", this.selectedCategory.Description) : string.Empty;

            if (this.calibrationList1.Items.Count > 0)
            {
                // The back button and category label appear only in datapoint layout after
                // drilling down from a list of several categories.
                this.buttonCategories.Visible = (this.listConfig == ListConfig.Datapoint) && (this.uniqueCategoryNames > 1);
                this.buttonNextPage.Visible = true;
                this.buttonPreviousPage.Visible = true;
                this.calibrationList1.Visible = true;
                this.gradientLabelCategory.Visible = (this.listConfig == ListConfig.Datapoint) && (this.uniqueCategoryNames > 1);
                this.labelExPage.Visible = true;
            }
            else
            {
                // An empty list hides the list itself and all its controls, leaving only the
                // module list on the page.
                this.buttonCategories.Visible = false;
                this.buttonNextPage.Visible = false;
                this.buttonPreviousPage.Visible = false;
                this.calibrationList1.Visible = false;
                this.gradientLabelCategory.Visible = false;
                this.labelExPage.Visible = false;
            }
        }

        private void UpdateScrollModulesButton()
        {
            // The text describes the module range the next scroll will show, not the one currently
            // visible.
            var pageStart = this.moduleList1.GetNextPageStartIndex();
            var pageEnd = this.moduleList1.GetNextPageEndIndex();
            var modulesCount = this.moduleList1.Items.Count;
            var viewableModulesCount = this.moduleList1.ViewableItemCount;

            // A next page holding a single module gets the singular wording with one index and the
            // total; otherwise the start, end and total are shown.
            if (pageStart == pageEnd)
            {
                this.buttonScrollModules.Text = string.Format(CustomResourceManager.Instance.Culture, Strings.SpecialTestPage_ViewModule, pageStart, modulesCount);
            }
            else
            {
                this.buttonScrollModules.Text = string.Format(CustomResourceManager.Instance.Culture, Strings.SpecialTestPage_ViewModules, pageStart, pageEnd, modulesCount);
            }

            // The button is only needed when there are more modules than the list can show at
            // once.
            this.buttonScrollModules.Visible = (modulesCount > viewableModulesCount);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches from GuiExtensionService, which outlives this page, so a disposed page
                // no longer receives test events.
                this.RemoveEventHandlers();
            }

            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecialTestPage));
            this.moduleList1 = new Dorvodor.Prolink.Controls.CategoryList();
            this.buttonScrollModules = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.calibrationList1 = new Dorvodor.Prolink.Controls.CalibrationList();
            this.listPanel1 = new Dorvodor.Prolink.Controls.ListPanel();
            this.gradientLabelCategory = new Dorvodor.Prolink.Controls.GradientLabel();
            this.buttonCategories = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelExPage = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.buttonNextPage = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonPreviousPage = new Dorvodor.Prolink.Controls.ProlinkButton();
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
            // buttonScrollModules
            // 
            resources.ApplyResources(this.buttonScrollModules, "buttonScrollModules");
            this.buttonScrollModules.Name = "buttonScrollModules";
            this.buttonScrollModules.Shading = true;
            this.buttonScrollModules.Click += new System.EventHandler(this.buttonScrollModules_Click);
            // 
            // calibrationList1
            // 
            this.calibrationList1.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.calibrationList1.AlternateItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(214)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.calibrationList1, "calibrationList1");
            this.calibrationList1.BackColor = System.Drawing.Color.LightGray;
            this.calibrationList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.calibrationList1.ColumnHeight = 60;
            this.calibrationList1.ItemHeight = 50;
            this.calibrationList1.Name = "calibrationList1";
            this.calibrationList1.TapAndHold = true;
            this.calibrationList1.ItemActivate += new System.EventHandler(this.calibrationList1_ItemActivate);
            this.calibrationList1.TapAndHoldDetected += new System.Windows.Forms.MouseEventHandler(this.calibrationList1_TapAndHoldDetected);
            this.calibrationList1.Resize += new System.EventHandler(this.calibrationList1_Resize);
            // 
            // listPanel1
            // 
            resources.ApplyResources(this.listPanel1, "listPanel1");
            this.listPanel1.BackColor = System.Drawing.Color.LightGray;
            this.listPanel1.Controls.Add(this.gradientLabelCategory);
            this.listPanel1.Controls.Add(this.buttonCategories);
            this.listPanel1.Controls.Add(this.labelExPage);
            this.listPanel1.Controls.Add(this.buttonNextPage);
            this.listPanel1.Controls.Add(this.buttonPreviousPage);
            this.listPanel1.Controls.Add(this.calibrationList1);
            this.listPanel1.DisplayArrow = true;
            this.listPanel1.Name = "listPanel1";
            this.listPanel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gradientLabelCategory
            // 
            resources.ApplyResources(this.gradientLabelCategory, "gradientLabelCategory");
            this.gradientLabelCategory.BorderColor = System.Drawing.Color.DimGray;
            this.gradientLabelCategory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gradientLabelCategory.EndColor = System.Drawing.Color.DimGray;
            this.gradientLabelCategory.FillDirection = Dorvodor.CE.Drawing.FillDirection.ToTop;
            this.gradientLabelCategory.ForeColor = System.Drawing.Color.White;
            this.gradientLabelCategory.Name = "gradientLabelCategory";
            this.gradientLabelCategory.StartColor = System.Drawing.Color.DarkGray;
            this.gradientLabelCategory.UseMnemonic = false;
            // 
            // buttonCategories
            // 
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            this.buttonCategories.Name = "buttonCategories";
            this.buttonCategories.Click += new System.EventHandler(this.buttonCategories_Click);
            // 
            // labelExPage
            // 
            resources.ApplyResources(this.labelExPage, "labelExPage");
            this.labelExPage.BackColor = System.Drawing.Color.LightGray;
            this.labelExPage.Name = "labelExPage";
            // 
            // buttonNextPage
            // 
            resources.ApplyResources(this.buttonNextPage, "buttonNextPage");
            this.buttonNextPage.Name = "buttonNextPage";
            this.buttonNextPage.Click += new System.EventHandler(this.buttonNextPage_Click);
            // 
            // buttonPreviousPage
            // 
            resources.ApplyResources(this.buttonPreviousPage, "buttonPreviousPage");
            this.buttonPreviousPage.Name = "buttonPreviousPage";
            this.buttonPreviousPage.Click += new System.EventHandler(this.buttonPreviousPage_Click);
            // 
            // SpecialTestPage
            // 
            this.Controls.Add(this.listPanel1);
            this.Controls.Add(this.buttonScrollModules);
            this.Controls.Add(this.moduleList1);
            resources.ApplyResources(this, "$this");
            this.Name = "SpecialTestPage";
            this.TabType = Dorvodor.Prolink.Controls.TabType.RightSingle;
            this.listPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
