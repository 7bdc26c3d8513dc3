/*
 * Typed wrapper over TouchListItemCollection for a ProlinkList. Its overloads take or return
 * ProlinkListItem and pass straight to the base collection, and the indexer casts what the base
 * holds. It keeps the owning list so that AddRange can batch additions between BeginUpdate and
 * EndUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Controls
{
	public class ProlinkListItemCollection : TouchListItemCollection, System.Collections.Generic.ICollection<TouchListItem>, System.Collections.Generic.IEnumerable<TouchListItem>, System.Collections.Generic.IList<TouchListItem>, System.Collections.IEnumerable
	{
		#region Private Fields

		private ProlinkList prolinkList;

		#endregion

		public ProlinkListItemCollection(ProlinkList prolinkList)
			: base(prolinkList)
		{
			this.prolinkList = prolinkList;
		}

		#region Public Methods

		public ProlinkListItem Add(string text)
		{
			ProlinkListItem item = new ProlinkListItem(text);
			Add(item);

			return item;
		}

		public void AddRange(ProlinkListItem[] items)
		{
			// The null check runs before BeginUpdate is called.
			if (items == null)
			{
				throw new ArgumentNullException("items");
			}

			prolinkList.BeginUpdate();

			foreach (ProlinkListItem item in items)
			{
				Add(item);
			}

			prolinkList.EndUpdate();
		}

		#endregion
		#region Public Methods

		public new ProlinkListItem this[int index]
		{
			// A plain cast, so it throws InvalidCastException if the slot holds an item that is
			// not a ProlinkListItem.
			get { return (ProlinkListItem)base[index]; }
			set { base[index] = value; }
		}

		public void Add(ProlinkListItem item)
		{
			base.Add(item);
		}

		public bool Contains(ProlinkListItem item)
		{
			return base.Contains(item);
		}

		public int IndexOf(ProlinkListItem item)
		{
			return base.IndexOf(item);
		}

		public void Insert(int index, ProlinkListItem item)
		{
			base.Insert(index, item);
		}

		public bool Remove(ProlinkListItem item)
		{
			return base.Remove(item);
		}

		public void RemoveAt(int index)
		{
			// Goes through Remove(item), so removing by index takes the same path as removing by
			// item.
			Remove((ProlinkListItem)base[index]);
		}

		public void CopyTo(ProlinkListItem[] array, int arrayIndex)
		{
			base.CopyTo(array, arrayIndex);
		}
		#endregion

		#region IEnumerable<ListItem> Members

		public new System.Collections.Generic.IEnumerator<TouchListItem> GetEnumerator()
		{
			// Enumerates the base List and casts each entry to TouchListItem.
			return List.Cast<TouchListItem>().GetEnumerator();
		}
		#endregion
	}
}
