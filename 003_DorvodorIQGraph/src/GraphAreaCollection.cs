/*
 * Holds the graph areas of one line graph and wires each member to it. Wiring sets the area's
 * lineGraph pointer and subscribes the owner's OnDrawPlotInternal to the area's DrawPlot event,
 * after which the owner redoes its layout through UpdateGraphAreaLayout. Add and Remove act on
 * InnerList and do the wiring themselves. Indexer sets, IList inserts and removes, and Clear go
 * through the CollectionBase hooks below.
 */
using System;
using System.Collections;

namespace Dorvodor.IQ.Graph
{
	public class GraphAreaCollection : CollectionBase
	{
		/// <summary>
		/// Line graph that members point back to and whose handler is attached to each member's
		/// DrawPlot event.
		/// </summary>
		private LineGraph owner;

		public GraphAreaCollection(LineGraph owner)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}

			this.owner = owner;
		}
		public GraphArea this[int index]
		{
			get { return (GraphArea)this.InnerList[index]; }
			set { this.List[index] = value; }
		}

		public void Add(GraphArea value)
		{
			this.InnerList.Add(value);
			value.lineGraph = this.owner;
			// After this subscription the area forwards its DrawPlot event to the owner.
			value.DrawPlot += new DrawPlotEventHandler(owner.OnDrawPlotInternal);
			this.owner.UpdateGraphAreaLayout();
		}

		public int IndexOf(GraphArea value)
		{
			return this.InnerList.IndexOf(value);
		}

		public void Remove(GraphArea value)
		{
			this.InnerList.Remove(value);
			value.lineGraph = null;
			// A fresh delegate still unsubscribes, because delegates compare equal by target and
			// method, so this removes the handler added on insert.
			value.DrawPlot -= new DrawPlotEventHandler(owner.OnDrawPlotInternal);
			this.owner.UpdateGraphAreaLayout();
		}

		public void RemoveAt(int index)
		{
			// Reads the item from InnerList, then reuses Remove so the handler is detached the
			// same way.
			GraphArea value = (GraphArea)this.InnerList[index];
			this.Remove(value);
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete ();

			this.owner.UpdateGraphAreaLayout();
		}
 
		protected override void OnInsert(int index, Object value)
		{
			base.OnInsert (index, value);

			((GraphArea)value).lineGraph = this.owner;
			((GraphArea)value).DrawPlot += new DrawPlotEventHandler(this.owner.OnDrawPlotInternal);
		}
 
		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete (index, value);

			this.owner.UpdateGraphAreaLayout();
		}
 
		protected override void OnRemove(int index, Object value)
		{
			base.OnRemove (index, value);

			((GraphArea)value).lineGraph = null;
			((GraphArea)value).DrawPlot -= new DrawPlotEventHandler(this.owner.OnDrawPlotInternal);
		}
 
		protected override void OnRemoveComplete(int index, Object value)
		{
			base.OnRemoveComplete (index, value);

			this.owner.UpdateGraphAreaLayout();
		}
 
		/// <summary>
		/// Unwires the replaced area fully before wiring the new one, so the replaced area stops
		/// forwarding events to the owner.
		/// </summary>
		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			base.OnSet (index, oldValue, newValue);

			((GraphArea)oldValue).lineGraph = null;
			((GraphArea)oldValue).DrawPlot -= new DrawPlotEventHandler(this.owner.OnDrawPlotInternal);
			((GraphArea)newValue).lineGraph = this.owner;
			((GraphArea)newValue).DrawPlot += new DrawPlotEventHandler(this.owner.OnDrawPlotInternal);
		}
 
		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{
			base.OnSetComplete (index, oldValue, newValue);

			this.owner.UpdateGraphAreaLayout();
		}
	}
}
