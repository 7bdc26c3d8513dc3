/*
 * Shows the event-type fault codes reported by the vehicle client in two lists, active on the left
 * and inactive on the right, and keeps them current as codes, datapoint values and unit types
 * change. The fault-code handler is attached in the constructor and stays for the view's lifetime,
 * while the datapoint, fault-information and unit-type handlers are attached in OnActivating and
 * removed in Deactivate. Each FaultItem holds its FaultCode in Tag, and every lookup, clear and
 * value refresh reaches the code through that Tag. Client events are marshalled onto the UI thread
 * before the lists are touched, and the tab caption counts are recomputed after each add or
 * remove.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Shell.Views
{
	/// <summary>
	/// The Event Page consists of 2 lists: One for active faults and one for inactive faults. It is
	/// populated dynamically as fault codes are received.
	/// </summary>
	internal partial class EventListView : ProlinkView
	{
        #region Private Fields

        /// <summary>
        /// Field initializers run before the constructor body, so both services must already be
        /// registered in the root container when this view is created.
        /// </summary>
        private readonly IModuleService ModuleService = RootWorkItem.Services.Get<IModuleService>();
        private readonly XvdsClient XvdsClient = RootWorkItem.Services.Get<XvdsClient>();

        #endregion

        #region Constructors

        public EventListView()
		{
			// When a non-default culture is in use, the resource manager rewrites the control
			// texts after the designer has applied its resources. Only the long-term fault-code
			// handler is attached here; the others wait until the page is activated.
			InitializeComponent();

			if (!CustomResourceManager.Instance.IsDefaultCulture)
			{
				CustomResourceManager.Instance.UpdateControls(this);
			}

            AddLongTermEventHandlers();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Undoes what OnActivating set up. It unsubscribes datapoints on every module the client
        /// knows about, not only those tied to listed faults.
        /// </summary>
        public void Deactivate()
        {
            RemoveShortTermEventHandlers();
            UnsubscribeCurrentDatapoints();
        }

        #endregion

        #region Private Methods

        private void faultItem_ClearButtonClicked(object sender, EventArgs e)
		{
			var faultItem = sender as FaultItem;
			if (faultItem != null)
            {
                var faultCode = faultItem.Tag as FaultCode;
                // The item is removed, disposed and counted only when the clear succeeds; on
                // failure it stays in its list and an error box is shown.
                if (faultCode.Clear())
                {
                    RemoveFaultItem(faultItem);
                    faultItem.Dispose();

                    UpdateEventTabCounts();
                }
                else
                {
                    MessageBoxEx.Show(Strings.EventPage_ClearEventFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
			}
		}

		/// <summary>
		/// Runs only for items that allow extended information. The command receives a group id
		/// made from GroupId, FaultId and Key joined by '§' in invariant culture, so GroupId 3,
		/// FaultId 12 and Key "K" give "3§12§K", together with the fault's raw data.
		/// </summary>
		private void faultItem_Click(object sender, EventArgs e)
		{
			var faultItem = sender as FaultItem;
			if (faultItem != null && faultItem.CanDisplayExtendedInfo)
			{
                byte[] faultData = null;
                FaultCode faultCode = faultItem.Tag as FaultCode;
                if (faultCode != null)
                {
                    faultData = faultCode.FaultData;
                }

                string groupId = string.Format(CultureInfo.InvariantCulture, "{0}§{1}§{2}", faultItem.GroupId, faultItem.FaultId, faultItem.Key);
				StringBuilder groupIdSB = new StringBuilder(groupId);
                faultCode.Module.RunVehicleAppCommand((VehicleAppCommand)1009, groupIdSB, faultData);
			}
		}

		/// <summary>
		/// The whole side tab page is drawn into a control-sized bitmap, and only the invalidated
		/// clip rectangle is copied to the screen. Together with the empty OnPaintBackground, this
		/// means each pixel is written once per paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
            //Draw page on bitmap buffer to prevent flickering. Blt bitmap buffer on screen at the final step.
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bitmap))
                {
                    SideTabPageRenderer.DrawSideTabPage(gr, ClientRectangle, TabType.General);
                    e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
            // Do nothing to block the default painting and prevent flickering.
		}

		protected override void OnResize(EventArgs e)
		{
			// Two equal columns with a 10 px outer margin and a 10 px gap take 30 px in total. For
			// a width of 650 this gives 310, so the active list spans x 10 to 320 and the inactive
			// list spans 330 to 640.
			int width = (Width - 30) / 2;
			int height = Height - 104;

			SuspendLayout();

			// The list fields stay null until InitializeComponent assigns them, and a resize can
			// arrive before that happens.
			if (faultListActive != null)
			{
				faultListActive.Bounds = new Rectangle(10, 10, width, height);
			}

			if (faultListInactive != null)
			{
				faultListInactive.Bounds = new Rectangle(width + 20, 10, width, height);
			}

			ResumeLayout();

			base.OnResize(e);
		}

        /// <summary>
        /// True only when the body workspace is showing MainView and the side tab control has this
        /// page's tab selected. AddFaultItem uses it to decide whether to subscribe a new fault's
        /// datapoint right away.
        /// </summary>
        private bool IsActivePage
        {
            get
            {
                return RootWorkItem.Workspaces.Get("workspace:Body").ActiveSmartPart is MainView &&
                       ((SideTabControl)ParentTabPage.Parent).SelectedTab == ParentTabPage;
            }
        }

        /// <summary>
        /// The hosting tab is found through the "workspace:EventPage" workspace's parent. The cast
        /// throws if that parent is not a SideTabPage.
        /// </summary>
        private SideTabPage ParentTabPage
        {
            get { return (SideTabPage)RootWorkItem.Workspaces.Get<Workspace>("workspace:EventPage").Parent; }
        }

        private void AddLongTermEventHandlers()
        {
            this.XvdsClient.FaultCodeReceived += new FaultCodeReceivedEventHandler(XvdsClient_FaultCodeReceived);
        }

        private void AddShortTermEventHandlers()
        {
            this.XvdsClient.DatapointReceived += new DatapointReceivedEventHandler(XvdsClient_DatapointReceived);
            this.XvdsClient.FaultInformationReceived += new FaultInformationReceivedEventHandler(XvdsClient_FaultInformationReceived);
            this.XvdsClient.UnitTypeChanged += new UnitTypeChangedEventHandler(XvdsClient_UnitTypeChanged);
        }

        private void RemoveLongTermEventHandlers()
        {
            // Removing with a fresh delegate works because delegates compare equal when their
            // target and method match.
            this.XvdsClient.FaultCodeReceived -= new FaultCodeReceivedEventHandler(XvdsClient_FaultCodeReceived);
        }

        private void RemoveShortTermEventHandlers()
        {
            this.XvdsClient.DatapointReceived -= new DatapointReceivedEventHandler(XvdsClient_DatapointReceived);
            this.XvdsClient.FaultInformationReceived -= new FaultInformationReceivedEventHandler(XvdsClient_FaultInformationReceived);
            this.XvdsClient.UnitTypeChanged -= new UnitTypeChangedEventHandler(XvdsClient_UnitTypeChanged);
        }

        /// <summary>
        /// When a parent module is found, the displayed controller name becomes "Parent -
        /// Application", with the channel text added as a third part when the channel is not 0.
        /// </summary>
        private void AddFaultItem(FaultCode faultCode)
        {
            // Get the branded ECM name if present, otherwise just default to what it is called in the vehicle
            string moduleName = faultCode.Module.Name;
            Module parentModule = ModuleService.FindParentModule(faultCode.Module);
            if (parentModule != null)
            {
                if (parentModule.Channel == 0)
                    moduleName = string.Format("{0} - {1}", parentModule.Name, parentModule.ApplicationName);
                else
                    moduleName = string.Format("{0} - {1} - {2}", parentModule.Name, parentModule.ApplicationName, string.Format(Strings.Channel, parentModule.Channel));
            }

            // Setup the fault item with some defaults
            FaultItem faultItem = new FaultItem()
            {
                BackColor = Color.White,
                CanDisplayExtendedInfo = faultCode.CanDisplayExtendedInfo,
                CanSelfClear = faultCode.CanSelfClear && !faultCode.IsActive,
                ControllerName = moduleName,
                DividerColor = Color.Black,
                FaultDescription = faultCode.Description,
                FaultId = (int)faultCode.FaultId,
                FlashCode = faultCode.FlashCode.Value,
                FlashCodeText = Strings.EventPage_FlashCode,
                Fmi = faultCode.Fmi.Value,
                FmiText = Strings.EventPage_Fmi,
                Group = faultCode.Group.Value,
                GroupId = faultCode.GroupId,
                Id = faultCode.Id.Value,
                IdType = faultCode.IdType.Value,
                IsActive = faultCode.IsActive,
                Key = faultCode.Key,
                ModHandle = faultCode.Module.Handle,
                Tag = faultCode
            };

            // Setup handles so the FaultItem can make necessary calls when buttons are pressed
            faultItem.ClearButtonClicked += new EventHandler(faultItem_ClearButtonClicked);
            faultItem.Click += new EventHandler(faultItem_Click);

            // Handle the datapoint if there is one
            Datapoint datapoint = GetAssociatedDatapoint(faultCode);
            // Only the first associated datapoint is shown. Without one, a fixed text marks the
            // item as having no parameter.
            if (datapoint != null)
            {
                faultItem.ParameterDescription = datapoint.LongDescription;
                faultItem.ParameterValue = datapoint.ValueWithUnit;
            }
            else
            {
                faultItem.ParameterDescription = Strings.EventPage_NoAssociatedParameter;
            }

            // Add the FaultItem to the correct list
            if (faultCode.IsActive)
            {
                faultListActive.FaultItems.Add(faultItem);
                // The list's scroll step is set to the height of the item just added.
                faultListActive.VScrollChange = faultItem.Height;
            }
            else
            {
                faultListInactive.FaultItems.Add(faultItem);
                faultListInactive.VScrollChange = faultItem.Height;
            }

            // Subscribe the datapoint provided this is the active UI controller
            if (datapoint != null && IsActivePage && !datapoint.Subscribed)
                datapoint.Subscribe();
        }

		/// <summary>
		/// The active list is searched first, then the inactive one, comparing each Tag with the
		/// given code using ==. Returns null when the code is in neither list.
		/// </summary>
		private FaultItem GetFaultItem(FaultCode faultCode)
		{
            foreach (FaultItem faultItem in faultListActive.FaultItems)
            {
                if ((FaultCode)faultItem.Tag == faultCode)
                {
                    return faultItem;
                }
            }

            foreach (FaultItem faultItem in faultListInactive.FaultItems)
            {
                if ((FaultCode)faultItem.Tag == faultCode)
                {
                    return faultItem;
                }
            }

			return null;
		}

		/// <summary>
		/// This is called when the event webpage is moved to the foreground. Make sure all
		/// our datapoints are re-subscribed and current show on screen, along with the event
		/// datapoints.
		/// </summary>
		/// <param name="e"></param>
		public override void OnActivating(GenericCancelEventArgs<ISmartPart> e)
		{
            // Handlers are attached before the values are refreshed and datapoints subscribed, so
            // updates sent in reply to the subscription are not missed.
            AddShortTermEventHandlers();
            RefreshParameterValues();
            SubscribeActiveEventDatapoints();
            UpdateEventTabCounts();

			base.OnActivating(e);
		}

		public override void OnDeactivating(GenericCancelEventArgs<ISmartPart> e)
		{
            Deactivate();

			base.OnDeactivating(e);
		}

		/// <summary>
		/// An empty AssociatedDatapoints array yields null; any datapoints after the first are
		/// ignored.
		/// </summary>
		private static Datapoint GetAssociatedDatapoint(FaultCode faultCode)
		{
            if (faultCode.AssociatedDatapoints.Length > 0)
            {
                return faultCode.AssociatedDatapoints[0];
            }

            return null;
		}

        /// <summary>
        /// Only active items are refreshed. Each datapoint's translated text and units are reloaded
        /// before the value with units is shown again.
        /// </summary>
        private void RefreshParameterValues()
        {
            foreach (FaultItem faultItem in faultListActive.FaultItems)
            {
                FaultCode faultCode = faultItem.Tag as FaultCode;
                if (faultCode != null)
                {
                    Datapoint datapoint = GetAssociatedDatapoint(faultCode);
                    if (datapoint != null)
                    {
                        datapoint.UpdateAttributes(DatapointAttributes.TranslatedText | DatapointAttributes.Units);
                        faultItem.ParameterValue = datapoint.ValueWithUnit;
                    }
                }
            }
        }

        /// <summary>
        /// The same refresh as the overload above, limited to faults whose Module is the given
        /// module. It is used when that module's unit type changes.
        /// </summary>
        private void RefreshParameterValues(Module module)
        {
            foreach (FaultItem faultItem in faultListActive.FaultItems)
            {
                FaultCode faultCode = faultItem.Tag as FaultCode;
                if (faultCode != null && faultCode.Module == module)
                {
                    Datapoint datapoint = GetAssociatedDatapoint(faultCode);
                    if (datapoint != null)
                    {
                        datapoint.UpdateAttributes(DatapointAttributes.TranslatedText | DatapointAttributes.Units);
                        faultItem.ParameterValue = datapoint.ValueWithUnit;
                    }
                }
            }
        }

		/// <summary>
		/// The datapoint is unsubscribed first. The list is then chosen by the item's own IsActive,
		/// which is the state it was added with. Callers dispose the item and update the counts
		/// afterwards.
		/// </summary>
		private void RemoveFaultItem(FaultItem faultItem)
		{
			FaultCode faultCode = faultItem.Tag as FaultCode;
			if (faultCode != null)
			{
				Datapoint datapoint = GetAssociatedDatapoint(faultCode);
				if (datapoint != null)
				{
					datapoint.Unsubscribe();
				}
			}

			if (faultItem.IsActive)
			{
				if (faultListActive.FaultItems.Contains(faultItem))
				{
					faultListActive.FaultItems.Remove(faultItem);
				}
			}
			else
			{
				if (faultListInactive.FaultItems.Contains(faultItem))
				{
					faultListInactive.FaultItems.Remove(faultItem);
				}
			}
		}

        /// <summary>
        /// For each module, collects the distinct first datapoints of active event faults and
        /// subscribes them in one call per module. The call is made even when the list is empty.
        /// </summary>
        private void SubscribeActiveEventDatapoints()
        {
            foreach (Module module in XvdsClient.Modules)
            {
                List<Datapoint> datapoints = new List<Datapoint>();

                foreach (FaultCode faultCode in module.FaultCodes)
                {
                    if (faultCode.IsActive && faultCode.IsEvent)
                    {
                        Datapoint datapoint = GetAssociatedDatapoint(faultCode);
                        if (datapoint != null && !datapoints.Contains(datapoint))
                        {
                            datapoints.Add(datapoint);
                        }
                    }
                }

                module.SubscribeDatapoints(datapoints);
            }
        }

		/// <summary>
		/// Unsubscribes every module, including datapoints that were not subscribed by this view.
		/// </summary>
		private void UnsubscribeCurrentDatapoints()
		{
            foreach (Module module in XvdsClient.Modules)
            {
                module.UnsubscribeDatapoints();
            }
		}

		private void UpdateEventTabCounts()
		{
			// The active count fills the first placeholder and the inactive count the second,
			// formatted in the resource manager's current culture.
			ParentTabPage.Text2 = string.Format(CustomResourceManager.Instance.Culture, Strings.EventPage_TabText2, faultListActive.FaultItems.Count, faultListInactive.FaultItems.Count);
		}

		/// <summary>
		/// Updates only the fields that can change in place; Status is set only here, not in
		/// AddFaultItem. A change of IsActive never reaches this method because the caller removes
		/// the item and adds it again.
		/// </summary>
		private static void UpdateFaultItem(FaultItem faultItem, FaultCode faultCode)
		{
			faultItem.CanSelfClear = faultCode.CanSelfClear && !faultCode.IsActive;
			faultItem.Id = faultCode.Id.Value;
			faultItem.IdType = faultCode.IdType.Value;
			faultItem.FlashCode = faultCode.FlashCode.Value;
			faultItem.Fmi = faultCode.Fmi.Value;
			faultItem.GroupId = faultCode.GroupId;
			faultItem.Status = faultCode.Status.Value;
		}

		private void XvdsClient_DatapointReceived(object sender, DatapointReceivedEventArgs e)
		{
			// Invoke blocks the client's thread until the UI thread has run the update. The loop
			// stops at the first active item whose datapoint is the received one, and inactive
			// items are never updated.
			Invoke(new Action(() =>
			{
				foreach (FaultItem faultItem in faultListActive.FaultItems)
				{
					FaultCode faultCode = faultItem.Tag as FaultCode;
					if (faultCode != null)
					{
						Datapoint datapoint = GetAssociatedDatapoint(faultCode);
						if (datapoint != null)
						{
							if (datapoint == e.Datapoint)
							{
								faultItem.ParameterValue = e.Datapoint.ValueWithUnit;
								break;
							}
						}
					}
				}
			}));
		}

        private void XvdsClient_FaultInformationReceived(object sender, FaultInformationReceivedEventArgs e)
        {
            // The received fault information is passed as the navigation argument for the "Event"
            // target.
            ApplicationController.NavigateTo("Event", e);            
        }

        private void XvdsClient_FaultCodeReceived(object sender, FaultCodeReceivedEventArgs e)
        {
			// Codes that are not events are ignored, so neither list ever holds them.
			if (!e.FaultCode.IsEvent)
			{
				return;
			}

            // Fault codes arrive from the client's events, so list changes are marshalled onto the
            // UI thread with a blocking Invoke, through the shell: ending the session destroys this
            // view's window before its Dispose removes this handler, so a late code is dropped there.
            RootWorkItem.Invoke(new Action(() =>
            {
                if (IsDisposed)
                {
                    return;
                }
                // A null result means the code is new, a differing IsActive means it moved between
                // lists, and anything else is an in-place update. The counts are refreshed after
                // all three cases.
                FaultItem faultItem = GetFaultItem(e.FaultCode);

                if (faultItem == null)
                {
                    // Code not previously in list, its new, so add it
                    AddFaultItem(e.FaultCode);
                }
                else if (faultItem.IsActive != e.FaultCode.IsActive)
                {
                    // Active/Inactive state is different, so remove and add in the new list
                    RemoveFaultItem(faultItem);
                    // The old item is disposed, and a new item is built in the other list so that
                    // colours, CanSelfClear and the datapoint subscription match the new state.
                    faultItem.Dispose();
                    AddFaultItem(e.FaultCode);
                }
                else
                {
                    // Code already exists in the list, so update it
                    UpdateFaultItem(faultItem, e.FaultCode);
                }

                UpdateEventTabCounts();
            }));
        }

        private void XvdsClient_UnitTypeChanged(object sender, UnitTypeChangedEventArgs e)
        {
            // Re-reads the values for that module's active items so the shown units follow the new
            // unit type.
            Invoke(new Action(() =>
            {
                RefreshParameterValues(e.Module);
            }));
        }

        #endregion
    }
}
