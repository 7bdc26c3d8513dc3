/*
 * Keeps a list of IQuickListItem entries behind the IList interface and raises ListChanged after
 * each call that can alter it. Reads pass straight to the backing List. Insert, RemoveAt, the
 * indexer setter, Add, Clear and Remove each change the list first and then notify subscribers, so
 * handlers see the new contents. Instance gives callers a ready-made object.
 */
namespace Dorvodor.IQ.Common
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public sealed class QuickList : IList<IQuickListItem>
    {
        private EventHandler listChanged;

        /// <summary>
        /// The accessors are Synchronized, which locks on this object so concurrent subscribe and
        /// unsubscribe calls don't lose handlers. The list operations themselves take no lock.
        /// </summary>
        public event EventHandler ListChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => listChanged += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => listChanged -= value;
        }
        
        /// <summary>
        /// Does nothing when no handler is attached. Handlers run synchronously on the thread that
        /// changed the list.
        /// </summary>
        private void OnListChanged()
        {
            if(listChanged != null)
            {
                listChanged(this, EventArgs.Empty);
            }            
        }

	    #region IList<IQuickListItem> members

	    public int IndexOf(IQuickListItem item)
	    {
		    return list.IndexOf(item);
	    }

	    public void Insert(int index, IQuickListItem item)
	    {
		    list.Insert(index, item);
			OnListChanged();
	    }

	    public void RemoveAt(int index)
	    {
		    list.RemoveAt(index);
			OnListChanged();
	    }

	    public IQuickListItem this[int index]
	    {
		    get => list[index];
		    set
		    {
			    list[index] = value;
		        OnListChanged();
		    }
	    }

	    #endregion

	    #region ICollection<IQuickListItem> members

	    public void Add(IQuickListItem item)
	    {
		    list.Add(item);
	        OnListChanged();
	    }

	    public void Clear()
	    {
		    list.Clear();
	        OnListChanged();
	    }

	    public bool Contains(IQuickListItem item)
	    {
		    return list.Contains(item);
	    }

	    public void CopyTo(IQuickListItem[] array, int arrayIndex)
	    {
		    list.CopyTo(array, arrayIndex);
	    }

	    public int Count => list.Count;

	    public bool IsReadOnly => ((ICollection<IQuickListItem>)list).IsReadOnly;

	    /// <summary>
	    /// ListChanged is raised even when the item was absent and result is false.
	    /// </summary>
	    public bool Remove(IQuickListItem item)
	    {
		    var result = list.Remove(item);
	        OnListChanged();
	        return result;
	    }

	    #endregion

	    #region IEnumerable<IQuickListItem> members

	    public IEnumerator<IQuickListItem> GetEnumerator()
	    {
		    return list.GetEnumerator();
	    }

	    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	    {
		    return list.GetEnumerator();
	    }

	    #endregion

	    #region class properties

	    /// <summary>
	    /// The list is static, so every QuickList object, not only Instance, reads and writes the
	    /// same items.
	    /// </summary>
	    private static List<IQuickListItem> list = new List<IQuickListItem>();

	    public static QuickList Instance { get; } = new QuickList();

	    #endregion
    }
}
