/*
 * Fetches one page of coupons and unwraps the server's inner list. It returns null when either the
 * transport wrapper or the server's own response reports failure.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Coupon pages over CouponAPIService; a failed or refused request gives null.
    /// </summary>
    public class CouponsService : ICouponsService
    {
        private readonly CouponAPIService _couponAPIService;

        public CouponsService(CouponAPIService couponAPIService)
        {
            _couponAPIService = couponAPIService;
        }

        public async Task<List<BaseCouponTextAdvertisementResponseModel>> GetCouponsAsync(
            int pageIndex,
            int perPage,
            CouponSortType sortBy,
            SortOrderType sortOrder,
            int[] retailers = null,
            bool checkSuccessStatus = true)
        {
            // checkSuccessStatus and the trailing false are passed unchanged to CouponAPIService.
            var response = await _couponAPIService.GetCouponsAsync(pageIndex, perPage, sortBy, sortOrder, retailers, checkSuccessStatus, false);

            // Both levels must succeed. The wrapper needs Success with no ErrorType, and the body
            // needs IsSuccess. A body with IsSuccess false gives null, the same as a network
            // failure.
            if (response != null &&
                response.Success &&
                response.ErrorType == ResponseErrorType.None &&
                response.Data != null &&
                response.Data.IsSuccess)
            {
                return response.Data.Data;
            }

            return null;
        }
    }
}
