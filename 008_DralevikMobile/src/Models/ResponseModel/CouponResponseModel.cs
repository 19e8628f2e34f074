/*
 * Coupon data with offer type, last successful use, rate and retailer details; the nullable ones
 * stay null when absent. The constructor sets EntityType to Coupon on the base shared with
 * TextAdvertisementResponseModel, which sets Advertisement the same way.
 */
using System;
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class CouponResponseModel : BaseCouponTextAdvertisementResponseModel
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public OfferType OfferType { get; set; }

        public DateTime? LastSuccessUse { get; set; }

        public double? Rate { get; set; }
        
        public int RetailerId { get; set; }

        public string RetailerName { get; set; }

        public string RetailerLogo { get; set; }

        public double? RetailerStake { get; set; }

        public double? RetailerPlusStake { get; set; }

        public CouponResponseModel()
        {
            EntityType = CouponTextAdEntity.Coupon;
        }
    }
}
