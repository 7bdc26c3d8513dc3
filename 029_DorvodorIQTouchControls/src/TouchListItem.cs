namespace Dorvodor.IQ.TouchControls
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A row of a TouchList. Empty colours and a null Font mean the list's own; Focused is true
    /// while a finger rests on the row.
    /// </summary>
    public class TouchListItem
    {
        private string text = string.Empty;
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private Font font;
        private bool isChecked;
        private bool enabled = true;
        private bool selectable = true;
        private int imageIndex = -1;
        private int itemHeight;
        private TouchListSubItemCollection subItems;
        internal bool selected;

        public TouchListItem()
        {
        }

        public TouchListItem(string text)
        {
            this.text = text;
        }

        public TouchList TouchList { get; protected internal set; }

        public object Tag { get; set; }

        public bool Focused { get; internal set; }

        public virtual IList<ITouchListSubItem> BaseSubItems
        {
            get
            {
                if (subItems == null)
                {
                    subItems = new TouchListSubItemCollection(this);
                }
                return subItems;
            }
        }

        public string Text
        {
            get { return text; }
            set { text = value; UpdateItem(); }
        }

        public Color BackColor
        {
            get { return backColor.IsEmpty ? (TouchList != null ? TouchList.BackColor : SystemColors.Window) : backColor; }
            set { backColor = value; UpdateItem(); }
        }

        public Color ForeColor
        {
            get { return foreColor.IsEmpty ? (TouchList != null ? TouchList.ForeColor : SystemColors.WindowText) : foreColor; }
            set { foreColor = value; UpdateItem(); }
        }

        public Font Font
        {
            get { return font ?? (TouchList != null ? TouchList.Font : Control.DefaultFont); }
            set { font = value; UpdateItem(); }
        }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; UpdateItem(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateItem(); }
        }

        /// <summary>
        /// False keeps a tap from selecting the row.
        /// </summary>
        public bool Selectable
        {
            get { return selectable; }
            set { selectable = value; }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; UpdateItem(); }
        }

        /// <summary>
        /// The height the list starts from when it measures this row (OwnerDrawVariable); 0 means
        /// the list's ItemHeight.
        /// </summary>
        public int ItemHeight
        {
            get { return itemHeight; }
            set { itemHeight = value; UpdateItem(); }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (TouchList != null)
                {
                    TouchList.SetSelected(this, value);
                }
                else
                {
                    selected = value;
                }
            }
        }

        public int Index
        {
            get { return TouchList != null ? TouchList.IndexOfItem(this) : -1; }
        }

        public Rectangle Bounds
        {
            get { return TouchList != null ? TouchList.GetItemRectangle(Index) : Rectangle.Empty; }
        }

        /// <summary>
        /// Has the list measure and draw the row again.
        /// </summary>
        public void UpdateItem()
        {
            if (TouchList != null)
            {
                TouchList.UpdateLayout();
            }
        }

        /// <summary>
        /// Has the list draw the row's cells again; index -1 means all of them.
        /// </summary>
        public void UpdateSubItems(int index)
        {
            if (TouchList != null)
            {
                TouchList.UpdateLayout();
            }
        }

        public override string ToString()
        {
            return "TouchListItem: {" + text + "}";
        }
    }
}
