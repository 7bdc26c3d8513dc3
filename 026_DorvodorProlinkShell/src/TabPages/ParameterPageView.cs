/*
 * Shows a module's data categories and lets the user page through a category's datapoints with
 * live values, or switch to a quick list of up to eight checked datapoints. Choosing a category or
 * the quick list button repopulates the one ParameterList through PopulateParameterList, which
 * also sets listConfig; that mode decides what the two inner buttons do and how rows are checked.
 * Each change to the visible rows is bracketed by UnsubscribeDisplayedDatapoints and
 * SubscribeDisplayedDatapoints, so displayedDatapoints always mirrors the visible window that
 * DatapointReceived events are mapped onto. OnSelecting attaches the service event handlers and
 * subscribes; OnDeselecting detaches, unsubscribes and sends ExitParameterPage to every module.
 * UpdateView is called after each state change to recompute button text, enabled state, visibility
 * and page counters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using OpenNETCF.IoC;
using Category = Dorvodor.IQ.Xvds.Category;
using Module = Dorvodor.IQ.Xvds.Module;
using ToolTip = Dorvodor.Prolink.Controls.ToolTip;

namespace Dorvodor.Prolink.Shell.TabPages
{
    /// <summary>
    /// Side tab page holding the category lists, the parameter list and its four navigation
    /// buttons; state lives in listConfig, displayedDatapoints and selectedCategory.
    /// </summary>
    internal class ParameterPageView : SideTabPage
    {
        /// <summary>
        /// Quick list size cap, checked in parameterList1_ItemCheck before each add and shown in
        /// the limit message.
        /// </summary>
        private const int MaxQuickListParameters = 8;

        /// <summary>
        /// Which content parameterList1 currently holds; it is set only by PopulateParameterList
        /// and read by the button handlers, UpdateListItemState and UpdateView.
        /// </summary>
        private enum ListConfig
        {
            ParameterList,
            QuickList
        }

        private IContainer components;
        private CategoryList categoryListButtons;
        private ProlinkButton buttonScrollCategories;
        private ListPanel listPanel1;
        private ParameterList parameterList1;
        private ProlinkButton buttonInnerLeft;
        private ProlinkButton buttonInnerRight;
        private LabelEx labelExPage;
        private ProlinkButton buttonOuterRight;
        private ProlinkButton buttonOuterLeft;
        private ListColumnHeader listColumnHeaderAddQL;
        private ListColumnHeader listColumnHeaderParam;
        private ListColumnHeader listColumnHeaderValue;
        private CategoryList categoryListCategories;

        /// <summary>
        /// Resolved once from RootWorkItem.Services in the constructor and used for the page's
        /// whole lifetime.
        /// </summary>
        private readonly IConnectionService ConnectionService;
        private readonly IModuleService ModuleService;
        private readonly ISettings Settings;
        private readonly XvdsClient XvdsClient;
        private readonly SnapshotRecorder Recorder;
        private readonly ILogService LogService;

        /// <summary>
        /// Set only by the module constructor; when null, OnSelecting skips the category and list
        /// refresh.
        /// </summary>
        private Module module;
        /// <summary>
        /// Starts as ParameterList, so a freshly built page treats the inner buttons as page
        /// scrolling.
        /// </summary>
        private ListConfig listConfig;
        /// <summary>
        /// Datapoints of the visible rows as captured at the last subscribe, in row order from
        /// TopIndex; position i here corresponds to list row TopIndex + i.
        /// </summary>
        private List<Datapoint> displayedDatapoints;
        /// <summary>
        /// Category last loaded by LoadCategoryDatapoints; cleared when that category turns out
        /// empty and reselected in OnSelecting.
        /// </summary>
        private Category selectedCategory;
        /// <summary>
        /// Created lazily on the first tap and hold and reused afterwards.
        /// </summary>
        private ToolTip toolTip;

        /// <summary>
        /// Builds controls, applies localized resources, resolves the services and starts in
        /// parameter list mode with nothing subscribed.
        /// </summary>
        public ParameterPageView()
        {
            InitializeComponent();

            // Update all child controls when using alternate culture info.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                // Column headers are components rather than child controls, so each is updated by
                // name after UpdateControls handles the controls.
                CustomResourceManager crm = CustomResourceManager.Instance;
                crm.UpdateControls(this);
                crm.UpdateComponentByName(this, this.listColumnHeaderAddQL, "listColumnHeaderAddQL");
                crm.UpdateComponentByName(this, this.listColumnHeaderParam, "listColumnHeaderParam");
                crm.UpdateComponentByName(this, this.listColumnHeaderValue, "listColumnHeaderValue");
            }

            // Initialize application service references.
            ConnectionService = RootWorkItem.Services.Get<IConnectionService>();
            ModuleService = RootWorkItem.Services.Get<IModuleService>();
            Settings = RootWorkItem.Services.Get<ISettings>();
            XvdsClient = RootWorkItem.Services.Get<XvdsClient>();
            Recorder = RootWorkItem.Services.Get<SnapshotRecorder>();
            LogService = RootWorkItem.Services.Get<ILogService>();

            // Initialize state.
            listConfig = ListConfig.ParameterList;
            displayedDatapoints = new List<Datapoint>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, then rejects a null module before storing
        /// it.
        /// </summary>
        public ParameterPageView(Module module) : this()
        {
            if (module == null) throw new ArgumentNullException("module");
            this.module = module;
        }

        #region Component Event Handlers

        /// <summary>
        /// Graph button: passes only the displayed datapoints that their modules report as
        /// recordable.
        /// </summary>
        private void buttonOuterLeft_Click(object sender, EventArgs e)
        {
            HideToolTip();
            var datapoints = GetRecordableDisplayedDatapoints();
            ApplicationController.NavigateTo("GraphLiveData", datapoints);
        }

        /// <summary>
        /// Does something only on a J2534 connection: while the recorder runs it opens the graph,
        /// otherwise the record view, both with the recordable displayed datapoints.
        /// </summary>
        private void buttonOuterRight_Click(object sender, EventArgs e)
        {
            HideToolTip();
            var datapoints = GetRecordableDisplayedDatapoints();

            switch (ConnectionService.ConnectionType)
            {
                case ConnectionType.J2534:
                    if (Recorder.Recording)
                    {
                        ApplicationController.NavigateTo("GraphLiveData", datapoints);
                    }
                    else
                    {
                        ApplicationController.NavigateTo("Record", datapoints);
                    }
                    break;
            }
        }

        /// <summary>
        /// In parameter mode this is Next Page; unsubscribing must happen before the scroll while
        /// displayedDatapoints still holds the old window, and subscribing after it captures the
        /// new TopIndex. In quick list mode the same button clears the list.
        /// </summary>
        private void buttonInnerRight_Click(object sender, EventArgs e)
        {
            HideToolTip();
            switch (listConfig)
            {
                case ListConfig.ParameterList:
                    UnsubscribeDisplayedDatapoints();
                    parameterList1.ScrollNextPage();
                    RefreshDisplayedListItemValues();
                    SubscribeDisplayedDatapoints();
                    break;

                case ListConfig.QuickList:
                    ClearQuickList();
                    break;
            }
            UpdateView();
        }

        /// <summary>
        /// Mirror of the right inner button: Previous Page in parameter mode, Remove Selected in
        /// quick list mode.
        /// </summary>
        private void buttonInnerLeft_Click(object sender, EventArgs e)
        {
            HideToolTip();
            switch (listConfig)
            {
                case ListConfig.ParameterList:
                    UnsubscribeDisplayedDatapoints();
                    parameterList1.ScrollPreviousPage();
                    RefreshDisplayedListItemValues();
                    SubscribeDisplayedDatapoints();
                    break;

                case ListConfig.QuickList:
                    RemoveCheckedItems();
                    break;
            }
            UpdateView();
        }

        /// <summary>
        /// Advances the category list by one page; UpdateView then rewrites the scroll button's
        /// range text.
        /// </summary>
        private void buttonScrollCategories_Click(object sender, EventArgs e)
        {
            HideToolTip();
            categoryListCategories.ScrollByPage();
            UpdateView();
        }

        private void categoryListCategories_Resize(object sender, EventArgs e)
        {
            HideToolTip();
            UpdateView();
        }

        /// <summary>
        /// Selecting a category loads its datapoints; a -1 index, as set when the quick list is
        /// chosen, is ignored.
        /// </summary>
        private void categoryListCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            HideToolTip();
            if (categoryListCategories.SelectedIndex != -1)
            {
                // Clears the quick list button so only one of the two lists shows a selection.
                categoryListButtons.SelectedIndex = -1;
                ListItem li = categoryListCategories.SelectedItem;
                // This local shadows the field; LoadCategoryDatapoints stores it into the field,
                // which the empty-category message below reads.
                Category selectedCategory = (Category)li.Tag;
                UnsubscribeDisplayedDatapoints();
                LoadCategoryDatapoints(selectedCategory);

                // if the category is empty, reset the category list control
                if (parameterList1.Items.Count == 0)
                {
                    // An empty category is reported and then deselected; setting SelectedIndex to
                    // -1 cannot reload anything because of the guard above.
                    MessageBoxEx.Show(
                        string.Format(Strings.CategoryIsEmpty, this.selectedCategory.Description), 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information);
                        
                    this.categoryListCategories.SelectedIndex = -1;
                    this.selectedCategory = null;

                    // Keep the selected page number through the refresh
                    int topPageNumber = categoryListCategories.TopIndex / categoryListCategories.ViewableItemCount;
                    // The refresh rebuilds the items, so the page is computed before it and
                    // restored after it.
                    RefreshCategoryListControl();
                    // Clamp to the last page if the rebuilt list is shorter, e.g. TopIndex 12 with
                    // 6 viewable gives page 2; with only 2 pages it becomes 1 and TopIndex 6.
                    if (topPageNumber > categoryListCategories.TotalPages - 1)
                    {
                        topPageNumber = categoryListCategories.TotalPages - 1;
                    }
                    categoryListCategories.TopIndex = topPageNumber * categoryListCategories.ViewableItemCount;
                }
                // Subscribes whatever is now visible, which is nothing when the category was
                // empty.
                SubscribeDisplayedDatapoints();
                UpdateView();
            }
        }

        /// <summary>
        /// Checkboxes add or remove quick list entries only in parameter mode; in quick list mode
        /// they just mark rows for RemoveCheckedItems.
        /// </summary>
        private void parameterList1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HideToolTip();
            if (listConfig == ListConfig.QuickList) return;

            ListItem li = parameterList1.Items[e.Index];
            Datapoint datapoint = (Datapoint)li.Tag;

            switch (e.NewValue)
            {
                case CheckState.Checked:
                    // At the cap the check is vetoed by rewriting NewValue, so the row stays
                    // unchecked and nothing is added.
                    if (QuickList.Instance.Count == MaxQuickListParameters)
                    {
                        e.NewValue = CheckState.Unchecked;

                        string message = string.Format(CustomResourceManager.Instance.Culture, Strings.ParameterPage_QuickListLimitReached, MaxQuickListParameters);
                        MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        QuickList.Instance.Add(new ProlinkQuickListItem(datapoint));
                    }
                    break;

                case CheckState.Unchecked:
                    // A fresh ProlinkQuickListItem wrapping the datapoint is passed, the same form
                    // used to add and to test membership in UpdateListItemState.
                    QuickList.Instance.Remove(new ProlinkQuickListItem(datapoint));
                    break;
            }

            UpdateView();
        }

        private void parameterList1_Resize(object sender, EventArgs e)
        {
            // The parameter column takes whatever width the other two leave, e.g. a 480 wide list
            // with 60 and 120 wide columns gives 300.
            var otherColumnWidths = listColumnHeaderAddQL.Width + listColumnHeaderValue.Width;
            listColumnHeaderParam.Width = parameterList1.Width - otherColumnWidths;
        }

        /// <summary>
        /// Tap and hold on a row shows the datapoint's long description with a title naming the
        /// module and ECU id.
        /// </summary>
        private void parameterList1_TapAndHoldDetected(object sender, MouseEventArgs e)
        {
            if (toolTip == null)
            {
                toolTip = new ToolTip();
                toolTip.BackColor = Color.FromArgb(156, 190, 255);
                toolTip.Font      = new Font("Tahoma", 14, FontStyle.Regular);
                toolTip.TitleFont = new Font("Tahoma", 14, FontStyle.Bold);
            }

            ListItem dmi = parameterList1.GetItemAt(e.X, e.Y);
            if (dmi != null)
            {
                Datapoint datapoint = (Datapoint)dmi.Tag;

                // Channel 0 leaves the channel out of the title; any other channel is inserted in
                // parentheses using the localized format.
                if (module.Channel == 0)
                {
                    toolTip.Title = string.Format(
                        CustomResourceManager.Instance.Culture,
                        "{0} - {1}",
                                datapoint.Module.Name, module.EcuId);
                }
                else
                {
                    toolTip.Title = string.Format(
                        CustomResourceManager.Instance.Culture,
                        "{0} ({1}) - {2}",
                                datapoint.Module.Name,
                                string.Format(Strings.Channel, module.Channel),
                        module.EcuId);
                }

                // The tooltip is anchored at the tap point and lasts for the configured
                // Settings.ToolTipDuration.
                toolTip.Show(
                    datapoint.LongDescription,
                    parameterList1,
                    e.X,
                    e.Y,
                    Settings.ToolTipDuration);
            }
        }

        /// <summary>
        /// The button list has a single item, the quick list entry; choosing it deselects any
        /// category and shows the quick list.
        /// </summary>
        private void categoryListButtons_SelectedIndexChanged(object sender, EventArgs e)
        {
            HideToolTip();
            if (categoryListButtons.SelectedIndex >= 0)
            {
                categoryListCategories.SelectedIndex = -1;
                UnsubscribeDisplayedDatapoints();
                LoadQuickListDatapoints();
                SubscribeDisplayedDatapoints();
                UpdateView();
            }
        }
        #endregion

        /// <summary>
        /// Unsubscribes before clearing so displayedDatapoints still names the points that were
        /// subscribed.
        /// </summary>
        private void ClearQuickList()
        {
            UnsubscribeDisplayedDatapoints();
            QuickList.Instance.Clear();
            parameterList1.Items.Clear();
            UpdateView();
        }

        /// <summary>
        /// Refreshes each quick list datapoint's descriptions and all attributes before returning
        /// them in quick list order.
        /// </summary>
        private IList<Datapoint> GetQuickListDatapoints()
        {
            List<Datapoint> datapoints = new List<Datapoint>();
            foreach (ProlinkQuickListItem item in QuickList.Instance)
            {
                item.Datapoint.UpdateDescriptions();
                item.Datapoint.UpdateAttributes(DatapointAttributes.All);
                datapoints.Add(item.Datapoint);
            }
            return datapoints;
        }

        /// <summary>
        /// Selects the category in the module, records it on ModuleService and in selectedCategory,
        /// then fills the list in parameter mode.
        /// </summary>
        private void LoadCategoryDatapoints(Category category)
        {
            category.Select();
            ModuleService.SelectedDataCategory = category;
            selectedCategory = category;

            LogService.WriteLine(GetType().Name + ".LoadCategoryDatapoints, in module " + module.ApplicationName + "/" + module.Name + ", selecting category " + category.Description + ".");

            var datapoints = selectedCategory.GetDatapoints(DatapointAttributes.All, true, true);
            PopulateParameterList(datapoints, ListConfig.ParameterList);
        }

        /// <summary>
        /// Reloads the quick list datapoints, refreshes their values and repopulates the list in
        /// quick list mode.
        /// </summary>
        private void LoadQuickListDatapoints()
        {
            var datapoints = GetQuickListDatapoints();
            foreach (Datapoint datapoint in datapoints)
            {
                datapoint.UpdateAttributes(DatapointAttributes.Value);
            }
            PopulateParameterList(datapoints, ListConfig.QuickList);
        }

        /// <summary>
        /// Reads rows TopIndex through TopIndex + DrawCount - 1, e.g. TopIndex 6 and DrawCount 6
        /// give rows 6 to 11; it relies on DrawCount covering only existing rows.
        /// </summary>
        private List<Datapoint> GetDisplayedDatapoints()
        {
            int drawCount           = parameterList1.DrawCount;
            int topIndex            = parameterList1.TopIndex;
            int endIndex            = topIndex + drawCount;
            List<Datapoint> results = new List<Datapoint>(drawCount);

            for (int index = topIndex; index < endIndex; index++)
            {
                ListItem li     = parameterList1.Items[index];
                Datapoint item  = (Datapoint)li.Tag;
                results.Add(item);
            }
            return results;
        }

        /// <summary>
        /// First collects the distinct modules of the displayed datapoints, then for each module
        /// keeps the displayed datapoints found in that module's recordable list, so results are
        /// grouped by module in order of first appearance.
        /// </summary>
        private IList<Datapoint> GetRecordableDisplayedDatapoints()
        {
            List<Module> modules            = new List<Module>();
            List<Datapoint> results         = new List<Datapoint>();
            List<Datapoint> displayedPoints = GetDisplayedDatapoints();
            
            foreach (Datapoint datapoint in displayedPoints)
            {
                if (!modules.Contains(datapoint.Module))
                {
                    modules.Add(datapoint.Module);
                }
            }

            foreach (Module module in modules)
            {
                IList<Datapoint> recordable = ModuleService.GetRecordableDatapoints(module);
                foreach (Datapoint datapoint in displayedPoints)
                {
                    if (recordable.Contains(datapoint))
                    {
                        results.Add(datapoint);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Called at the start of most handlers so a stale description never stays over changed
        /// content.
        /// </summary>
        private void HideToolTip()
        {
            if (toolTip != null)
            {
                toolTip.Hide();
            }
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer code; listItem1 becomes the only item of categoryListButtons, which the
        /// handlers and UpdateView address as index 0.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ParameterPageView));
            ListItem listItem1 = new ListItem();
            this.buttonScrollCategories = new ProlinkButton();
            this.categoryListCategories = new CategoryList();
            this.categoryListButtons = new CategoryList();
            this.listPanel1 = new ListPanel();
            this.buttonOuterLeft = new ProlinkButton();
            this.buttonInnerLeft = new ProlinkButton();
            this.buttonInnerRight = new ProlinkButton();
            this.buttonOuterRight = new ProlinkButton();
            this.labelExPage = new LabelEx();
            this.parameterList1 = new ParameterList();
            this.listColumnHeaderAddQL = new ListColumnHeader();
            this.listColumnHeaderParam = new ListColumnHeader();
            this.listColumnHeaderValue = new ListColumnHeader();
            this.listPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonScrollCategories
            // 
            resources.ApplyResources(this.buttonScrollCategories, "buttonScrollCategories");
            this.buttonScrollCategories.Name = "buttonScrollCategories";
            this.buttonScrollCategories.Shading = true;
            this.buttonScrollCategories.Click += new EventHandler(this.buttonScrollCategories_Click);
            // 
            // categoryListCategories
            // 
            resources.ApplyResources(this.categoryListCategories, "categoryListCategories");
            this.categoryListCategories.BackColor = Color.White;
            this.categoryListCategories.BorderStyle = BorderStyle.None;
            this.categoryListCategories.IndicatorColor = Color.DimGray;
            this.categoryListCategories.ItemHeight = 50;
            this.categoryListCategories.Name = "categoryListCategories";
            this.categoryListCategories.SelectedIndexChanged += new EventHandler(this.categoryListCategories_SelectedIndexChanged);
            this.categoryListCategories.Resize += new EventHandler(this.categoryListCategories_Resize);
            // 
            // categoryListButtons
            // 
            this.categoryListButtons.BackColor = Color.White;
            this.categoryListButtons.BorderStyle = BorderStyle.None;
            resources.ApplyResources(this.categoryListButtons, "categoryListButtons");
            this.categoryListButtons.IndicatorColor = Color.DimGray;
            this.categoryListButtons.ItemHeight = 50;
            resources.ApplyResources(listItem1, "listItem1");
            this.categoryListButtons.Items.AddRange(new ListItem[] { listItem1 });
            this.categoryListButtons.Name = "categoryListButtons";
            this.categoryListButtons.SelectedIndexChanged += new EventHandler(this.categoryListButtons_SelectedIndexChanged);
            // 
            // listPanel1
            // 
            resources.ApplyResources(this.listPanel1, "listPanel1");
            this.listPanel1.BackColor = Color.LightGray;
            this.listPanel1.Controls.Add(this.buttonOuterLeft);
            this.listPanel1.Controls.Add(this.buttonInnerLeft);
            this.listPanel1.Controls.Add(this.buttonInnerRight);
            this.listPanel1.Controls.Add(this.buttonOuterRight);
            this.listPanel1.Controls.Add(this.labelExPage);
            this.listPanel1.Controls.Add(this.parameterList1);
            this.listPanel1.DisplayArrow = true;
            this.listPanel1.Name = "listPanel1";
            // 
            // buttonOuterLeft
            // 
            resources.ApplyResources(this.buttonOuterLeft, "buttonOuterLeft");
            this.buttonOuterLeft.Name = "buttonOuterLeft";
            this.buttonOuterLeft.Click += new EventHandler(this.buttonOuterLeft_Click);
            // 
            // buttonInnerLeft
            // 
            resources.ApplyResources(this.buttonInnerLeft, "buttonInnerLeft");
            this.buttonInnerLeft.Name = "buttonInnerLeft";
            this.buttonInnerLeft.Click += new EventHandler(this.buttonInnerLeft_Click);
            // 
            // buttonInnerRight
            // 
            resources.ApplyResources(this.buttonInnerRight, "buttonInnerRight");
            this.buttonInnerRight.Name = "buttonInnerRight";
            this.buttonInnerRight.Click += new EventHandler(this.buttonInnerRight_Click);
            // 
            // buttonOuterRight
            // 
            resources.ApplyResources(this.buttonOuterRight, "buttonOuterRight");
            this.buttonOuterRight.Name = "buttonOuterRight";
            this.buttonOuterRight.Click += new EventHandler(this.buttonOuterRight_Click);
            // 
            // labelExPage
            // 
            resources.ApplyResources(this.labelExPage, "labelExPage");
            this.labelExPage.BackColor = Color.LightGray;
            this.labelExPage.Name = "labelExPage";
            // 
            // parameterList1
            // 
            this.parameterList1.AlternateItemColor = Color.Cornsilk;
            resources.ApplyResources(this.parameterList1, "parameterList1");
            this.parameterList1.BackColor = Color.LightGray;
            this.parameterList1.BorderStyle = BorderStyle.None;
            this.parameterList1.CheckBoxes = true;
            this.parameterList1.ColumnHeight = 60;
            this.parameterList1.Columns.AddRange(new ListColumnHeader[] {
                this.listColumnHeaderAddQL,
                this.listColumnHeaderParam,
                this.listColumnHeaderValue});
            this.parameterList1.FullRowSelect = true;
            this.parameterList1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.parameterList1.ItemHeight = 50;
            this.parameterList1.Name = "parameterList1";
            this.parameterList1.TapAndHold = true;
            this.parameterList1.TapAndHoldDetected += new MouseEventHandler(this.parameterList1_TapAndHoldDetected);
            this.parameterList1.ItemCheck += new ItemCheckEventHandler(this.parameterList1_ItemCheck);
            this.parameterList1.Resize += new EventHandler(this.parameterList1_Resize);
            // 
            // listColumnHeaderAddQL
            // 
            resources.ApplyResources(this.listColumnHeaderAddQL, "listColumnHeaderAddQL");
            // 
            // listColumnHeaderParam
            // 
            resources.ApplyResources(this.listColumnHeaderParam, "listColumnHeaderParam");
            // 
            // listColumnHeaderValue
            // 
            resources.ApplyResources(this.listColumnHeaderValue, "listColumnHeaderValue");
            // 
            // ParameterPageView
            // 
            this.Controls.Add(this.listPanel1);
            this.Controls.Add(this.buttonScrollCategories);
            this.Controls.Add(this.categoryListCategories);
            this.Controls.Add(this.categoryListButtons);
            resources.ApplyResources(this, "$this");
            this.Name = "ParameterPage";
            this.TabType = TabType.Parameters;
            this.listPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Handlers are detached first so no DatapointReceived event arrives while the
        /// subscriptions are being torn down.
        /// </summary>
        protected override void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
            RemoveEventHandlers();
            HideToolTip();
            UnsubscribeDisplayedDatapoints();

            // Every connected module is told the page is being left, not only this page's module.
            foreach (Module module in XvdsClient.Modules)
            {
                module.RunVehicleAppCommand(VehicleAppCommand.ExitParameterPage);
            }
            
            base.OnDeselecting(caller, e);
        }

        /// <summary>
        /// Reattaches handlers, refreshes the list content for the current mode, tells every module
        /// the page is entered, then subscribes the visible rows.
        /// </summary>
        protected override void OnSelecting(object caller, SideTabControlCancelEventArgs e)
        {
            AddEventHandlers();

            if (module != null)
            {
                // Categories are loaded once, on the first selection that finds the list empty.
                if (categoryListCategories.Items.Count == 0)
                {
                    RefreshCategoryListControl();
                }

                //Note: When the layout orientation changes we need to re-populate our list item
                //collections so that they have the correct number of subItems for the selected
                //layout. This is particularly noticable when the QuickList has items in it and the
                //user navigates away from the ParameterPage.
                if (listConfig == ListConfig.QuickList)
                {
                    // Repopulating rebuilds the rows from current quick list contents and values.
                    LoadQuickListDatapoints();
                }
                else if (parameterList1.Items.Count > 0)
                {
                    // In parameter mode the existing rows are kept; only visible values and check
                    // and enabled states are refreshed.
                    RefreshDisplayedListItemValues();
                    RefreshListItemStates();
                }

                if (selectedCategory != null)
                {
                    LogService.WriteLine(GetType().Name + ".OnSelecting, in module " + module.ApplicationName + "/" + module.Name + ", selecting category " + selectedCategory.Description + ".");
                    // Reselects the last category in the module so its data is active again.
                    selectedCategory.Select();
                }

                UpdateView();
            }

            foreach (Module module in XvdsClient.Modules)
            {
                module.RunVehicleAppCommand(VehicleAppCommand.EnterParameterPage);
            }

            // Subscribes after the list is populated so GetDisplayedDatapoints sees the current
            // rows.
            SubscribeDisplayedDatapoints();
            base.OnSelecting(caller, e);
        }

        /// <summary>
        /// Paired with RemoveEventHandlers; selecting and deselecting each call one of them, which
        /// keeps each handler attached at most once.
        /// </summary>
        private void AddEventHandlers()
        {
            Recorder.RecordingStopped += Recorder_RecordingStopped;
            XvdsClient.DatapointReceived += XvdsClient_DatapointReceived;
            XvdsClient.UnitTypeChanged += XvdsClient_UnitTypeChanged;
        }

        private void RemoveEventHandlers()
        {
            Recorder.RecordingStopped -= Recorder_RecordingStopped;
            XvdsClient.DatapointReceived -= XvdsClient_DatapointReceived;
            XvdsClient.UnitTypeChanged -= XvdsClient_UnitTypeChanged;
        }

        /// <summary>
        /// The field is set before rows are built because UpdateListItemState reads it to decide
        /// check states.
        /// </summary>
        private void PopulateParameterList(IList<Datapoint> datapoints, ListConfig listConfig)
        {
            this.listConfig = listConfig;

            parameterList1.BeginUpdate();
            parameterList1.Items.Clear();

            // Null datapoints leave an empty list.
            if (datapoints != null)
            {
                foreach (Datapoint datapoint in datapoints)
                {
                    ListItem li = new ListItem();

                    li.SubItems.Add(datapoint.LongDescription);
                    // The value subitem is rewritten later through SubItems[1] by
                    // RefreshDisplayedListItemValues and the DatapointReceived handler.
                    li.SubItems.Add(datapoint.ValueWithUnit);
                    li.Tag = datapoint;
                    UpdateListItemState(li);
                    parameterList1.Items.Add(li);
                }
            }
            
            parameterList1.EndUpdate();
        }

        /// <summary>
        /// Rebuilds the category list from the module's data categories, each item tagged with its
        /// Category for the selection handler.
        /// </summary>
        private void RefreshCategoryListControl()
        {
            var categories = module.GetCategories(CategoryType.Data, true);
            categoryListCategories.BeginUpdate();
            categoryListCategories.Items.Clear();
            foreach (Category category in categories)
            {
                ListItem li = new ListItem(category.Description)
                {
                    Tag = category
                };
                categoryListCategories.Items.Add(li);
            }
            categoryListCategories.EndUpdate();
        }

        /// <summary>
        /// Re-reads all attributes for the visible rows only and writes their new value text; rows
        /// outside the window stay as they were.
        /// </summary>
        private void RefreshDisplayedListItemValues()
        {
            parameterList1.BeginUpdate();

            int drawCount = parameterList1.DrawCount;
            int topIndex = parameterList1.TopIndex;
            int endIndex = topIndex + drawCount;
            
            for (int index = topIndex; index < endIndex; index++)
            {
                var li = parameterList1.Items[index];
                var datapoint = (Datapoint)li.Tag;
                datapoint.UpdateAttributes(DatapointAttributes.All);
                var subitem = datapoint.ValueWithUnit;
                li.SubItems[1].Text = subitem;
            }

            parameterList1.EndUpdate();
        }

        /// <summary>
        /// Reapplies check and enabled state to every row, not only the visible ones.
        /// </summary>
        private void RefreshListItemStates()
        {
            parameterList1.BeginUpdate();
            foreach (ListItem li in parameterList1.Items) UpdateListItemState(li);
            parameterList1.EndUpdate();
        }

        /// <summary>
        /// Each checked datapoint is unsubscribed on its own and dropped from displayedDatapoints,
        /// so a later UnsubscribeDisplayedDatapoints does not unsubscribe it again.
        /// </summary>
        private void RemoveCheckedItems()
        {
            ListItem[] listItems = parameterList1.CheckedItems;
            Datapoint[] dataPoints = new Datapoint[listItems.Length];
            for (int i = 0; i < listItems.Length; i++)
            {
                var datapoint = (Datapoint)listItems[i].Tag;
                dataPoints[i] = datapoint;
                datapoint.Unsubscribe();
                displayedDatapoints.Remove(datapoint);
                var item = new ProlinkQuickListItem(datapoint);
                QuickList.Instance.Remove(item);
            }

            // Rows are removed only after the loop, since CheckedItems was captured up front.
            parameterList1.BeginUpdate();
            foreach (ListItem li in listItems)
            {
                parameterList1.Items.Remove(li);
            }
            parameterList1.EndUpdate();
        }

        /// <summary>
        /// Recaptures the visible window every time; subscription calls are skipped while the
        /// recorder runs, but the captured list still lets live values reach the rows.
        /// </summary>
        private void SubscribeDisplayedDatapoints()
        {
            displayedDatapoints = GetDisplayedDatapoints();
            if (!Recorder.Recording)
            {
                // One SubscribeDatapoints call per module, e.g. visible points A1, B1, A2 give
                // calls with A1, A2 for module A and B1 for module B.
                var modules = displayedDatapoints.Select(d => d.Module).Distinct();
                foreach (Module module in modules)
                {
                    var datapoints = displayedDatapoints.Where(d => d.Module == module).ToList();
                    module.SubscribeDatapoints(datapoints);
                }
            }
        }

        /// <summary>
        /// Same per-module grouping as subscribing, skipped while recording; the list is cleared
        /// either way so it never names rows that are gone.
        /// </summary>
        private void UnsubscribeDisplayedDatapoints()
        {
            if (!Recorder.Recording)
            {
                var modules = displayedDatapoints.Select(d => d.Module).Distinct();
                foreach (Module module in modules)
                {
                    var datapoints = displayedDatapoints.Where(d => d.Module == module).ToList();
                    module.UnsubscribeDatapoints(datapoints);
                }
            }
            displayedDatapoints.Clear();
        }

        /// <summary>
        /// In parameter mode the check box shows quick list membership; in quick list mode the
        /// check state is left alone because it marks rows to remove.
        /// </summary>
        private void UpdateListItemState(ListItem listItem)
        {
            Datapoint datapoint = (Datapoint)listItem.Tag;

            switch (listConfig)
            {
                case ListConfig.ParameterList:
                    ProlinkQuickListItem checkItem = new ProlinkQuickListItem(datapoint);
                    listItem.Checked = QuickList.Instance.Contains(checkItem);
                    break;

                case ListConfig.QuickList:
                    break;
            }

            // On J2534, while recording only datapoints already subscribed stay enabled; otherwise
            // every row is enabled.
            if (ConnectionService.ConnectionType == ConnectionType.J2534)
            {
                if (Recorder.Recording)
                {
                    listItem.Enabled = datapoint.Subscribed;
                }
                else
                {
                    listItem.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Derives all button, label and counter state from listConfig, connection type, recording
        /// state, the list contents and the quick list count.
        /// </summary>
        private void UpdateView()
        {
            var connectionType  = ConnectionService.ConnectionType;
            var recording       = Recorder.Recording;
            var datapoints      = GetRecordableDisplayedDatapoints();

            switch (listConfig)
            {
                case ListConfig.ParameterList:
                    buttonOuterLeft.Enabled         = datapoints.Count > 0;
                    buttonInnerLeft.Enabled         = parameterList1.CanScrollPrevious;
                    buttonInnerRight.Enabled        = parameterList1.CanScrollNext;
                    buttonInnerLeft.Text            = Strings.ParameterPage_PreviousPage;
                    buttonInnerRight.Text           = Strings.ParameterPage_NextPage;
                    labelExPage.Visible             = true;
                    listPanel1.Text                 = Strings.ParameterPage_ViewParametersInstructions;
                    listPanel1.TextAlignment        = ContentAlignment.TopCenter;
                    parameterList1.Columns[0].Text  = Strings.ParameterPage_AddToQuickList;
                    // Hidden when empty, which lets the panel's instruction text show.
                    parameterList1.Visible          = parameterList1.Items.Count > 0;
                    break;

                case ListConfig.QuickList:
                    buttonOuterLeft.Enabled         = datapoints.Count > 0;
                    buttonInnerLeft.Enabled         = true;
                    buttonInnerRight.Enabled        = true;
                    buttonInnerLeft.Text            = Strings.ParameterPage_RemoveSelectedItems;
                    buttonInnerRight.Text           = Strings.ParameterPage_ClearQuickList;
                    labelExPage.Visible             = false;
                    listPanel1.Text                 = Strings.ParameterPage_ViewQuickListInstructions;
                    listPanel1.TextAlignment        = ContentAlignment.TopLeft;
                    parameterList1.Columns[0].Text  = Strings.ParameterPage_RemoveFromQuickList;
                    // Visibility here follows the quick list count rather than the row count.
                    parameterList1.Visible          = QuickList.Instance.Count > 0;
                    break;
            }

            // All four buttons disappear when the list has no rows, whatever the mode.
            if (parameterList1.Items.Count > 0)
            {
                buttonInnerLeft.Visible     = true;
                buttonInnerRight.Visible    = true;
                // The graph button shows only on J2534 while not recording.
                buttonOuterLeft.Visible     = connectionType == ConnectionType.J2534 && !recording;
                buttonOuterRight.Visible    = true;
            }
            else
            {
                buttonInnerLeft.Visible     = false;
                buttonInnerRight.Visible    = false;
                buttonOuterLeft.Visible     = false;
                buttonOuterRight.Visible    = false;
            }
            
            switch (connectionType)
            {
                case ConnectionType.J2534:
                    if (recording)
                    {
                        buttonOuterLeft.Text    = Strings.ParameterPage_GraphPage;
                        buttonOuterRight.Text   = Strings.ParameterPage_ViewResults;
                    }
                    else
                    {
                        buttonOuterLeft.Text    = Strings.ParameterPage_GraphPage;
                        buttonOuterRight.Text   = Strings.ParameterPage_RecordMode;
                    }
                    break;
            }

            // Page counter, e.g. TopIndex 12 with 6 viewable rows gives page 3 of TotalPages; with
            // no pages the label is blanked.
            int totalPages = parameterList1.TotalPages;
            if (totalPages > 0)
            {
                int pageNumber = (parameterList1.TopIndex / parameterList1.ViewableItemCount) + 1;
                    
                labelExPage.Text = string.Format(
                                           CustomResourceManager.Instance.Culture,
                                           Strings.ParameterPage_PageCounter, pageNumber,
                                           totalPages);
            }
            else labelExPage.Text = string.Empty;

            // The quick list button shows the entry count, or the empty-list text when there are
            // none.
            if (QuickList.Instance.Count > 0)
            {
                categoryListButtons.Items[0].Text = string.Format(
                    CustomResourceManager.Instance.Culture,
                    Strings.ParameterPage_ViewQuickList,
                    QuickList.Instance.Count);
            }
            else
            {
                categoryListButtons.Items[0].Text = Strings.ParameterPage_ViewEmptyQuickList;
            }

            // The scroll button names the next page's category range, a single index when start
            // and end match, and is shown only when categories exceed one view.
            int pageStart       = categoryListCategories.GetNextPageStartIndex();
            int pageEnd         = categoryListCategories.GetNextPageEndIndex();
            int itemCount       = categoryListCategories.Items.Count;
            int viewableItems   = categoryListCategories.ViewableItemCount;

            if (pageStart == pageEnd)
            {
                buttonScrollCategories.Text = string.Format(
                    CustomResourceManager.Instance.Culture,
                    Strings.ParameterPage_ViewCategory,
                    pageStart, itemCount);
            }
            else
            {
                buttonScrollCategories.Text = string.Format(
                    CustomResourceManager.Instance.Culture,
                    Strings.ParameterPage_ViewCategories,
                    pageStart, pageEnd, itemCount);
            }

            buttonScrollCategories.Visible = itemCount > viewableItems;
        }

        #region Event Handlers

        /// <summary>
        /// Recorder events are marshalled through Invoke before touching the list, after which rows
        /// are re-enabled.
        /// </summary>
        private void Recorder_RecordingStopped(object sender, SnapshotRecordingStoppedEventArgs e)
        {
            Invoke((Action)(() =>
            {
                RefreshListItemStates();
                UpdateView();
            }));
        }

        /// <summary>
        /// Only datapoints in the captured window are handled; others are dropped before any
        /// marshalling.
        /// </summary>
        private void XvdsClient_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            int index = displayedDatapoints.IndexOf(e.Datapoint);

            // If the received datapoint is not in the displayed list,
            // throw away the event.
            if (index == -1)
            {
                return;
            }

            try
            {
                Invoke((Action)(() =>
                {
                    // The window index plus TopIndex gives the row, e.g. index 2 with TopIndex 6
                    // is row 8; the bounds and identity checks drop updates that no longer match
                    // after a scroll or reload.
                    index += parameterList1.TopIndex;
                    if (index < parameterList1.Items.Count)
                    {
                        var item = parameterList1.Items[index];
                        var datapoint = (Datapoint)item.Tag;
                        if (datapoint == e.Datapoint)
                        {
                            item.SubItems[1].Text = e.Datapoint.ValueWithUnit;
                        }
                    }
                }));
            }
            catch (ObjectDisposedException)
            {
                // Specific Scenario: Invoke can throw this exception when the user navigates
                // away from the form after a datapoint event is triggered but before this
                // async function is able to complete execution on the UI thread.
                
                // Default Handler: This ensures that execptions are not thrown if the user
                // happens to navigate to a different view before the Invoke is able to execute.
            }
        }

        /// <summary>
        /// Only unit changes for this page's module trigger a refresh of the visible values,
        /// marshalled through Invoke.
        /// </summary>
        private void XvdsClient_UnitTypeChanged(object sender, UnitTypeChangedEventArgs e)
        {
            if (e.Module == module)
            {
                Invoke((Action)(() => RefreshDisplayedListItemValues()));
            }
        }

        #endregion
    }
}
