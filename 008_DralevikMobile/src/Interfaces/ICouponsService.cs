/*
 * Pages coupons by a sort field and order, returning base coupon and text ad models; retailers
 * defaults to null and checkSuccessStatus to true.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;

namespace Dralevik.Mobile.Interfaces
{
    public interface ICouponsService
    {
        Task<List<BaseCouponTextAdvertisementResponseModel>> GetCouponsAsync(
            int pageIndex,
            int perPage,
            CouponSortType sortBy,
            SortOrderType sortOrder,
            int[] retailers = null,
            bool checkSuccessStatus = true);
    }
}
