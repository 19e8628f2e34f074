/*
 * Response carrying one CardModel under "entity" alongside the base status fields.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Models.RequestModels;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class PaymentResponseModel : BaseJavaResponseModel
    {
        [JsonProperty("entity")]
        public CardModel Entity { get; set; }
    }
}
