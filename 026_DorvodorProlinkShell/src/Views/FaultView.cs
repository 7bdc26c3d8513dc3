/*
 * Shows the details of one diagnostic fault in a tab control, and decides which tabs and footer
 * buttons appear from four state flags and the content it is given. Every path that changes what
 * is on screen goes through UpdateView: activation, the flag setters, a tab switch, a smart part
 * being activated in a workspace, and ShowFreezeFrameData. UpdateView always ends with
 * UpdateButtons. On workspace tabs, the footer buttons take their text and actions from the active
 * smart part of that tab's deck workspace. The constructor registers the four deck workspaces with
 * RootWorkItem under fixed names, and the designer's Dispose removes the same four.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;
using Dorvodor.Prolink.Shell.Reports;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class FaultView : ProlinkView, IFaultView, IButtonSupporter
    {
        /// <summary>
        /// These flags are only changed through their public properties, which refresh the view
        /// when a value changes.
        /// </summary>
        private bool authenticated;
        private bool offlineDataLoaded;
        private bool onlineDataLoaded;
        private bool specsDataAvailable;
        private bool vehicleIdentified;
        /// <summary>
        /// Unlike the other columns, this column is not added in the designer. ShowFreezeFrameData
        /// inserts it at column index 2 only when a second freeze-frame category has datapoints,
        /// and removes it otherwise.
        /// </summary>
        private ProlinkListColumnHeader prolinkListColumnHeaderLastValue;

        public FaultView()
        {
            InitializeComponent();

            // Each workspace gets a fixed name in the shared RootWorkItem. Dispose removes these
            // same four instances, so a workspace added here must also be removed there.
            RootWorkItem.Workspaces.Add(this.deckWorkspaceImage, "workspace:RepairConnectImage");
            RootWorkItem.Workspaces.Add(this.deckWorkspaceLogin, "workspace:RepairConnectLogin");
            RootWorkItem.Workspaces.Add(this.deckWorkspaceRemoveInstall, "workspace:RepairConnectRemoveInstall");
            RootWorkItem.Workspaces.Add(this.deckWorkspaceTesting, "workspace:RepairConnectTesting");

            // Font and Width are copied from the first value column, so both value columns look
            // the same (Width 140).
            prolinkListColumnHeaderLastValue = new ProlinkListColumnHeader
            {
                Font = prolinkListColumnHeaderFirstValue.Font,
                Width = prolinkListColumnHeaderFirstValue.Width
            };

        }

        public override void OnActivated()
        {
            // Refreshes the tabs and buttons first, so the state flags are already applied when
            // the base activation runs.
            UpdateView();
            base.OnActivated();
        }


        private void UpdateView()
        {
            // An empty list is hidden. ShowFreezeFrameData clears and refills the list before
            // calling this method, so visibility follows the latest data.
            prolinkListFreezeFrame.Visible = prolinkListFreezeFrame.Items.Count > 0;

            
            // Example: Authenticated, VehicleIdentified and OnlineDataLoaded all true removes the
            // Repair-Connect login tab. If any one of them is false, the tab is put back at index
            // 2.
            if (Authenticated && VehicleIdentified && OnlineDataLoaded)
            {
                if (prolinkTabControl1.TabPages.Contains(prolinkTabPageRepairConnect))
                {
                    prolinkTabControl1.TabPages.Remove(prolinkTabPageRepairConnect);
                }
            }
            else
            {
                if (!prolinkTabControl1.TabPages.Contains(prolinkTabPageRepairConnect))
                {
                    prolinkTabControl1.TabPages.Insert(2, prolinkTabPageRepairConnect);
                }
            }

            // The insert indices are absolute, so the final tab order depends on which pages are
            // present at that moment. If CodeTips or Repair-Connect are missing, the online tabs
            // land at different positions than in the designer order.
            if (OnlineDataLoaded)
            {
                if (!prolinkTabControl1.TabPages.Contains(prolinkTabPageTesting))
                {
                    prolinkTabControl1.TabPages.Insert(2, prolinkTabPageTesting);
                }

                if (!prolinkTabControl1.TabPages.Contains(prolinkTabPageSpecs))
                {
                    prolinkTabControl1.TabPages.Insert(3, prolinkTabPageSpecs);
                }

                if (!prolinkTabControl1.TabPages.Contains(prolinkTabPageWiringLocator))
                {
                    prolinkTabControl1.TabPages.Insert(4, prolinkTabPageWiringLocator);
                }

                if (!prolinkTabControl1.TabPages.Contains(prolinkTabPageRemoveInstall))
                {
                    prolinkTabControl1.TabPages.Insert(5, prolinkTabPageRemoveInstall);
                }
                
            }
            else
            {
                if (prolinkTabControl1.TabPages.Contains(prolinkTabPageTesting))
                {
                    prolinkTabControl1.TabPages.Remove(prolinkTabPageTesting);
                }

                if (prolinkTabControl1.TabPages.Contains(prolinkTabPageSpecs))
                {
                    prolinkTabControl1.TabPages.Remove(prolinkTabPageSpecs);
                }

                if (prolinkTabControl1.TabPages.Contains(prolinkTabPageWiringLocator))
                {
                    prolinkTabControl1.TabPages.Remove(prolinkTabPageWiringLocator);
                }

                if (prolinkTabControl1.TabPages.Contains(prolinkTabPageRemoveInstall))
                {
                    prolinkTabControl1.TabPages.Remove(prolinkTabPageRemoveInstall);
                }
            }

            // Runs last, so the buttons match whatever tab is selected after the pages above have
            // been added or removed.
            UpdateButtons();
        }

        /// <summary>
        /// Returns the current workspace's smart part that supports the <see cref="IButtonSupport"/> interface.
        /// </summary>
        /// <returns>The active smart part supporting the <see cref="IButtonSupport"/> interface, or <c>null</c> if no smart part exists or the active smart part doesn't support the interface.</returns>
        private IButtonSupport GetButtonSupport()
        {
            // Only the Repair-Connect, Testing, Wiring/Locator and Remove & Install tabs have a
            // workspace to ask. Every other tab, the Specs tab included, gives null.
            IButtonSupport buttonSupport = null;

            if (prolinkTabControl1.SelectedTab == prolinkTabPageRepairConnect)
            {
                buttonSupport = deckWorkspaceLogin.ActiveSmartPart as IButtonSupport;
            }
            else if (prolinkTabControl1.SelectedTab == prolinkTabPageTesting)
            {
                buttonSupport = deckWorkspaceTesting.ActiveSmartPart as IButtonSupport;
            }
            else if (prolinkTabControl1.SelectedTab == prolinkTabPageSpecs)
            {
            }
            else if (prolinkTabControl1.SelectedTab == prolinkTabPageWiringLocator)
            {
                buttonSupport = deckWorkspaceImage.ActiveSmartPart as IButtonSupport;
            }
            else if (prolinkTabControl1.SelectedTab == prolinkTabPageRemoveInstall)
            {
                buttonSupport = deckWorkspaceRemoveInstall.ActiveSmartPart as IButtonSupport;
            }

            return buttonSupport;
        }

        /// <summary>
        /// Returns null for tabs with no deck workspace. Back navigation and UpdateButtons rely on
        /// that null to do nothing for those tabs.
        /// </summary>
        private IWorkspace GetSelectedTabWorkspace()
        {
            if (prolinkTabControl1.SelectedTab == this.prolinkTabPageRepairConnect)
            {
                return deckWorkspaceLogin;
            }
            else if (prolinkTabControl1.SelectedTab == this.prolinkTabPageTesting)
            {
                return deckWorkspaceTesting;
            }
            else if (prolinkTabControl1.SelectedTab == this.prolinkTabPageWiringLocator)
            {
                return deckWorkspaceImage;
            }
            else if (prolinkTabControl1.SelectedTab == this.prolinkTabPageRemoveInstall)
            {
                return deckWorkspaceRemoveInstall;
            }

            return null;
        }

        #region IFaultView Members          
        private void button1_Click(object sender, EventArgs e)
        {
            // Description and Freeze Frame share the Print event, and Code Tips raises its own.
            // Each event is checked for null because it may have no subscribers.
            if ((prolinkTabControl1.SelectedTab == this.prolinkTabPageDescription) || (prolinkTabControl1.SelectedTab == this.prolinkTabPageFreezeFrame))
            {
                if (Print != null)
                {
                    Print(this, EventArgs.Empty);
                }
            }
            else if (prolinkTabControl1.SelectedTab == this.prolinkTabPageCodeTips)
            {
                if (PrintCodeTips != null)
                {
                    PrintCodeTips(this, EventArgs.Empty);
                }
            }
            else
            {
                IButtonSupport buttonSupport = GetButtonSupport();
                if (buttonSupport != null && buttonSupport.Button1Action != null)
                {
                    buttonSupport.Button1Action();
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Button2 has no fixed meaning of its own. It only runs the active smart part's
            // action, and does nothing when the tab has no smart part or the action is null.
            IButtonSupport buttonSupport = GetButtonSupport();
            if (buttonSupport != null && buttonSupport.Button2Action != null)
            {
                buttonSupport.Button2Action();
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Back moves within the selected tab's own workspace. On tabs without one, the click
            // is ignored.
            IWorkspace workspace = GetSelectedTabWorkspace();
            if (workspace != null)
            {
                ApplicationController.NavigateBack(workspace);
            }
        }

        private void deckWorkspace_SmartPartActivated(object sender, DataEventArgs<ISmartPart> e)
        {
            // This handler is attached to the Testing, Image and Remove & Install workspaces. A
            // newly activated smart part can bring different button texts and actions, so the
            // whole view is refreshed.
            UpdateView();
        }

        private void prolinkTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void prolinkWebBrowserSpecs_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // A URL that ends in "#" (an empty fragment) is cancelled, so the Specs browser stays
            // on its current page.
            if (e.Url.AbsoluteUri.EndsWith("#"))
            {
                e.Cancel = true;
            }
        }

        public event EventHandler Print;
        public event EventHandler PrintCodeTips;

        public bool Authenticated
        {
            get
            {
                return this.authenticated;
            }
            set
            {
                // The view is refreshed only on a real change. Setting the same value again costs
                // nothing.
                if (this.authenticated != value)
                {
                    this.authenticated = value;
                    UpdateView();
                }
            }
        }

        public string FaultTitleId
        {
            get { return labelFaultDetails.Text; }
            // A new fault title also brings the user back to the first tab.
            set { labelFaultDetails.Text = value; prolinkTabControl1.SelectedIndex = 0; }
        }

        public string FaultTitleDescription
        {
            get { return labelFaultDescription.Text; }
            set { labelFaultDescription.Text = value; }
        }

        public bool OfflineDataLoaded
        {
            get
            {
                return this.offlineDataLoaded;
            }
            set
            {
                if (this.offlineDataLoaded != value)
                {
                    this.offlineDataLoaded = value;
                    UpdateView();
                }
            }
        }

        public bool OnlineDataLoaded
        {
            get
            {
                return this.onlineDataLoaded;
            }
            set
            {
                if (this.onlineDataLoaded != value)
                {
                    this.onlineDataLoaded = value;
                    UpdateView();
                }
            }
        }

        public bool VehicleIdentified
        {
            get
            {
                return this.vehicleIdentified;
            }
            set
            {
                if (this.vehicleIdentified != value)
                {
                    this.vehicleIdentified = value;
                    UpdateView();
                }
            }
        }

        public IReport GetCodeTipsReport()
        {
            // The returned report is bound to the Code Tips browser control, so whatever it
            // produces goes to that tab.
            HtmlReport report = new HtmlReport { BrowserControl = prolinkWebBrowserCodeTips };
            return report;
        }


        /// <summary>
        /// Display the specified CodeTips HTML.
        /// </summary>
        /// <param name="html">The source HTML for the CodeTips.</param>
        public void ShowCodeTips(string html)
        {
            // Null or empty HTML removes the Code Tips tab. Any other HTML makes sure the tab is
            // present at index 1, directly after Description.
            if (string.IsNullOrEmpty(html))
            {
                if (prolinkTabControl1.TabPages.Contains(prolinkTabPageCodeTips))
                {
                    prolinkTabControl1.TabPages.Remove(prolinkTabPageCodeTips);
                }
            }
            else
            {
                if (!prolinkTabControl1.TabPages.Contains(prolinkTabPageCodeTips))
                {
                    prolinkTabControl1.TabPages.Insert(1, prolinkTabPageCodeTips);
                }
            }

            // The HTML is assigned in both cases, so with an empty input the browser is also
            // cleared.
            prolinkWebBrowserCodeTips.Html = html;
        }

        /// <summary>
        /// Display the specified HTML in the description tab.
        /// </summary>
        /// <param name="html">The source HTML for the Description.</param>
        public void ShowFaultDescription(string html)
        {
            prolinkWebBrowserDescription.DocumentText = html;
        }

        public void ShowFreezeFrameData(IList<FreezeFrame> data)
        {
            // BeginUpdate and EndUpdate bracket the rebuild, so the list repaints once rather than
            // once per added row.
            this.prolinkListFreezeFrame.BeginUpdate();
            this.prolinkListFreezeFrame.Items.Clear();

            if (data != null && data.Count > 0)
            {
                this.prolinkTabPageFreezeFrame.ForeColor = this.prolinkTabControl1.ForeColor;
                this.prolinkTabPageFreezeFrame.TabColor = System.Drawing.Color.Empty;
                this.prolinkTabPageFreezeFrame.Text = Strings.FreezeFrame;

                var firstCategory = data.First();
                // With only one category there is nothing to compare, so lastCategory is null and
                // a single value column is used.
                var lastCategory = data.Count > 1 ? data.Last() : null;

                var additionalLastCategoryDatapoints = new List<Datapoint>();

                // Example: the first category holds A and B, and the last holds B and C. The
                // columns become Description, first category text, last category text, Units. The
                // rows are A, B, then C. Except compares Datapoint instances with the type's own
                // equality, while the pairing loop below matches by Id.
                if (lastCategory != null && lastCategory.Datapoints != null && lastCategory.Datapoints.Count > 0)
                {
                    additionalLastCategoryDatapoints = lastCategory.Datapoints.Except(firstCategory.Datapoints).ToList();

                    this.prolinkListColumnHeaderFirstValue.Text = firstCategory.CategoryText;
                    this.prolinkListColumnHeaderLastValue.Text = lastCategory.CategoryText;
                    if (!this.prolinkListFreezeFrame.Columns.Contains(this.prolinkListColumnHeaderLastValue))
                    {
                        this.prolinkListFreezeFrame.Columns.Insert(2, this.prolinkListColumnHeaderLastValue);
                    }
                }
                else
                {
                    // When there is no usable last category, the header goes back to the generic
                    // value title and the extra column is removed.
                    this.prolinkListColumnHeaderFirstValue.Text = Strings.Value;

                    if (this.prolinkListFreezeFrame.Columns.Contains(this.prolinkListColumnHeaderLastValue))
                    {
                        this.prolinkListFreezeFrame.Columns.Remove(this.prolinkListColumnHeaderLastValue);
                    }
                }

                // build paired lists
                foreach (var firstDatapoint in firstCategory.Datapoints)
                {
                    // Without a last category an empty list is used. Then showLastValue is false,
                    // which matches the extra column having been removed above.
                    var lastValues = lastCategory != null && lastCategory.Datapoints != null ? lastCategory.Datapoints : new List<Datapoint>();
                    // SingleOrDefault throws if the last category holds more than one datapoint
                    // with the same Id. It gives null if there is no match, and that cell is then
                    // left blank.
                    var lastDatapoint = lastValues.
                        SingleOrDefault(o => o.Id == firstDatapoint.Id);

                    BuildAndAddListItem(firstDatapoint, lastDatapoint, lastValues.Count > 0);
                }

                // build additional list of items in last category, but not in the first
                foreach (var lastDatapoint in additionalLastCategoryDatapoints)
                {
                    // These rows come only from the last category, so their first-value cell is
                    // null.
                    BuildAndAddListItem(null, lastDatapoint, true);
                }

            }
            else
            {
                // Null or empty data greys out the tab and shows the no-information title. The
                // list was already cleared, and UpdateView will hide it.
                this.prolinkTabPageFreezeFrame.ForeColor = System.Drawing.SystemColors.GrayText;
                this.prolinkTabPageFreezeFrame.TabColor = System.Drawing.Color.LightGray;
                this.prolinkTabPageFreezeFrame.Text = Strings.FreezeFrameNoInfo;
            }

            this.prolinkListFreezeFrame.EndUpdate();

            UpdateView();
        }


        /// <summary>
        /// Subitems are added in column order: first value, then last value only when that column
        /// exists, then units. Their count must match the columns inserted by ShowFreezeFrameData.
        /// </summary>
        private void BuildAndAddListItem(Datapoint firstDatapoint, Datapoint lastDatapoint, bool showLastValue)
        {
            // The description, Tag and units come from the first datapoint when there is one, and
            // otherwise from the last. If both are null, no row is added.
            var primaryDatapoint = firstDatapoint != null ? firstDatapoint : lastDatapoint;
            if (primaryDatapoint == null)
            {
                return;
            }

            ProlinkListItem item = new ProlinkListItem(primaryDatapoint.LongDescription) { Tag = primaryDatapoint };

            ProlinkListSubItem subItem2 = new ProlinkListSubItem { AutoShrinkTextToFit = true, Text = firstDatapoint != null ? firstDatapoint.Value : null };
            item.SubItems.Add(subItem2);
            if (showLastValue)
            {
                ProlinkListSubItem subItem1 = new ProlinkListSubItem { AutoShrinkTextToFit = true, Text = lastDatapoint != null ? lastDatapoint.Value : null };
                item.SubItems.Add(subItem1);
            }
            ProlinkListSubItem subItem3 = new ProlinkListSubItem { AutoShrinkTextToFit = true, Text = primaryDatapoint.Units };
            item.SubItems.Add(subItem3);
            this.prolinkListFreezeFrame.Items.Add(item);
        }

        /// <summary>
        /// The URL is always set, even when no data is available. The flag only changes how the
        /// Specs tab looks.
        /// </summary>
        public void ShowSpecificationData(Uri uri, bool dataAvailable)
        {
            this.specsDataAvailable = dataAvailable;

            this.prolinkWebBrowserSpecs.Url = uri;

            if (this.specsDataAvailable)
            {
                this.prolinkTabPageSpecs.ForeColor = this.prolinkTabControl1.ForeColor;
                this.prolinkTabPageSpecs.TabColor = System.Drawing.Color.Empty;
                this.prolinkTabPageSpecs.Text = Strings.Specifications;
            }
            else
            {
                this.prolinkTabPageSpecs.ForeColor = System.Drawing.SystemColors.GrayText;
                this.prolinkTabPageSpecs.TabColor = System.Drawing.Color.LightGray;
                this.prolinkTabPageSpecs.Text = Strings.SpecificationsNoInfo;
            }
        }


        /// <summary>
        /// Updates the navigation buttons button labels and visibility.
        /// </summary>
        public void UpdateButtons()
        {
            // All three buttons are hidden first, then shown again only for what the current tab
            // supports. On the Specs tab, which has no smart part, they all stay hidden.
            IWorkspace workspace = GetSelectedTabWorkspace();
            IButtonSupport buttonSupport = null;

            button1.Visible = false;
            button2.Visible = false;
            buttonBack.Visible = false;

            // The three content tabs always show an enabled Print button and never ask a smart
            // part.
            if ((prolinkTabControl1.SelectedTab == this.prolinkTabPageDescription) || (prolinkTabControl1.SelectedTab == this.prolinkTabPageCodeTips) || (prolinkTabControl1.SelectedTab == this.prolinkTabPageFreezeFrame))
            {
                button1.Enabled = true;
                button1.Text = Strings.Print;
                button1.Visible = true;
            }
            else
            {
                buttonSupport = GetButtonSupport();
            }

            if (buttonSupport != null)
            {
                button1.Enabled = buttonSupport.Button1Enabled;
                button1.Text = buttonSupport.Button1Text;
                // A smart part hides a button by giving empty or null text. The Enabled flag only
                // greys out a button that is visible.
                button1.Visible = !String.IsNullOrEmpty(buttonSupport.Button1Text);

                button2.Enabled = buttonSupport.Button2Enabled;
                button2.Text = buttonSupport.Button2Text;
                button2.Visible = !String.IsNullOrEmpty(buttonSupport.Button2Text);

                buttonBack.Visible = buttonSupport.BackButtonVisible;
            }
        }
        #endregion

    }
}
