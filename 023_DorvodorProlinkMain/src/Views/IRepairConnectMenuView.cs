using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for a Repair Connect Menu view
    /// </summary>
    public interface IRepairConnectMenuView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event that is fired when an item is selected
        /// </summary>
        event EventHandler<GenericEventArgs<SelectableItem>> ItemSelected;

        /// <summary>
        /// Displays selectable items
        /// </summary>
        /// <param name="items">the items to display</param>
        void DisplayItems(IEnumerable<SelectableItem> items);
    }
}
