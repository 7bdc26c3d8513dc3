/*
 * Shows a side tab page for browsing snapshot parameters by category, showing each one's value at
 * the snapshot player's current timestamp, and managing the shared QuickList, capped at eight
 * entries. Picking a category or the quick list button fills parameterList1 through
 * PopulateParameterList, which also sets listConfig. That mode decides what the two inner buttons
 * do and how UpdateView labels them. Values are filled only for rows on the visible page, and
 * displayedParameters records that page so SnapshotPlayer_ParameterReceived can map each incoming
 * sample to its row. Player and settings handlers are attached in OnSelecting and detached in
 * OnDeselecting and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Snapshot;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Shell.TabPages
{
    internal class SnapshotParameterPage : SideTabPage
    {
        #region Constants
        /// <summary>
        /// Upper bound on QuickList.Instance.Count; parameterList1_ItemCheck reverts a new check
        /// once the count equals this value, and the limit message shows it.
        /// </summary>
        private const int MaxQuickListParameters = 8;
        #endregion

        #region Fields
        private System.ComponentModel.IContainer components;
        private CategoryList categoryListButtons;
        private ProlinkButton buttonScrollCategories;
        private ListPanel listPanel1;
        private ParameterList parameterList1;
        private ProlinkButton buttonInnerLeft;
        private ProlinkButton buttonInnerRight;
        private Dorvodor.CE.Windows.Forms.LabelEx labelExPage;
        private ProlinkButton buttonViewResults;
        private ListColumnHeader listColumnHeaderAddQL;
        private ListColumnHeader listColumnHeaderParam;
        private ListColumnHeader listColumnHeaderValue;
        /// <summary>
        /// Category last picked in categoryListCategories; its ParameterDetails values feed the
        /// parameter list in ParameterList mode.
        /// </summary>
        private SnapshotCategory selectedCategory;
        /// <summary>
        /// Set only by the module constructor; RefreshCategoryListControl reads its Categories to
        /// build the category column.
        /// </summary>
        private SnapshotModule snapshotModule;
        /// <summary>
        /// Fetched from the service container by the module constructor; supplies CurrentTimestamp
        /// for value lookups and raises the per-sample event.
        /// </summary>
        private SnapshotPlayer snapshotPlayer;
        private SnapshotReader snapshotReader;
        /// <summary>
        /// Current mode of parameterList1, set only by PopulateParameterList; UpdateView, the inner
        /// button handlers, ItemCheck and UpdateListItemState all branch on it.
        /// </summary>
        private ListConfig listConfig;
        /// <summary>
        /// Details of the rows on the visible page, in row order, so an index in this list plus
        /// TopIndex gives the row in parameterList1.
        /// </summary>
        private List<SnapshotParameterDetail> displayedParameters;
        private CategoryList categoryListCategories;
        private Dorvodor.Prolink.Controls.ToolTip toolTip;
        /// <summary>
        /// Shared settings service, looked up once for the type; it supplies the unit system,
        /// tooltip duration and change notifications.
        /// </summary>
        private static readonly ISettings Settings = RootWorkItem.Services.Get<ISettings>();
        /// <summary>
        /// Unit system captured at construction; Settings_PropertyChanged refreshes values when the
        /// current setting differs from it.
        /// </summary>
        private UnitOfMeasure unitOfMeasure;
        #endregion

        #region Properties
        /// <summary>
        /// When true, the first visit selects category 0 as soon as the category list is filled,
        /// which fills the parameter list through the selection handler.
        /// </summary>
        public bool AutoSelectFirstCategory { get; set; }
        #endregion

        #region Methods

        #region Dispose
        /// <summary>
        /// Detaches the settings and player handlers before the designer container is released, so
        /// neither keeps calling into a disposed page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Designer layout. categoryListButtons gets exactly one item, which UpdateView relabels
        /// through Items[0] with the quick list count. parameterList1 gets three columns, and
        /// UpdateView rewrites the text of column 0 for each mode.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnapshotParameterPage));
            Dorvodor.Prolink.Controls.ListItem listItem1 = new Dorvodor.Prolink.Controls.ListItem();
            this.buttonScrollCategories = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.categoryListCategories = new Dorvodor.Prolink.Controls.CategoryList();
            this.categoryListButtons = new Dorvodor.Prolink.Controls.CategoryList();
            this.listPanel1 = new Dorvodor.Prolink.Controls.ListPanel();
            this.buttonInnerLeft = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonInnerRight = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonViewResults = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelExPage = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.parameterList1 = new Dorvodor.Prolink.Controls.ParameterList();
            this.listColumnHeaderAddQL = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.listColumnHeaderParam = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.listColumnHeaderValue = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.listPanel1.SuspendLayout();
            this.SuspendLayout();

            // 
            // buttonScrollCategories
            // 
            resources.ApplyResources(this.buttonScrollCategories, "buttonScrollCategories");
            this.buttonScrollCategories.Name = "buttonScrollCategories";
            this.buttonScrollCategories.Shading = true;
            this.buttonScrollCategories.Click += new System.EventHandler(this.buttonScrollCategories_Click);
            //
            // categoryListCategories
            //
            resources.ApplyResources(this.categoryListCategories, "categoryListCategories");
            this.categoryListCategories.BackColor = System.Drawing.Color.White;
            this.categoryListCategories.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.categoryListCategories.IndicatorColor = System.Drawing.Color.DimGray;
            this.categoryListCategories.ItemHeight = 50;
            this.categoryListCategories.Name = "categoryListCategories";
            this.categoryListCategories.SelectedIndexChanged += new System.EventHandler(this.categoryListCategories_SelectedIndexChanged);
            this.categoryListCategories.Resize += new System.EventHandler(this.categoryListCategories_Resize);
            // 
            // categoryListButtons
            // 
            this.categoryListButtons.BackColor = System.Drawing.Color.White;
            this.categoryListButtons.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.categoryListButtons, "categoryListButtons");
            this.categoryListButtons.IndicatorColor = System.Drawing.Color.DimGray;
            this.categoryListButtons.ItemHeight = 50;
            listItem1.Selected = false;
            resources.ApplyResources(listItem1, "listItem1");
            this.categoryListButtons.Items.AddRange(new Dorvodor.Prolink.Controls.ListItem[] {
            listItem1});
            this.categoryListButtons.Name = "categoryListButtons";
            this.categoryListButtons.SelectedIndexChanged += new System.EventHandler(this.categoryListButtons_SelectedIndexChanged);
            // 
            // listPanel1
            // 
            resources.ApplyResources(this.listPanel1, "listPanel1");
            this.listPanel1.BackColor = System.Drawing.Color.LightGray;
            this.listPanel1.Controls.Add(this.buttonInnerLeft);
            this.listPanel1.Controls.Add(this.buttonInnerRight);
            this.listPanel1.Controls.Add(this.buttonViewResults);
            this.listPanel1.Controls.Add(this.labelExPage);
            this.listPanel1.Controls.Add(this.parameterList1);
            this.listPanel1.DisplayArrow = true;
            this.listPanel1.Name = "listPanel1";
            // 
            // buttonInnerLeft
            // 
            resources.ApplyResources(this.buttonInnerLeft, "buttonInnerLeft");
            this.buttonInnerLeft.Name = "buttonInnerLeft";
            this.buttonInnerLeft.Click += new System.EventHandler(this.buttonInnerLeft_Click);
            // 
            // buttonInnerRight
            // 
            resources.ApplyResources(this.buttonInnerRight, "buttonInnerRight");
            this.buttonInnerRight.Name = "buttonInnerRight";
            this.buttonInnerRight.Click += new System.EventHandler(this.buttonInnerRight_Click);
            // 
            // buttonViewResults
            // 
            resources.ApplyResources(this.buttonViewResults, "buttonViewResults");
            this.buttonViewResults.Name = "buttonViewResults";
            this.buttonViewResults.Click += new System.EventHandler(this.buttonViewResults_Click);
            // 
            // labelExPage
            // 
            resources.ApplyResources(this.labelExPage, "labelExPage");
            this.labelExPage.BackColor = System.Drawing.Color.LightGray;
            this.labelExPage.Name = "labelExPage";
            // 
            // parameterList1
            // 
            this.parameterList1.AlternateItemColor = System.Drawing.Color.Cornsilk;
            resources.ApplyResources(this.parameterList1, "parameterList1");
            this.parameterList1.BackColor = System.Drawing.Color.LightGray;
            this.parameterList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.parameterList1.CheckBoxes = true;
            this.parameterList1.ColumnHeight = 60;
            this.parameterList1.Columns.AddRange(new Dorvodor.Prolink.Controls.ListColumnHeader[] {
            this.listColumnHeaderAddQL,
            this.listColumnHeaderParam,
            this.listColumnHeaderValue});
            this.parameterList1.FullRowSelect = true;
            this.parameterList1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.parameterList1.ItemHeight = 50;
            this.parameterList1.Name = "parameterList1";
            this.parameterList1.TapAndHold = true;
            this.parameterList1.TapAndHoldDetected += new System.Windows.Forms.MouseEventHandler(this.parameterList1_TapAndHoldDetected);
            this.parameterList1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.parameterList1_ItemCheck);
            this.parameterList1.Resize += new System.EventHandler(this.parameterList1_Resize);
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
            // SnapshotParameterPageView
            // 
            this.Controls.Add(this.listPanel1);
            this.Controls.Add(this.buttonScrollCategories);
            this.Controls.Add(this.categoryListCategories);
            this.Controls.Add(this.categoryListButtons);
            resources.ApplyResources(this, "$this");
            this.Name = "SnapshotParameterPageView";
            this.TabType = TabType.Menu;
            this.listPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the controls, then reapplies resources by name for a non-default culture; the
        /// column headers are updated one by one because UpdateControls is called with the page
        /// only. The page starts in ParameterList mode with an empty visible-page list.
        /// </summary>
        public SnapshotParameterPage()
        {
            InitializeComponent();

            if (!Dorvodor.IQ.Common.CustomResourceManager.Instance.IsDefaultCulture)
            {
                Dorvodor.IQ.Common.CustomResourceManager.Instance.UpdateControls(this);
                Dorvodor.IQ.Common.CustomResourceManager.Instance.UpdateComponentByName(this, listColumnHeaderAddQL, "listColumnHeaderAddQL");
                Dorvodor.IQ.Common.CustomResourceManager.Instance.UpdateComponentByName(this, listColumnHeaderParam, "listColumnHeaderParam");
                Dorvodor.IQ.Common.CustomResourceManager.Instance.UpdateComponentByName(this, listColumnHeaderValue, "listColumnHeaderValue");
            }

            listConfig = ListConfig.ParameterList;
            this.displayedParameters = new List<SnapshotParameterDetail>();
            unitOfMeasure = Settings.Units;
        }

        /// <summary>
        /// Main constructor; rejects a null module, then pulls the player and reader services the
        /// page's value lookups depend on.
        /// </summary>
        public SnapshotParameterPage(SnapshotModule module)
            : this()
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }

            this.snapshotModule = module;
            this.snapshotPlayer = RootWorkItem.Services.Get<SnapshotPlayer>();
            this.snapshotReader = RootWorkItem.Services.Get<SnapshotReader>();
        }
        #endregion

        #region Event handlers

        #region buttonViewResults_Click
        /// <summary>
        /// Opens the results page with only the rows on the current page, not every item in the
        /// list.
        /// </summary>
        private void buttonViewResults_Click(object sender, EventArgs e)
        {
            HideToolTip();

            // navigate to results page
            List<SnapshotParameterDetail> parameters = GetDisplayedParameters();
            ApplicationController.NavigateTo("Results", parameters, false);
        }
        #endregion

        #region buttonInnerRight_Click
        /// <summary>
        /// Right button means next page in ParameterList mode and clear quick list in QuickList
        /// mode. After scrolling, displayedParameters is rebuilt before values are refreshed so
        /// incoming samples map to the new rows.
        /// </summary>
        private void buttonInnerRight_Click(object sender, EventArgs e)
        {
            HideToolTip();

            switch (this.listConfig)
            {
                case ListConfig.ParameterList:
                    parameterList1.ScrollNextPage();
                    this.displayedParameters = GetDisplayedParameters();
                    RefreshDisplayedListItemValues();
                    break;
                case ListConfig.QuickList:
                    ClearQuickList();
                    break;
            }

            UpdateView();
        }
        #endregion

        #region buttonInnerLeft_Click
        /// <summary>
        /// Left button means previous page in ParameterList mode and remove checked rows in
        /// QuickList mode.
        /// </summary>
        private void buttonInnerLeft_Click(object sender, EventArgs e)
        {
            HideToolTip();

            switch (this.listConfig)
            {
                case ListConfig.ParameterList:
                    parameterList1.ScrollPreviousPage();
                    this.displayedParameters = GetDisplayedParameters();
                    RefreshDisplayedListItemValues();
                    break;
                case ListConfig.QuickList:
                    RemoveCheckedItems();
                    break;
            }

            UpdateView();
        }
        #endregion

        #region buttonScrollCategories_Click
        /// <summary>
        /// Pages the category column, then UpdateView relabels the scroll button with the next
        /// range.
        /// </summary>
        private void buttonScrollCategories_Click(object sender, EventArgs e)
        {
            HideToolTip();
            categoryListCategories.ScrollByPage();
            UpdateView();
        }
        #endregion

        #region categoryListCategories_Resize
        /// <summary>
        /// A size change alters how many categories fit, which changes the scroll button range and
        /// whether the button is shown.
        /// </summary>
        private void categoryListCategories_Resize(object sender, EventArgs e)
        {
            HideToolTip();
            UpdateView();
        }
        #endregion

        #region categoryListCategories_SelectedIndexChanged
        /// <summary>
        /// A -1 index comes from clearing the selection, including the clearing done by the quick
        /// list handler, and is ignored so the two selectors do not undo each other.
        /// </summary>
        private void categoryListCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            HideToolTip();

            if (categoryListCategories.SelectedIndex != -1)
            {
                // Clear the selection in categoryListButtons
                categoryListButtons.SelectedIndex = -1;

                // Populate the Parameter List Control
                ListItem selectedItem = this.categoryListCategories.SelectedItem;
                // Each category item's Tag is the SnapshotCategory stored by
                // RefreshCategoryListControl.
                SnapshotCategory selectedCategory = (SnapshotCategory)selectedItem.Tag;
                this.selectedCategory = selectedCategory;

                PopulateParameterList(this.selectedCategory.ParameterDetails.Values, ListConfig.ParameterList);
                this.displayedParameters = GetDisplayedParameters();
                RefreshDisplayedListItemValues();
                UpdateView();
            }
        }
        #endregion

        #region parameterList1_ItemCheck
        /// <summary>
        /// In QuickList mode a check only marks a row for RemoveCheckedItems, so the shared quick
        /// list is left alone here. In ParameterList mode the check box is the add-to-quick-list
        /// toggle.
        /// </summary>
        private void parameterList1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HideToolTip();

            if (this.listConfig == ListConfig.QuickList)
            {
                return;
            }

            ListItem item = parameterList1.Items[e.Index];
            if (item != null)
            {
                SnapshotParameterDetail parameterDetail = item.Tag as SnapshotParameterDetail;
                if (parameterDetail != null)
                {
                    switch (e.NewValue)
                    {
                        case CheckState.Checked:
                            // With eight entries already stored, the new check is cancelled by
                            // rewriting e.NewValue before the control applies it, and the user is
                            // told the limit.
                            if (QuickList.Instance.Count == MaxQuickListParameters)
                            {
                                e.NewValue = CheckState.Unchecked;
                                string message = string.Format(CustomResourceManager.Instance.Culture, Strings.ParameterPage_QuickListLimitReached, MaxQuickListParameters);
                                MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            else
                            {
                                // Entries are keyed by module id plus parameter id; Remove and
                                // Contains build an equal QuickListItem the same way.
                                QuickList.Instance.Add(new QuickListItem(parameterDetail.Module.Id, parameterDetail.Id));
                            }
                            break;
                            
                        case CheckState.Unchecked:
                                QuickList.Instance.Remove(new QuickListItem(parameterDetail.Module.Id, parameterDetail.Id));
                            break;
                    }

                    UpdateView();
                }
            }
        }
        #endregion

        #region parameterList1_Resize
        // If the form is resized, we want to keep the column headers aligned,
        // so lets resize the column header widths here.
        private void parameterList1_Resize(object sender, EventArgs e)
        {
            // Gives the parameter column whatever width the other two leave, e.g. 480 list width
            // minus 80 and 120 leaves 280.
            int columnWidths = listColumnHeaderAddQL.Width + listColumnHeaderValue.Width;
            listColumnHeaderParam.Width = parameterList1.Width - columnWidths;
        }
        #endregion

        #region parameterList1_TapAndHoldDetected
        /// <summary>
        /// Shows the full description of the held row with the module name and ECU id as title. The
        /// tooltip is built on first use and reused, and HideToolTip skips it while null.
        /// </summary>
        private void parameterList1_TapAndHoldDetected(object sender, MouseEventArgs e)
        {
            // lazy instantiate tool tip
            if (toolTip == null)
            {
                toolTip = new Dorvodor.Prolink.Controls.ToolTip();
                toolTip.BackColor = Color.FromArgb(156, 190, 255);
                toolTip.Font = new Font("Tahoma", 14.0f, FontStyle.Regular);
                toolTip.TitleFont = new Font("Tahoma", 14.0f, FontStyle.Bold);
            }

            // GetItemAt can return null when the hold lands outside any row, and then nothing is
            // shown.
            ListItem item = parameterList1.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                SnapshotParameterDetail parameterDetail = item.Tag as SnapshotParameterDetail;
                if (parameterDetail != null)
                {
                    toolTip.Title = string.Format(CustomResourceManager.Instance.Culture, "{0} - {1}", parameterDetail.Module.Name, parameterDetail.Module.EcuId);
                    toolTip.Show(parameterDetail.Description, this.parameterList1, e.X, e.Y, Settings.ToolTipDuration);
                }
            }
        }
        #endregion

        #region categoryListButtons_SelectedIndexChanged
        /// <summary>
        /// Builds the quick list view from QuickList.Instance in its stored order, clearing the
        /// category selection first so only one selector is highlighted.
        /// </summary>
        private void categoryListButtons_SelectedIndexChanged(object sender, EventArgs e)
        {
            HideToolTip();

            if (this.categoryListButtons.SelectedIndex != -1)
            {
                // Clear the selection in categoryListCategories
                categoryListCategories.SelectedIndex = -1;

                SnapshotReader snapshotReader = RootWorkItem.Services.Get<Dorvodor.IQ.Snapshot.SnapshotReader>();

                List<SnapshotParameterDetail> parameters = new List<SnapshotParameterDetail>();

                foreach (QuickListItem item in QuickList.Instance)
                {
                    List<SnapshotParameterDetail> moduleParameters = snapshotReader.ParameterDetails;
                    // Resolves each stored entry against all of the reader's parameter details.
                    // Single throws unless exactly one detail matches both the id and the module
                    // id.
                    SnapshotParameterDetail parameterDetail = moduleParameters.Single(p => p.Id == item.VdsId && p.Module.Id == item.ModuleHandle);
                    parameters.Add(parameterDetail);
                }

                PopulateParameterList(parameters, ListConfig.QuickList);
                this.displayedParameters = GetDisplayedParameters();
                RefreshDisplayedListItemValues();
                UpdateView();
            }
        }
        #endregion

        #endregion

        #region SelectCategory
        /// <summary>
        /// Setting the index raises categoryListCategories_SelectedIndexChanged, which fills the
        /// parameter list; -1 only clears the selection.
        /// </summary>
        public void SelectCategory(int index)
        {
            this.categoryListCategories.SelectedIndex = index;
        }
        #endregion

        #region Helper routines

        #region AddEventHandlers
        /// <summary>
        /// Called on every OnSelecting and paired with RemoveEventHandlers on deselect, so handlers
        /// are live only while the page is shown.
        /// </summary>
        private void AddEventHandlers()
        {
            Settings.PropertyChanged += Settings_PropertyChanged;
            this.snapshotPlayer.SnapshotParameterReceived += SnapshotPlayer_ParameterReceived;
        }
        #endregion

        #region RemoveEventHandlers
        private void RemoveEventHandlers()
        {
            Settings.PropertyChanged -= Settings_PropertyChanged;
            this.snapshotPlayer.SnapshotParameterReceived -= SnapshotPlayer_ParameterReceived;
        }
        #endregion

        #region ClearQuickList
        /// <summary>
        /// Clears the shared quick list and every row; the mode stays QuickList, so UpdateView
        /// hides the list and the buttons.
        /// </summary>
        private void ClearQuickList()
        {
            QuickList.Instance.Clear();
            this.parameterList1.Items.Clear();
            UpdateView();
        }
        #endregion

        #region GetDisplayedParameters
        /// <summary>
        /// Reads DrawCount items starting at TopIndex, e.g. TopIndex 16 with DrawCount 8 yields
        /// items 16 to 23. Every Tag must be a SnapshotParameterDetail.
        /// </summary>
        private List<SnapshotParameterDetail> GetDisplayedParameters()
        {
            int drawCount = this.parameterList1.DrawCount;
            int startIndex = this.parameterList1.TopIndex;
            int endIndex = startIndex + drawCount;
            List<SnapshotParameterDetail> displayedParameterDetails = new List<SnapshotParameterDetail>(drawCount);
            for (int i = startIndex; i < endIndex; i++)
            {
                ListItem listItem = this.parameterList1.Items[i];
                SnapshotParameterDetail parameterDetail = (SnapshotParameterDetail)listItem.Tag;
                displayedParameterDetails.Add(parameterDetail);
            }

            return displayedParameterDetails;
        }
        #endregion

        #region HideToolTip

        /// <summary>
        /// Null until the first tap-and-hold builds the tooltip.
        /// </summary>
        private void HideToolTip()
        {
            if (this.toolTip != null)
            {
                this.toolTip.Hide();
            }
        }

        #endregion

        #region OnDeselecting
        /// <summary>
        /// Stops player and settings updates while the page is off screen.
        /// </summary>
        protected override void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
            RemoveEventHandlers();
            HideToolTip();
            base.OnDeselecting(caller, e);
        }
        #endregion

        #region OnSelecting
        /// <summary>
        /// Handlers are attached before any refresh so no sample is missed. An empty category list
        /// means the first visit, so the list is built. Later visits refresh values and check
        /// states, since the player position and the shared quick list may have changed while the
        /// page was hidden.
        /// </summary>
        protected override void OnSelecting(object caller, SideTabControlCancelEventArgs e)
        {
            // Add event handlers
            AddEventHandlers();

            if (this.categoryListCategories.Items.Count == 0)
            {
                // This is the first time this page has been navigated to,
                // so lets populate the category list control.
                RefreshCategoryListControl();

                if (AutoSelectFirstCategory && this.categoryListCategories.Items.Count > 0)
                {
                    this.categoryListCategories.SelectedIndex = 0;
                }
            }
            else if (parameterList1.Items.Count > 0)
            {
                // Refresh the parameter list control
                RefreshDisplayedListItemValues();
                RefreshListItemStates();
            }

            UpdateView();
            base.OnSelecting(caller, e);
        }
        #endregion

        #region PopulateParameterList
        /// <summary>
        /// Sets the mode before adding rows because UpdateListItemState reads it. Each row holds
        /// the detail in Tag, the description, and an empty value cell that
        /// RefreshDisplayedListItemValues fills later. A null sequence leaves the list empty.
        /// </summary>
        private void PopulateParameterList(IEnumerable<SnapshotParameterDetail> parameterDetails, ListConfig listConfig)
        {
            this.listConfig = listConfig;

            this.parameterList1.BeginUpdate();
            this.parameterList1.Items.Clear();

            if (parameterDetails != null)
            {
                foreach (SnapshotParameterDetail parameterDetail in parameterDetails)
                {
                    ListItem item = new ListItem {Tag = parameterDetail};
                    item.SubItems.Add(parameterDetail.Description);
                    item.SubItems.Add(string.Empty);
                    UpdateListItemState(item);
                    this.parameterList1.Items.Add(item);
                }
            }

            this.parameterList1.EndUpdate();
        }
        #endregion

        #region RefreshCategoryListControl
        /// <summary>
        /// Rebuilds the category column from the module in the order of its Categories values,
        /// keeping each category in its item's Tag.
        /// </summary>
        private void RefreshCategoryListControl()
        {
            this.categoryListCategories.BeginUpdate();
            this.categoryListCategories.Items.Clear();

            // Populate the category list control with all available categories for the currently selected module
            foreach (SnapshotCategory category in this.snapshotModule.Categories.Values)
            {
                ListItem item = new ListItem(category.Description) { Tag = category };
                this.categoryListCategories.Items.Add(item);
            }

            this.categoryListCategories.EndUpdate();
        }
        #endregion

        #region RefreshDisplayedListItemValues
        /// <summary>
        /// Fills the value cell, SubItems[1], only for the rows on the visible page, using the
        /// sample current at the player's timestamp.
        /// </summary>
        private void RefreshDisplayedListItemValues()
        {
            this.parameterList1.BeginUpdate();

            int drawCount = this.parameterList1.DrawCount;
            int startIndex = this.parameterList1.TopIndex;
            int endIndex = startIndex + drawCount;
            for (int i = startIndex; i < endIndex; i++)
            {
                ListItem listItem = this.parameterList1.Items[i];
                SnapshotParameterDetail parameterDetail = (SnapshotParameterDetail)listItem.Tag;
                SnapshotParameter currentParameter = GetCurrentSnapshotParameter(parameterDetail);
                string displayValue = GetParameterDisplayValue(currentParameter);
                listItem.SubItems[1].Text = displayValue;
            }

            this.parameterList1.EndUpdate();
        }
        #endregion

        #region GetCurrentSnapshotParameter
        /// <summary>
        /// Scans samples in order and stops at the first one later than the player's timestamp, so
        /// the order must be by time. For samples at 0, 5 and 10 with the player at 7, the sample
        /// at 5 is returned. If the first sample is already later, the result is null.
        /// </summary>
        private SnapshotParameter GetCurrentSnapshotParameter(SnapshotParameterDetail parameterDetail)
        {
            SnapshotParameter currentParameter = null;
            for (int i = 0; i < parameterDetail.Parameters.Count; i++)
            {
                SnapshotParameter parameter = parameterDetail.Parameters[i];
                if (parameter.Timestamp > this.snapshotPlayer.CurrentTimestamp)
                {
                    break;
                }

                currentParameter = parameter;
            }

            return currentParameter;
        }
        #endregion

        #region GetParameterDisplayValue
        /// <summary>
        /// A null sample shows as empty. Enumerated parameters parse the English value as an
        /// integer and show the matching enumeration description, or Strings.NA when none matches.
        /// Other parameters pick the metric or English value from the current setting and append
        /// units only when the value parses as a number, e.g. "12.5" with "V" gives "12.5 V" while
        /// text values are shown bare.
        /// </summary>
        private static string GetParameterDisplayValue(SnapshotParameter currentParameter)
        {
            if (currentParameter == null)
            {
                return string.Empty;
            }

            if (currentParameter.ParameterDetail.IsEnum)
            {
                int value = 0;
                ParseHelper.TryParse(currentParameter.EnglishValue, out value);
                foreach (SnapshotParameterEnumeration enumeration in currentParameter.ParameterDetail.Enumerations)
                {
                    if (enumeration.Value == value)
                    {
                        return enumeration.Description;
                    }
                }

                return Strings.NA;
            }
            else
            {
                string value;
                string units;

                UnitOfMeasure unitOfMeasure = Settings.Units;
                if (unitOfMeasure == UnitOfMeasure.Metric)
                {
                    value = currentParameter.MetricValue;
                    units = currentParameter.ParameterDetail.MetricUnits;
                }
                else
                {
                    value = currentParameter.EnglishValue;
                    units = currentParameter.ParameterDetail.EnglishUnits;
                }

                double temp;
                if (ParseHelper.TryParse(value, out temp))
                {
                    return string.Format("{0} {1}", value, units);
                }

                return value;
            }
        }
        #endregion

        #region RefreshListItemStates
        /// <summary>
        /// Resyncs every row's check box, not just the visible page, with the shared quick list.
        /// </summary>
        private void RefreshListItemStates()
        {
            this.parameterList1.BeginUpdate();

            foreach (ListItem listItem in this.parameterList1.Items)
            {
                UpdateListItemState(listItem);
            }

            this.parameterList1.EndUpdate();
        }
        #endregion

        #region RemoveCheckedItems
        /// <summary>
        /// Collects the checked rows first, then removes them from displayedParameters and the
        /// quick list, and finally from the control in one batched update.
        /// </summary>
        private void RemoveCheckedItems()
        {
            ListItem[] itemsToRemove = this.parameterList1.CheckedItems;

            SnapshotParameterDetail[] parameterDetails = new SnapshotParameterDetail[itemsToRemove.Length];
            for (int i = 0; i < itemsToRemove.Length; i++)
            {
                SnapshotParameterDetail parameterDetail = (SnapshotParameterDetail)itemsToRemove[i].Tag;
                parameterDetails[i] = parameterDetail;
                this.displayedParameters.Remove(parameterDetail);
                QuickList.Instance.Remove(new QuickListItem(parameterDetail.Module.Id, parameterDetail.Id));
            }

            this.parameterList1.BeginUpdate();
            foreach (ListItem listItemToRemove in itemsToRemove)
            {
                this.parameterList1.Items.Remove(listItemToRemove);
            }

            this.parameterList1.EndUpdate();
        }
        #endregion

        #region UpdateListItemState
        /// <summary>
        /// Only ParameterList mode mirrors quick list membership into the check box. In QuickList
        /// mode the check box marks a row for removal and is left unchanged.
        /// </summary>
        private void UpdateListItemState(ListItem listItem)
        {
            SnapshotParameterDetail parameterDetail = (SnapshotParameterDetail)listItem.Tag;
            switch (this.listConfig)
            {
                case ListConfig.ParameterList:
                    {
                        QuickListItem quickListItem = new QuickListItem(parameterDetail.Module.Id, parameterDetail.Id);
                        listItem.Checked = QuickList.Instance.Contains(quickListItem);
                        break;
                    }
                case ListConfig.QuickList:
                    break;
            }
        }
        #endregion

        #region UpdateView
        /// <summary>
        /// Derives all button, label and header text from the mode and counts.
        /// </summary>
        private void UpdateView()
        {
            switch (this.listConfig)
            {
                case ListConfig.ParameterList:
                    // Paging buttons are enabled only when paging in that direction is possible.
                    // The quick list actions stay enabled, and the list is hidden when there is
                    // nothing to show.
                    this.buttonInnerLeft.Enabled = this.parameterList1.CanScrollPrevious;
                    this.buttonInnerRight.Enabled = this.parameterList1.CanScrollNext;
                    this.buttonInnerLeft.Text = Strings.ParameterPage_PreviousPage;
                    this.buttonInnerRight.Text = Strings.ParameterPage_NextPage;
                    this.labelExPage.Visible = true;
                    this.listPanel1.Text = Strings.ParameterPage_ViewParametersInstructions;
                    this.listPanel1.TextAlignment = ContentAlignment.TopCenter;
                    this.parameterList1.Columns[0].Text = Strings.ParameterPage_AddToQuickList;
                    this.parameterList1.Visible = this.parameterList1.Items.Count > 0;
                    break;
                case ListConfig.QuickList:
                    this.buttonInnerLeft.Enabled = true;
                    this.buttonInnerRight.Enabled = true;
                    this.buttonInnerLeft.Text = Strings.ParameterPage_RemoveSelectedItems;
                    this.buttonInnerRight.Text = Strings.ParameterPage_ClearQuickList;
                    this.labelExPage.Visible = false;
                    this.listPanel1.Text = Strings.ParameterPage_ViewQuickListInstructions;
                    this.listPanel1.TextAlignment = ContentAlignment.TopLeft;
                    this.parameterList1.Columns[0].Text = Strings.ParameterPage_RemoveFromQuickList;
                    this.parameterList1.Visible = QuickList.Instance.Count > 0;
                    break;
            }

            // Show/hide buttons
            if (this.parameterList1.Items.Count > 0)
            {
                this.buttonInnerLeft.Visible = true;
                this.buttonInnerRight.Visible = true;
                this.buttonViewResults.Visible = true;
            }
            else
            {
                this.buttonInnerLeft.Visible = false;
                this.buttonInnerRight.Visible = false;
                this.buttonViewResults.Visible = false;
            }

            // Show the page information
            int totalPages = this.parameterList1.TotalPages;
            if (totalPages > 0)
            {
                // One-based page number, e.g. TopIndex 16 with 8 viewable rows gives page 3.
                int currentPage = this.parameterList1.TopIndex / this.parameterList1.ViewableItemCount + 1;
                this.labelExPage.Text = string.Format(CustomResourceManager.Instance.Culture, Strings.ParameterPage_PageCounter, currentPage, totalPages);
            }
            else
            {
                this.labelExPage.Text = string.Empty;
            }

            // Update the Quick List Count
            if (QuickList.Instance.Count > 0)
            {
                this.categoryListButtons.Items[0].Text = string.Format(CustomResourceManager.Instance.Culture, Strings.ParameterPage_ViewQuickList, QuickList.Instance.Count);
            }
            else
            {
                this.categoryListButtons.Items[0].Text = Strings.ParameterPage_ViewEmptyQuickList;
            }

            // Update the Category list button text
            int startIndex = this.categoryListCategories.GetNextPageStartIndex();
            int endIndex = this.categoryListCategories.GetNextPageEndIndex();
            int categoryCount = this.categoryListCategories.Items.Count;
            int viewableItemCount = this.categoryListCategories.ViewableItemCount;
            // Equal start and end means the next page holds one category, so the single-category
            // format is used.
            if (startIndex == endIndex)
            {
                this.buttonScrollCategories.Text = string.Format(CustomResourceManager.Instance.Culture, Strings.ParameterPage_ViewCategory, startIndex, categoryCount);
            }
            else
            {
                this.buttonScrollCategories.Text = string.Format(CustomResourceManager.Instance.Culture, Strings.ParameterPage_ViewCategories, startIndex, endIndex, categoryCount);
            }

            // The scroll button only appears when the categories do not all fit.
            this.buttonScrollCategories.Visible = categoryCount > viewableItemCount;
        }
        #endregion

        #region Settings_PropertyChanged
        /// <summary>
        /// Any settings change is checked, but values are recomputed only when the unit system
        /// differs from the captured one. Invoke runs the refresh on the thread that owns the
        /// control.
        /// </summary>
        private void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Settings.Units != this.unitOfMeasure)
            {
                this.Invoke(new Action(() =>
                {
                    RefreshDisplayedListItemValues();
                }));
            }
        }
        #endregion

        #region SnapshotPlayer_ParameterReceived
        /// <summary>
        /// Only samples for rows on the visible page are applied. The position in
        /// displayedParameters plus TopIndex gives the row, e.g. position 2 with TopIndex 16 is row
        /// 18.
        /// </summary>
        private void SnapshotPlayer_ParameterReceived(object sender, SnapshotParameterReceivedEventArgs e)
        {
            int index = this.displayedParameters.IndexOf(e.Parameter.ParameterDetail);
            if (index == -1)
            {
                return;
            }

            this.Invoke(new Action(() =>
            {
                // Use the displayed parameters index and the parameterList top index to
                // refresh the appropriate list item.
                index += this.parameterList1.TopIndex;
                // The list may have scrolled or been rebuilt before the invoked code runs, so the
                // row is checked for range and for the same detail before its value cell is
                // overwritten.
                if (index >= this.parameterList1.Items.Count)
                {
                    return;
                }

                ListItem listItem = this.parameterList1.Items[index];
                SnapshotParameterDetail parameterDetail = (SnapshotParameterDetail)listItem.Tag;
                if (parameterDetail != e.Parameter.ParameterDetail)
                {
                    return;
                }

                listItem.SubItems[1].Text = GetParameterDisplayValue(e.Parameter);
            }));
        }
        #endregion

        #region ListConfig
        /// <summary>
        /// ParameterList shows a category's details with add-to-quick-list checks. QuickList shows
        /// the stored quick list entries with remove checks.
        /// </summary>
        private enum ListConfig
        {
            ParameterList,
            QuickList
        }
        #endregion

        #endregion

        #endregion
    }
}
