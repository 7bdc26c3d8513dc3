/*
 * Passes items to a repair/connect menu view and relays the user's choice: setting Items displays
 * them, and each ItemSelected event from the view calls the OnItemSelected callback with the
 * chosen item.
 */
using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Presenters
{
	public class RepairConnectMenuPresenter
	{
		public RepairConnectMenuPresenter(IRepairConnectMenuView view)
		{
			RepairConnectMenuView = view;
			RepairConnectMenuView.Disposed += RepairConnectMenuView_Disposed;
			RepairConnectMenuView.ItemSelected += RepairConnectMenuView_ItemSelected;
		}

		public IRepairConnectMenuView RepairConnectMenuView { get; private set; }

		public IEnumerable<SelectableItem> Items
		{
			set
			{
				RepairConnectMenuView.DisplayItems(value);
			}
		}

		public Action<SelectableItem> OnItemSelected { get; set; }

		private void RepairConnectMenuView_Disposed(object sender, EventArgs e)
		{
			// Removes this presenter from the root work item when its view is disposed.
			RootWorkItem.Items.Remove(this);
		}

		private void RepairConnectMenuView_ItemSelected(object sender, GenericEventArgs<SelectableItem> e)
		{
			// When no callback is set, a selection is ignored.
			if (OnItemSelected != null)
			{
				OnItemSelected(e.Value);
			}
		}
	}
}
