/*
 * Supplies per-store rules, keeping them in a local repository keyed by host and refreshing them
 * after six hours. It also fetches the blocked store URL list once per instance. GetRuleModelAsync
 * looks up a stored rule by the URL's host. If that rule is missing or stale, it requests one from
 * the API and saves it back, inserting or updating, before returning the response. If the stored
 * rule is fresh, it is deserialized from its stored JSON instead.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Rules;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Services
{
    public class RuleService : IRuleService
    {
        private readonly RuleAPIService _ruleAPIService;
        private readonly IRulesRepository _rulesRepository;
        private readonly TimeSpan _ruleDataInvalidationPeriod = TimeSpan.FromHours(6);

        private BlockedStoreUrlsModel _blockedStoreUrlsCache;

        public RuleService(
            RuleAPIService ruleAPIService,
            IRulesRepository rulesRepository)
        {
            _ruleAPIService = ruleAPIService;
            _rulesRepository = rulesRepository;
        }

        public async Task<RuleResponseModel> GetRuleModelAsync(string url)
        {
            if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out Uri uri))
            {
                return null;
            }

            // A relative URL has no host, so the lookup then matches entries whose StoreUrl is
            // null.
            var host = uri.IsAbsoluteUri ? uri.Host : null;
            var ruleEntity = await _rulesRepository.FirstOrDefaultAsync(data => data.StoreUrl == host);

            // True here means a new request is needed.
            if (IsRuleValid(ruleEntity))
            {
                var responseWrapper = await _ruleAPIService.GetRuleModelAsync(url);

                // The save happens before the return. A null rule saves nothing and leaves the
                // stored entry as it was.
                await SaveRuleModelAsync(responseWrapper.Data?.Rule, ruleEntity);

                // When the API returns no data, a failure model carrying the wrapper's ErrorType
                // is returned.
                return responseWrapper.Data ?? new RuleResponseModel()
                {
                    Success = false,
                    ErrorType = responseWrapper.ErrorType
                };
            }

            return new RuleResponseModel()
            {
                Success = true,
                Rule = JsonConvert.DeserializeObject<RuleModel>(ruleEntity.Content)
            };
        }

        public async Task<BlockedStoreUrlsModel> GetBlockedStoreUrlsAsync()
        {
            // The result is kept for the lifetime of this instance. If the response has null Data,
            // the cache stays null and the next call fetches again.
            if (_blockedStoreUrlsCache == null)
            {
                var blockedStores = await _ruleAPIService.GetBlockedStoresAsync();
                _blockedStoreUrlsCache = blockedStores.Data;
            }

            return _blockedStoreUrlsCache;
        }

        /// <summary>
        /// Returns true when the entry is missing or older than the period. An entry updated 7
        /// hours ago gives 7h &gt; 6h, which is true, so the rule is refetched. One updated 5 hours
        /// ago gives false, so the stored copy is used.
        /// </summary>
        private bool IsRuleValid(RuleEntity ruleEntity)
        {
            if (ruleEntity != null)
            {
                return DateTime.Now.Subtract(ruleEntity.LastUpdated) > _ruleDataInvalidationPeriod;
            }
            return true;
        }

        private async Task SaveRuleModelAsync(RuleModel ruleModel, RuleEntity ruleEntity)
        {
            if (ruleModel != null)
            {
                var serializedModel = JsonConvert.SerializeObject(ruleModel);
                if (ruleEntity == null)
                {
                    if (Uri.TryCreate("https://" + ruleModel.Domain, UriKind.RelativeOrAbsolute, out Uri uri))
                    {
                        if (!string.IsNullOrEmpty(uri?.Host))
                        {
                            await _rulesRepository.CreateAsync(new RuleEntity()
                            {
                                StoreId = ruleModel.Id,
                                Content = serializedModel,
                                StoreUrl = uri.Host,
                                LastUpdated = DateTime.Now
                            });
                        }
                    }
                }
                else
                {
                    // The existing row is updated in place, so its StoreUrl and StoreId stay as
                    // they were.
                    ruleEntity.Content = serializedModel;
                    ruleEntity.LastUpdated = DateTime.Now;
                    await _rulesRepository.UpdateAsync(ruleEntity);
                }
            }
        }
    }
}
