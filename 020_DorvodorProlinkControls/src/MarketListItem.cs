/*
 * List item for a MarketList that adds a logo image and a badge text. Setting either calls
 * UpdateItem only when the new value differs from the stored one. Sub-items are created on first
 * read and handed to the base class through BaseSubItems.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Controls
{
	public class MarketListItem : TouchListItem
	{
		#region Protected Fields

		private Image logo;

		#endregion

		private string badgeText;
		private TouchListSubItemCollection subItems;

		/// <summary>
		/// Only this constructor sets a white background; the text constructor keeps the base
		/// colour.
		/// </summary>
		public MarketListItem()
		{
			this.BackColor = Color.White;
		}

		public MarketListItem(string text)
			: base(text)
		{
		}

		#region Public Properties

		public override IList<ITouchListSubItem> BaseSubItems
		{
			get { return SubItems; }
		}

		public Image Logo
		{
			get
			{
				return this.logo;
			}
			set
			{
				if (this.logo != value)
				{
					this.logo = value;
					this.UpdateItem();
				}
			}
		}

		public string BadgeText
		{
			get 
			{ 
				return this.badgeText; 
			}
			
			set
			{
				if (this.badgeText != value)
				{
					this.badgeText = value;
					this.UpdateItem();
				}
			}
		}

		public MarketList MarketList
		{
			get { return TouchList as MarketList; }
			internal set { TouchList = value; }
		}

		public TouchListSubItemCollection SubItems
		{
			get
			{
				if (subItems == null)
				{
					subItems = new TouchListSubItemCollection(this);
				}
				
				// Adds an empty sub-item whenever the collection is empty, so every read of
				// SubItems returns at least one entry.
				if (subItems.Count == 0)
				{
					subItems.Add(new TouchListSubItem(this, string.Empty));
				}

				return subItems;
			}
		}

		public override string ToString()
		{
			return this.Text;
		}

		#endregion
	}
}
