/*
 * Counts of reviews for each star value, read from JSON keys "5" down to "1". A key absent from
 * the payload leaves its count at 0.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Reviews
{
    public class GroupedRatings
    {
        [JsonProperty("5")]
        
        public int Rating5Count { get; set; }
        
        [JsonProperty("4")]
        public int Rating4Count { get; set; }
        
        [JsonProperty("3")]
        public int Rating3Count { get; set; }
        
        [JsonProperty("2")]
        public int Rating2Count { get; set; }
        
        [JsonProperty("1")]
        public int Rating1Count { get; set; }
    }
}
