using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Configuration;
using Dralevik.Mobile.Services.API;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// App version and feature switches over ConfigurationAPIService. Features are kept after the
    /// first successful read until a forced update reads them again.
    /// </summary>
    public class ConfigurationService : IConfigurationService
    {
        private readonly ConfigurationAPIService _configurationAPIService;

        private FeaturesResponseModel _userFeatures;

        public ConfigurationService(ConfigurationAPIService configurationAPIService)
        {
            _configurationAPIService = configurationAPIService;
        }

        /// <summary>
        /// Null when the version could not be read.
        /// </summary>
        public async Task<AppVersionResponseModel> GetLastAppVersion()
        {
            var response = await _configurationAPIService.GetLastAppVersionAsync();
            return response != null && response.Success ? response.Data : null;
        }

        /// <summary>
        /// A failed read gives null and keeps the features read before.
        /// </summary>
        public async Task<FeaturesResponseModel> GetUserFeatures(bool forceUpdate = false)
        {
            if (_userFeatures != null && !forceUpdate)
            {
                return _userFeatures;
            }

            var response = await _configurationAPIService.GetUserFeaturesAsync();
            if (response != null && response.Success && response.Data != null)
            {
                _userFeatures = response.Data;
                return _userFeatures;
            }

            return null;
        }
    }
}
