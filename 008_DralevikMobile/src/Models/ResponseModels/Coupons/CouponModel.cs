/*
 * One coupon offer with its code, description, store name and image, and optional usage and stake
 * data.
 */
using System;
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models.ResponseModels.Coupons
{
    public class CouponModel
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public int RuleId { get; set; }

        /// <summary>
        /// The rule_name key fills StoreName, which is the same mapping StoreCouponModel uses.
        /// </summary>
        [JsonProperty("rule_name")]
        public string StoreName { get; set; }

        [JsonProperty("shop_img")]
        public string ShopImage { get; set; }

        /// <summary>
        /// Nullable, so a coupon with no recorded successful use stays null instead of
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? LastSuccessUse { get; set; }

        public double? Stake { get; set; }
        
        public OfferType OfferType { get; set; }
    }
}
