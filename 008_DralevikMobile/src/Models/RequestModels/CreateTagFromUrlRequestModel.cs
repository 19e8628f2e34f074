/*
 * Request body pairing a URL with an item type string under the snake_case keys "url" and
 * "item_type".
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.RequestModels
{
    public class CreateTagFromUrlRequestModel
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("item_type")]
        public string ItemType { get; set; }
    }
}
