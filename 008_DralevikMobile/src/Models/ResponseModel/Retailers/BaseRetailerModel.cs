/*
 * Retailer fields read from snake_case JSON and inherited by RetailerResponseModel: priority, id,
 * regional id, name, domain, logo, nullable stake values and whether a store page is available.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModel.Retailers
{
    public class BaseRetailerModel
    {
		[JsonProperty("priority")]
		public int? Priority { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// RegionalId comes from "self_id" and is held apart from Id.
        /// </summary>
        [JsonProperty("self_id")]
        public int RegionalId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("domain")]
        public string Domain { get; set; }

        [JsonProperty("logo_image_uri")]
        public string LogoImageUri { get; set; }

        [JsonProperty("stake")]
        public double? Stake { get; set; }
        
        [JsonProperty("plus_stake")]
        public double? PlusStake { get; set; }

        [JsonProperty("store_page_available")]
        public bool IsStorePageAvailable { get; set; }
    }
}
