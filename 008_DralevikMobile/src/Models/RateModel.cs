/*
 * One shipping rate: its cost, description, minimum amount and promotion text, each mapped from a
 * lower-case JSON key.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models
{
    public class RateModel
    {
        [JsonProperty("cost")]
        public double Cost { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("minimum")]
        public double Minimum { get; set; }

        [JsonProperty("promotion")]
        public string Promotion { get; set; }
    }
}
