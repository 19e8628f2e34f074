/*
 * Places purchases and lists past ones, splitting the work across two clients. The purchase POST
 * goes through the JavaWebClient to a tormetor path keyed by user and device, while purchase
 * history is read through the IWebClient.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Web;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.WebClients;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class OrderAPIService
    {
        private const string ORDER_ACTION = "tormetor/v3/user/{0}/device/{1}/purchase";
        private const string ORDERS_PATH = "v3/my/tormetor_purchases";

        private readonly IWebClient _webClient;
        private readonly JavaWebClient _javaWebClient;

        public OrderAPIService(IWebClient webClient, JavaWebClient javaWebClient)
        {
            _webClient = webClient;
            _javaWebClient = javaWebClient;
        }

        public Task<DataResponseWrapper<OrderResponseModel>> DoOrderAsync(int userId, string deviceId, OrderRequestModel request)
        {
            // The user id and device id fill the two path slots; for example, (5, "abc") gives
            // "tormetor/v3/user/5/device/abc/purchase".
            return _javaWebClient.PostAsync<OrderResponseModel, OrderRequestModel>(string.Format(ORDER_ACTION, userId, deviceId), request, true);
        }

        public Task<DataResponseWrapper<BaseResponseModel<List<PurchaseResponseModel>>>> GetOrdersAsync(int? page = null, int? perPage = null)
        {
            NameValueCollection queryParams = HttpUtility.ParseQueryString(string.Empty);

            // Paging is sent only when both values are given. Page 2 and perPage 10 give
            // "v3/my/tormetor_purchases?page=2&per_page=10". If either value is null, neither is
            // added and the request is "v3/my/tormetor_purchases?" with an empty query.
            if (page != null && perPage != null)
            {
                queryParams["page"] = page.ToString();
                queryParams["per_page"] = perPage.ToString();
            }

            return _webClient.GetAsync<BaseResponseModel<List<PurchaseResponseModel>>>($"{ORDERS_PATH}?{queryParams}", true, false);
        }
    }
}
