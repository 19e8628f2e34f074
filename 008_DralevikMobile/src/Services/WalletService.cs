/*
 * Serves wallet and cashback data to the app. Most methods pass through to CashbackAPIService and
 * reshape its response wrapper into a tuple, a payload or null. InitializeAsync reads the feature
 * configuration to set IsPlusPreLaunchAvailable. On phones, for signed-in non-guest users, it also
 * decides IsTormeTorAvailable and loads the rule ids of supported stores before flagging the
 * user's profile as eligible. Pre-launch plans are cached until a fetch comes back without errors.
 * Invalidate clears that cache and the TormeTor state so the next InitializeAsync rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModel;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModel.Wallet;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Models.ResponseModels.Wallet;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Services.TormeTor;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{
    public class WalletService : IInvalidatable
    {
        private readonly CashbackAPIService _cashbackAPIService;

        /// <summary>
        /// Kept across calls and cleared only by Invalidate. GetPreLaunchPlansAsync refetches while
        /// this is null or carries Errors.
        /// </summary>
        private BaseResponseModel<List<PrelaunchPlanResponseModel>> _cachedPrelaunchPlans;
        /// <summary>
        /// Resolved from the container on every access, not stored.
        /// </summary>
        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();

        public bool IsPlusPreLaunchAvailable { get; private set; }
        public bool IsTormeTorAvailable { get; private set; }
        public List<int> RuleIdsWhereTormeTorIsAvailable { get; private set; }

        public WalletService(CashbackAPIService cashbackAPIService)
        {
            _cashbackAPIService = cashbackAPIService;
        }

        public async Task InitializeAsync(bool useCache = false)
        {
            var featuresConfigurationService = DependencyService.Container.Resolve<FeaturesConfigurationService>();
            var plusPreLaunchFeature = await featuresConfigurationService.GetFeatureAsync<PlusPreLaunchFeatureModel>();
            IsPlusPreLaunchAvailable = plusPreLaunchFeature != null;

            if (Device.Idiom == TargetIdiom.Phone)
            {
                var userProfileModel = await UserProfileManager.GetUserProfileAsync(useCache: useCache);
                // `Email?.StartsWith("guest_") == false` is false when Email is null, so a profile
                // without an email is treated like a guest. For example, Email "guest_123" and
                // Email null both skip the TormeTor check.
                if (userProfileModel != null && userProfileModel.Guest == false && userProfileModel.Email?.StartsWith("guest_") == false)
                {
                    var tormeTorFeature = await featuresConfigurationService.GetFeatureAsync<TormeTorFeatureModel>();
                    var supportedCountryCodes = tormeTorFeature?.CountryCodes?.ToListOfStrings();
                    // && binds tighter than ||, so internal users always qualify. Anyone else
                    // needs a country code in the configured list. With no TormeTor feature,
                    // supportedCountryCodes is null and only internal users qualify.
                    IsTormeTorAvailable = UserHelper.IsInternalUser(userProfileModel.Email) || supportedCountryCodes != null && supportedCountryCodes.Contains(userProfileModel.CountryCode);
                    if (IsTormeTorAvailable)
                    {
                        // Started on the thread pool right away. It sets
                        // RuleIdsWhereTormeTorIsAvailable and then updates the profile.
                        var initializeTormeTorStoresTask = Task.Run(InitializeTormeTorStoresMapping);
                        // When called with the cache allowed, the store mapping finishes in the
                        // background. RuleIdsWhereTormeTorIsAvailable may still be null when this
                        // method returns.
                        if (!useCache)
                        {
                            await initializeTormeTorStoresTask;
                        }
                    }
                }
            }
        }

        public Task<DataResponseWrapper<BaseResponseModel>> SendVerificationPaypalEmail()
        {
            return _cashbackAPIService.SendVerificationPaypalEmail();
        }

        public Task<DataResponseWrapper<PayPalConnectResponse>> ConnectWithPayPalAsync(string code)
        {
            return _cashbackAPIService.ConnectWithPayPalAsync(code);
        }
        public async Task<bool> UnsubscribePayPalAccountAsync()
        {
            var isUnsubscribSuccess = await _cashbackAPIService.UnsubscribePayPalAccountAsync();
            return isUnsubscribSuccess;
        }
        public async Task<(bool success, List<TransactionResponseModel>)> GetTransactionsAsync(string filterPeriod, int pageIndex = 1)
        {
            var response = await _cashbackAPIService.GetTransactionsAsync(filterPeriod, pageIndex);
            // Success needs both the transport flag and the payload's own IsSuccess. The list is
            // null when Data is null.
            return (response.Success && response.Data.IsSuccess, response.Data?.Data);
        }
        public async Task<(bool success, List<PayoutModel>)> GetPayoutsAsync(int pageIndex = 1)
        {
            var response = await _cashbackAPIService.GetPayoutsAsync(pageIndex);
            return (response.Success, response.Data);
        }
        public async Task<(bool success, List<CashbackClickModel>)> GetClicksAsync(string filterPeriod, int pageIndex = 1)
        {
            var response = await _cashbackAPIService.GetClicksAsync(filterPeriod, pageIndex);
            return (response.Success, response.Data);
        }
        public async Task<ErrorsModel> WithdrawAsync()
        {            
            return await _cashbackAPIService.WithdrawAsync();
        }

        public async Task<WalletDataResponse> GetWalletDataAsync()
        {
            var response = await _cashbackAPIService.GetWalletDataAsync();
            // Unwraps two layers. Null means either layer was missing.
            return response.Data?.Data;
        }
        public async Task<BaseResponseModel<bool>> JoinWaitList(string firstName, string lastName, string email, int planId)
        {
            var joinWaitListResponse = await _cashbackAPIService.JoinWaitListAsync(planId,
                           new JoinWaitListUserRequestModel { FirstName = firstName, LastName = lastName, Email = email });

            // Null when the API call itself returns no wrapper.
            return joinWaitListResponse?.Data;
        }
        public async Task<BaseResponseModel<List<PrelaunchPlanResponseModel>>> GetPreLaunchPlansAsync()
        {
            // The first call fetches. A response carrying Errors is stored but fetched again on
            // the next call. An error-free response is reused until Invalidate.
            if (_cachedPrelaunchPlans == null || _cachedPrelaunchPlans.Errors is not null)
            {
                var response = await _cashbackAPIService.GetPreLaunchPlansAsync();
                // If the wrapper has no Data, this stores null, so the next call fetches again.
                _cachedPrelaunchPlans = response.Data;
            }

            return _cachedPrelaunchPlans;
        }

        /// <summary>
        /// Resets every flag and cached value this service holds. InitializeAsync must run again
        /// before the flags are meaningful.
        /// </summary>
        public void Invalidate()
        {
            _cachedPrelaunchPlans = null;
            IsPlusPreLaunchAvailable = false;
            IsTormeTorAvailable = false;
            RuleIdsWhereTormeTorIsAvailable = null;
        }

        private async Task InitializeTormeTorStoresMapping()
        {
            var supportedStoresService = DependencyService.Container.Resolve<TormeTorStoresService>();
            var supportedStores = await supportedStoresService.GetSupportedStoresAsync();
            // Null when the store service returns null. An empty list means no store rule
            // qualifies.
            RuleIdsWhereTormeTorIsAvailable = supportedStores?.Select(x => x.RuleId).ToList();
            await MarkUserAsEligibleForTormeTorAsync();
        }

        private async Task MarkUserAsEligibleForTormeTorAsync()
        {
            var userProfile = await UserProfileManager.GetUserProfileAsync(true);
            // Only an explicit false is changed. A missing AccountOptionAttributes or an existing
            // true leaves the profile alone, so no update is sent when nothing would change.
            if (userProfile is not null &&
                userProfile.AccountOptionAttributes?.IsTormeTorAvailable == false)
            {
                userProfile.AccountOptionAttributes.IsTormeTorAvailable = true;
                await UserProfileManager.UpdateUserProfileAsync(userProfile);
            }
        }
    }
}
