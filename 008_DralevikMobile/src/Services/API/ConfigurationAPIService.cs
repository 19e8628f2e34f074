/*
 * Reads configuration from the backend through IWebClient: the mobile feature set, the latest app
 * version and a health check. Each method issues one GET and returns the client's wrapper without
 * checking it. The class keeps no state beyond the client.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Configuration;

using System.Threading.Tasks;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class ConfigurationAPIService
    {
        #region FIELDS

        private const string USER_FEATURES_PATH   = "v2/configuration/mobile/features";
        private const string HEALTH_CHECK_PATH    = "v2/health_check";
        /// <summary>
        /// The version endpoint sits under v3, while the features and health check endpoints sit
        /// under v2.
        /// </summary>
        private const string LAST_MOBILE_VERSION_PATH = "v3/configuration/mobile/version";

        private readonly IWebClient _webClient;

        #endregion

        public ConfigurationAPIService(IWebClient webClient)
        {
            _webClient = webClient;
        }

        public async Task<DataResponseWrapper<FeaturesResponseModel>> GetUserFeaturesAsync()
        {
            var data = await _webClient.GetAsync<FeaturesResponseModel>(USER_FEATURES_PATH);

            return data;
        }

        public async Task<DataResponseWrapper<AppVersionResponseModel>> GetLastAppVersionAsync()
        {
            var data = await _webClient.GetAsync<AppVersionResponseModel>(LAST_MOBILE_VERSION_PATH);

            return data;
        }

        public Task<DataResponseWrapper<HealthCheckResponseModel>> GetHealthCheckAsync()
        {
            // Returns the client's task directly instead of awaiting it; callers get the same
            // wrapper as from the awaited forms above.
            return _webClient.GetAsync<HealthCheckResponseModel>(HEALTH_CHECK_PATH);
        }
    }
}
