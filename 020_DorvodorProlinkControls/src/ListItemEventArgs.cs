/*
 * Event data holding one ListItem reference, set at construction and exposed read-only to
 * handlers.
 */
using System;

namespace Dorvodor.Prolink.Controls
{
    public class ListItemEventArgs : EventArgs
    {
        private ListItem item;
        public ListItemEventArgs(ListItem item)
        {
            this.item = item;
        }

        public ListItem Item
        {
            get { return item; }
        }
    }
}
