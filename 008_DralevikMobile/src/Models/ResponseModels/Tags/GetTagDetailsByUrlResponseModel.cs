/*
 * Reads the entity key into a ProductScrappingEntityModel, adding scrape results to the inherited
 * base response fields.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModel;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class GetTagDetailsByUrlResponseModel : BaseJavaResponseModel
    {
        [JsonProperty("entity")]
        public ProductScrappingEntityModel ProductScrappingEntityModel { get; set; }
    }
}
