/*
 * Narrows TouchListItemCollection to MarketListItem by adding typed overloads, each of which
 * forwards to the base implementation. Add(string) builds a MarketListItem from the text, appends
 * it and returns it so the caller can set further properties.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dorvodor.CE.Windows.Forms;
    using Dorvodor.IQ.TouchControls;

    public class MarketListItemCollection : TouchListItemCollection, IList<TouchListItem>
    {
        public MarketListItemCollection(MarketList list)
            : base(list)
        {
        }

        public MarketListItem Add(string text)
        {
            var item = new MarketListItem(text);
            this.Add(item);

            return item;
        }

        public new MarketListItem this[int index]
        {
            get
            {
                // This cast throws InvalidCastException if the slot holds a TouchListItem that is
                // not a MarketListItem, for example one inserted through an untyped base member.
                return (MarketListItem)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public int IndexOf(MarketListItem item)
        {
            return base.IndexOf(item);
        }

        public void Insert(int index, MarketListItem item)
        {
            base.Insert(index, item);
        }

        public void Add(MarketListItem item)
        {
            base.Add(item);
        }

        public bool Contains(MarketListItem item)
        {
            return base.Contains(item);
        }

        public void CopyTo(MarketListItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }

        public bool Remove(MarketListItem item)
        {
            return base.Remove(item);
        }

        /// <summary>
        /// Enumerates the base's underlying List by casting each entry to TouchListItem, which
        /// provides the generic enumerator that IList&lt;TouchListItem&gt; requires.
        /// </summary>
        public new IEnumerator<TouchListItem> GetEnumerator()
        {
            return base.List.Cast<TouchListItem>().GetEnumerator();
        }
    }
}
