/*
 * Keeps the graph objects of one graph area, pointing each member's graphArea at that area and
 * calling the area's Update after a change. Add and Remove edit InnerList and set the pointer
 * themselves. Indexer sets, IList inserts and removes, and Clear reach the same steps through the
 * CollectionBase hooks.
 */
using System;
using System.Collections;

namespace Dorvodor.IQ.Graph
{
	public class GraphObjectCollection : CollectionBase
	{
		/// <summary>
		/// Graph area each object points to while it is in the list; the constructor rejects null.
		/// </summary>
		private GraphArea owner;

		public GraphObjectCollection(GraphArea owner)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}

			this.owner = owner;
		}
		public GraphObject this[int index]
		{
			get { return (GraphObject)this.InnerList[index]; }
			set { this.List[index] = value; }
		}

		public void Add(GraphObject value)
		{
			// InnerList skips OnInsert, so the pointer is set here before the area refreshes.
			this.InnerList.Add(value);
			value.graphArea = this.owner;
			this.owner.Update();
		}

		public int IndexOf(GraphObject value)
		{
			return this.InnerList.IndexOf(value);
		}

		public void Remove(GraphObject value)
		{
			this.InnerList.Remove(value);
			// The object is detached and the area updated even if the object was not in the list.
			value.graphArea = null;
			this.owner.Update();
		}

		public void RemoveAt(int index)
		{
			GraphObject value = (GraphObject)this.InnerList[index];
			this.Remove(value);
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete ();

			this.owner.Update();
		}
 
		protected override void OnInsert(int index, Object value)
		{
			base.OnInsert (index, value);

			((GraphObject)value).graphArea = this.owner;
		}
 
		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete (index, value);

			this.owner.Update();
		}
 
		protected override void OnRemove(int index, Object value)
		{
			base.OnRemove (index, value);

			((GraphObject)value).graphArea = null;
		}
 
		protected override void OnRemoveComplete(int index, Object value)
		{
			base.OnRemoveComplete (index, value);

			this.owner.Update();
		}
 
		/// <summary>
		/// Moves the back-reference from the outgoing object to the incoming one before
		/// OnSetComplete refreshes the area.
		/// </summary>
		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			base.OnSet (index, oldValue, newValue);

			((GraphObject)oldValue).graphArea = null;
			((GraphObject)newValue).graphArea = this.owner;
		}
 
		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{
			base.OnSetComplete (index, oldValue, newValue);

			this.owner.Update();
		}
	}
}
