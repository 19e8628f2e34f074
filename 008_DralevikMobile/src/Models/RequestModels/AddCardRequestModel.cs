/*
 * Card data plus an externalId string, serialized with the same camelCase keys as CardModel.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.RequestModels
{
    public class AddCardRequestModel : CardModel
    {
        [JsonProperty("externalId")]
        public string ExternalId { get; set; }
    }
}
