/*
 * Lets the user pick an installed vehicle application and a detected module it supports, and
 * builds the identification items to load for that pair. OnLoad fills the application list from
 * the installed applications, expanding suites, and fills the module list from AutoIdItems, which
 * the caller sets before the form loads. Each module row starts disabled. Selecting an application
 * asks AutoId which addresses it supports on each protocol, enables matching module rows and may
 * switch to ghost-module mode. Selecting a module, or ghost mode, fills ManualIdItems, and Load is
 * enabled only when one of those two holds.
 */
namespace Dorvodor.Prolink.Shell.Dialogs
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.CE.Drawing;
    using Dorvodor.CE.Windows.Forms;
    using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
    using Dorvodor.IQ.Common;
    using ItemStates = Dorvodor.Prolink.Controls.ListItemStates;
    using Dorvodor.IQ.Platform.ActivationCodeDecoder;
    using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Controls;
    using Strings = Dorvodor.Prolink.Common.Strings;
    using Dorvodor.Prolink.Infrastructure;
    using OpenNETCF.IoC;

    #endregion

    internal partial class ManualLoadForm : Form
    {
        #region Private Constants

        /// <summary>
        /// Gap in pixels between the form edges and the two buttons placed in OnResize.
        /// </summary>
        private const int BorderPadding = 20;
        /// <summary>
        /// Extended window style bit set on the form's native window in the constructor.
        /// </summary>
        private const int SE_CUSTOMHINT = 0x04000000;

        #endregion

        #region Private Fields

        /// <summary>
        /// Resolved once from the root services container; its Language is passed to every AutoId
        /// instance this form creates.
        /// </summary>
        private readonly ISettings Settings = RootWorkItem.Services.Get<ISettings>();

        /// <summary>
        /// Detected modules supplied by the caller through AutoIdItems; read in OnLoad to fill the
        /// module list.
        /// </summary>
        private List<AutoIdItem> autoIdItems;
        /// <summary>
        /// The dialog's result list: cleared and refilled on each selection change, so it reflects
        /// only the latest application and module choice.
        /// </summary>
        private List<AutoIdItem> manualIdItems;
        /// <summary>
        /// Set when a supported-address list contains -50; it lets Load be enabled and an empty
        /// item be populated with no module selected. Reset on each application selection.
        /// </summary>
        private bool useGhostModule;
        #endregion // Private Fields

        #region Constructors
        public ManualLoadForm()
        {
            this.InitializeComponent();
            
            // Localized overrides apply only outside the default culture; the column headers are
            // updated one by one by name, in addition to UpdateControls.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
                CustomResourceManager.Instance.UpdateComponentByName(this, this.listColumnHeader1, "listColumnHeader1");
                CustomResourceManager.Instance.UpdateComponentByName(this, this.listColumnHeader2, "listColumnHeader2");
                CustomResourceManager.Instance.UpdateComponentByName(this, this.listColumnHeader3, "listColumnHeader3");
                CustomResourceManager.Instance.UpdateComponentByName(this, this.listColumnHeader4, "listColumnHeader4");
            }
            // Assigned only here, so the ManualIdItems reference stays the same for the lifetime
            // of the form.
            this.manualIdItems = new List<AutoIdItem>();

            // Reading Handle makes WinForms create the native window now, before the style bit is
            // applied to it.
            Dorvodor.CE.Windows.Win32.Win32Window.UpdateWindowStyleExtended(Handle, 0, SE_CUSTOMHINT);
        }
        #endregion // Constructors

        #region Public Class Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion // Class Overrides

        #region Public Properties

        public List<AutoIdItem> AutoIdItems
        {
            get { return this.autoIdItems; }
            set { this.autoIdItems = value; }
        }

        public List<AutoIdItem> ManualIdItems
        {
            get { return this.manualIdItems; }
        }
        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Hides Form.ShowDialog: the dialog covers the body workspace, and the header workspace is
        /// disabled while it is open, then restored. The result is also stored in DialogResult.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            Control headerControl = (Control)RootWorkItem.Workspaces.Get("workspace:Header");
            // Saved so that a header that was already disabled stays disabled after the dialog
            // closes.
            bool isEnabled = headerControl.Enabled;

            headerControl.Enabled = false;

            Control bodyControl = (Control)RootWorkItem.Workspaces.Get("workspace:Body");
            // StartPosition is Manual, so these bounds decide where and how large the dialog
            // appears.
            this.Bounds = bodyControl.Bounds;
            this.DialogResult = base.ShowDialog();

            headerControl.Enabled = isEnabled;

            return this.DialogResult;
        }

        #endregion // Public Methods

        #region Protected Methods
        
        /// <summary>
        /// Applications load before modules; each list is filled once per load, and no module row
        /// is enabled until an application is selected.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.LoadInstalledApplications();
            this.LoadDetectedModules();
        }

        /// <summary>
        /// Pins Cancel to the bottom-left and Load to the bottom-right. Example: a 272-pixel-high
        /// client area with a 40-pixel-high Cancel button puts Cancel at (20, 212).
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // cancel button
            this.buttonCancel.Location = new Point(BorderPadding, this.ClientRectangle.Bottom - BorderPadding - this.buttonCancel.Height);

            // load button
            this.buttonLoad.Location = new Point(this.ClientRectangle.Right - BorderPadding - this.buttonLoad.Width, this.ClientRectangle.Bottom - BorderPadding - this.buttonLoad.Height);

            base.OnResize(e);
        }
        #endregion // Protected Methods

        #region Private Methods
        
        #region Controls
        
        /// <summary>
        /// Builds a two-column row with the description and a localized registration status; the
        /// application is kept in Tag for the selection handlers.
        /// </summary>
        private ListItem BuildListItem(VehicleApplication application)
        {
            string registrationStatus;

            ListItem listItem = new ListItem(application.Description);

            switch (application.RegistrationStatus)
            { 
                case RegistrationStatus.Dormant:
                    registrationStatus = Strings.RegistrationStatus_Dormant;
                    break;
                case RegistrationStatus.Evalualtion:
                    // An evaluation whose usage has reached its maximum is shown as expired and
                    // disabled, e.g. UsageCount 10 with MaxUsageCount 10.
                    if (application.UsageCount >= application.MaxUsageCount)
                    {
                        registrationStatus = Strings.RegistrationStatus_Expired;
                        listItem.Enabled = false;
                    }
                    else
                    { 
                        registrationStatus = Strings.RegistrationStatus_Evaluation;
                    }
                    break;
                case RegistrationStatus.Registered:
                    registrationStatus = Strings.RegistrationStatus_Registered;
                    break;
                default:
                    registrationStatus = Strings.RegistrationStatus_Unknown;
                    break;
            }

            listItem.SubItems.Add(registrationStatus);
            listItem.Tag = application;

            return listItem;
        }

        #endregion // Controls

        #region Helpers

        /// <summary>
        /// Text for the protocol column: two protocols get fixed labels, and the rest use the enum
        /// name.
        /// </summary>
        private static string GetStringFromProtocol(Protocol protocol)
        {
            switch (protocol)
            { 
                case Protocol.SaeJ1979:
                    return "OBDII";

                case Protocol.Baud160:
                    return "160BAUD";

                default:
                    return protocol.ToString();
            }
        }

        /// <summary>
        /// Rows follow the order returned by AutoIdItemSorter; each carries its AutoIdItem in Tag
        /// and stays disabled until an application's supported addresses enable it.
        /// </summary>
        private void LoadDetectedModules()
        {
            this.listModules.BeginUpdate();

            List<AutoIdItem> sortedItems = AutoIdItemSorter.SortAutoIdItems(this.autoIdItems);

            foreach (AutoIdItem autoIdItem in sortedItems)
            {
                string moduleName = null;
                
                // Channel 0 shows only the long name; any other channel appends the localized
                // channel text in parentheses.
                if (autoIdItem.Channel == 0x0)
                {
                    moduleName = autoIdItem.EcuLongName;
                }
                else
                {
                    moduleName = string.Format("{0} ({1})", autoIdItem.EcuLongName, string.Format(Strings.Channel, autoIdItem.Channel));
                }

                var listItem = new ListItem(moduleName);
                listItem.Enabled = false;
                listItem.Tag = autoIdItem;
                listItem.SubItems.Add(GetStringFromProtocol(autoIdItem.Protocol));
                this.listModules.Items.Add(listItem);
            }

            this.listModules.EndUpdate();
        }

        /// <summary>
        /// Flattens the installed applications so that a suite contributes its member applications,
        /// not a row of its own.
        /// </summary>
        private void LoadInstalledApplications()
        {
            IList<VehicleApplication> vehicleApplications = ActivationCodeManager.GetInstalledApplications();

            this.listApplications.BeginUpdate();

            foreach (VehicleApplication vehicleApplication in vehicleApplications)
            {
                ListItem listItem = null;

                if (vehicleApplication.IsSuite)
                {
                    foreach (VehicleApplication suiteApplication in vehicleApplication.SuiteApplications)
                    {
                        // PlasticCardHardware members of a suite are left out, as is a standalone
                        // SnapshotReporting2 below.
                        if (suiteApplication.ApplicationId != ApplicationId.PlasticCardHardware)
                        {
                            this.listApplications.Items.Add(this.BuildListItem(suiteApplication));
                        }
                    }
                }
                else
                {
                    if (vehicleApplication.ApplicationId == ApplicationId.SnapshotReporting2)
                    {
                        continue;
                    }

                    listItem = this.BuildListItem(vehicleApplication);
                }

                // Only the non-suite branch sets listItem; suite members were already added inside
                // the inner loop.
                if (listItem != null)
                {
                    this.listApplications.Items.Add(listItem);
                }
            }

            // Sorted once after all additions, while updates are still suspended.
            this.listApplications.Sort();
            this.listApplications.EndUpdate();
        }

        /// <summary>
        /// Stamps the application's description, module id and registration status onto the given
        /// item, then adds it, followed by any additional items AutoId returns for the module's bus
        /// settings. The item is changed in place, so for a real module the object in the module
        /// row's Tag changes too.
        /// </summary>
        private void PopulateManualIdItems(AutoIdItem autoIdItem, VehicleApplication application)
        {
            using (AutoId autoId = new AutoId(this.Settings.Language))
            {
                autoId.Register();

                ModuleInformation moduleInfo = new ModuleInformation()
                {
                    BusSpeed = autoIdItem.BusSpeed,
                    CanHeaderType = autoIdItem.CanHeaderType,
                    Channel = autoIdItem.Channel,
                    EcuAddress = autoIdItem.EcuId,
                    ModuleId = (int)autoIdItem.ModuleId,
                    Protocol = (short)autoIdItem.Protocol
                };

                AutoIdItem[] additionalIdItems = autoId.GetAdditionalAutoIdItems(moduleInfo);
                autoIdItem.ApplicationName = application.Description;
                autoIdItem.ModuleId = (short)application.ModuleId;
                autoIdItem.RegistrationStatus = application.RegistrationStatus;
                autoIdItem.UsageCountModuleId = (short)application.ModuleId;

                // FamilyIndex is taken from the first additional item only when one exists;
                // otherwise the item keeps its own value.
                if (additionalIdItems.Length > 0)
                {
                    autoIdItem.FamilyIndex = additionalIdItems[0].FamilyIndex;
                }
                
                this.manualIdItems.Add(autoIdItem);

                foreach (AutoIdItem item in additionalIdItems)
                {
                    this.manualIdItems.Add(item);
                }

                autoId.Unregister();
            }
        }

        /// <summary>
        /// Re-evaluates only rows whose protocol matches: each is disabled, then enabled if any
        /// address equals its EcuId or is 255. Rows of other protocols keep their state from the
        /// other calls. Example: addresses {-50, 17} and a row with EcuId 17 enable the row and set
        /// ghost mode.
        /// </summary>
        private void UpdateModuleListItems(Protocol protocol, short[] addresses)
        {
            // Checked before the loop as well, because the inner loop stops at the first match and
            // does not run at all when no row uses this protocol.
            if (addresses != null && Array.IndexOf(addresses, (short)-50) >= 0)
            {
                this.useGhostModule = true;
            }

            foreach (Controls.ListItem item in this.listModules.Items)
            {
                AutoIdItem autoIdItem = (AutoIdItem)item.Tag;

                // only look at ECUs that use the protocol of the application currently selected
                if (autoIdItem.Protocol == protocol)
                {
                    // disable the ECU until we determine that if it is supported by the application selected
                    item.Enabled = false;

                    foreach (short addr in addresses)
                    {
                        if (addr == autoIdItem.EcuId || addr == 255)
                        {
                            item.Enabled = true;
                            break;
                        }
                        else if (addr == -50)
                        {
                            this.useGhostModule = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load needs a selected module, or ghost mode, where no module is needed.
        /// </summary>
        private void UpdateView()
        {
            this.buttonLoad.Enabled = (this.listModules.SelectedItem != null || this.useGhostModule);
        }
        #endregion // Helpers

        #region Event Handlers

        /// <summary>
        /// Draws a gradient header with a black frame, then white lines on the top and left and
        /// gray lines on the bottom and right, one pixel further in, for a raised look.
        /// </summary>
        private void list_DrawColumnHeader(object sender, DrawListColumnHeaderEventArgs e)
        {
            GraphicsEx.DrawGradient(e.Graphics, e.Bounds, Color.White, Color.LightGray, FillDirection.Vertical);

            using (var p = new Pen(Color.Black))
            {
                Rectangle rect = e.Bounds;

                // Shrunk by one so the rectangle's right and bottom edges fall inside Bounds.
                rect.Width -= 1;
                rect.Height -= 1;

                e.Graphics.DrawRectangle(p, rect);

                rect.Width -= 1;
                rect.Height -= 1;

                p.Color = Color.White;
                e.Graphics.DrawLine(p, rect.X, rect.Y, rect.Right, rect.Y);
                e.Graphics.DrawLine(p, rect.X, rect.Y, rect.X, rect.Bottom);

                p.Color = Color.Gray;
                e.Graphics.DrawLine(p, rect.X + 1, rect.Bottom, rect.Right, rect.Bottom);
                e.Graphics.DrawLine(p, rect.Right, rect.Y + 1, rect.Right, rect.Bottom);
            }

            e.DrawText();
        }

        /// <summary>
        /// Selected rows get the highlight fill, and other rows alternate between the default and
        /// light gray backgrounds by index parity. Disabled text is gray even when the row is
        /// selected, because that check comes first.
        /// </summary>
        private void list_DrawItem(object sender, DrawListItemEventArgs e)
        {
            bool isSelected = ((e.State & ItemStates.Selected) == ItemStates.Selected);
            bool isDisabled = ((e.State & ItemStates.Disabled) == ItemStates.Disabled);

            if (isSelected)
            {
                using (Brush brush = new SolidBrush(ProlinkColors.Highlight))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
            }
            else
            {
                if (e.ItemIndex % 2 == 0)
                {
                    e.DrawBackground();
                }
                else
                {
                    e.DrawBackground(Color.LightGray);
                }
            }

            Color foreColor = e.ListItem.ForeColor;

            if (isDisabled)
            {
                foreColor = SystemColors.GrayText;
            }
            else if (isSelected)
            {
                foreColor = ProlinkColors.HighlightText;
            }

            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
            e.DrawText(flags, foreColor);
        }

        /// <summary>
        /// Uses the same background and color rules as list_DrawItem so a row looks the same across
        /// its columns; sub-item text is also left-aligned and ends with an ellipsis when
        /// truncated.
        /// </summary>
        private void list_DrawSubItem(object sender, DrawListSubItemEventArgs e)
        {
            bool isSelected = ((e.ItemState & ItemStates.Selected) == ItemStates.Selected);
            bool isDisabled = ((e.ItemState & ItemStates.Disabled) == ItemStates.Disabled);

            if (isSelected)
            {
                using (Brush brush = new SolidBrush(ProlinkColors.Highlight))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
            }
            else
            {
                if (e.ItemIndex % 2 == 0)
                {
                    e.DrawBackground();
                }
                else
                {
                    e.DrawBackground(Color.LightGray);
                }
            }

            Color foreColor = e.Item.ForeColor;

            if (isDisabled)
            {
                foreColor = SystemColors.GrayText;
            }
            else if (isSelected)
            {
                foreColor = ProlinkColors.HighlightText;
            }

            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
            e.DrawText(flags, foreColor);
        }
        
        /// <summary>
        /// Resets the module selection, ManualIdItems and ghost mode, then asks AutoId for the
        /// addresses the application supports on six protocols and updates the module rows for
        /// each. If ghost mode results, an empty critical, visible item is populated for the
        /// application at once, so Load can go ahead without a module.
        /// </summary>
        private void listApplications_SelectedIndexChanged(object sender, EventArgs e)
        {
            short[] supportedAddresses;

            // With no application selected, the module rows and ManualIdItems are left as they
            // are.
            if (this.listApplications.SelectedIndex == -1)
            {
                return;
            }
            
            // Drops any module chosen under the previous application.
            this.listModules.SelectedIndex = -1;
            this.manualIdItems.Clear();
            this.useGhostModule = false;
            
            VehicleApplication vehicleApplication = this.listApplications.SelectedItem.Tag as VehicleApplication;

            using (AutoId autoId = new AutoId(this.Settings.Language))
            {
                autoId.Register();

                supportedAddresses = autoId.GetSupportedAddresses((short)vehicleApplication.ModuleId, Protocol.J1939);
                this.UpdateModuleListItems(Protocol.J1939, supportedAddresses);

                supportedAddresses = autoId.GetSupportedAddresses((short)vehicleApplication.ModuleId, Protocol.Status);
                this.UpdateModuleListItems(Protocol.Status, supportedAddresses);

                supportedAddresses = autoId.GetSupportedAddresses((short)vehicleApplication.ModuleId, Protocol.Baud160);
                this.UpdateModuleListItems(Protocol.Baud160, supportedAddresses);

                supportedAddresses = autoId.GetSupportedAddresses((short)vehicleApplication.ModuleId, Protocol.SaeJ1979);
                this.UpdateModuleListItems(Protocol.SaeJ1979, supportedAddresses);

                supportedAddresses = autoId.GetSupportedAddresses((short)vehicleApplication.ModuleId, Protocol.J1708);
                this.UpdateModuleListItems(Protocol.J1708, supportedAddresses);

                supportedAddresses = autoId.GetSupportedAddresses((short)vehicleApplication.ModuleId, Protocol.J2534TcpProtocol);
                this.UpdateModuleListItems(Protocol.J2534TcpProtocol, supportedAddresses);

                autoId.Unregister();
            }

            if (this.useGhostModule) 
            {
                this.PopulateManualIdItems(new AutoIdItem { IsCritical = true, IsVisible = true }, vehicleApplication);
            }
            
            this.UpdateView();
        }

        /// <summary>
        /// Rebuilds ManualIdItems for the selected module paired with the selected application.
        /// With no module selected, it falls back to the ghost item when ghost mode is on and an
        /// application is selected.
        /// </summary>
        private void listModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.manualIdItems.Clear();

            if (this.listModules.SelectedIndex != -1)
            {
                AutoIdItem autoIdItem = (AutoIdItem)this.listModules.SelectedItem.Tag;
                VehicleApplication vehicleApplication = this.listApplications.SelectedItem.Tag as VehicleApplication;
                this.PopulateManualIdItems(autoIdItem, vehicleApplication);
            }
            else if (this.useGhostModule && this.listApplications.SelectedItem != null)
            {
                this.PopulateManualIdItems(new AutoIdItem { IsCritical = true, IsVisible = true }, this.listApplications.SelectedItem.Tag as VehicleApplication);
            }
            
            this.UpdateView();
        }
        #endregion // Event Handlers
        #endregion // Private Methods
    }
}
