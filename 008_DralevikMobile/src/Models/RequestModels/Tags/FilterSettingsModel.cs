/*
 * Active tag filters: list ids with a parallel array of list URLs, retailer ids and brand names,
 * each starting as an empty array rather than null. IsDefault, SelectedFiltersCount and Equals
 * look only at list ids, retailer ids and brand names, so ListsUrls affects none of them.
 * RemoveListById keeps the two list arrays aligned by index.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.Base;

namespace Dralevik.Mobile.Models.RequestModels.Tags
{
    public class FilterSettingsModel : IEquatable<FilterSettingsModel>
    {
        public int[] ListIds { get; set; } = Array.Empty<int>();

        public string[] ListsUrls { get; set; } = Array.Empty<string>();

        public int[] RetailerIds { get; set; } = Array.Empty<int>();

        public string[] BrandNames { get; set; } = Array.Empty<string>();

        public bool IsDefault => !ListIds.Any() && !RetailerIds.Any() && !BrandNames.Any();

        /// <summary>
        /// Example: 2 lists, 1 retailer and 0 brands give 3.
        /// </summary>
        public int SelectedFiltersCount => ListIds.Length + RetailerIds.Length + BrandNames.Length;

        public bool RemoveListById(int listId)
        {
            // Only the first occurrence is found, so a duplicate id is left in place.
            var listIndex = ListIds.ToList().IndexOf(listId);
            if (listIndex != -1)
            {
                // The same index is dropped from both arrays, which relies on ListsUrls[i]
                // belonging to ListIds[i].
                ListIds = ListIds.Where((val, idx) => idx != listIndex).ToArray();
                ListsUrls = ListsUrls.Where((val, idx) => idx != listIndex).ToArray();

                return true;
            }

            return false;
        }

        public bool Equals(FilterSettingsModel other)
        {
            if (other == null)
            {
                return false;
            }

            // The comparison is order-sensitive: lists [1,2] and [2,1] are not equal.
            return ListIds.SequenceEqual(other.ListIds) &&
                   RetailerIds.SequenceEqual(other.RetailerIds) &&
                   BrandNames.SequenceEqual(other.BrandNames);
        }
    }
}
