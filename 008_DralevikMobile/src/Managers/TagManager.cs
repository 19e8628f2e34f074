/*
 * Records, for each page view model type, the tags changed on other pages, so a page can ask which
 * of its tags changed elsewhere and then clear its list. A change published by one registered type
 * is queued for the other, and a publisher outside the dictionary is queued for both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Tabs;

namespace Dralevik.Mobile.Managers
{
    public class TagManager
    {
        /// <summary>
        /// As a struct it compares by Id and MenuItem value, so List.Remove finds an entry built
        /// afresh from the same pair.
        /// </summary>
        private struct ModifiedTagInfo
        {
            public int Id { get; set; }

            public MenuItem MenuItem { get; set; }
        }

        /// <summary>
        /// Dictionary where
        /// Key -> type of page where changes occured
        /// Value -> List of changed tags
        /// </summary>
        private Dictionary<Type, List<ModifiedTagInfo>> _pagesWithModifiedTags =
            new Dictionary<Type, List<ModifiedTagInfo>>()
            {
                {typeof(HomeTabViewModel), new List<ModifiedTagInfo>()},
                {typeof(MyItemsViewModel), new List<ModifiedTagInfo>()}
            };

        /// <summary>
        /// Only the lists change while the dictionary is enumerated, so the loop is not disturbed.
        /// Marking the same pair twice stores it twice.
        /// </summary>
        public void MarkTagAsModified(Type publisherType, int id, MenuItem menuItem)
        {
            foreach (var pair in _pagesWithModifiedTags)
            {
                if (!pair.Key.Equals(publisherType))
                {
                    _pagesWithModifiedTags[pair.Key].Add(new ModifiedTagInfo() {Id = id, MenuItem = menuItem});
                }
            }
        }

        public void UnMarkTagAsModified(Type publisherType, int id, MenuItem menuItem)
        {
            foreach (var pair in _pagesWithModifiedTags)
            {
                if (!pair.Key.Equals(publisherType))
                {
                    // Remove deletes only the first equal entry, so one unmark undoes one mark.
                    _pagesWithModifiedTags[pair.Key].Remove(new ModifiedTagInfo() {Id = id, MenuItem = menuItem});
                }
            }
        }

        /// <summary>
        /// owner must be one of the registered types; any other key makes the dictionary indexer
        /// throw KeyNotFoundException.
        /// </summary>
        public bool IsMarkedAsModified(Type owner, int id, MenuItem menuItem)
        {
            return _pagesWithModifiedTags[owner].Any((c) => c.Id == id && c.MenuItem == menuItem);
        }

        public IEnumerable<int> ModifiedIds(Type owner)
        {
            // The Select is lazy over the live list, so read its items before Clear(owner) empties
            // it.
            return _pagesWithModifiedTags[owner].Select((c) => c.Id);
        }

        public void Clear(Type owner)
        {
            _pagesWithModifiedTags[owner].Clear();
        }
    }
}
