/*
 * Holds the column headers of one ProlinkList and keeps each header's ProlinkList back-reference
 * pointing at that list while it is in the collection. Adding, inserting or replacing a header
 * links it to the owner, and removing or replacing unlinks the header taken out. Each change casts
 * the owner to a Windows Forms control and invalidates it so the list repaints. AddRange wraps its
 * adds in the owner's BeginUpdate and EndUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorvodor.Prolink.Controls
{
    #region ProlinkListColumnHeader

    public class ProlinkListColumnHeaderCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Every header stored here gets this list as its ProlinkList; it must also be a Windows
        /// Forms control, because the mutators cast it to one and the cast throws otherwise.
        /// </summary>
        ProlinkList owner = null;

        /// <summary>
        /// Creates a new instance of the ProlinkListColumnHeaderCollection class.
        /// </summary>
        /// <param name="owner">The list that owns the column headers.</param>
        public ProlinkListColumnHeaderCollection(ProlinkList owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Adds a new ProlinkListColumnHeader to the collection with the specified
        /// name.
        /// </summary>
        /// <param name="text">The name for the new ProlinkListColumnHeader.</param>
        /// <returns>The new ProlinkListColumnHeader.</returns>
        public ProlinkListColumnHeader Add(string text)
        {
            ProlinkListColumnHeader column = new ProlinkListColumnHeader(text);
            // Routed through Add(ProlinkListColumnHeader) so the new header is null-checked,
            // linked to the owner and triggers a repaint.
            this.Add(column);
            return column;
        }

        public void AddRange(ProlinkListColumnHeader[] items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            owner.BeginUpdate();
            foreach (ProlinkListColumnHeader item in items)
            {
                // Items are added in array order, and each one goes through Add, so each is
                // null-checked and owner-linked.
                this.Add(item);
            }
            owner.EndUpdate();
        }

        public int IndexOf(ProlinkListColumnHeader item)
        {
            return List.IndexOf(item);
        }

        public void Insert(int index, ProlinkListColumnHeader item)
        {
            // The header is stored first and linked to the owner afterwards.
            List.Insert(index, item);
            item.ProlinkList = owner;
            ((System.Windows.Forms.Control)owner).Invalidate();
        }

        public ProlinkListColumnHeader this[int index]
        {
            get { return (ProlinkListColumnHeader)List[index]; }
            set
            {
                ProlinkListColumnHeader column = (ProlinkListColumnHeader)List[index];
                // The outgoing header is unlinked before its slot is overwritten, so it no longer
                // points at this list once replaced.
                column.ProlinkList = null;
                List[index] = value;
                value.ProlinkList = owner;
                ((System.Windows.Forms.Control)owner).Invalidate();
            }
        }

        public void Add(ProlinkListColumnHeader item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            item.ProlinkList = owner;
            List.Add(item);
            ((System.Windows.Forms.Control)owner).Invalidate();
        }

        public bool Contains(ProlinkListColumnHeader item)
        {
            return List.Contains(item);
        }

        public void CopyTo(ProlinkListColumnHeader[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }

        public bool Remove(ProlinkListColumnHeader item)
        {
            List.Remove(item);
            item.ProlinkList = null;
            ((System.Windows.Forms.Control)owner).Invalidate();
            // The result is always true; the header is unlinked from the owner after the removal
            // call.
            return true;
        }

        public IEnumerator<ProlinkListColumnHeader> GetEnumerator()
        {
            // Cast yields a typed enumerator, and this method hides CollectionBase's non-generic
            // one, so foreach over this type gets headers without a manual cast.
            return this.List.Cast<ProlinkListColumnHeader>().GetEnumerator();
        }
    }

    #endregion ProlinkListColumnHeader
}
