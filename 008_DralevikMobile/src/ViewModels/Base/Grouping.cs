/*
 * Observable collection of items with an id, a favourites flag and a group name. When no name is
 * given, GroupName falls back to the favourite stores or all supported stores text, depending on
 * IsFavourite.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Base
{
    public class Grouping<T> : ObservableCollection<T>
    {
        public int Id { get; }

        public bool IsFavourite { get; private set; }

        private string _groupName;

        public string GroupName => string.IsNullOrEmpty(_groupName)
                                       ? IsFavourite ? AppResources.FavoutiteStores : AppResources.AllSupportedStores
                                       : _groupName;

        public Grouping(bool isFavourite, IEnumerable<T> items, int id = 0, string groupName = null)
        {
            Id = id;
            IsFavourite = isFavourite;
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Adding through Items fills the underlying list without raising
                    // CollectionChanged; there are no subscribers yet during construction.
                    Items.Add(item);
                }
            }
            if (!string.IsNullOrEmpty(groupName))
            {
                _groupName = groupName;
            }
        }

        /// <summary>
        /// Leaves Id at 0 and IsFavourite false, so an empty groupName shows the all supported
        /// stores text.
        /// </summary>
        public Grouping(string groupName, IEnumerable<T> items)
        {
            _groupName = groupName;
            if (items != null)
            {
                foreach (var item in items)
                {
                    Items.Add(item);
                }
            }
        }
    }
}
