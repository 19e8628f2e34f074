/*
 * Groups a store's name and logo with its coupons. Each shop_offers entry is read into a
 * CouponModel, so each coupon also carries its own store fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Coupons
{
    public class StoreCouponModel
    {
        public int Id { get; set; }

        [JsonProperty("rule_name")]
        public string StoreName { get; set; }

        [JsonProperty("image_url")]
        public string StoreLogoUrl { get; set; }

        [JsonProperty("shop_offers")]
        public IList<CouponModel> Coupons { get; set; }
    }
}
