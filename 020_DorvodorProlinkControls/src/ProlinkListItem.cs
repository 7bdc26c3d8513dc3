/*
 * A list row for a ProlinkList that adds, on top of TouchListItem, a second line of text with its
 * own color and font, an optional separator and a sub-item collection. Each constructor sets an
 * item height of 32 and the default sub color and font. The display property setters call the base
 * UpdateItem. Clone builds a new item from the current property values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dorvodor.IQ.TouchControls;
using Strings = Dorvodor.Prolink.Controls.Strings;

namespace Dorvodor.Prolink.Controls {
    public class ProlinkListItem : TouchListItem, ICloneable {
        private const int DefaultItemHeight = 32;
        private static Color DefaultSubColor = Color.Black;
        /// <summary>
        /// A single Font instance shared by every item that keeps the default;
        /// ShouldSerializeSubFont compares against it by value.
        /// </summary>
        private static Font DefaultSubFont = new Font("Arial", 8, FontStyle.Regular);

        private ProlinkListSubItemCollection subItems;
        private Color subColor;
        private Font subFont;
        private String subText;
        private bool showSeparator;
        private bool showSubText;

        public ProlinkListItem()
            : base() {

            // Going through the property setters instead of the fields means UpdateItem also runs
            // during construction.
            ItemHeight = DefaultItemHeight;
            SubColor = DefaultSubColor;
            SubFont = DefaultSubFont;
        }

        public ProlinkListItem(String text)
            : base(text) {

            ItemHeight = DefaultItemHeight;
            SubColor = DefaultSubColor;
            SubFont = DefaultSubFont;
        }

        #region Properties

        public Dorvodor.IQ.AlphaControls.AlphaImageList AlphaImageList {
            get { return ProlinkList.AlphaImageList; }
        }

        public override IList<ITouchListSubItem> BaseSubItems {
            get { return SubItems; }
        }

        public ProlinkList ProlinkList {
            // Yields null when the owning TouchList is not a ProlinkList.
            get { return TouchList as ProlinkList; }
            internal set { TouchList = value; }
        }

        public bool ShowSeparator {
            get { return showSeparator; }
            set {
                if (showSeparator != value) {
                    showSeparator = value;
                    UpdateItem();
                }
            }
        }

        public bool ShowSubText {
            get { return showSubText; }
            set {
                if (showSubText != value) {
                    showSubText = value;
                    UpdateItem();
                }
            }
        }

        /// <summary>
        /// Unlike SubText, ShowSeparator and ShowSubText, this setter and SubFont call UpdateItem
        /// even when the new value equals the old one.
        /// </summary>
        public Color SubColor {
            get { return subColor; }
            set {
                subColor = value;
                UpdateItem();
            }
        }

        public Font SubFont {
            get { return subFont; }
            set {
                subFont = value;
                UpdateItem();
            }
        }

        public ProlinkListSubItemCollection SubItems {
            get {
                // Built lazily; after that, an empty collection is refilled with one empty-text
                // sub-item, so every read, including BaseSubItems from the base class, returns at
                // least one entry.
                if (subItems == null) {
                    subItems = new ProlinkListSubItemCollection(this);
                }

                if (subItems.Count == 0) {
                    subItems.Add(new ProlinkListSubItem(this, String.Empty));
                }

                return subItems;
            }
        }

        public String SubText {
            get { return subText; }
            set {
                if (subText != value) {
                    subText = value;
                    UpdateItem();
                }
            }
        }

        #endregion Properties

        #region Methods

        public override String ToString() {
            return Text;
        }

        private void ResetSubFont() {
            SubFont = DefaultSubFont;
        }

        /// <summary>
        /// Together with ResetSubFont this follows the designer convention: SubFont is written out
        /// only when it differs by value from the Arial 8 regular default.
        /// </summary>
        private Boolean ShouldSerializeSubFont() {
            return !SubFont.Equals(DefaultSubFont);
        }

        #endregion Methods

        #region ICloneable Members

        public Object Clone() {
            ProlinkListItem newItem = new ProlinkListItem();

            // Font, SubFont and Tag are copied by reference, so the clone shares those objects
            // with this item.
            newItem.BackColor = this.BackColor;
            newItem.Checked = this.Checked;
            newItem.Enabled = this.Enabled;
            newItem.Font = this.Font;
            newItem.ForeColor = this.ForeColor;
            newItem.ImageIndex = this.ImageIndex;
            newItem.ItemHeight = this.ItemHeight;
            newItem.ShowSeparator = this.ShowSeparator;
            newItem.ShowSubText = this.ShowSubText;
            newItem.SubFont = this.SubFont;
            newItem.SubText = this.SubText;
            newItem.Tag = this.Tag;
            newItem.Text = this.Text;

            return newItem;
        }

        #endregion ICloneable Members
    }

}
