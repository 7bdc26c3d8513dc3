namespace Dorvodor.IQ.TouchControls
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The rows of a TouchList: adding a row attaches it to the list and tells the list, removing
    /// detaches it.
    /// </summary>
    public class TouchListItemCollection : IList<TouchListItem>
    {
        private readonly TouchList owner;
        private readonly List<TouchListItem> list = new List<TouchListItem>();

        public TouchListItemCollection(TouchList owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public TouchListItem this[int index]
        {
            get { return list[index]; }
            set
            {
                // Replacing a row detaches the old one and attaches the new, but the owner sees
                // only a layout change, not OnItemRemoved or OnItemAdded.
                Detach(list[index]);
                list[index] = value;
                value.TouchList = owner;
                owner.UpdateLayout();
            }
        }

        /// <summary>
        /// The rows themselves, in order.
        /// </summary>
        protected List<TouchListItem> List
        {
            get { return list; }
        }

        public void Add(TouchListItem item)
        {
            // Goes through Insert, so the owner gets OnItemAdded with the new last index, Count -
            // 1.
            Insert(list.Count, item);
        }

        public void Insert(int index, TouchListItem item)
        {
            list.Insert(index, item);
            item.TouchList = owner;
            owner.OnItemAdded(index);
        }

        public bool Remove(TouchListItem item)
        {
            // A row not in the list returns false and tells the owner nothing.
            int index = list.IndexOf(item);
            if (index == -1)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            // The row is read before removal so it can be detached, and OnItemRemoved receives the
            // index it used to have.
            TouchListItem item = list[index];
            list.RemoveAt(index);
            Detach(item);
            owner.OnItemRemoved(index);
        }

        public void Clear()
        {
            // Every row is detached before the list is emptied, and the owner gets one
            // OnItemsCleared call rather than one call per row.
            foreach (TouchListItem item in list)
            {
                Detach(item);
            }
            list.Clear();
            owner.OnItemsCleared();
        }

        public bool Contains(TouchListItem item)
        {
            return list.Contains(item);
        }

        public int IndexOf(TouchListItem item)
        {
            return list.IndexOf(item);
        }

        public void CopyTo(TouchListItem[] array, int arrayIndex)
        {
            list.CopyTo(array, arrayIndex);
        }

        public IEnumerator<TouchListItem> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        private static void Detach(TouchListItem item)
        {
            item.TouchList = null;
            // A row taken out of the list also loses its selected flag, so it isn't still selected
            // if it is added again.
            item.selected = false;
        }
    }
}
