/*
 * Keeps the axes of one graph area in a CollectionBase list and keeps each axis's graphArea
 * pointer in step with membership, then asks the owner to rebuild through UpdateInternal after a
 * change. Add and Remove work on InnerList, which skips the CollectionBase hooks, so they set the
 * pointer and call UpdateInternal themselves. Operations that go through List, such as the indexer
 * setter, IList.Insert and Clear, reach the On* overrides instead. In both paths the pointer is
 * updated before the owner updates.
 */
using System;
using System.Collections;

namespace Dorvodor.IQ.Graph
{
	/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection"]/*' />
	public class AxisCollection : CollectionBase
	{
		/// <summary>
		/// Graph area given to every axis that joins; the constructor rejects null.
		/// </summary>
		private GraphArea owner;

		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.AxisCollection"]/*' />
		public AxisCollection(GraphArea owner)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}

			this.owner = owner;
		}
            
		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.this"]/*' />
		public Axis this[int index]
		{
			get { return (Axis)this.InnerList[index]; }
			set { this.List[index] = value; }
		}

		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.Add"]/*' />
		public void Add(Axis axis)
		{
			// Appends directly to InnerList, so OnInsert does not run and the next line does its
			// work instead.
			this.InnerList.Add(axis);
			axis.graphArea = this.owner;
			this.owner.UpdateInternal();
		}

		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.IndexOf"]/*' />
		public int IndexOf(Axis axis)
		{
			return this.InnerList.IndexOf(axis);
		}

		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.Remove"]/*' />
		public void Remove(Axis axis)
		{
			// If the axis is not in the list, the list is unchanged, but the axis is still
			// detached and the owner still updates.
			this.InnerList.Remove(axis);
			axis.graphArea = null;
			this.owner.UpdateInternal();
		}

		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.RemoveAt"]/*' />
		public void RemoveAt(int index)
		{
			// Looks the axis up first, so removal by index takes the same path as Remove.
			Axis axis = this[index];
			this.Remove(axis);
		}

		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.OnClearComplete"]/*' />
		protected override void OnClearComplete()
		{
			base.OnClearComplete ();

			// Clear runs no per-item remove hook, so the owner update is the only step here.
			this.owner.UpdateInternal();
		}
 
		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.OnInsert"]/*' />
		protected override void OnInsert(int index, Object value)
		{
			// Attaches before the item is stored, so the axis already points at its owner when
			// OnInsertComplete triggers the update.
			base.OnInsert (index, value);

			((Axis)value).graphArea = this.owner;
		}
 
		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.OnInsertComplete"]/*' />
		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete (index, value);

			this.owner.UpdateInternal();
		}
 
		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.OnRemove"]/*' />
		protected override void OnRemove(int index, Object value)
		{
			base.OnRemove (index, value);

			((Axis)value).graphArea = null;
		}
 
		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.OnRemoveComplete"]/*' />
		protected override void OnRemoveComplete(int index, Object value)
		{
			base.OnRemoveComplete (index, value);

			this.owner.UpdateInternal();
		}
 
		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.OnSet"]/*' />
		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			// Detaches the replaced axis and attaches the new one before OnSetComplete asks the
			// owner to update.
			base.OnSet (index, oldValue, newValue);

			((Axis)oldValue).graphArea = null;
			((Axis)newValue).graphArea = this.owner;
		}
 
		/// <include file='doc\AxisCollection.uex' path='docs/doc[@for="AxisCollection.OnSetComplete"]/*' />
		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{
			base.OnSetComplete (index, oldValue, newValue);

			this.owner.UpdateInternal();
		}
	}
}
