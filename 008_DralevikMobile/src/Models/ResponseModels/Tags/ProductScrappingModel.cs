/*
 * The product data sits under a JSON key named success and is read into a TagModel.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class ProductScrappingModel
    {
        [JsonProperty("success")]
        public TagModel TagModel { get; set; }
    }
}
