namespace Dorvodor.IQ.TouchControls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A column of a TouchList. A Spring column takes the width the fixed columns leave; a null
    /// Font means the list's HeaderFont.
    /// </summary>
    public class TouchListColumnHeader
    {
        private string text = string.Empty;
        private int width = 60;
        private bool spring;
        private bool isChecked;
        private HorizontalAlignment textAlign = HorizontalAlignment.Left;
        private Font font;

        /// <summary>
        /// Set by TouchListColumnHeaderCollection when the column is added, and cleared when it is
        /// removed.
        /// </summary>
        public TouchList TouchList { get; protected internal set; }

        public string Text
        {
            get { return text; }
            set { text = value; Update(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Update(); }
        }

        public bool Spring
        {
            get { return spring; }
            set { spring = value; Update(); }
        }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; Update(); }
        }

        public HorizontalAlignment TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; Update(); }
        }

        public Font Font
        {
            // A column's own font wins, then the list's HeaderFont; a column not in a list falls
            // back to Control.DefaultFont.
            get { return font ?? (TouchList != null ? TouchList.HeaderFont : Control.DefaultFont); }
            set { font = value; Update(); }
        }

        /// <summary>
        /// Every setter re-lays out the owning list; a column outside a list only stores the value.
        /// </summary>
        private void Update()
        {
            if (TouchList != null)
            {
                TouchList.UpdateLayout();
            }
        }
    }
}
