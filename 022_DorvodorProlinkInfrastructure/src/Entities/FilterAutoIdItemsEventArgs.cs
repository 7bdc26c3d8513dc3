/*
 * Event data holding an auto-ID item list; the property is settable, so handlers can replace the
 * list.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public class FilterAutoIdItemsEventArgs : EventArgs
    {
        public FilterAutoIdItemsEventArgs(List<AutoIdItem> autoIdItems)
        {
            AutoIdItems = autoIdItems;
        }

        public List<AutoIdItem> AutoIdItems { get; set; }
    }
}
