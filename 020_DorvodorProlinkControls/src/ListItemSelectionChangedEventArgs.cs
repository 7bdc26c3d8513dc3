using System;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// Event data for a list item whose selection state changed.
    /// </summary>
    public class ListItemSelectionChangedEventArgs : EventArgs
    {
        private ListItem item;
        private bool isSelected;

        public ListItemSelectionChangedEventArgs(ListItem item, bool isSelected)
        {
            this.item = item;
            this.isSelected = isSelected;
        }

        public ListItem Item
        {
            get { return item; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
        }
    }
}
