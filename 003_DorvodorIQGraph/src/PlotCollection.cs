/*
 * Typed list of the plots in one graph area, adding IList<Plot> on top of CollectionBase. Plots
 * written through Add and the indexer get their graphArea set to the owner, and plots leaving
 * through Remove and Clear have it set back to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorvodor.IQ.Graph
{
	/// <include file='doc\PlotCollection.uex' path='docs/doc[@for="PlotCollection"]/*' />
	public class PlotCollection : CollectionBase, IList<Plot>
	{
		/// <summary>
		/// Graph area given to plots as they join; the constructor rejects null.
		/// </summary>
		private GraphArea owner;

		/// <include file='doc\PlotCollection.uex' path='docs/doc[@for="PlotCollection.PlotCollection"]/*' />
		public PlotCollection(GraphArea owner)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}

			this.owner = owner;
		}

		public int IndexOf(Plot item)
		{
			return this.List.IndexOf(item);
		}

		public void Insert(int index, Plot item)
		{
			this.List.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			Plot item = (Plot) this.List[index];
			this.Remove(item);
		}

		public Plot this[int index]
		{
			get { return (Plot) this.List[index]; }
			set 
			{ 
				this.List[index] = value; 
				value.graphArea = this.owner;
			}
		}

		public void Add(Plot item)
		{
			this.List.Add (item);
			item.graphArea = this.owner;
		}

		public void Clear()
		{
			// Walks from the last index down, so each RemoveAt leaves the remaining lower indices
			// valid and every plot is detached through Remove.
			for (int index = this.Count - 1; index >= 0; index--)
				this.RemoveAt (index);
		}

		public bool Contains(Plot item)
		{
			return this.List.Contains (item);
		}

		public void CopyTo(Plot[] array, int arrayIndex)
		{
			((ICollection) this.List).CopyTo (array, arrayIndex);
		}

		public bool IsReadOnly
		{
			get { return this.List.IsReadOnly; }
		}

		public bool Remove(Plot item)
		{
			this.List.Remove (item);
			// The plot is detached even when it was not in the list, and the method reports true
			// in both cases.
			item.graphArea = null;

			return true;
		}

		#region IEnumerable<Plot> Members

		IEnumerator<Plot> IEnumerable<Plot>.GetEnumerator()
		{
			// Iterates the untyped List, casting each element to Plot as it is yielded.
			foreach (Plot plot in this.List)
			{
				yield return plot;
			}
		}

		#endregion
	}
}
