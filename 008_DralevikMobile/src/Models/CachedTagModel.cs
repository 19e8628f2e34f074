/*
 * Caches the outcome of a tag lookup. It counts as available only when both the stock and error
 * flags are false and tag data is present.
 */
namespace Dralevik.Mobile.Models
{
    public class CachedTagModel
    {
        public bool IsOutOfStock { get; set; }
        public bool HasErrors { get; set; }
        public bool IsAvailable
        {
            get
            {
                return !IsOutOfStock && !HasErrors && TagModel != null;
            }
        }

        public TagDataModel TagModel { get; set; }
    }
}
