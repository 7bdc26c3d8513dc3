namespace Dorvodor.IQ.TouchControls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A cell of a TouchList row; empty colours and a null Font mean the row's own.
    /// </summary>
    public class TouchListSubItem : ITouchListSubItem
    {
        private string text;
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private Font font;
        private int imageIndex;

        /// <summary>
        /// An image index of -1 means the cell has no image.
        /// </summary>
        public TouchListSubItem(TouchListItem owner, string text)
            : this(owner, text, -1)
        {
        }

        public TouchListSubItem(TouchListItem owner, string text, int imageIndex)
        {
            TouchListItem = owner;
            this.text = text;
            this.imageIndex = imageIndex;
        }

        public TouchListItem TouchListItem { get; protected internal set; }

        public string Text
        {
            get { return text; }
            set { text = value; Update(); }
        }

        public Color BackColor
        {
            // An empty colour falls back to the row's colour, or to the system window colours when
            // the cell has no row.
            get { return backColor.IsEmpty ? (TouchListItem != null ? TouchListItem.BackColor : SystemColors.Window) : backColor; }
            set { backColor = value; Update(); }
        }

        public Color ForeColor
        {
            get { return foreColor.IsEmpty ? (TouchListItem != null ? TouchListItem.ForeColor : SystemColors.WindowText) : foreColor; }
            set { foreColor = value; Update(); }
        }

        public Font Font
        {
            // A cell's own font wins, then the row's font; a cell without a row uses
            // Control.DefaultFont.
            get { return font ?? (TouchListItem != null ? TouchListItem.Font : Control.DefaultFont); }
            set { font = value; Update(); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; Update(); }
        }

        public ImageList ImageList
        {
            // The images come from the list the row belongs to; the value is null when the cell
            // has no row or the row has no list.
            get { return TouchListItem != null && TouchListItem.TouchList != null ? TouchListItem.TouchList.ImageList : null; }
        }

        /// <summary>
        /// -1 asks the row to refresh all its cells, not just this one.
        /// </summary>
        private void Update()
        {
            if (TouchListItem != null)
            {
                TouchListItem.UpdateSubItems(-1);
            }
        }
    }
}
