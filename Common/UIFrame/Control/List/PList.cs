/*
 * A List<T> that reports its own edits: Added, Deleted and Changed name the item, and
 * CollectionChanged tells bound views that the list moved. Only calls made through a PList
 * reference raise them; the same calls made through a plain List<T> reference do not. Copy gives a
 * new list holding the same items.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Common.UIFrame.Control.List
{
    public class PList<T> : List<T>, INotifyCollectionChanged
    {
        public PList() { }

        public PList(IEnumerable<T> items) : base(items) { }

        /// <summary>
        /// 是否作为列表使用（由使用者标记）
        /// </summary>
        public bool IsList { get; set; }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event Action<T> Added;
        public event Action<T> Deleted;
        public event Action<T, T> Changed;

        /// <summary>
        /// Setting an item raises Changed with the old and the new item, then a Replace event at
        /// the same index.
        /// </summary>
        public new T this[int index]
        {
            get { return base[index]; }
            set
            {
                var old = base[index];
                base[index] = value;
                Changed?.Invoke(old, value);
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, index));
            }
        }

        public new void Add(T item)
        {
            base.Add(item);
            Added?.Invoke(item);
            // Count - 1 is the new item's index, read after base.Add has put it at the end.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, Count - 1));
        }

        public new void AddRange(IEnumerable<T> items)
        {
            // The items are copied first so the source is read only once, both for adding and for
            // Added; views get one Reset rather than an event per item.
            var lst = items.ToList();
            base.AddRange(lst);
            lst.ForEach(v => Added?.Invoke(v));
            Reset();
        }

        public new void Insert(int index, T item)
        {
            base.Insert(index, item);
            Added?.Invoke(item);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public new bool Remove(T item)
        {
            // An item that is not in the list changes nothing and raises no event; otherwise only
            // its first occurrence is removed.
            if (!base.Remove(item)) return false;
            Deleted?.Invoke(item);
            Reset();
            return true;
        }

        public new void RemoveAt(int index)
        {
            // The item is read before it is removed so Deleted can name it; a bad index throws
            // here, before anything changes.
            var item = base[index];
            base.RemoveAt(index);
            Deleted?.Invoke(item);
            Reset();
        }

        public new int RemoveAll(Predicate<T> match)
        {
            // The matching items are collected before they are removed, so match runs twice on
            // each item. Reset is raised only when something was removed.
            var gone = FindAll(match);
            var n = base.RemoveAll(match);
            gone.ForEach(v => Deleted?.Invoke(v));
            if (n > 0) Reset();
            return n;
        }

        public new void Clear()
        {
            // The items are snapshotted so Deleted can name each one after the list is emptied;
            // Reset is raised even when the list was already empty.
            var gone = ToArray();
            base.Clear();
            foreach (var v in gone) Deleted?.Invoke(v);
            Reset();
        }

        /// <summary>
        /// 复制列表（元素不复制）
        /// </summary>
        public PList<T> Copy()
        {
            // The new list has no event handlers, and building it raises no events.
            return new PList<T>(this) { IsList = IsList };
        }

        void Reset()
        {
            // Reset tells bound views to read the whole list again.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    public static class PListExtensions
    {
        public static PList<T> ToPList<T>(this IEnumerable<T> source)
        {
            return new PList<T>(source);
        }
    }
}
