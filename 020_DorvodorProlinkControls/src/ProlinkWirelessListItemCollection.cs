/*
 * Narrows a TouchListItemCollection to ProlinkWirelessListItem, so adds, lookups, inserts and
 * removals take that item type while storage stays in the base collection. It keeps the owning
 * list so that AddRange can wrap a batch of adds in BeginUpdate and EndUpdate.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkWirelessListItemCollection: TouchListItemCollection
    {
        ProlinkWirelessList prolinkList;

        public ProlinkWirelessListItemCollection(ProlinkWirelessList prolinkList)
            : base(prolinkList)
        {
            this.prolinkList = prolinkList;
        }

        public ProlinkWirelessListItem Add(string text)
        {
            var item = new ProlinkWirelessListItem(text);
            Add(item);
            return item;
        }

        public void AddRange(ProlinkWirelessListItem[] items)
        {
            if (items == null)
            {
                // A null array throws before BeginUpdate is called, so this check never leaves the
                // list in update mode.
                throw new ArgumentNullException("items");
            }
            prolinkList.BeginUpdate();
            foreach (var item in items)
            {
                Add(item);
            }
            prolinkList.EndUpdate();
        }

        new public ProlinkWirelessListItem this[int index]
        {
            // The cast throws InvalidCastException if the base holds an item of another type at
            // that index.
            get { return (ProlinkWirelessListItem)base[index]; }
            set { base[index] = value; }
        }

        public void Add(ProlinkWirelessListItem item)
        {
            base.Add(item);
        }

        public bool Contains(ProlinkWirelessListItem item)
        {
            return base.Contains(item);
        }

        public int IndexOf(ProlinkWirelessListItem item)
        {
            return base.IndexOf(item);
        }

        public void Insert(int index, ProlinkWirelessListItem item)
        {
            base.Insert(index, item);
        }

        public bool Remove(ProlinkWirelessListItem item)
        {
            return base.Remove(item);
        }

        public void RemoveAt(int index)
        {
            // Looks the item up through the typed indexer and removes it by reference.
            Remove(this[index]);
        }
    }
}
