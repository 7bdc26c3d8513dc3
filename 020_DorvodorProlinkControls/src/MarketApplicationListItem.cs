/*
 * Defines a touch-list item that carries a logo, a secondary text line and an action label, each
 * text with its own font. Every property setter calls UpdateItem so the item is redrawn. The
 * string and logo setters skip that call when the value is unchanged, but the font setters always
 * make it. Sub-items are created on first access, and reading SubItems always yields at least one
 * entry, adding an empty placeholder if needed.
 */
namespace Dorvodor.Prolink.Controls
{
    using System.Collections.Generic;
    using System.Drawing;
    using Dorvodor.IQ.TouchControls;
    using Dorvodor.CE.Drawing;

    public class MarketApplicationListItem : TouchListItem
    {
        private TouchListSubItemCollection subItems;
        private Image logo;
        private Font subFont;
        private string subText;
        private Font actionFont;
        private string actionText;
        
        /// <summary>
        /// Only this constructor sets the white background and the default bold Arial fonts. An
        /// item built with the text constructor keeps null ActionFont and SubFont until they are
        /// assigned.
        /// </summary>
        public MarketApplicationListItem()
        {
            this.BackColor = Color.White;
            actionFont = new Font("Arial", 11, FontStyle.Bold);
            subFont = new Font("Arial", 10, FontStyle.Bold);

        }

        public MarketApplicationListItem(string text)
            : base(text)
        {
        }

        public Font ActionFont
        {
            get
            {
                return actionFont;
            }
            set
            {
                actionFont = value;
                this.UpdateItem();
            }
        }

        public string ActionText
        {
            get
            {
                return actionText;
            }
            set
            {
                if (actionText != value)
                {
                    actionText = value;
                    this.UpdateItem();
                }
            }
        }

        /// <summary>
        /// Routes the base class's sub-item access through SubItems, so the lazy creation and the
        /// placeholder entry apply there too.
        /// </summary>
        public override IList<ITouchListSubItem> BaseSubItems
        {
            get { return this.SubItems; }
        }

        public Image Logo
        {
            get
            {
                return logo;
            }
            set
            {
                if (logo != value)
                {
                    logo = value;
                    this.UpdateItem();
                }
            }
        }

        public Font SubFont
        {
            get
            {
                return subFont;
            }
            set
            {
                subFont = value;
                this.UpdateItem();
            }
        }

        public string SubText
        {
            get 
            { 
                return subText; 
            }
            set 
            {
                if (subText != value)
                {
                    subText = value;
                    this.UpdateItem();
                }
            }
        }

        /// <summary>
        /// Returns null when the item is not attached to a list, or when its list is not a
        /// MarketApplicationList. Only this assembly can attach an item through the setter.
        /// </summary>
        public MarketApplicationList MarketApplicationList
        {
            get { return this.TouchList as MarketApplicationList; }
            internal set { this.TouchList = value; }
        }

        public TouchListSubItemCollection SubItems
        {
            get
            {
                if (subItems == null)
                {
                    subItems = new TouchListSubItemCollection(this);
                }

                // Guarantees that index 0 exists. A new or emptied collection with Count 0 gets
                // one sub-item with empty text before it is returned.
                if (subItems.Count == 0)
                {
                    subItems.Add(new TouchListSubItem(this, string.Empty));
                }

                return subItems;
            }
        }

        /// <summary>
        /// Shows the item's Text, not its sub text or action text.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
