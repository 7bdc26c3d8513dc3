/*
 * Shows a full-screen picker of visible AutoIdItems and collects the user's choices into a
 * selection list that callers read after the dialog closes. The caller sets DisplayedAutoIdItems
 * before ShowDialog. OnLoad then clears the earlier selection and fills the list in sorted order.
 * Each selection change goes through list1_ItemSelectionChanged, which caps the number of critical
 * parent items, adds or drops the chosen item's family members together with it, and refreshes the
 * OK button through UpdateView. ShowDialog disables the header workspace and sizes the form to the
 * body workspace while the dialog is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;

using Dorvodor.CE.Windows.Win32;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;

using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Dialogs
{
    internal class AutoIdSelectionForm : Form
    {
        /// <summary>
        /// Limit on selected items that are critical, visible and parent (ParentModuleId 0). It
        /// also feeds the header and warning texts.
        /// </summary>
        private const int MaxHeavyDutyItems = 6;
        private IContainer components;
        private Label labelHeader;
        private ProlinkButton buttonOk;
        private ProlinkList list1;
        private ProlinkButton buttonCancel;
        /// <summary>
        /// Returned by reference through SelectedAutoIdItems and cleared on each load, so it only
        /// holds choices from the latest showing.
        /// </summary>
        private List<AutoIdItem> selectedAutoIdItems;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelHeader = new Label();
            buttonOk = new ProlinkButton();
            list1 = new ProlinkList();
            buttonCancel = new ProlinkButton();
            SuspendLayout();
            // 
            // labelHeader
            // 
            labelHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelHeader.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            labelHeader.Location = new Point(40, 60);
            labelHeader.Name = "labelHeader";
            labelHeader.Size = new Size(740, 24);
            // 
            // buttonOk
            // 
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Enabled = false;
            buttonOk.Location = new Point(640, 502);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(140, 48);
            buttonOk.TabIndex = 2;
            buttonOk.Text = "OK";
            // 
            // list1
            // 
            list1.BorderStyle = BorderStyle.FixedSingle;
            list1.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            list1.HeaderFont = new Font("Tahoma", 14F, FontStyle.Regular);
            list1.HideSelection = false;
            list1.Location = new Point(60, 100);
            list1.MultiSelect = true;
            list1.Name = "list1";
            list1.Size = new Size(720, 360);
            list1.TabIndex = 0;
            list1.Text = "list1";
            list1.ItemSelectionChanged += new Dorvodor.IQ.TouchControls.TouchListItemSelectionChangedEventHandler(list1_ItemSelectionChanged);
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(20, 502);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(140, 48);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            // 
            // AutoIdSelectionForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.White;
            ClientSize = new Size(800, 570);
            ControlBox = false;
            Controls.Add(buttonCancel);
            Controls.Add(list1);
            Controls.Add(buttonOk);
            Controls.Add(labelHeader);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Name = "AutoIdSelectionForm";
            ResumeLayout(false);
        }

        public AutoIdSelectionForm()
        {
            InitializeComponent();

            selectedAutoIdItems = new List<AutoIdItem>();

            // Hide the destkop when in fullscreen
            Win32Window.UpdateWindowStyleExtended(Handle, 0, 0x04000000);
        }

        public IEnumerable<AutoIdItem> DisplayedAutoIdItems { get; set; }

        public List<AutoIdItem> SelectedAutoIdItems
        {
            get { return selectedAutoIdItems; }
        }

        /// <summary>
        /// Blocks until the dialog closes. The header's previous Enabled state is saved first so it
        /// can be put back afterwards, not forced to true.
        /// </summary>
        public DialogResult ShowDialog()
        {
            // Disable the header while were visable
            Control headerWorkspace = (Control)RootWorkItem.Workspaces.Get("workspace:Header");
            bool previousEnabled = headerWorkspace.Enabled;
            headerWorkspace.Enabled = false;

            // Set our boundaries to the body workspace
            Control bodyWorkspace = ((Control)RootWorkItem.Workspaces.Get("workspace:Body"));
            Bounds = bodyWorkspace.Bounds;

            DialogResult = base.ShowDialog();

            // Restore the state
            headerWorkspace.Enabled = previousEnabled;

            return DialogResult;
        }

        /// <summary>
        /// Returns only the items that pass every filter whose flag is true; a false flag turns
        /// that filter off. A parent is an item whose ParentModuleId is 0.
        /// </summary>
        private static IList<AutoIdItem> GetAutoIdItems(IEnumerable<AutoIdItem> autoIdItems, bool criticalOnly, bool parentOnly, bool visibleOnly)
        {
            List<AutoIdItem> visibleAutoIdItems = new List<AutoIdItem>();
            foreach (AutoIdItem item in autoIdItems)
            {
                if (criticalOnly && !item.IsCritical)
                    continue;

                if (parentOnly && item.ParentModuleId != 0)
                    continue;

                if (visibleOnly && !item.IsVisible)
                    continue;

                visibleAutoIdItems.Add(item);
            }

            return visibleAutoIdItems;
        }

        /// <summary>
        /// Finds the child items (nonzero ParentModuleId) that share the given item's FamilyIndex.
        /// The given item is left out when it is itself a parent.
        /// </summary>
        private static List<AutoIdItem> GetFamilyAutoIdItems(IEnumerable<AutoIdItem> autoIdItems, AutoIdItem parentAutoIdItem)
        {
            List<AutoIdItem> familyAutoIdItems = new List<AutoIdItem>();
            foreach (AutoIdItem item in autoIdItems)
            {
                if (item.ParentModuleId != 0 && item.FamilyIndex == parentAutoIdItem.FamilyIndex)
                    familyAutoIdItems.Add(item);
            }

            return familyAutoIdItems;
        }

        protected override void OnLoad(EventArgs e)
        {
            selectedAutoIdItems.Clear();

            list1.BeginUpdate();
            list1.Items.Clear();

            if (DisplayedAutoIdItems != null)
            {
                // Invisible items are skipped, but they can still join the selection as family
                // members of a picked item.
                List<AutoIdItem> sortedAutoIdItems = AutoIdItemSorter.SortAutoIdItems(DisplayedAutoIdItems);
                foreach (AutoIdItem item in sortedAutoIdItems)
                {
                    if (!item.IsVisible)
                        continue;

                    string subText = null;
                    // Channel 0 shows only the application name. Otherwise the sub text reads
                    // "name - " followed by the formatted channel text.
                    if (item.Channel == 0)
                    {
                        subText = item.ApplicationName;
                    }
                    else
                    {
                        string channelText = string.Format(Strings.Channel, item.Channel);
                        subText = string.Format("{0} - {1}", item.ApplicationName, channelText);
                    }

                    ProlinkListItem listItem = new ProlinkListItem(item.EcuLongName);
                    listItem.ShowSeparator = true;
                    listItem.ShowSubText = true;
                    listItem.SubText = subText;
                    // The handler reads the AutoIdItem back from Tag, so every list item must
                    // carry one.
                    listItem.Tag = item;

                    list1.Items.Add(listItem);
                }
            }

            list1.EndUpdate();

            UpdateView();

            base.OnLoad(e);
        }

        /// <summary>
        /// Pins both buttons 20 px from the bottom corners. At 800x570 with 140x48 buttons, Cancel
        /// lands at (20, 502) and OK at (640, 502), which matches the designer layout.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            buttonCancel.Location = new System.Drawing.Point(20, ClientRectangle.Bottom - 20 - buttonCancel.Height);
            buttonOk.Location = new System.Drawing.Point(ClientRectangle.Right - 20 - buttonOk.Width, ClientRectangle.Bottom - 20 - buttonOk.Height);

            base.OnResize(e);
        }

        private void UpdateView()
        {
            // OK stays disabled until at least one item is selected.
            buttonOk.Enabled = (selectedAutoIdItems.Count > 0);
            labelHeader.Text = string.Format(Strings.AutoIdSelection_Header, MaxHeavyDutyItems);
        }

        private void list1_ItemSelectionChanged(object sender, Dorvodor.IQ.TouchControls.TouchListItemSelectionChangedEventArgs e)
        {
            // The count covers only critical, visible parents in the current selection. Once six
            // are chosen, any further selection is refused, whether or not the new item is
            // critical.
            IList<AutoIdItem> criticalParentItems = GetAutoIdItems(selectedAutoIdItems, true, true, true);
            if (criticalParentItems.Count == MaxHeavyDutyItems && e.IsSelected)
            {
                MessageBoxEx.Show(string.Format(Strings.AutoIdSelection_MaxSelection, MaxHeavyDutyItems), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The refused row is unselected again, and the selection list and OK button stay
                // as they were.
                e.Item.Selected = false;
            }
            else
            {
                AutoIdItem autoIdItem = (AutoIdItem)(((ProlinkListItem)e.Item).Tag);
                if (e.IsSelected)
                {
                    if (!selectedAutoIdItems.Contains(autoIdItem))
                    {
                        selectedAutoIdItems.Add(autoIdItem);

                        // Add family modules
                        List<AutoIdItem> familyAutoIdItems = GetFamilyAutoIdItems(DisplayedAutoIdItems, autoIdItem);
                        foreach (AutoIdItem familyAutoIdItem in familyAutoIdItems)
                        {
                            if (!selectedAutoIdItems.Contains(familyAutoIdItem))
                                selectedAutoIdItems.Add(familyAutoIdItem);
                        }
                    }
                }
                else
                {
                    if (selectedAutoIdItems.Contains(autoIdItem))
                    {
                        selectedAutoIdItems.Remove(autoIdItem);

                        // Remove family modules
                        List<AutoIdItem> familyAutoIdItems = GetFamilyAutoIdItems(selectedAutoIdItems, autoIdItem);
                        foreach (AutoIdItem familyAutoIdItem in familyAutoIdItems)
                            selectedAutoIdItems.Remove(familyAutoIdItem);
                    }
                }

                UpdateView();
            }
        }
    }
}
