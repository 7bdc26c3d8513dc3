using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main;
using Strings = Dorvodor.Prolink.Common.Strings;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// The fault page's two lists, active and inactive fault codes (events have their own page),
    /// filled from the modules' fault codes and kept current as fault codes arrive; MainView
    /// empties it when a session ends.
    /// </summary>
    public class FaultListView : ProlinkView
    {
        /// <summary>
        /// Allowed to be null. The view then stays empty and subscribes to nothing.
        /// </summary>
        private readonly XvdsClient xvdsClient = RootWorkItem.Services.Get<XvdsClient>();
        private readonly FaultList faultListActive = new FaultList { BackColor = Color.OrangeRed, ForeColor = Color.White, Name = "faultListActive" };
        private readonly FaultList faultListInactive = new FaultList { BackColor = Color.DarkGray, ForeColor = Color.White, Name = "faultListInactive" };

        public FaultListView()
        {
            Controls.Add(faultListActive);
            Controls.Add(faultListInactive);
            if (xvdsClient != null)
            {
                foreach (Module module in xvdsClient.Modules)
                {
                    foreach (FaultCode faultCode in module.FaultCodes)
                    {
                        // Event codes belong to the event page and are never listed here.
                        if (!faultCode.IsEvent)
                        {
                            AddFaultItem(faultCode);
                        }
                    }
                }
                // Subscribed after the initial fill, and Dispose unsubscribes.
                xvdsClient.FaultCodeReceived += XvdsClient_FaultCodeReceived;
            }
        }

        /// <summary>
        /// Removes and disposes every fault item shown.
        /// </summary>
        public void RemoveFaultItems()
        {
            foreach (FaultList list in new[] { faultListActive, faultListInactive })
            {
                // Takes from the front until the list is empty, since the collection changes on
                // each pass. Each removed item is disposed here.
                while (list.FaultItems.Count > 0)
                {
                    FaultItem faultItem = list.FaultItems[0];
                    list.FaultItems.Remove(faultItem);
                    faultItem.Dispose();
                }
            }
            UpdateTabCounts();
        }

        public override void OnActivated()
        {
            base.OnActivated();
            // The tab's counts are refreshed on activation because the tab page may not have been
            // the parent when the items were added.
            UpdateTabCounts();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && xvdsClient != null)
            {
                xvdsClient.FaultCodeReceived -= XvdsClient_FaultCodeReceived;
            }
            base.Dispose(disposing);
        }

        protected override void OnResize(EventArgs e)
        {
            // Two equal columns with 10-pixel margins, as on the event page.
            int width = (Width - 30) / 2;
            faultListActive.Bounds = new Rectangle(10, 10, width, Height - 104);
            faultListInactive.Bounds = new Rectangle(width + 20, 10, width, Height - 104);
            base.OnResize(e);
        }

        private void AddFaultItem(FaultCode faultCode)
        {
            FaultItem faultItem = new FaultItem()
            {
                BackColor = Color.White,
                CanDisplayExtendedInfo = faultCode.CanDisplayExtendedInfo,
                CanSelfClear = faultCode.CanSelfClear && !faultCode.IsActive,
                ControllerName = faultCode.Module.Name,
                DividerColor = Color.Black,
                FaultDescription = faultCode.Description,
                FaultId = (int)faultCode.FaultId,
                FlashCode = faultCode.FlashCode.Value,
                FlashCodeText = Strings.FaultPage_FlashCode,
                Fmi = faultCode.Fmi.Value,
                FmiText = Strings.FaultPage_Fmi,
                Group = faultCode.Group.Value,
                GroupId = faultCode.GroupId,
                Id = faultCode.Id.Value,
                IdType = faultCode.IdType.Value,
                IsActive = faultCode.IsActive,
                Key = faultCode.Key,
                ModHandle = faultCode.Module.Handle,
                Status = faultCode.Status.Value,
                Tag = faultCode
            };
            faultItem.ClearButtonClicked += FaultItem_ClearButtonClicked;
            faultItem.Click += FaultItem_Click;

            Datapoint[] datapoints = faultCode.AssociatedDatapoints;
            // Only the first associated datapoint is shown.
            if (datapoints != null && datapoints.Length > 0)
            {
                faultItem.ParameterDescription = datapoints[0].LongDescription;
                faultItem.ParameterValue = datapoints[0].ValueWithUnit;
            }
            else
            {
                faultItem.ParameterDescription = Strings.FaultPage_NoAssociatedParameter;
            }

            FaultList list = faultCode.IsActive ? faultListActive : faultListInactive;
            list.FaultItems.Add(faultItem);
            // The scroll step is one item's height and is set on every add.
            list.VScrollChange = faultItem.Height;
        }

        private FaultItem GetFaultItem(FaultCode faultCode)
        {
            foreach (FaultList list in new[] { faultListActive, faultListInactive })
            {
                foreach (FaultItem faultItem in list.FaultItems)
                {
                    if ((FaultCode)faultItem.Tag == faultCode)
                    {
                        return faultItem;
                    }
                }
            }
            return null;
        }

        private void RemoveFaultItem(FaultItem faultItem)
        {
            // Any item not in the active list is taken to be in the inactive one.
            FaultList list = faultListActive.FaultItems.Contains(faultItem) ? faultListActive : faultListInactive;
            list.FaultItems.Remove(faultItem);
            faultItem.Dispose();
        }

        private void UpdateTabCounts()
        {
            // Counts reach the tab only when a SideTabPage sits two parents up. Otherwise nothing
            // is updated.
            var tabPage = Parent == null ? null : Parent.Parent as SideTabPage;
            if (tabPage != null)
            {
                tabPage.Text2 = string.Format(CustomResourceManager.Instance.Culture, Strings.FaultPage_TabText2, faultListActive.FaultItems.Count, faultListInactive.FaultItems.Count);
            }
        }

        private void FaultItem_ClearButtonClicked(object sender, EventArgs e)
        {
            var faultItem = (FaultItem)sender;
            // The item is removed only when Clear reports success. Otherwise it stays and the
            // event page's error text is shown.
            if (((FaultCode)faultItem.Tag).Clear())
            {
                RemoveFaultItem(faultItem);
                UpdateTabCounts();
            }
            else
            {
                MessageBoxEx.Show(Strings.EventPage_ClearEventFail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FaultItem_Click(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("Fault", ((FaultItem)sender).Tag);
        }

        private void XvdsClient_FaultCodeReceived(object sender, FaultCodeReceivedEventArgs e)
        {
            // This first check skips queuing for a view that is already gone. The check inside
            // covers disposal while the call waits.
            if (e.FaultCode.IsEvent || IsDisposed)
            {
                return;
            }
            // Through the shell, as on the event page: ending the session destroys this view's
            // window before its Dispose removes this handler.
            RootWorkItem.Invoke(new Action(() =>
            {
                if (IsDisposed)
                {
                    return;
                }
                // A code already shown is removed and added again, so a change between active and
                // inactive moves it to the other list. The re-added item goes last.
                FaultItem faultItem = GetFaultItem(e.FaultCode);
                if (faultItem != null)
                {
                    RemoveFaultItem(faultItem);
                }
                AddFaultItem(e.FaultCode);
                UpdateTabCounts();
            }));
        }
    }
}
