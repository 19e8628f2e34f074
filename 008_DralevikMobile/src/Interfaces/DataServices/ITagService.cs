/*
 * Tag data contract covering three kinds of call: single-tag reads and updates keyed by an int id,
 * paged filtered queries, and bulk actions over arrays of ids. The paged queries take a page
 * index, a TagFilterType, filter settings and search text, and the two tuple-returning ones pair
 * their response with a success flag. Single-tag updates return a Tag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Models.ResponseModels.Tags;

namespace Dralevik.Mobile.Interfaces.DataServices
{
    public interface ITagService
    {
        bool IsAnyItemsWereSaved { get; }

        Task InitializeAsync();

        void Invalidate();

        Task<bool> DeleteTagAsync(int tagId);
        
        Task<List<Tag>> GetAdvertisementsAsync(int tagsCount);
        
        Task<PriceEvolutionModel> GetPriceEvolutionModelAsync(int tagId);
        
        Task<List<SimilarTag>> GetSimilarTagsAsync(int tagId);
        
        /// <summary>
        /// The tuple's flag tells whether the request succeeded.
        /// </summary>
        Task<(BaseResponseModel<List<ExtendedTagResponseModel>> Response, bool IsSuccess)> GetTagsInSectionAsync(
            int pageIndex,
            TagFilterType filterType,
            FilterSettingsModel filterSettings,
            string searchText);

        /// <summary>
        /// Unlike GetTagsInSectionAsync, this also returns TagsMetaModel metadata and lets the
        /// caller set the page size, which is 20 by default.
        /// </summary>
        Task<(BaseResponseModelWithMeta<List<ExtendedTagResponseModel>, TagsMetaModel> Response, bool IsSuccess)> GetTagsByFilterTypeAsync(
            int pageIndex, 
            TagFilterType filterType, 
            FilterSettingsModel filterSettings,
            string searchText,
            int perPage = 20);

        /// <summary>
        /// checkSuccessStatus defaults to true, like the flag of the same name on IWebClient calls.
        /// </summary>
        Task<BaseResponseModel<ExtendedTagResponseModel>> GetTagByIdAsync(int tagId, bool checkSuccessStatus = true);

        Task<Tag> MarkTagAsFavoriteAsync(int tagId, bool isFavorite);

        Task<Tag> MarkTagAsFulfilledAsync(int tagId, bool isFulfilled);

        Task<ErrorModel> SetListsToTag(int tagId, List<int> selectedListIds);

        Task<Tag> UpdateNotificationsStateAsync(int tagId, bool preventNotifications);

        Task<Tag> UpdatePropertiesAsync(int tagId, TagPropertiesRequestModel propertiesUpdateModel);

        /// <summary>
        /// Returns counts per filter category, narrowed by search text and by list, retailer and
        /// brand selections.
        /// </summary>
        Task<BaseResponseModel<CategoriesCountResponseModel>> GetTagsFiltersCountAsync(string searchText, int[] listIds, int[] retailerIds, string[] brandNames);

        Task<bool> IsExistsTags();

        /// <summary>
        /// Bulk actions take arrays of tag ids and report overall success only as a bool.
        /// </summary>
        Task<bool> MuteTagsAsync(int[] tagIds);

        Task<bool> DeleteTagsAsync(int[] tagIds);

        Task<bool> AddToListsTagsAsync(int[] tagIds, int[] listIds);

        Task<bool> MarkTagsAsFulfilledAsync(int[] tagIds);
    }
}
