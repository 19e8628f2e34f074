/*
 * Carries a single TagUrl string.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class ShortTagResponseModel
    {
        public string TagUrl { get; set; }
    }
}
