/*
 * Calls the tormetor routes through the injected JavaWebClient: payment info and shipping or
 * billing addresses for a user's device, shipping rates, supported stores, and product and tag
 * details looked up from a URL. Each method returns the client's task directly without awaiting
 * it. Every user route shares the "tormetor/v3/user/{userId}/device/{deviceId}" prefix, so each of
 * those calls needs the same user id and device id pair.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.WebClients;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class TormeTorAPIService
    {
        private const string GET_PAYMENT_INFO_ACTION = "tormetor/v3/user/{0}/device/{1}";
        private const string ADD_SHIPPING_ADDRESS_ACTION = "tormetor/v3/user/{0}/device/{1}/address";
        /// <summary>
        /// Shared by delete and update, with the address id in the third slot; for example, (5,
        /// "abc", 12) gives "tormetor/v3/user/5/device/abc/address/12".
        /// </summary>
        private const string SHIPPING_ADDRESS_ACTION = "tormetor/v3/user/{0}/device/{1}/address/{2}";
        /// <summary>
        /// The third slot sits in the payment-method segment, and UpdateBillingAddressAsync fills
        /// it with its addressId argument. The result is typed as a PaymentResponseModel.
        /// </summary>
        private const string UPDATE_BILLING_ADDRESS_ACTION = "tormetor/v3/user/{0}/device/{1}/payment-method/{2}/address";
        private const string GET_SHIPPING_RATES_ACTION = "tormetor/v3/app-info/rule/{0}";
        private const string GET_SUPPORTED_STORES_ACTION = "tormetor/v3/app-info/tormetor-rule";

        /// <summary>
        /// GetTagDetailsByUrlAsync always formats this with "USD", so the currency is fixed at that
        /// value.
        /// </summary>
        private const string GET_TAG_DETAILS_ACTION = "tormetor/v3/scraper?currency={0}";
        /// <summary>
        /// IsSupportedByTormeTorAsync places its url argument into this query exactly as given.
        /// </summary>
        private const string GET_STORE_DETAILS_ACTION = "tormetor/v3/scraper?url={0}";
        private const string GET_PRODUCT_DETAILS_ACTION = "tormetor/v4/scraper";

        private readonly JavaWebClient _webClient;

        public TormeTorAPIService(JavaWebClient webClient)
        {
            _webClient = webClient;
        }

        public Task<DataResponseWrapper<PaymentInfoResponseModel>> GetPaymentInfoAsync(int userId, string deviceId)
        {
            return _webClient.GetAsync<PaymentInfoResponseModel>(string.Format(GET_PAYMENT_INFO_ACTION, userId, deviceId), true, false);
        }

        public Task<DataResponseWrapper<AddressResponseModel>> AddShippingAddressAsync(int userId, string deviceId, AddressModel address)
        {
            return _webClient.PostAsync<AddressResponseModel, AddressModel>(string.Format(ADD_SHIPPING_ADDRESS_ACTION, userId, deviceId), address, true);
        }

        public Task<DataResponseWrapper<BaseJavaResponseModel>> DeleteShippingAddressAsync(int userId, string deviceId, long id)
        {
            return _webClient.DeleteAsync<BaseJavaResponseModel>(string.Format(SHIPPING_ADDRESS_ACTION, userId, deviceId, id));
        }

        public Task<DataResponseWrapper<AddressResponseModel>> UpdateShippingAddressAsync(int userId, string deviceId, long addressId, AddressModel request)
        {
            return _webClient.PutAsync<AddressResponseModel, AddressModel>(string.Format(SHIPPING_ADDRESS_ACTION, userId, deviceId, addressId), request, true);
        }

        public Task<DataResponseWrapper<PaymentResponseModel>> UpdateBillingAddressAsync(int userId, string deviceId, long addressId, AddressModel request)
        {
            return _webClient.PutAsync<PaymentResponseModel, AddressModel>(string.Format(UPDATE_BILLING_ADDRESS_ACTION, userId, deviceId, addressId), request, true);
        }

        public Task<DataResponseWrapper<ShippingRatesResponseModel>> GetShippingRatesAsync(int ruleId)
        {
            return _webClient.GetAsync<ShippingRatesResponseModel>(string.Format(GET_SHIPPING_RATES_ACTION, ruleId), true, false);
        }

        public Task<DataResponseWrapper<TormeTorStoresResponseModel>> GetTormeTorSupportedStoresAsync()
        {
            return _webClient.GetAsync<TormeTorStoresResponseModel>(GET_SUPPORTED_STORES_ACTION, true, false);
        }

        public Task<DataResponseWrapper<GetTagDetailsByUrlResponseModel>> GetTagDetailsByUrlAsync(string url)
        {
            // The product URL travels as the plain-text request body rather than in the path,
            // while the currency goes in the query.
            return _webClient.PostPlainTextAsync<GetTagDetailsByUrlResponseModel>(string.Format(GET_TAG_DETAILS_ACTION, "USD"), url, true);
        }

        public Task<DataResponseWrapper<BaseJavaResponseModel>> IsSupportedByTormeTorAsync(string url)
        {
            // Here the URL is checked with a GET that carries it in the query string instead of a
            // body, and the result is read as a BaseJavaResponseModel.
            return _webClient.GetAsync<BaseJavaResponseModel>(string.Format(GET_STORE_DETAILS_ACTION, url), true, false);
        }

        public Task<DataResponseWrapper<GetTagDetailsByUrlResponseModel>> GetProductDetailsAsync(ProductDetailsRequestModel productRequestModel)
        {
            // The v4 scraper takes a structured request model in the POST body and returns the
            // same response type as the v3 tag lookup.
            return _webClient.PostAsync<GetTagDetailsByUrlResponseModel, ProductDetailsRequestModel>(GET_PRODUCT_DETAILS_ACTION, productRequestModel, true);
        }
    }
}
