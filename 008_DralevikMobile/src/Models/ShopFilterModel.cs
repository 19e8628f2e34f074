/*
 * Shop filter settings with value equality: two instances are equal when both the cashback flag
 * and the sort order match.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models
{
    public class ShopFilterModel
    {
        public bool IsCashbackEnabled { get; set; }
        public SortOrderType SortOrderType { get; set; }

        public override bool Equals(object obj)
        {
            return obj is ShopFilterModel model &&
                   IsCashbackEnabled == model.IsCashbackEnabled &&
                   SortOrderType == model.SortOrderType;
        }

        /// <summary>
        /// XORs the two field hashes, so equal instances always hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return IsCashbackEnabled.GetHashCode() ^ SortOrderType.GetHashCode();
        }
    }
}
