// Part of the OpenNETCF.IoC stand-in: the Items, SmartParts and Workspaces of RootWorkItem, objects kept
// under string ids. Add fills the object's [ServiceDependency] properties; an id can be used once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace OpenNETCF.IoC
{
    public sealed class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
        where TItem : class
    {
        private readonly Dictionary<string, TItem> items = new Dictionary<string, TItem>();

        public void Add(TItem item, string id)
        {
            ObjectBuilder.Inject(item);
            Store(item, id);
        }

        public T AddNew<T>(string id)
            where T : TItem
        {
            var item = (T)ObjectBuilder.Create(typeof(T));
            Store(item, id);
            return item;
        }

        public T GetOrCreate<T>(string id)
            where T : TItem
        {
            lock (items)
            {
                TItem item;
                return items.TryGetValue(id, out item) ? (T)item : AddNew<T>(id);
            }
        }

        public TItem Get(string id)
        {
            lock (items)
            {
                TItem item;
                items.TryGetValue(id, out item);
                return item;
            }
        }

        public T Get<T>(string id)
        {
            return Get(id) is T item ? item : default(T);
        }

        public IEnumerable<T> Get<T>()
        {
            lock (items)
            {
                return items.Values.OfType<T>().ToList();
            }
        }

        public bool ContainsObject(object item)
        {
            lock (items)
            {
                return items.ContainsValue(item as TItem);
            }
        }

        public void Remove(TItem item)
        {
            lock (items)
            {
                foreach (var id in items.Where(i => i.Value == item).Select(i => i.Key).ToList())
                {
                    items.Remove(id);
                }
            }
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            lock (items)
            {
                return new Dictionary<string, TItem>(items).GetEnumerator();
            }
        }

        private void Store(TItem item, string id)
        {
            lock (items)
            {
                items.Add(id, item);
            }
            // A control disposed outside the container (e.g. with its form) is dropped, so GetOrCreate
            // never hands out a disposed one.
            var control = item as Control;
            if (control != null)
            {
                control.Disposed += (sender, e) => Remove(item);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
