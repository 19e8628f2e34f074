/*
 * A list of items that carries a group name, for grouped category lists.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Interfaces;

namespace Dralevik.Mobile.ViewModels.Base
{
    public class GroupedCategoryItem<T> : List<T>, IGroupedCategoryItem
    where T : class
    {
        public string GroupName { get; set; }

        public GroupedCategoryItem(string name, IEnumerable<T> items)
        {
            GroupName = name;
            // AddRange throws ArgumentNullException when items is null.
            AddRange(items);
        }
    }
}
