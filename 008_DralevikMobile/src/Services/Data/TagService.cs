/*
 * Fronts the tag and advertisement API services for the tag screens, mostly unwrapping each API
 * response into its data or a success flag. It also decides how many dashboard ads to mix into a
 * tag list. That decision uses an ad-config step that defaults to 6. InitializeAsync replaces the
 * step with the remote value when that value is at least 3 and below 20, and Invalidate restores
 * the default. GetAdvertisementsAsync reads the step, so it uses the default until InitializeAsync
 * has finished.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.ConfigurationFeatures;

namespace Dralevik.Mobile.Services.Data
{
    public class TagService : ITagService
    {
        /// <summary>
        /// Reset to false by Invalidate, together with the ad step.
        /// </summary>
        public bool IsAnyItemsWereSaved { get; private set; }

        private readonly TagAPIService _tagAPIService;
        private readonly AdvertisementAPIService _advertisementAPIService;
        private readonly FeaturesConfigurationService _featuresConfigurationService;
        /// <summary>
        /// Dashboard ad type as a string, computed once in the constructor and passed on every ad
        /// request.
        /// </summary>
        private readonly string _dashboardAdvertisementTypeString;

        private bool _useSlowConnectionPopup;
        /// <summary>
        /// The ad config in use; its Step sets roughly how many tags go with each ad. It is
        /// assigned in the constructor and only ever replaced by a non-null model, so
        /// GetAdvertisementsAsync can read Step without a null check.
        /// </summary>
        private AdConfigFeatureModel _configurationFeatureModel;

        public TagService(
            TagAPIService tagAPIService,
            AdvertisementAPIService advertisementAPIService,
            FeaturesConfigurationService featuresConfigurationService)
        {
            _tagAPIService = tagAPIService;
            _advertisementAPIService = advertisementAPIService;
            _featuresConfigurationService = featuresConfigurationService;
            _dashboardAdvertisementTypeString = AdvertisementType.Dashboard.GetMemberValue();
            _useSlowConnectionPopup = true;
            SetDefaultConfigValue();
        }

        /// <summary>
        /// Fetches the remote ad config and adopts it only when Step is at least 3 and below 20. A
        /// missing feature, a failed fetch or an out-of-range step keeps the current value. For
        /// example, a Step of 25 is ignored and 6 stays.
        /// </summary>
        public async Task InitializeAsync()
        {
            if (await _featuresConfigurationService
                    .GetFeatureAsync<AdConfigFeatureModel>() is AdConfigFeatureModel configurationFeatureModel
                && 3 <= configurationFeatureModel.Step
                && configurationFeatureModel.Step < 20)
            {
                _configurationFeatureModel = configurationFeatureModel;
            }
        }

        /// <summary>
        /// Clears the saved-items flag and restores the default step of 6, discarding any config
        /// adopted by InitializeAsync until that method runs again.
        /// </summary>
        public void Invalidate()
        {
            IsAnyItemsWereSaved = false;
            SetDefaultConfigValue();
        }

        /// <summary>
        /// Requests one page of 20 tags using the list, retailer and brand selections from
        /// filterSettings, which must not be null. Success means the wrapper reported no error
        /// type, whether or not Data is null.
        /// </summary>
        public async Task<(BaseResponseModel<List<ExtendedTagResponseModel>> Response, bool IsSuccess)> GetTagsInSectionAsync(int pageIndex, TagFilterType filterType, FilterSettingsModel filterSettings, string searchText)
        {
            var response = await _tagAPIService.GetTagsInSectionAsync(pageIndex, filterType, filterSettings.ListIds,
                filterSettings.RetailerIds, filterSettings.BrandNames, searchText, 20);
            return (response.Data, response.ErrorType == WebClients.ResponseWrappers.ResponseErrorType.None);
        }

        /// <summary>
        /// Works like GetTagsInSectionAsync but calls the filter-type endpoint, returns meta
        /// alongside the tags and lets the caller set the page size, which defaults to 20.
        /// </summary>
        public async Task<(BaseResponseModelWithMeta<List<ExtendedTagResponseModel>, TagsMetaModel> Response, bool IsSuccess)> GetTagsByFilterTypeAsync(int pageIndex, TagFilterType filterType, FilterSettingsModel filterSettings, string searchText, int perPage = 20)
        {
            var response = await _tagAPIService.GetTagsByFilterTypeAsync(pageIndex, filterType, filterSettings.ListIds,
                filterSettings.RetailerIds, filterSettings.BrandNames, searchText, perPage);
            return (response.Data, response.ErrorType == WebClients.ResponseWrappers.ResponseErrorType.None);
        }

        public async Task<List<SimilarTag>> GetSimilarTagsAsync(int tagId)
        {
            var response = await _tagAPIService.GetSimilarTagsAsync(tagId);
            return response.Data;
        }

        public async Task<ErrorModel> SetListsToTag(int tagId, List<int> selectedListIds)
        {
            var response = await _tagAPIService.SetListsToTag(tagId, selectedListIds);
            // Returns null when the API yields no response object at all, as well as when the
            // response carries no data.
            return response?.Data;
        }

        public async Task<Tag> MarkTagAsFavoriteAsync(int tagId, bool isFavorite)
        {
            var response = await _tagAPIService.MarkTagAsFavoriteAsync(tagId, isFavorite);
            return response.Data;
        }

        public async Task<Tag> MarkTagAsFulfilledAsync(int tagId, bool isFulfilled)
        {
            var response = await _tagAPIService.MarkTagAsFulfilledAsync(tagId, isFulfilled);
            return response.Data;
        }

        public async Task<Tag> UpdateNotificationsStateAsync(int tagId, bool preventNotifications)
        {
            var response = await _tagAPIService.UpdateNotificationsStateAsync(tagId, preventNotifications);
            return response.Data;
        }

        /// <summary>
        /// Reports the wrapper's Success flag rather than any returned data; the batch methods
        /// below do the same.
        /// </summary>
        public async Task<bool> DeleteTagAsync(int tagId)
        {
            var response = await _tagAPIService.DeleteTagAsync(tagId);
            return response.Success;
        }

        public async Task<Tag> UpdatePropertiesAsync(int tagId, TagPropertiesRequestModel propertiesUpdateModel)
        {
            var response = await _tagAPIService.UpdatePropertiesAsync(tagId, propertiesUpdateModel);
            return response.Data;
        }

        public async Task<PriceEvolutionModel> GetPriceEvolutionModelAsync(int tagId)
        {
            var response = await _tagAPIService.GetPriceEvolutionAsync(tagId);
            return response.Data;
        }

        /// <summary>
        /// Builds advertisement tags to mix into a list of tagsCount tags, at about one ad per Step
        /// tags. An unsuccessful response or null data yields an empty list.
        /// </summary>
        public async Task<List<Tag>> GetAdvertisementsAsync(int tagsCount)
        {
            var tags = new List<Tag>();

            // Any positive count below Step still gets one ad; otherwise integer division decides.
            // With Step 6, 4 tags give 1 ad, 20 tags give 3 ads, and 0 tags give 0, so no request
            // is sent.
            var count = 0 < tagsCount && tagsCount < _configurationFeatureModel.Step ? 1 : tagsCount / _configurationFeatureModel.Step;

            if (count > 0)
            {
                var response = await _advertisementAPIService.GetAdvertisementsAsync(_dashboardAdvertisementTypeString, count);
                if (response.Success && response.Data != null)
                {
                    // Each advertisement becomes a Tag flagged IsAdvertisement. It carries the
                    // ad's list and grid dashboard images, dashboard redirect link, popup image
                    // and link, and stake.
                    tags.AddRange(response.Data.Select(advertisement => new Tag
                    {
                        Id = advertisement.Id,
                        RuleName = advertisement.RuleName,
                        ListImageUrl = advertisement.ListDashboardImageUrl,
                        GridImageUrl = advertisement.GridDashboardImageUrl,
                        DashboardRedirectUrl = advertisement.DashboardRedirectUrl,
                        PopupImageUrl = advertisement.PopupImageUrl,
                        PopupRedirectUrl = advertisement.PopupRedirectUrl,
                        Stake = advertisement.Stake,
                        IsAdvertisement = true
                    }));
                }
            }

            return tags;
        }

        public async Task<BaseResponseModel<CategoriesCountResponseModel>> GetTagsFiltersCountAsync(string searchText, int[] listIds, int[] retailerIds, string[] brandNames)
        {
            var response = await _tagAPIService.GetTagsFiltersCountAsync(searchText, listIds, retailerIds, brandNames);
            return response.Data;
        }

        public async Task<BaseResponseModel<ExtendedTagResponseModel>> GetTagByIdAsync(int tagId, bool checkSuccessStatus = true)
        {
            var response = await _tagAPIService.GetTagByIdAsync(tagId, checkSuccessStatus);
            return response.Data;
        }

        /// <summary>
        /// Checks whether any saved tag exists by asking for page 1 of the LastSaved section with
        /// no filters, an empty search and a page size of 1. Null response data or a null list
        /// counts as no tags and returns false.
        /// </summary>
        public async Task<bool> IsExistsTags()
        {
            var response = await _tagAPIService.GetTagsInSectionAsync(1, TagFilterType.LastSaved, new int[0], new int[0], new string[0], string.Empty, 1);
            return response.Data?.Data?.Any() ?? default;
        }

        public async Task<bool> MuteTagsAsync(int[] tagIds)
        {
            var response = await _tagAPIService.MuteTagsAsync(tagIds);
            return response.Success;
        }

        public async Task<bool> DeleteTagsAsync(int[] tagIds)
        {
            var response = await _tagAPIService.DeleteTagsAsync(tagIds);
            return response.Success;
        }

        public async Task<bool> MarkTagsAsFulfilledAsync(int[] tagIds)
        {
            var response = await _tagAPIService.MarkTagsAsFulfilledAsync(tagIds);
            return response.Success;
        }

        public async Task<bool> AddToListsTagsAsync(int[] tagIds, int[] listIds)
        {
            var response = await _tagAPIService.AddToListTagsAsync(tagIds, listIds);
            return response.Success;
        }

        /// <summary>
        /// Default ad config of one ad per 6 tags, applied at construction and by Invalidate.
        /// </summary>
        private void SetDefaultConfigValue()
        {
            _configurationFeatureModel = new AdConfigFeatureModel
            {
                Step = 6
            };
        }
    }
}
