/*
 * Coupon advertisement response whose list payload is read through a custom converter.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Models.JsonConverters;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models
{
    public class CouponAdvertisementResponseModel<TMeta> : BaseResponseModelWithMeta<List<BaseCouponTextAdvertisementResponseModel>, TMeta>
    {
        /// <summary>
        /// Overriding the virtual Data lets the converter attribute apply to this payload without
        /// changing the base envelope.
        /// </summary>
        [JsonConverter(typeof(CouponAdvertisementModelConverter))]
        public override List<BaseCouponTextAdvertisementResponseModel> Data { get; set; }
    }
}
