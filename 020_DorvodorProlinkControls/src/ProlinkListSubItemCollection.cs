/*
 * Typed wrapper over TouchListSubItemCollection for ProlinkListSubItem, forwarding each typed
 * member to the base. It keeps the owning ProlinkListItem so the text-based Add overloads create
 * sub-items already bound to it. AddRange rebinds each item to that owner and then asks the owner
 * to refresh its sub-items once.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.Collections.Generic;
    using Dorvodor.IQ.TouchControls;
    using System.Linq;

    public class ProlinkListSubItemCollection : TouchListSubItemCollection, IList<ITouchListSubItem>
    {
        private ProlinkListItem owner;

        public ProlinkListSubItemCollection(ProlinkListItem owner)
            : base(owner)
        {
            this.owner = owner;
        }

        public int IndexOf(ProlinkListSubItem item)
        {
            return base.IndexOf(item);
        }

        public void Insert(int index, ProlinkListSubItem item)
        {
            base.Insert(index, item);
        }

        /// <summary>
        /// Goes through Remove so the base removal logic runs; the cast throws InvalidCastException
        /// if the slot holds another sub-item type.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.Remove((ProlinkListSubItem)base[index]);
        }

        new public ProlinkListSubItem this[int index]
        {
            get
            {
                // The cast throws InvalidCastException when the stored sub-item is not a
                // ProlinkListSubItem.
                return (ProlinkListSubItem)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public void Add(ProlinkListSubItem item)
        {
            base.Add(item);
        }

        public bool Contains(ProlinkListSubItem item)
        {
            return base.Contains(item);
        }

        public void CopyTo(ProlinkListSubItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }

        public bool Remove(ProlinkListSubItem item)
        {
            return base.Remove(item);
        }

        /// <summary>
        /// Creates a sub-item bound to this collection's owner, adds it and returns it.
        /// </summary>
        public ProlinkListSubItem Add(string text)
        {
            ProlinkListSubItem item = new ProlinkListSubItem(owner, text);
            this.Add(item);

            return item;
        }

        public ProlinkListSubItem Add(string text, int imageIndex)
        {
            ProlinkListSubItem item = new ProlinkListSubItem(owner, text, imageIndex);
            this.Add(item);

            return item;
        }

        /// <summary>
        /// Null entries are skipped, and each item is rebound to this owner before it is added.
        /// UpdateSubItems(-1) runs once after the loop, even when nothing was added.
        /// </summary>
        public void AddRange(ProlinkListSubItem[] items)
        {
            if (items == null)
                throw new ArgumentNullException("items");

            foreach(ProlinkListSubItem item in items)
            {
                if(item != null)
                {
                    item.ProlinkListItem = owner;
                    this.Add(item);
                }
            }

            owner.UpdateSubItems(-1);
        }

        #region IEnumerable<ITouchListSubItem> Members

        /// <summary>
        /// Enumerates a copy made with ToList, so changing the collection during a foreach does not
        /// disturb the loop.
        /// </summary>
        public new IEnumerator<TouchListSubItem> GetEnumerator()
        {
            return ((IEnumerable<TouchListSubItem>)this.list
                .Cast<TouchListSubItem>()
                .ToList()
            ).GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Non-generic enumeration uses the same copied list.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
