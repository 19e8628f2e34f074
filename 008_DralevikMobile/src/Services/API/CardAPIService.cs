/*
 * Adds and deletes a user's payment cards through JavaWebClient rather than IWebClient. Each path
 * is built from the user id and device id, plus the card id for a deletion. Both methods return
 * the client's task unchanged.
 */
using System.Threading.Tasks;

using Dralevik.Mobile.WebClients;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.RequestModels;

namespace Dralevik.Mobile.Services.API
{
    #region FIELDS

    public class CardAPIService
    {
        private const string ADD_CARD_ACTION = "tormetor/v3/user/{0}/device/{1}/payment-method";
        /// <summary>
        /// The placeholders are user id, device id and card id. For example, user 7, device "d1"
        /// and card 15 give "tormetor/v3/user/7/device/d1/payment-method/15".
        /// </summary>
        private const string CARD_ACTION = "tormetor/v3/user/{0}/device/{1}/payment-method/{2}";

        private readonly JavaWebClient _webClient;

        #endregion

        public CardAPIService(JavaWebClient webClient)
        {
            _webClient = webClient;
        }

        public Task<DataResponseWrapper<PaymentResponseModel>> AddCardAsync(int userId, string deviceId, AddCardRequestModel request)
        {
            // The add path has no card id; the card details travel in the request body.
            return _webClient.PostAsync<PaymentResponseModel, AddCardRequestModel>(string.Format(ADD_CARD_ACTION, userId, deviceId), request);
        }

        public Task<DataResponseWrapper<BaseJavaResponseModel>> DeleteCardAsync(int userId, string deviceId, long cardId)
        {
            return _webClient.DeleteAsync<BaseJavaResponseModel>(string.Format(CARD_ACTION, userId, deviceId, cardId));
        }
    }
}
