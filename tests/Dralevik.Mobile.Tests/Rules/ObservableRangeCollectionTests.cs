/*
 * Checks that ObservableRangeCollection reports each batch add or remove as a single
 * CollectionChanged event, recording every event in a list that is cleared between steps. All
 * steps share one collection, so each expected index and content depends on the step before.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Dralevik.Mobile.Collections;
using Xunit;

namespace Dralevik.Mobile.Tests.Rules
{
    public class ObservableRangeCollectionTests
    {
        [Fact]
        public void AddRangeAndRemoveRangeRaiseOneChangeEach()
        {
            var collection = new ObservableRangeCollection<string> { "a" };
            var changes = new List<NotifyCollectionChangedEventArgs>();
            collection.CollectionChanged += (s, e) => changes.Add(e);

            collection.AddRange(new[] { "b", "c", "d" });
            var added = Assert.Single(changes);
            Assert.Equal(NotifyCollectionChangedAction.Add, added.Action);
            // NewStartingIndex is the count before the add: only "a" was present, so "b" lands at
            // index 1.
            Assert.Equal(1, added.NewStartingIndex);
            Assert.Equal(new[] { "b", "c", "d" }, added.NewItems);
            Assert.Equal(new[] { "a", "b", "c", "d" }, collection);

            changes.Clear();
            collection.AddRange(new[] { "e", "f" }, NotifyCollectionChangedAction.Reset);
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(changes).Action);

            changes.Clear();
            // The collection holds a,b,c,d,e,f here, so "b" and "f" sit at indexes 1 and 5, not
            // side by side, and a Reset is expected; absent "x" is skipped.
            collection.RemoveRange(new[] { "b", "f", "x" });
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(changes).Action);
            Assert.Equal(new[] { "a", "c", "d", "e" }, collection);

            changes.Clear();
            collection.RemoveRange(new[] { "d" });
            var removed = Assert.Single(changes);
            Assert.Equal(NotifyCollectionChangedAction.Remove, removed.Action);
            // "d" is at index 2 in a,c,d,e.
            Assert.Equal(2, removed.OldStartingIndex);

            changes.Clear();
            collection.AddRange(new string[0]);
            collection.RemoveRange(new[] { "x" });
            Assert.Empty(changes);
        }
    }
}
