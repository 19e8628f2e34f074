/*
 * Fetches the latest app version and the user's feature set; forceUpdate defaults to false.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Models.ResponseModels.Configuration;

namespace Dralevik.Mobile.Interfaces
{
    public interface IConfigurationService
    {
        Task<AppVersionResponseModel> GetLastAppVersion();
        Task<FeaturesResponseModel> GetUserFeatures(bool forceUpdate = false);
    }
}
