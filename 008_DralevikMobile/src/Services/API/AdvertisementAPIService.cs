using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Web;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Advertisement;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    /// <summary>
    /// Paid placements: popup and dashboard advertisements, and the new-sales feed. Neither is
    /// needed for the app to work, so failures show no error popup.
    /// </summary>
    public class AdvertisementAPIService
    {
        private const string ADVERTISEMENTS_PATH = "v1/advertisements";
        private const string NEW_SALES_PATH = "v1/new_sales";

        private readonly IWebClient _webClient;

        public AdvertisementAPIService(IWebClient webClient)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// type is an AdvertisementType member value ("popup", "dashboard"); count null leaves the
        /// number to the server.
        /// </summary>
        public Task<DataResponseWrapper<List<AdvertisementResponseModel>>> GetAdvertisementsAsync(string type, int? count = null)
        {
            NameValueCollection queryParams = HttpUtility.ParseQueryString(string.Empty);
            queryParams["type"] = type;

            if (count.HasValue)
            {
                queryParams["count"] = count.Value.ToString();
            }

            return _webClient.GetAsync<List<AdvertisementResponseModel>>($"{ADVERTISEMENTS_PATH}?{queryParams}", false);
        }

        /// <summary>
        /// One page of the new-sales feed; retailers null means no retailer filter.
        /// </summary>
        public Task<DataResponseWrapper<BaseResponseModel<List<NewSalesResponseModel>>>> GetNewSalesAsync(int page, int perPage, int[] retailers = null)
        {
            NameValueCollection queryParams = HttpUtility.ParseQueryString(string.Empty);
            queryParams["page"] = page.ToString();
            queryParams["per_page"] = perPage.ToString();

            if (retailers != null)
            {
                queryParams["filter[retailers]"] = string.Join(",", retailers);
            }

            return _webClient.GetAsync<BaseResponseModel<List<NewSalesResponseModel>>>($"{NEW_SALES_PATH}?{queryParams}", false);
        }
    }
}
