namespace Dorvodor.IQ.TouchControls
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The cells of a TouchList row. Cell 0 stands for the row's own text; cell n is drawn in
    /// column n.
    /// </summary>
    public class TouchListSubItemCollection : IList<ITouchListSubItem>
    {
        protected List<ITouchListSubItem> list = new List<ITouchListSubItem>();
        private readonly TouchListItem owner;

        public TouchListSubItemCollection(TouchListItem owner)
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

        public ITouchListSubItem this[int index]
        {
            get { return list[index]; }
            set
            {
                // The new cell is attached to this row and only its index is refreshed.
                list[index] = value;
                Attach(value);
                owner.UpdateSubItems(index);
            }
        }

        public void Add(ITouchListSubItem item)
        {
            list.Add(item);
            Attach(item);
            // Add refreshes only the new last cell, since no other index moves.
            owner.UpdateSubItems(list.Count - 1);
        }

        public void Insert(int index, ITouchListSubItem item)
        {
            list.Insert(index, item);
            Attach(item);
            // Insert, Remove, RemoveAt and Clear pass -1 because the cells after the change shift
            // position.
            owner.UpdateSubItems(-1);
        }

        public bool Remove(ITouchListSubItem item)
        {
            bool removed = list.Remove(item);
            // The row is refreshed even when the cell was not found.
            owner.UpdateSubItems(-1);
            return removed;
        }

        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
            owner.UpdateSubItems(-1);
        }

        public void Clear()
        {
            list.Clear();
            owner.UpdateSubItems(-1);
        }

        public bool Contains(ITouchListSubItem item)
        {
            return list.Contains(item);
        }

        public int IndexOf(ITouchListSubItem item)
        {
            return list.IndexOf(item);
        }

        public void CopyTo(ITouchListSubItem[] array, int arrayIndex)
        {
            list.CopyTo(array, arrayIndex);
        }

        public IEnumerator<ITouchListSubItem> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Only TouchListSubItem cells get their owning row set; other ITouchListSubItem
        /// implementations are stored as they are.
        /// </summary>
        private void Attach(ITouchListSubItem item)
        {
            TouchListSubItem subItem = item as TouchListSubItem;
            if (subItem != null)
            {
                subItem.TouchListItem = owner;
            }
        }
    }
}
