namespace Dorvodor.IQ.TouchControls
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The columns of a TouchList: adding a column attaches it to the list, removing detaches it.
    /// </summary>
    public class TouchListColumnHeaderCollection : Collection<TouchListColumnHeader>
    {
        private readonly TouchList owner;

        public TouchListColumnHeaderCollection(TouchList owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TouchListColumnHeader item)
        {
            base.InsertItem(index, item);
            item.TouchList = owner;
            owner.UpdateLayout();
        }

        protected override void SetItem(int index, TouchListColumnHeader item)
        {
            // The replaced column is detached first, so its later setters no longer lay out this
            // list.
            this[index].TouchList = null;
            base.SetItem(index, item);
            item.TouchList = owner;
            owner.UpdateLayout();
        }

        protected override void RemoveItem(int index)
        {
            // Detached while still at this index, so the column being removed is the one released.
            this[index].TouchList = null;
            base.RemoveItem(index);
            owner.UpdateLayout();
        }

        protected override void ClearItems()
        {
            // Columns are detached before the base clear, because once cleared they can no longer
            // be reached.
            foreach (TouchListColumnHeader column in this)
            {
                column.TouchList = null;
            }
            base.ClearItems();
            owner.UpdateLayout();
        }
    }
}
