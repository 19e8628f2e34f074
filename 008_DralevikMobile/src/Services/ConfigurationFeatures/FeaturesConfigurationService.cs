/*
 * Supplies typed feature settings, either from a remote user-features payload or from rules
 * computed on the device. Remote features are fetched through the configuration API and cached as
 * JSON, with a timestamp, on the first settings record. Reads reuse that cache for up to an hour
 * and fetch again after that. Each remote model type is tied to a payload key, and the entry under
 * that key is parsed into that type. Types missing from the remote map are looked up in a map of
 * local services that derive their value from the user id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures;
using Dralevik.Mobile.Models.ResponseModels.Configuration;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;
using Xamarin.Essentials;

namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    public class FeaturesConfigurationService
    {
        /// <summary>
        /// Cache lifetime in hours. It is added to LastConfigurationUpdate before comparing with
        /// the current local time.
        /// </summary>
        private const int CACHE_TIMEOUT = 1;

        private readonly ConfigurationAPIService _configurationAPIService;
        private readonly ISettingsRepository _settingsRepository;
        /// <summary>
        /// Maps each model type to its payload key. The generic GetFeatureAsync treats any type
        /// absent here as a local feature.
        /// </summary>
        private readonly Dictionary<Type, string> _featuresKeys= new Dictionary<Type, string>()
        {
            { typeof(ExperienceFeedbackFeatureModel), "experience-feedback" },
            { typeof(AdConfigFeatureModel), "ad-config-preference" },
            { typeof(CurrencyFeatureModel), "currency-preference" },
            { typeof(DaysBetweenPayoutsFeatureModel), "days-between-payouts" },
            { typeof(CashbackFAQFeatureModel), "cashback-faq" },
            { typeof(CashbackConnectWithPaypalFeatureModel), "cashback-connect-with-paypal" },
            { typeof(CashbackManualWithdrawFeatureModel), "cashback-manual-withdraw" },
            { typeof(BrowserFeatureModel), "web-browser-redirection" },
            { typeof(MobileAutomatedCoupons), "mobile-automated-coupons" },
            { typeof(PlusPreLaunchFeatureModel), "plus-pre-launch" },
            { typeof(HowToEnableModel), "how-to-enable" },
            { typeof(GuestLimitationFeatureModel), "guest-limitations" },
            { typeof(TormeTorFeatureModel), "super-tormetor" },
            { typeof(SyravoChatFeatureModel), "syravo-chat" },
            { typeof(BlackFridayFeatureModel), "black-friday" },
            { typeof(HolidayFeatureModel), "holiday-2021" },
            { typeof(ProductFeatureModel), "product-modal-mobile" }
        };

        /// <summary>
        /// Maps each model type to a service that computes the feature on the device. Each service
        /// instance is created once per configuration service.
        /// </summary>
        private readonly Dictionary<Type, LocalFeatureService> _localFeaturesKeys = new Dictionary<Type, LocalFeatureService>()
        {
            { typeof(SeeMoreButtonFeatureModel), new SeeMoreButtonLocalFeatureService() },
            { typeof(LocalFeatures.Models.GetStartedFeatureModel), new GetStartedFeatureService() }
        };

        public FeaturesConfigurationService(
            ConfigurationAPIService configurationAPIService,
            ISettingsRepository settingsRepository)
        {
            _configurationAPIService = configurationAPIService;
            _settingsRepository = settingsRepository;
        }

        /// <summary>
        /// Forces a fetch, which also refreshes the cache, and reports whether the API returned
        /// feature data.
        /// </summary>
        public async Task<bool> LoadFeaturesAsync()
        {
            var configurationFeatures = await LoadConfigurationFeaturesAsync();
            return configurationFeatures != null;
        }

        /// <summary>
        /// The remote mapping is checked before the local one. A type in neither map makes the
        /// dictionary indexer throw KeyNotFoundException. A value of another type comes back as
        /// null through the as cast.
        /// </summary>
        public async Task<T> GetFeatureAsync<T>() where T : class
        {
            if (_featuresKeys.ContainsKey(typeof(T)))
            {
                var feature = await GetFeatureAsync(typeof(T));
                return feature as T;
            }
            var service = _localFeaturesKeys[typeof(T)];
            return service.GetFeature() as T;
        }

        public async Task<object> GetFeatureAsync(Type type)
        {
            // Without a settings record there is nowhere to cache, so nothing is fetched and null
            // is returned.
            var entityModel = await _settingsRepository.FirstAsync();
            if (entityModel == null)
            {
                return null;
            }

            // Fetches again when nothing is cached or the cache is past its hour. Example: updated
            // at 10:30 and read at 11:31 gives 11:30 < 11:31, so a new fetch runs; a read at 11:20
            // uses the cache. A failed refetch gives null here rather than the older cached JSON.
            var configurationFeatures =
                entityModel.SerializedUserFeatures == null ||
                entityModel.LastConfigurationUpdate.AddHours(CACHE_TIMEOUT) < DateTime.Now
                    ? await LoadConfigurationFeaturesAsync()
                    : JsonConvert.DeserializeObject<FeaturesResponseModel>(entityModel.SerializedUserFeatures);
            
            // The result is null when the payload is missing, the type has no remote key, or the
            // payload lacks that key.
            if (configurationFeatures != null && _featuresKeys.ContainsKey(type) && configurationFeatures.ContainsKey(_featuresKeys[type]))
            {
                try
                {
                    // The entry is turned back into text and parsed into the requested type.
                    // Malformed or mismatched content is logged below and null is returned.
                    return JsonConvert.DeserializeObject(configurationFeatures[_featuresKeys[type]].ToString(), type);
                }
                catch (Exception e)
                {
                    AnalyticsService.TrackException(e, "GetFeatureAsync", null);
                }
            }
            return null;
        }

        private async Task<FeaturesResponseModel> LoadConfigurationFeaturesAsync()
        {
            // Runs both the fetch and the cache write on a thread-pool thread.
            return await Task.Run(async() =>
            {
                var response = await _configurationAPIService.GetUserFeaturesAsync();
                var userFeatures = response?.Data;
                // Only non-null data replaces the cache and its timestamp. The data is still
                // returned when no settings record exists to store it.
                if (userFeatures != null)
                {
                    var entityModel = await _settingsRepository.FirstAsync();
                    if (entityModel != null)
                    {
                        entityModel.SerializedUserFeatures = JsonConvert.SerializeObject(userFeatures);
                        entityModel.LastConfigurationUpdate = DateTime.Now;
                        await _settingsRepository.UpdateAsync(entityModel);
                    }
                }

                return userFeatures;
            });
        }
    }
}
