/*
 * Wraps the base touch-list item collection so that callers work with typed application list items
 * instead of the general touch item type. Each typed member only forwards to the matching base
 * member, so the base collection keeps all storage and ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkApplicationListItemCollection : TouchListItemCollection, IList<TouchListItem>
    {
        public ProlinkApplicationListItemCollection(ProlinkApplicationList prolinkApplicationList) 
            :base(prolinkApplicationList)
        {
        }
        /// <summary>
        /// Builds the item from the text, stores it through the typed Add, and returns it so the
        /// caller can set more of its properties.
        /// </summary>
        public ProlinkApplicationListItem Add(String text)
        {
            ProlinkApplicationListItem newItem = new ProlinkApplicationListItem(text);
            this.Add(newItem);
            return newItem;
        }
        #region IList Specific Members
        /// <summary>
        /// Returns the typed item for the specified index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public new ProlinkApplicationListItem this[int index]
        {
            get 
            {  
                // The cast throws InvalidCastException if the slot holds a touch item of another
                // type.
                return (ProlinkApplicationListItem)base[index]; 
            }
            set 
            { 
                base[index] = value; 
            }
        }
        /// <summary>
        /// Returns the index of the specified item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf(ProlinkApplicationListItem item)
        {
            return base.IndexOf(item);
        }
        public void Insert(int index, ProlinkApplicationListItem item)
        {
            base.Insert(index, item);
        }
        public void Add(ProlinkApplicationListItem item)
        {
            base.Add(item);
        }
        /// <summary>
        /// Determines whether the collection has a specific item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public new Boolean Contains(ProlinkApplicationListItem item)
        {
            return base.Contains(item);
        }
        public void CopyTo(ProlinkApplicationListItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }
        public Boolean Remove(ProlinkApplicationListItem item)
        {
            return base.Remove(item);
        }

        #endregion

        #region IEnumerable<TouchListItem> Members

        public new IEnumerator<TouchListItem> GetEnumerator()
        {
            // Cast checks each element as enumeration reaches it, so a stored object that is not a
            // TouchListItem throws at that point rather than here.
            return this.List.Cast<TouchListItem>().GetEnumerator();
        }

        #endregion
    }
}
