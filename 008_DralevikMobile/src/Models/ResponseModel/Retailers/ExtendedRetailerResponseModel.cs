/*
 * Bundles one retailer with related retailers and its coupon offers; both lists stay null if
 * absent.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModel.Retailers
{
    public class ExtendedRetailerResponseModel
    {
        public RetailerResponseModel Retailer { get; set; }

        public List<RetailerResponseModel> RelatedRetailers { get; set; }

        public List<CouponResponseModel> ShopOffers { get; set; }
    }
}
