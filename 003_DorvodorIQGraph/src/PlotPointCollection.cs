/*
 * Fixed-capacity ring buffer of plot points: once it is full, each new point overwrites the oldest
 * and moves the start of the ring forward, so the buffer always holds the latest points up to its
 * capacity. It also tracks running minimum and maximum X and Y. Its enumerator walks the ring from
 * the oldest point to the newest. The indexers and the Buffer array use physical slots, not
 * positions counted from the oldest point.
 */
using System;
using System.Collections;

namespace Dorvodor.IQ.Graph
{
	public class PlotPointCollection : IList
	{
		/// <summary>
		/// Backing array sized once from the constructor capacity. startIndex is the slot of the
		/// oldest point, and count is the number of filled slots, which never exceeds the capacity.
		/// </summary>
		PlotPoint[] buffer;
		int startIndex;
		int count;

		/// <summary>
		/// Extremes over every point added since the last Clear, including points that have since
		/// been overwritten; the indexer setters do not update them.
		/// </summary>
		double minX;
		double minY;
		double maxX;
		double maxY;

		public PlotPointCollection(int capacity)
		{
			this.buffer = new PlotPoint[capacity];
			this.startIndex = 0;
			this.count = 0;
		}

		public PlotPoint[] Buffer 
		{
			get { return this.buffer; }
		}

		public int Count
		{
			get { return this.count; }
		}

		public int EndIndex
		{
			get 
			{
				// Slot of the newest point. E.g. with capacity 3, full, and start 1, the sum 1 + 3
				// - 1 = 3 is past the end, so the newest point is at slot 0, just before start. An
				// empty buffer gives -1.
				int endIndex = this.startIndex + this.count - 1;

				if (endIndex >= this.buffer.Length)
					endIndex = this.startIndex - 1;

				return endIndex;
			}
		}

		public int StartIndex
		{
			get { return this.startIndex; }
		}

		public double MinX
		{
			get { return this.minX; }
		}

		public double MinY
		{
			get { return this.minY; }
		}

		public double MaxX
		{
			get { return this.maxX; }
		}

		public double MaxY
		{
			get { return this.maxY; }
		}

		public void Add(double x, double y)
		{
			this.Add(new PlotPoint(x, y));
		}

		public void Add(PlotPoint value)
		{
			((IList) this).Add (value);

			// count is 1 only right after the first point since construction or Clear, so that
			// point seeds all four extremes instead of being compared with stale zeros.
			if (this.count == 1)
			{
				this.minX = value.X;
				this.maxX = value.X;
				this.minY = value.Y;
				this.maxY = value.Y;
			}
			else
			{
				if (value.X < this.minX)
					this.minX = value.X;

				if (value.Y < this.minY)
					this.minY = value.Y;

				if (value.X > this.maxX)
					this.maxX = value.X;

				if (value.Y > this.maxY)
					this.maxY = value.Y;
			}
		}

		public void Clear() 
		{
			((IList) this).Clear ();
		}

		public PlotPoint this[int index] 
		{
			get 
			{
				// index is a raw slot: 0 is the oldest point only while startIndex is 0.
				return this.buffer[index];
			}

			set 
			{
				this.buffer[index] = value;
			}
		}

		/// <summary>
		/// Copies the whole backing array in slot order, empty slots included.
		/// </summary>
		void ICollection.CopyTo(Array array, int index) 
		{
			this.buffer.CopyTo (array, index);
		}

		int ICollection.Count 
		{
			// Through ICollection, Count reports the capacity rather than the stored point count
			// that the public Count returns.
			get { return this.buffer.Length; }
		}

		bool ICollection.IsSynchronized
		{
			get { return this.buffer.IsSynchronized; }
		}

		object ICollection.SyncRoot
		{
			get { return this.buffer.SyncRoot; }
		}

		public IEnumerator GetEnumerator()
		{
			return new PlotpointCollectionEnumerator(this.buffer, this.startIndex, this.count);
		}

		int IList.Add(object value) 
		{
			int nextIndex = 0;

			// A full ring overwrites the oldest slot and advances start, wrapping to 0. With
			// capacity 3 and points in slots 0, 1 and 2, the fourth goes to slot 0 with start 1,
			// the fifth to slot 1 with start 2, and the sixth to slot 2 with start back at 0.
			// Otherwise the point goes after the newest one and count grows.
			if (this.startIndex + this.count >= this.buffer.Length)
			{
				nextIndex = this.startIndex;
				this.startIndex++;
				
				if (this.startIndex >= this.buffer.Length)
					this.startIndex = 0;
			}
			else
			{
				nextIndex = this.startIndex + this.count;
				this.count++;
			}

			this.buffer[nextIndex] = (PlotPoint)value;
			// Returns the slot written, not a logical position.
			return nextIndex;
		}

		void IList.Clear() 
		{
			// Resets the filled slots to Empty and sets the ring indices and extremes back to
			// zero, ready for a fresh first point.
			for (int index = 0; index < this.count; index++)
				this.buffer[index] = PlotPoint.Empty;

			this.count = 0;
			this.startIndex = 0;

			this.minX = 0;
			this.minY = 0;
			this.maxX = 0;
			this.maxY = 0;
		}

		bool IList.Contains(object value) 
		{
			throw new Exception("The method or operation is not implemented.");
		}

		int IList.IndexOf(object value) 
		{
			throw new Exception("The method or operation is not implemented.");
		}

		void IList.Insert(int index, object value) 
		{
			throw new Exception("The method or operation is not implemented.");
		}

		bool IList.IsFixedSize
		{
			get { return this.buffer.IsFixedSize; }
		}

		bool IList.IsReadOnly
		{
			get { return this.buffer.IsReadOnly; }
		}

		void IList.Remove(object value) 
		{
			throw new Exception("The method or operation is not implemented.");
		}

		void IList.RemoveAt(int index) 
		{
			throw new Exception("The method or operation is not implemented.");
		}

		object IList.this[int index] 
		{
			get 
			{
				return this.buffer[index];
			}

			set 
			{
				this.buffer[index] = (PlotPoint)value;
			}
		}

		/// <summary>
		/// Walks the slots from startIndex to endIndex, wrapping past the array end when the ring
		/// is full and start is not 0; overflow records that the wrap has happened.
		/// </summary>
		private sealed class PlotpointCollectionEnumerator : IEnumerator
		{
			bool overflow;
			PlotPoint[] buffer;
			int endIndex;
			int index;
			int startIndex;
			int count;

			internal PlotpointCollectionEnumerator(PlotPoint[] buffer, int index, int count)
			{
				this.buffer = buffer;
				this.count = count;
				
				// Begins one slot before start so the first MoveNext lands on the oldest point.
				this.index = index - 1;
				this.startIndex = index;
				this.endIndex = this.index + count;

				// Same wrap rule as EndIndex: when the newest point sits before start, endIndex
				// becomes start minus one.
				if (this.endIndex >= this.buffer.Length)
					this.endIndex = this.startIndex - 1;
			}

			#region IEnumerator Members

			object IEnumerator.Current 
			{ 
				get 
				{
					// Before the first MoveNext on a ring that is not full, index is below start
					// and reading Current throws.
					if (this.count < this.buffer.Length && this.index < this.startIndex)
						throw new InvalidOperationException("Enumeration Not Started"); 
					
					return this.buffer.GetValue(this.index);
				} 
			}

			bool IEnumerator.MoveNext() 
			{ 
				index++;

				// On a full ring whose start is not 0, endIndex is below the last slot, so the
				// walk wraps to 0 and stops on reaching start again: capacity 3 with start 1
				// yields slots 1, 2, 0. With start 0, or with a ring not yet full, it stops after
				// endIndex.
				if (this.count == this.buffer.Length)
				{
					if (this.endIndex < this.buffer.Length - 1)
					{
						if (index >= this.buffer.Length)
						{
							index = 0;
							overflow = true;
						}

						if (overflow && index >= startIndex)
							return false;
					}
					else if (index > this.endIndex)
						return false;
				}
				else if (index > this.endIndex)
					return false;

				return true; 
			}

			void IEnumerator.Reset() 
			{
				// Rewinds to before the oldest slot and clears the wrap flag so the walk can
				// repeat.
				this.index = this.startIndex - 1;
				this.overflow = false;
			}

			#endregion
		}
	}
}
