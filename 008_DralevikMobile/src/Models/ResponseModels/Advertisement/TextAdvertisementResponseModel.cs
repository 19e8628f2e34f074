/*
 * Text ad with media type, ad package id, title, description, logo, retailer name and nullable
 * stakes, all under explicit snake_case keys. The constructor sets EntityType to Advertisement, as
 * CouponResponseModel sets Coupon on the same base.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;

namespace Dralevik.Mobile.Models.ResponseModels.Advertisement
{
    public class TextAdvertisementResponseModel : BaseCouponTextAdvertisementResponseModel
    {
        [JsonProperty("media_type")]
        public string MediaType { get; set; }

        /// <summary>
        /// Id maps to "ad_package_id", the same key AdvertisementResponseModel uses.
        /// </summary>
        [JsonProperty("ad_package_id")]
        public int Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("logo_image_uri")]
        public string LogoUrl { get; set; }

        [JsonProperty("retailer_name")]
        public string RetailerName { get; set; }

        [JsonProperty("stake")]
        public double? Stake { get; set; }

        [JsonProperty("plus_stake")]
        public double? PlusStake { get; set; }

        public TextAdvertisementResponseModel()
        {
            EntityType = CouponTextAdEntity.Advertisement;
        }
    }
}
