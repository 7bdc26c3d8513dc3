using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Strings = Dorvodor.Prolink.Controls.Strings;


namespace Dorvodor.Prolink.Controls {
    /// <summary>
    /// Represents a column header in a List.
    /// </summary>
    public class ListColumnHeader : Component
    {
        /// <summary>
        /// Initializes a new instance of the ListColumnHeader class.
        /// </summary>
        public ListColumnHeader() {
            // Repeats the field initialisers. Left must stay the default because
            // ShouldSerializeTextAlign treats Left as the value not to serialize.
            textAlign = HorizontalAlignment.Left;
            width = 60;
        }

        /// <summary>
        /// Owning List, or null while detached. Every repaint below is skipped while it is null.
        /// </summary>
        internal List list = null;
        private string text = null;
        private HorizontalAlignment textAlign = HorizontalAlignment.Left;
        private object userData = null;
        private int width = 60;
        private bool spring = false;


        /// <summary>
        /// The designer calls these by name. Tag is written only when set, and TextAlign only when
        /// it is not Left.
        /// </summary>
        internal bool ShouldSerializeTag() {
            return (userData != null);
        }

        internal bool ShouldSerializeTextAlign() {
            return (textAlign != HorizontalAlignment.Left);
        }

        /// <summary>
        /// Returns the System.String that represents the current System.Object.
        /// </summary>
        public override String ToString() {
            return "ListColumnHeader: {" + Text + "}";
        }

        /// <summary>
        /// Gets a positional index of this header within the owning list.
        /// </summary>
        public int Index {
            get {
                if (list != null) {
                    // A linear search on each read. It gives -1 when detached or when the header
                    // is not in the owner's Columns.
                    return list.Columns.IndexOf(this);
                }
                return -1;
            }
        }

        /// <summary>
        /// Gets the List that this column header belongs to.
        /// </summary>
        public List List {
            get { return list; }
        }

        internal List OwnerList {
            get { return list; }
            set {
                int suspendedWidth = Width;
                list = value;
                Width = suspendedWidth;
            }
        }

        /// <summary>
        /// Gets or sets whether additional space in the List control will be filled by this column.
        /// </summary>
        public bool Spring {
            get { return spring; }
            set {
                if (spring != value) {
                    spring = value;
                    if (list != null) {
                        list.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets arbitrary user data.
        /// </summary>
        [TypeConverter(typeof(StringConverter)), Localizable(false)]
        public object Tag {
            get { return userData; }
            set { userData = value; }
        }

        /// <summary>
        /// Gets or sets the text that appears in the header of the column.
        /// </summary>
        public string Text {
            get {
                // A null text reads as an empty string, so callers never receive null.
                if (text == null) {
                    return String.Empty;
                }
                else {
                    return text;
                }
            }

            set {
                if (text != value) {
                    text = value;
                    if (list != null) {
                        // A text change repaints only this column's heading rectangle. The other
                        // properties repaint the whole list.
                        Rectangle rect = list.GetColumnHeadingRect(Index);
                        list.Invalidate(rect);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the text alignment of a column header.
        /// </summary>
        public HorizontalAlignment TextAlign {
            get { return textAlign; }
            set {
                // Rejects integers cast to HorizontalAlignment that name no member. The check runs
                // before the equality test, so an invalid value throws even when nothing would
                // change.
                if (!Enum.IsDefined(typeof(HorizontalAlignment), value)) {
                    throw new ArgumentOutOfRangeException("TextAlign");
                }

                if (textAlign != value) {
                    textAlign = value;
                    if (list != null) {
                        list.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of a header.
        /// </summary>
        public int Width {
            get { return width; }
            set {
                if (width != value) {
                    width = value;
                    if (list != null) {
                        list.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Releases the unmanaged resources and optionally release the managed resources.
        /// </summary>
        /// <param name="disposing"> true to release both managed and unmanaged resources, false to release only unmanaged resources. </param>
        protected override void Dispose(bool disposing) {
            // Disposing a header also removes it from its owner's Columns. An Index of -1 skips
            // the removal.
            if (disposing) {
                if (list != null) {
                    int index = Index;
                    if (index != -1) {
                        list.Columns.RemoveAt(index);
                    }
                }
            }
            base.Dispose(disposing);
        }

    }
}
