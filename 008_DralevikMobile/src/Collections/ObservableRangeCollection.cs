using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Dralevik.Mobile.Collections
{
    /// <summary>
    /// ObservableCollection that adds or removes many items with a single CollectionChanged event.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// With Add, one Add event carries all the new items and the index of the first one (the
        /// lists update without losing their scroll position); with Reset, one Reset event is
        /// raised.
        /// </summary>
        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            if (notificationMode != NotifyCollectionChangedAction.Add && notificationMode != NotifyCollectionChangedAction.Reset)
            {
                throw new ArgumentException("Mode must be either Add or Reset for AddRange.", nameof(notificationMode));
            }

            CheckReentrancy();

            var startIndex = Count;
            var addedItems = collection.ToList();
            if (addedItems.Count == 0)
            {
                return;
            }

            foreach (var item in addedItems)
            {
                Items.Add(item);
            }

            RaiseCountAndIndexerChanged();

            if (notificationMode == NotifyCollectionChangedAction.Reset)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedItems, startIndex));
            }
        }

        /// <summary>
        /// Removes the first occurrence of each given item. One removed item raises a Remove event
        /// with its index; several (which need not sit together) raise one Reset event.
        /// </summary>
        public void RemoveRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            CheckReentrancy();

            var removedItems = new List<T>();
            var removedIndex = -1;
            foreach (var item in collection.ToList())
            {
                var index = Items.IndexOf(item);
                if (index < 0)
                {
                    continue;
                }

                Items.RemoveAt(index);
                removedItems.Add(item);
                removedIndex = index;
            }

            if (removedItems.Count == 0)
            {
                return;
            }

            RaiseCountAndIndexerChanged();

            if (removedItems.Count == 1)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItems[0], removedIndex));
            }
            else
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        private void RaiseCountAndIndexerChanged()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        }
    }
}
