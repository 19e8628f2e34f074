/*
 * Carries only a TotalCount integer.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class TagsMetaModel
    {
        public int TotalCount { get; set; }
    }
}
