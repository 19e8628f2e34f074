/*
 * Builds GET requests for paged coupon lists and for the coupons tied to a scan rule, and passes
 * them to the injected IWebClient. GetCouponsAsync picks one of two endpoints from the sort type,
 * then adds paging, sorting and retailer filters to the path before sending it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Web;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Coupons;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class CouponAPIService
    {
        private const string COUPONS_FOR_SCAN_PATH = "v2/rules/{0}/shop_offers?offer_type=coupon";
        private const string COUPONS_PATH = "v3/coupons?page={0}";
        private const string COUPONS_ADS_PATH = "v3/mixed_coupons?page={0}";

        private readonly IWebClient _webClient;

        public CouponAPIService(IWebClient webClient)
        {
            _webClient = webClient;
        }

        public Task<DataResponseWrapper<CouponAdvertisementResponseModel<TotalCountMetaModel>>> GetCouponsAsync(int pageIndex, int perPage, CouponSortType sortBy, SortOrderType sortOrder, int[] retailers, bool checkSuccessStatus, bool useSlowConnectionPopup)
        {
            // Newest sorting switches to the mixed_coupons endpoint. For example, pageIndex 2
            // gives "v3/mixed_coupons?page=2", and any other sort gives "v3/coupons?page=2".
            string path = string.Format(sortBy == CouponSortType.Newest ? COUPONS_ADS_PATH : COUPONS_PATH, pageIndex);

            // The formatted path itself is parsed into the collection so the parameters added
            // below go alongside it, and the collection's ToString() output becomes the request
            // path.
            NameValueCollection queryParams = HttpUtility.ParseQueryString(path);
            queryParams["per_page"] = perPage.ToString();

            if (sortOrder != SortOrderType.Nothing)
                queryParams["sort_order"] = sortOrder.GetDescription();

            if (sortBy != CouponSortType.Nothing)
                queryParams["sort_by"] = sortBy.GetDescription();
            // The filter key must match the endpoint chosen above. A null array adds no filter,
            // while {3, 7} sends "3,7".
            if (retailers != null)
                queryParams[sortBy == CouponSortType.Newest ? "coupons_filter[retailers]" : "filter[retailers]"] = string.Join(",", retailers);

            return _webClient.GetAsync<CouponAdvertisementResponseModel<TotalCountMetaModel>>(queryParams.ToString(), checkSuccessStatus, useSlowConnectionPopup);
        }

        public async Task<DataResponseWrapper<List<CouponModel>>> GetCouponsForScanAsync(int ruleId)
        {
            return await _webClient.GetAsync<List<CouponModel>>(string.Format(COUPONS_FOR_SCAN_PATH, ruleId), true, false);
        }
    }
}
