// Stand-in for UniRx: ReactiveCollection<T>, a Collection<T> that reports its count changes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UniRx
{
    /// <summary>
    /// A Collection&lt;T&gt; whose insertions, removals and clears push the new count to a subject
    /// that the first ObserveCountChanged call creates; changes before that call notify nothing,
    /// and clearing an empty collection never notifies.
    /// </summary>
    [Serializable]
    public class ReactiveCollection<T> : Collection<T>
    {
        [NonSerialized] Subject<int> countChanged;

        public ReactiveCollection() { }

        public ReactiveCollection(IEnumerable<T> collection)
        {
            if (collection == null) throw new ArgumentNullException(nameof(collection));
            foreach (T item in collection) Items.Add(item);
        }

        /// <summary>Copies the list, so later changes to either do not show in the other.</summary>
        public ReactiveCollection(List<T> list) : base(list != null ? new List<T>(list) : new List<T>()) { }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            countChanged?.OnNext(Count);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            countChanged?.OnNext(Count);
        }

        protected override void ClearItems()
        {
            int before = Count;
            base.ClearItems();
            if (before > 0) countChanged?.OnNext(Count);
        }

        /// <summary>Sends the new count after each add, remove or clear; with notifyCurrentCount the count at subscription first.</summary>
        public IObservable<int> ObserveCountChanged(bool notifyCurrentCount = false)
        {
            if (countChanged == null) countChanged = new Subject<int>();
            return new CountObservable(this, notifyCurrentCount);
        }

        sealed class CountObservable : IObservable<int>
        {
            readonly ReactiveCollection<T> owner;
            readonly bool notifyCurrentCount;

            public CountObservable(ReactiveCollection<T> owner, bool notifyCurrentCount)
            {
                this.owner = owner;
                this.notifyCurrentCount = notifyCurrentCount;
            }

            public IDisposable Subscribe(IObserver<int> observer)
            {
                IDisposable subscription = owner.countChanged.Subscribe(observer);
                if (notifyCurrentCount) observer.OnNext(owner.Count);
                return subscription;
            }
        }
    }
}
