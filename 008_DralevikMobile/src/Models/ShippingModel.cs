/*
 * One shipping option with a cost, description and name, mapped from the matching JSON keys.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models
{
    public class ShippingModel
    {
        [JsonProperty("cost")]
        public double Cost { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
