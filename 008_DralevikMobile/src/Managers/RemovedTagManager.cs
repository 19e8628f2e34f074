/*
 * Keeps a list of removed tag ids for each of two view-model types. A removal published by one
 * view model is recorded for every other registered type, but not for the publisher itself.
 */
using System;
using System.Collections.Generic;
using Dralevik.Mobile.ViewModels.Tabs;

namespace Dralevik.Mobile.Managers
{
    public class RemovedTagManager
    {
        /// <summary>
        /// Only these two keys exist, so GetTagsIds or Clear with any other type throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, List<int>> _removedPageIds = new Dictionary<Type, List<int>>()
        {
            {typeof(HomeTabViewModel), new List<int>()},
            {typeof(MyItemsViewModel), new List<int>()}
        };

        public void AddTagId(Type publisherType, int tagId)
        {
            // Adding the same id twice stores it twice, and List.Remove drops only the first copy.
            foreach (var kvp in _removedPageIds)
            {
                if (!kvp.Key.Equals(publisherType))
                {
                    _removedPageIds[kvp.Key].Add(tagId);
                }
            }
        }

        public void RemoveTagId(Type publisherType, int tagId)
        {
            foreach (var kvp in _removedPageIds)
            {
                if (!kvp.Key.Equals(publisherType))
                {
                    _removedPageIds[kvp.Key].Remove(tagId);
                }
            }
        }

        public List<int> GetTagsIds(Type ownerPage)
        {
            // Returns the stored list itself, so changes made by the caller show up here.
            return _removedPageIds[ownerPage];
        }

        public void Clear(Type owner)
        {
            _removedPageIds[owner].Clear();
        }
    }
}
