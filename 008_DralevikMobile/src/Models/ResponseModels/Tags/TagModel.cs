/*
 * Scraped product fields bound to snake_case keys such as product_name and item_desc.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class TagModel
    {
        [JsonProperty("product_name")]
        public string Name { get; set; }

        [JsonProperty("product_brand")]
        public string Brand { get; set; }

        [JsonProperty("item_desc")]
        public string Description { get; set; }

        [JsonProperty("product_image")]
        public string ImageUrl { get; set; }

        /// <summary>
        /// Stock is a plain boolean, while both prices below stay as unparsed strings.
        /// </summary>
        [JsonProperty("stock_status")]
        public bool StockStatus { get; set; }

        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("original_price")]
        public string OriginalPrice { get; set; }

        /// <summary>
        /// A two-level map from a group key to named entries, each entry holding a string array.
        /// </summary>
        [JsonProperty("properties")]
        public Dictionary<string, Dictionary<string, string[]>> Properties { get; set; }
    }
}
