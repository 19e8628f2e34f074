/*
 * Reads the entity key into ShippingRates, on top of the fields inherited from
 * BaseJavaResponseModel.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModel;

namespace Dralevik.Mobile.Models.ResponseModels
{
    public class ShippingRatesResponseModel : BaseJavaResponseModel
    {
        [JsonProperty("entity")]
        public ShippingRates Entity { get; set; }
    }
}
