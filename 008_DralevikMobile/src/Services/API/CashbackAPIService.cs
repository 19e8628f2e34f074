/*
 * Wraps the cashback and wallet endpoints: linking and unlinking PayPal, paged earnings, payouts
 * and click history, wallet data, withdrawal, prelaunch plans and their wait lists, and resending
 * the PayPal confirmation email. Every call goes through the single IWebClient, with paths and
 * query strings filled in by string.Format. Most methods hand back the client's wrapper unchanged.
 * UnsubscribePayPalAccountAsync reduces the reply to Success, and WithdrawAsync reduces it to its
 * data or null.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Models.ResponseModels.Wallet;
using Dralevik.Mobile.WebClients;
using Dralevik.Mobile.WebClients.ResponseWrappers;

using System.Threading.Tasks;

using DralevikTransactionResponseModel = Dralevik.Mobile.Models.ResponseModel.Wallet.TransactionResponseModel;
using DralevikBaseResponseModel = Dralevik.Mobile.Models.BaseResponseModel<System.Collections.Generic.List<Dralevik.Mobile.Models.ResponseModel.Wallet.TransactionResponseModel>>;

using DralevikJoinWaitListUserRequestModel = Dralevik.Mobile.Models.RequestModel.JoinWaitListUserRequestModel;
using System.Collections.Generic;

namespace Dralevik.Mobile.Services.API
{
    public class CashbackAPIService
    {
        #region FIELDS

        private const string PAYPAL_CONNECT_PATH            = "v2/plus/paypal_connect";
        private const string PAYPAL_ACCOUNT_PATH            = "v2/plus/paypal_account";
        /// <summary>
        /// {0} is the period filter and {1} the page, so "week" and 2 give
        /// "v3/my/earnings?filter=week&amp;page=2".
        /// </summary>
        private const string TRANSACTIONS_PATH              = "v3/my/earnings?filter={0}&page={1}";
        private const string PAYOUTS_PATH                   = "v2/plus/payouts?page={0}";
        private const string CLICKS_PATH                    = "v2/plus/cashback_clicks?filter={0}&page={1}";
        private const string WALLET_DATA_PATH               = "v3/my/transactions";
        private const string WITHDRAW_PATH                  = "v2/plus/withdraw";
        /// <summary>
        /// {0} takes the prelaunch plan id passed to JoinWaitListAsync.
        /// </summary>
        private const string JOIN_WAIT_LIST_PATH            = "v3/plus/prelaunch_plans/{0}/wait_list";
        private const string GET_PRELAUCH_PLANS_PATH        = "v3/plus/prelaunch_plans";
        private const string SEND_VERIFY_EMAIL_PATH         = "v2/plus/resend_paypal_confirmation_email"; 
        

        private readonly IWebClient _webClient;

        #endregion

        public CashbackAPIService(
            IWebClient webClient
        )
        {
            _webClient = webClient;
        }

        public async Task<DataResponseWrapper<PayPalConnectResponse>> ConnectWithPayPalAsync(string code)
        {
            // The code is sent in an anonymous object whose single member is named code.
            var body = new { code = code };
            var data = await _webClient.PostAsync<PayPalConnectResponse, object>(PAYPAL_CONNECT_PATH, body);

            return data;
        }

        public async Task<bool> UnsubscribePayPalAccountAsync()
        {
            // Only Success is kept; the body and status code of the delete reply are dropped.
            var data = await _webClient.DeleteAsync(PAYPAL_ACCOUNT_PATH);

            return data.Success;
        }

        public Task<DataResponseWrapper<DralevikBaseResponseModel>> GetTransactionsAsync(string periodFilter, int indexPage)
        {
            return _webClient.GetAsync<DralevikBaseResponseModel>(string.Format(TRANSACTIONS_PATH, periodFilter, indexPage));
        }

        public async Task<DataResponseWrapper<List<PayoutModel>>> GetPayoutsAsync(int indexPage)
        {
            // Payouts are paged by index only, with no period filter.
            var data = await _webClient.GetAsync<List<PayoutModel>>(string.Format(PAYOUTS_PATH, indexPage));

            return data;
        }

        public async Task<DataResponseWrapper<List<CashbackClickModel>>> GetClicksAsync(string periodFilter, int indexPage)
        {
            var data = await _webClient.GetAsync<List<CashbackClickModel>>(string.Format(CLICKS_PATH, periodFilter, indexPage));

            return data;
        }

        public Task<DataResponseWrapper<Models.BaseResponseModel<Models.ResponseModel.Wallet.WalletDataResponse>>> GetWalletDataAsync()
        {
            // Wallet data is read from the transactions path and typed as WalletDataResponse
            // inside BaseResponseModel.
            return _webClient.GetAsync<Models.BaseResponseModel<Models.ResponseModel.Wallet.WalletDataResponse>>(WALLET_DATA_PATH);
        }

        public async Task<ErrorsModel> WithdrawAsync()
        {
            // The withdrawal is sent as a GET. null comes back both when the request fails and
            // when a successful reply has no data, so callers cannot tell those two cases apart.
            var response = await _webClient.GetAsync<ErrorsModel>(WITHDRAW_PATH);
            return response.Success ? response.Data : null;
        }

        public async Task<DataResponseWrapper<Models.BaseResponseModel<bool>>> JoinWaitListAsync(int plusPlanId, DralevikJoinWaitListUserRequestModel joinWaitListUserModel)
        {
            // The plan id goes into the path and the user model into the body.
            var response = await _webClient.PostAsync<Models.BaseResponseModel<bool>, DralevikJoinWaitListUserRequestModel>(string.Format(JOIN_WAIT_LIST_PATH, plusPlanId), joinWaitListUserModel);
            return response;
        }

        public async Task<DataResponseWrapper<Models.BaseResponseModel<List<PrelaunchPlanResponseModel>>>> GetPreLaunchPlansAsync()
        {
            var response = await _webClient.GetAsync<Models.BaseResponseModel<List<PrelaunchPlanResponseModel>>>(GET_PRELAUCH_PLANS_PATH);

            return response;
        }

        public Task<DataResponseWrapper<Models.ResponseModels.BaseResponseModel>> SendVerificationPaypalEmail()
        {
            // Posts with no body. The reply type is the BaseResponseModel from ResponseModels,
            // used without a type argument, not Models.BaseResponseModel<T>.
            return _webClient.PostAsync<Models.ResponseModels.BaseResponseModel, object>(SEND_VERIFY_EMAIL_PATH);
        }
    }
}
