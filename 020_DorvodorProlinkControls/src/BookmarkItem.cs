using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Dorvodor.Prolink.Controls {

    /// <summary>
    /// Represents a single bookmark, which makes a PlaybackBar jump to a corresponding value when a user clicks on a bookmark.
    /// </summary>
    [Serializable]
    public class BookmarkItem {

        /// <summary>
        /// -1 means no image. The setter rejects anything lower.
        /// </summary>
        private int imageIndex = -1;
        /// <summary>
        /// Set by the owning PlaybackBar. While it is null, changes to ImageIndex and Value are
        /// stored without any repaint.
        /// </summary>
        internal PlaybackBar playbackBar = null;
        private object userData = null;
        private int value = 0;

        /// <summary>
        /// Initializes a new instance of the BookmarkItem class with default settings.
        /// </summary>
        public BookmarkItem() { }

        /// <summary>
        /// Initializes a new instance of the BookmarkItem class with the value specified.
        /// </summary>
        /// <param name="value"> The value of the BookmarkItem. Usually, the time in currnent playing file. </param>
        public BookmarkItem(int value) : this() {
            Value = value;

        }

        /// <summary>
        /// Initializes a new instance of the BookmarkItem class with the value and icon index specified.
        /// </summary>
        /// <param name="value"> The value of the BookmarkItem. Usually, the time in currnent playing file. </param>
        /// <param name="imageIndex"> The zero-based index of the bookmark image. </param>
        public BookmarkItem(int value, int imageIndex) : this(value) {
            ImageIndex = imageIndex;
        }


        /// <summary>
        /// Gets or sets the zero-based index of the image that is displayed under this item's text. 
        /// </summary>
        public int ImageIndex {
            get { return imageIndex; }
            set {
                // -1 is accepted so an image can be cleared.
                if (value < -1) {
                    throw new ArgumentOutOfRangeException("ImageIndex");
                }
                imageIndex = value;
                if (playbackBar != null) {
                    playbackBar.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets the ImageList that contains the Image displayed under this item's name.
        /// </summary>
        public System.Windows.Forms.ImageList ImageList {
            // Null until the bookmark is attached to a PlaybackBar.
            get {
                if (playbackBar != null) {
                    return playbackBar.ImageList;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the PlaybackBar for this item.
        /// </summary>
        public PlaybackBar PlaybackBar {
            get { return playbackBar; }
        }

        /// <summary>
        /// Gets or sets a User Data.
        /// </summary>
        [TypeConverter(typeof(System.ComponentModel.StringConverter)), Localizable(false)]
        public object Tag {
            get { return userData; }
            set { userData = value; }
        }

        /// <summary>
        /// Gets or sets the value of the BookmarkItem. Usually, the time in currnent playing file. 
        /// </summary>
        public int Value {
            get { return value; }
            set {
                // Repaints only on a real change and only when attached.
                if (this.value != value) {
                    this.value = value;
                    if (playbackBar != null) {
                        playbackBar.Invalidate();
                    }
                }
            }
        }

        public override string ToString() {
            // For example, a Value of 1500 gives "BookmarkItem: {1500}".
            return "BookmarkItem: {" + this.value.ToString() + "}";
        }

        /// <summary>
        /// The designer finds this Reset/ShouldSerialize pair for Tag by name. Tag is written only
        /// when non-null.
        /// </summary>
        private void ResetTag() {
            Tag = null;
        }

        private bool ShouldSerializeTag() {
            return (userData != null);
        }
    }
}
