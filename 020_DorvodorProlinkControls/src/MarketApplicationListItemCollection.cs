/*
 * Typed wrapper over TouchListItemCollection for MarketApplicationListItem: each typed member
 * forwards to the base member of the same name. The indexer casts on read, so a stored item of
 * another TouchListItem type throws InvalidCastException.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.Collections.Generic;
    using Dorvodor.IQ.TouchControls;
    using System.Collections;
    using System.Linq;

    public class MarketApplicationListItemCollection : TouchListItemCollection, IList<TouchListItem>
    {
        public MarketApplicationListItemCollection(MarketApplicationList list)
            : base(list)
        { }
        /// <summary>
        /// Builds an item from the text, adds it through the typed Add, and returns it so the
        /// caller can set it up further.
        /// </summary>
        public MarketApplicationListItem Add(string text)
        {
            var item = new MarketApplicationListItem(text);
            this.Add(item);

            return item;
        }
        public new MarketApplicationListItem this[int index]
        {
            get { return (MarketApplicationListItem)base[index]; }
            set { base[index] = value; }
        }
        public int IndexOf(MarketApplicationListItem item)
        {
            return base.IndexOf(item);
        }
        public void Insert(int index, MarketApplicationListItem item)
        {
            base.Insert(index, item);
        }
        public void Add(MarketApplicationListItem item)
        {
            base.Add(item);
        }
        public bool Contains(MarketApplicationListItem item)
        {
            return base.Contains(item);
        }
        public void CopyTo(MarketApplicationListItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }
        public bool Remove(MarketApplicationListItem item)
        {
            return base.Remove(item);
        }
        /// <summary>
        /// Hides the base enumerator and streams the base List through Cast, which converts each
        /// element only as enumeration reaches it.
        /// </summary>
        public new IEnumerator<TouchListItem> GetEnumerator()
        {
            return this.List.Cast<TouchListItem>().GetEnumerator();
        }
    }
}
