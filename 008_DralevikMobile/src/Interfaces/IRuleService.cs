/*
 * Fetches a rule model for a URL, and the list of blocked store URLs.
 */
namespace Dralevik.Mobile.Interfaces
{
    using System.Threading.Tasks;
    using Models.ResponseModels.Rules;

    public interface IRuleService
    {
        Task<RuleResponseModel> GetRuleModelAsync(string url);
        Task<BlockedStoreUrlsModel> GetBlockedStoreUrlsAsync();
    }
}
