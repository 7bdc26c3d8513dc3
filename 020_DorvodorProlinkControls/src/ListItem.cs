/*
 * Models one row of an owner-drawn list together with its sub-items, and keeps the owning List
 * control repainted as properties change. An item is attached to a list through the internal list
 * field; while it is null, colors fall back to system colors and the font to a new Tahoma font,
 * and bounds and index read as empty and -1. Once attached, unset colors and font are taken from
 * the list, and setters of drawn properties ask the list to repaint the item and, for some, its
 * sub-items. Sub-items hold an optional style of their own and reach the list through their owner
 * item, and the nested collection keeps every sub-item's owner pointing at the item it belongs to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    public class ListItem
    {
        private Color backColor;
        private Color foreColor;
        private Font font;
        private bool selected;
        private bool enabled;
        private bool isChecked;
        private bool isFullWidth;
        private bool activationEnabled;
        private bool selectionEnabled;
        private bool tapAndHoldEnabled;
        private int imageIndex;
        private object userData;
        private string text;
        /// <summary>
        /// Set by the owning list; null means the item is detached, and each member of this class
        /// that reaches the list checks it first.
        /// </summary>
        internal List list;
        private ListSubItemCollection subItems;

        /// <summary>
        /// Defaults leave colors empty so the getters fall back to the list, enable activation,
        /// selection, tap-and-hold and the item itself, and use -1 for no image.
        /// </summary>
        public ListItem()
        {
            activationEnabled = true;
            backColor = Color.Empty;
            foreColor = Color.Empty;
            enabled = true;
            imageIndex = -1;
            selectionEnabled = true;
            subItems = new ListSubItemCollection(this);
            tapAndHoldEnabled = true;
        }

        public ListItem(string text)
            : this(text, -1)
        {
        }

        public ListItem(string text, int imageIndex)
            : this()
        {
            // Goes through the property setters; with list still null at this point they only
            // store the values.
            ImageIndex = imageIndex;
            Text = text;
        }

        public bool ActivationEnabled
        {
            get { return activationEnabled; }
            set { activationEnabled = value; }
        }

        public Color BackColor
        {
            get
            {
                // Color.Empty is the not-set marker, so assigning Color.Empty restores inheritance
                // from the list, or SystemColors.Window when detached.
                if (backColor != Color.Empty)
                {
                    return backColor;
                }
                else if (list != null)
                {
                    return list.BackColor;
                }
                else
                {
                    return SystemColors.Window;
                }
            }
            set
            {
                // Stored without a change check, so assigning the same color still repaints the
                // item and all its sub-items.
                backColor = value;
                if (list != null)
                {
                    list.UpdateItem(Index, ItemBoundsPortion.ItemOnly);
                    UpdateSubItems(-1);
                }
            }
        }

        public Rectangle Bounds
        {
            get
            {
                if (list != null)
                {
                    // Index searches the list's Items on every call to find this item's row.
                    return list.GetItemRect(Index, ItemBoundsPortion.Entire);
                }
                else
                {
                    return Rectangle.Empty;
                }
            }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                // Only an actual change repaints, and only the item row; sub-items are not
                // refreshed here.
                if (isChecked != value)
                {
                    isChecked = value;
                    if (list != null)
                    {
                        list.UpdateItem(Index, ItemBoundsPortion.ItemOnly);
                    }
                }
            }
        }

        public bool Enabled
        {
            get
            {
                // A disabled list reports every item as disabled, while the stored flag is kept
                // and applies again once the list is enabled.
                if (list != null && !list.Enabled)
                {
                    return false;
                }
                else
                {
                    return enabled;
                }
            }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    if (list != null)
                    {
                        list.UpdateItem(Index, ItemBoundsPortion.ItemOnly);
                        UpdateSubItems(-1);
                    }
                }
            }
        }

        public Font Font
        {
            get
            {
                if (font != null)
                {
                    return font;
                }
                else if (list != null)
                {
                    return list.Font;
                }
                else
                {
                    // A new Font is created on each read while the item has neither its own font
                    // nor a list.
                    return new Font("Tahoma", 10f, FontStyle.Regular);
                }
            }
            set
            {
                font = value;
                if (list != null)
                {
                    list.UpdateItem(Index, ItemBoundsPortion.ItemOnly);
                    UpdateSubItems(-1);
                }
            }
        }

        public bool FullWidth
        {
            get { return isFullWidth; }
            set
            {
                if (isFullWidth != value)
                {
                    // A width change also refreshes all sub-items, not just the item row.
                    isFullWidth = value;
                    if (list != null)
                    {
                        list.UpdateItem(Index, ItemBoundsPortion.ItemOnly);
                        UpdateSubItems(-1);
                    }
                }
            }
        }

        public Color ForeColor
        {
            get
            {
                if (foreColor != Color.Empty)
                {
                    return foreColor;
                }
                else if (list != null)
                {
                    return list.ForeColor;
                }
                else
                {
                    return SystemColors.WindowText;
                }
            }
            set
            {
                foreColor = value;
                if (list != null)
                {
                    list.UpdateItem(Index, ItemBoundsPortion.ItemOnly);
                    UpdateSubItems(-1);
                }
            }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                if (imageIndex != value)
                {
                    imageIndex = value;
                    if (list != null)
                    {
                        list.UpdateItem(Index, ItemBoundsPortion.ItemOnly);
                    }
                }
            }
        }

        public ImageList ImageList
        {
            get
            {
                // Null when detached or when the list has no image list, so an ImageIndex alone
                // does not guarantee an image.
                if (list != null && list.ImageList != null)
                {
                    return list.ImageList;
                }
                else
                {
                    return null;
                }
            }
        }

        public int Index
        {
            get
            {
                if (list == null)
                {
                    return -1;
                }
                else
                {
                    // Position in the list's Items collection, recomputed on each read rather than
                    // stored.
                    return list.Items.IndexOf(this);
                }
            }
        }

        public List List
        {
            get { return list; }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    if (list != null)
                    {
                        // With FullRowSelect the whole row is repainted, otherwise only the label
                        // area; the list is then told to update its selection state for this
                        // index.
                        list.UpdateItem(Index, list.FullRowSelect ? ItemBoundsPortion.Entire : ItemBoundsPortion.Label);
                        list.UpdateItemSelection(Index);
                    }
                }
            }
        }

        public bool SelectionEnabled
        {
            get { return selectionEnabled; }
            set { selectionEnabled = value; }
        }

        private int SubItemCount
        {
            get { return subItems.Count; }
        }

        public ListSubItemCollection SubItems
        {
            get { return subItems; }
        }

        public object Tag
        {
            get { return userData; }
            set { userData = value; }
        }

        public bool TapAndHoldEnabled
        {
            get { return tapAndHoldEnabled; }
            set { tapAndHoldEnabled = value; }
        }

        public string Text
        {
            get
            {
                // A null field is reported as an empty string, so Text never returns null.
                if (text == null)
                {
                    return string.Empty;
                }
                else
                {
                    return text;
                }
            }
            set
            {
                // The comparison uses the stored field, so setting an empty string while the field
                // is null still counts as a change and repaints.
                if (text != value)
                {
                    text = value;
                    if (list != null)
                    {
                        list.UpdateItem(Index, ItemBoundsPortion.ItemOnly);
                    }
                }
            }
        }

        public Rectangle GetBounds(ItemBoundsPortion portion)
        {
            if (list == null)
            {
                return Rectangle.Empty;
            }
            // Unlike Bounds, this also returns Rectangle.Empty until the list's window handle
            // exists, so no rectangle is requested from a list without a handle.
            if (!list.IsHandleCreated)
            {
                return Rectangle.Empty;
            }
            return list.GetItemRect(Index, portion);
        }

        /// <summary>
        /// Repaints the whole list; the sub-item style setters use it instead of a per-sub-item
        /// update.
        /// </summary>
        internal void InvalidateList()
        {
            if (list != null)
            {
                list.Invalidate();
            }
        }

        public override string ToString()
        {
            return "ListItem: {" + Text + "}";
        }

        /// <summary>
        /// An index of -1 refreshes every sub-item: with three sub-items and item index 4 it calls
        /// UpdateSubItem(4, 0), (4, 1) and (4, 2); any other index refreshes just that one. Nothing
        /// happens while detached.
        /// </summary>
        internal void UpdateSubItems(int index)
        {
            if (list != null)
            {
                int count = subItems.Count;
                int itemIndex = Index;
                if (index != -1)
                {
                    list.UpdateSubItem(itemIndex, index);
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        list.UpdateSubItem(itemIndex, i);
                    }
                }
            }
        }

        /// <summary>
        /// These follow the ShouldSerialize naming pattern that design-time serialization finds by
        /// reflection, so a value is persisted only when set: an own font, a tag, or non-empty
        /// text.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return font != null;
        }

        private bool ShouldSerializeTag()
        {
            return userData != null;
        }

        private bool ShouldSerializeText()
        {
            return Text != string.Empty;
        }

        /// <summary>
        /// The owner is set by the collection when the sub-item is added, inserted or replaced;
        /// without an owner, or when the owner has no list, colors fall back to system colors and
        /// the font to a new Tahoma font.
        /// </summary>
        public class ListSubItem
        {
            internal ListItem owner;
            private SubItemStyle style;
            private string text;

            public ListSubItem()
            {
            }

            public ListSubItem(ListItem owner, string text)
            {
                this.owner = owner;
                this.text = text;
            }

            public ListSubItem(ListItem owner, string text, Color foreColor,
                Color backColor, Font font)
            {
                this.owner = owner;
                this.text = text;
                // Only this constructor creates a style up front; the others leave it null until a
                // setter needs it.
                this.style = new SubItemStyle();
                this.style.foreColor = foreColor;
                this.style.backColor = backColor;
                this.style.font = font;
            }

            public Color BackColor
            {
                get
                {
                    if (style != null && style.backColor != Color.Empty)
                    {
                        return style.backColor;
                    }
                    else if (owner != null && owner.list != null)
                    {
                        return owner.list.BackColor;
                    }
                    else
                    {
                        return SystemColors.Window;
                    }
                }
                set
                {
                    // The style is created on first assignment, so CustomStyle becomes true even
                    // when the assigned value is Color.Empty.
                    if (style == null)
                    {
                        style = new SubItemStyle();
                    }
                    if (style.backColor != value)
                    {
                        style.backColor = value;
                        if (owner != null)
                        {
                            // Unlike ListItem, a style change invalidates the whole list rather
                            // than one sub-item.
                            owner.InvalidateList();
                        }
                    }
                }
            }

            public Rectangle Bounds
            {
                get
                {
                    if (owner == null)
                    {
                        return Rectangle.Empty;
                    }
                    if (owner.list == null)
                    {
                        return Rectangle.Empty;
                    }
                    // The sub-item's position comes from searching its owner's collection, so a
                    // sub-item not in that collection passes -1.
                    return owner.list.GetSubItemRect(owner.Index,
                        owner.SubItems.IndexOf(this));
                }
            }

            internal bool CustomBackColor
            {
                // A color counts as custom only when not empty, and a font only when not null.
                get { return style != null && !style.backColor.IsEmpty; }
            }

            internal bool CustomFont
            {
                get { return style != null && style.font != null; }
            }

            internal bool CustomForeColor
            {
                get { return style != null && !style.foreColor.IsEmpty; }
            }

            internal bool CustomStyle
            {
                get { return style != null; }
            }

            public Font Font
            {
                get
                {
                    // This fallback omits FontStyle.Regular, which the two-argument Font
                    // constructor uses anyway, giving the same regular Tahoma 10 font as ListItem.
                    if (style != null && style.font != null)
                    {
                        return style.font;
                    }
                    else if (owner != null && owner.list != null)
                    {
                        return owner.list.Font;
                    }
                    else
                    {
                        return new Font("Tahoma", 10f);
                    }
                }
                set
                {
                    if (style == null)
                    {
                        style = new SubItemStyle();
                    }
                    if (style.font != value)
                    {
                        style.font = value;
                        if (owner != null)
                        {
                            owner.InvalidateList();
                        }
                    }
                }
            }

            public Color ForeColor
            {
                get
                {
                    if (style != null && style.foreColor != Color.Empty)
                    {
                        return style.foreColor;
                    }
                    else if (owner != null && owner.list != null)
                    {
                        return owner.list.ForeColor;
                    }
                    else
                    {
                        return SystemColors.WindowText;
                    }
                }
                set
                {
                    if (style == null)
                    {
                        style = new SubItemStyle();
                    }
                    if (style.foreColor != value)
                    {
                        style.foreColor = value;
                        if (owner != null)
                        {
                            owner.InvalidateList();
                        }
                    }
                }
            }

            internal int Index
            {
                get
                {
                    if (owner != null)
                    {
                        // Same search as Bounds; -1 for a sub-item with no owner.
                        return owner.SubItems.IndexOf(this);
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

            public string Text
            {
                get
                {
                    if (text != null)
                    {
                        return text;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    if (text != value)
                    {
                        text = value;
                        if (owner != null)
                        {
                            // Unlike the style setters, a text change repaints only this sub-item
                            // through its owner.
                            owner.UpdateSubItems(Index);
                        }
                    }
                }
            }

            internal bool ShouldSerializeFont()
            {
                return CustomFont;
            }

            internal bool ShouldSerializeText()
            {
                return Text != string.Empty;
            }

            public override string ToString()
            {
                return "ListSubItem: {" + Text + "}";
            }

            /// <summary>
            /// Holds the optional per-sub-item overrides; an empty color or null font means the
            /// value is inherited.
            /// </summary>
            [Serializable]
            private class SubItemStyle
            {
                public Font font;
                public Color backColor = Color.Empty;
                public Color foreColor = Color.Empty;

                public SubItemStyle()
                {
                }
            }
        }

        /// <summary>
        /// Every add, insert or replace sets the sub-item's owner to this collection's item before
        /// storing it; the public methods write to InnerList directly and then ask the owner to
        /// repaint.
        /// </summary>
        public class ListSubItemCollection : CollectionBase
        {
            private ListItem owner;

            public ListSubItemCollection(ListItem owner)
            {
                this.owner = owner;
            }

            public virtual ListSubItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= InnerList.Count)
                    {
                        throw new ArgumentOutOfRangeException("index", index.ToString());
                    }
                    return (ListSubItem)InnerList[index];
                }
                set
                {
                    if (index < 0 || index >= InnerList.Count)
                    {
                        throw new ArgumentOutOfRangeException("index", index.ToString());
                    }
                    // Reassigning owner makes a sub-item taken from another item report to this
                    // one.
                    value.owner = owner;
                    InnerList[index] = value;
                    owner.UpdateSubItems(index);
                }
            }

            public virtual int Add(string text)
            {
                // The new sub-item is created already owned by this collection's item.
                ListSubItem item = new ListSubItem(owner, text);
                return Add(item);
            }

            public virtual int Add(ListSubItem item)
            {
                item.owner = owner;
                // The returned index is the new last position, such as 2 when two sub-items
                // already exist, and only that sub-item is repainted.
                int index = InnerList.Add(item);
                owner.UpdateSubItems(index);
                return index;
            }

            public void AddRange(ListSubItem[] items)
            {
                if (items == null)
                {
                    throw new ArgumentNullException("items");
                }
                // Null entries are skipped, and a single full refresh runs after all adds rather
                // than one per item.
                foreach (ListSubItem item in items)
                {
                    if (item != null)
                    {
                        item.owner = owner;
                        InnerList.Add(item);
                    }
                }
                owner.UpdateSubItems(-1);
            }

            public new void Clear()
            {
                // Removes from the end so the indices still to be removed stay valid; each removal
                // triggers a full sub-item refresh.
                for (int i = InnerList.Count - 1; i > -1; i--)
                {
                    RemoveAt(i);
                }
            }

            public bool Contains(ListSubItem item)
            {
                return InnerList.Contains(item);
            }

            public void CopyTo(Array dest, int index)
            {
                InnerList.CopyTo(dest, index);
            }

            public int IndexOf(ListSubItem item)
            {
                return InnerList.IndexOf(item);
            }

            public void Insert(int index, ListSubItem item)
            {
                // Index may equal Count, which appends.
                if (index < 0 || index > Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                item.owner = owner;
                InnerList.Insert(index, item);
                owner.UpdateSubItems(index);
            }

            /// <summary>
            /// CollectionBase calls this only for inserts made through its IList interface; Add and
            /// Insert above write to InnerList and bypass it. It sets the owner and invalidates the
            /// whole list.
            /// </summary>
            protected override void OnInsert(int index, object value)
            {
                base.OnInsert(index, value);
                ((ListSubItem)value).owner = owner;
                owner.InvalidateList();
            }

            public void Remove(ListSubItem item)
            {
                // Removing a sub-item that is not in the collection does nothing.
                int index = IndexOf(item);
                if (index != -1)
                {
                    RemoveAt(index);
                }
            }

            public new void RemoveAt(int index)
            {
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                // Shifts later entries down one slot and drops the last: removing index 0 from [A,
                // B, C] gives [B, C, C] and then [B, C].
                for (int i = index + 1; i < InnerList.Count; i++)
                {
                    InnerList[i - 1] = InnerList[i];
                }
                InnerList.RemoveAt(Count - 1);
                // A full refresh follows because every later sub-item now has a new index.
                owner.UpdateSubItems(-1);
            }
        }
    }
}
