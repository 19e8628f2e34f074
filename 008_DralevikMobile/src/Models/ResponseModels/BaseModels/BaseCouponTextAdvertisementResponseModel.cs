/*
 * Base type whose EntityType only subclasses can assign, since its setter is protected.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.BaseModels
{
    public class BaseCouponTextAdvertisementResponseModel
    {
        public CouponTextAdEntity EntityType { get; protected set; }
    }
}
