/*
 * Wraps the backend's tag endpoints around an IWebClient: each public method picks a path
 * constant, puts a tag id into it or builds a query string or body, and hands back the web
 * client's task and response wrapper. The three list and count methods build their filters the
 * same way: list, retailer and brand ids become comma-joined filter keys, and search text is added
 * only when non-empty. Single-tag updates send a PUT to the v2 tag path with a small body, while
 * most bulk actions send the ids under a "tags" key to v3 bulk paths. The class holds no state
 * beyond the injected client.
 */
using Newtonsoft.Json.Linq;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Models.ResponseModels.Reviews;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

namespace Dralevik.Mobile.Services.API
{
    public class TagAPIService
    {
        /// <summary>
        /// Templates containing {0} take a tag id through FormatWith; the others are used as they
        /// stand.
        /// </summary>
        const string MY_ITEMS_PATH = "v3/my/items";
        const string TAG_PATH = "v3/my/items/{0}";
        const string TAGS_FILTERS_COUNT_PATH = "v3/my/items/count_by_filter";
        const string TAG_PRICE_EVOLUTION_PATH = "v2/shop/tags/{0}/price_evolution";

        const string V2_TAG_PATH = "v2/tags/{0}";
        const string V2_TAG_REVIEWS_PATH = "v2/tags/{0}/reviews";
        const string V2_SIMILAR_TAGS_PATH = "v2/shop/tags/{0}/similar_tags";

        /// <summary>
        /// Same string as TAG_PATH; GetTagByIdAsync uses this one and DeleteTagAsync uses the
        /// other.
        /// </summary>
        const string V3_TAG_PATH = "v3/my/items/{0}";
        const string V3_TAGS_PATH = "v3/tags";
        const string V3_CREATE_FROM_URL_PATH = "v3/tags/create_from_url";
        const string SET_LISTS_TO_TAG_PATH = "v2/tags/{0}/set_lists";
        const string SET_LISTS_TO_TAGS_PATH = "v3/tags/bulk/add_to_lists";
        const string FULFILL_TAGS_PATH = "v3/tags/bulk/fulfill";
        const string MUTE_TAGS_PATH = "v3/tags/bulk/mute";
        const string DELETE_TAGS_PATH = "v3/tags/bulk/delete";
        readonly IWebClient _webClient;

        public TagAPIService(IWebClient webClient)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// Loads one page of items but never adds price sorting, so sort filter types such as
        /// LowToHigh add no parameter here. listIds, retailerIds and brandNames must be non-null
        /// because Any() is called on each; an empty array adds no filter.
        /// </summary>
        public async Task<DataResponseWrapper<BaseResponseModel<List<ExtendedTagResponseModel>>>> GetTagsInSectionAsync(
            int pageIndex,
            TagFilterType filterType,
            int[] listIds,
            int[] retailerIds,
            string[] brandNames,
            string searchText,
            int perPage)
        {
            // ParseQueryString on an empty string gives an empty collection whose ToString writes
            // a URL-encoded query, so bracketed keys and search text are escaped when appended to
            // the path.
            var nameValueCollection = HttpUtility.ParseQueryString(string.Empty);
            nameValueCollection["page"] = pageIndex.ToString();
            nameValueCollection["per_page"] = perPage.ToString();

            // Only these four filter types map to a boolean flag, written as filter[<member
            // value>]=true; every other type adds nothing in this method.
            if (new TagFilterType[]
            {
                TagFilterType.OnSale,
                TagFilterType.BackInStock,
                TagFilterType.LowInStock,
                TagFilterType.Favorites
            }.Contains(filterType))
            {
                nameValueCollection[$"filter[{filterType.GetMemberValue()}]"] = "true";
            }

            if (listIds.Any())
            {
                // Ids go out as one comma-joined value, e.g. {3, 7} gives filter[lists]=3,7 before
                // encoding.
                nameValueCollection["filter[lists]"] = string.Join(",", listIds);
            }

            if (retailerIds.Any())
            {
                nameValueCollection["filter[retailers]"] = string.Join(",", retailerIds);
            }

            if (brandNames.Any())
            {
                nameValueCollection["filter[brands]"] = string.Join(",", brandNames);
            }

            // Null or empty search text is skipped, so no filter[search] key is sent.
            if (!string.IsNullOrEmpty(searchText))
            {
                nameValueCollection["filter[search]"] = searchText;
            }

            var response = await _webClient.GetAsync<BaseResponseModel<List<ExtendedTagResponseModel>>>($"{MY_ITEMS_PATH}?{nameValueCollection}");

            return response;
        }

        /// <summary>
        /// Builds the same query as GetTagsInSectionAsync plus price sorting, and the response type
        /// also carries a TagsMetaModel section. perPage defaults to 20.
        /// </summary>
        public Task<DataResponseWrapper<BaseResponseModelWithMeta<List<ExtendedTagResponseModel>, TagsMetaModel>>> GetTagsByFilterTypeAsync(int pageIndex,
            TagFilterType filterType,
            int[] listIds,
            int[] retailerIds,
            string[] brandNames,
            string searchText,
            int perPage = 20)
        {
            var nameValueCollection = HttpUtility.ParseQueryString(string.Empty);
            nameValueCollection["page"] = pageIndex.ToString();
            nameValueCollection["per_page"] = perPage.ToString();

            if (new TagFilterType[]
            {
                TagFilterType.OnSale,
                TagFilterType.BackInStock,
                TagFilterType.LowInStock,
                TagFilterType.Favorites
            }.Contains(filterType))
            {
                nameValueCollection[$"filter[{filterType.GetMemberValue()}]"] = "true";
            }
            else if (filterType != TagFilterType.NoFilter)
            {
                nameValueCollection["sort_by"] = SortByTagsType.Price.GetMemberValue();
                // LowToHigh sorts ascending; HighToLow and any other sort type fall back to
                // descending.
                nameValueCollection["sort_order"] = filterType switch
                {
                    TagFilterType.LowToHigh => SortOrderType.Asc.GetMemberValue(),
                    TagFilterType.HighToLow => SortOrderType.Desc.GetMemberValue(),
                    _ => SortOrderType.Desc.GetMemberValue()
                };
            }

            if (listIds.Any())
            {
                nameValueCollection["filter[lists]"] = string.Join(",", listIds);
            }

            if (retailerIds.Any())
            {
                nameValueCollection["filter[retailers]"] = string.Join(",", retailerIds);
            }

            if (brandNames.Any())
            {
                nameValueCollection["filter[brands]"] = string.Join(",", brandNames);
            }

            if (!string.IsNullOrEmpty(searchText))
            {
                nameValueCollection["filter[search]"] = searchText;
            }

            return _webClient.GetAsync<BaseResponseModelWithMeta<List<ExtendedTagResponseModel>, TagsMetaModel>>($"{MY_ITEMS_PATH}?{nameValueCollection}");
        }

        /// <summary>
        /// Removes one item through the v3 my/items path, while the bulk DeleteTagsAsync uses a
        /// different endpoint.
        /// </summary>
        public async Task<BaseResponseWrapper> DeleteTagAsync(int tagId)
        {
            var response = await _webClient.DeleteAsync($"{TAG_PATH.FormatWith(tagId)}");
            return response;
        }

        /// <summary>
        /// Reads the v2 tag resource as a ShortTagResponseModel; GetTagByIdAsync reads the v3 item
        /// as an extended model instead.
        /// </summary>
        public async Task<DataResponseWrapper<ShortTagResponseModel>> GetTagAsync(int tagId)
        {
            var response = await _webClient.GetAsync<ShortTagResponseModel>(V2_TAG_PATH.FormatWith(tagId));
            return response;
        }

        /// <summary>
        /// checkSuccessStatus is passed straight to the client's GetAsync.
        /// </summary>
        public async Task<DataResponseWrapper<BaseResponseModel<ExtendedTagResponseModel>>> GetTagByIdAsync(int tagId, bool checkSuccessStatus)
        {
            var response = await _webClient.GetAsync<BaseResponseModel<ExtendedTagResponseModel>>(V3_TAG_PATH.FormatWith(tagId), checkSuccessStatus);
            return response;
        }

        /// <summary>
        /// The body key is the Favorites member value, the same string used as the favourites
        /// filter name, so the PUT sets that field to isFavorite.
        /// </summary>
        public async Task<DataResponseWrapper<Tag>> MarkTagAsFavoriteAsync(int tagId, bool isFavorite)
        {
            var body = new Dictionary<string, bool>
            {
                { TagFilterType.Favorites.GetMemberValue(), isFavorite }
            };
            var response = await _webClient.PutAsync<Tag, Dictionary<string, bool>>(V2_TAG_PATH.FormatWith(tagId), body);
            return response;
        }

        /// <summary>
        /// Shares the v2 tag PUT with the other single-tag updates; only the one-field body
        /// differs.
        /// </summary>
        public async Task<DataResponseWrapper<Tag>> MarkTagAsFulfilledAsync(int tagId, bool isFulfilled)
        {
            var body = new Dictionary<string, bool>
            {
                { "fulfilled", isFulfilled }
            };
            var response = await _webClient.PutAsync<Tag, Dictionary<string, bool>>(V2_TAG_PATH.FormatWith(tagId), body);
            return response;
        }

        public async Task<DataResponseWrapper<JObject>> AddToListTagsAsync(int[] tagIds, int[] selectedListIds)
        {
            var response = await _webClient.PutAsync<JObject, TagsListsModel>(SET_LISTS_TO_TAGS_PATH, new TagsListsModel
            {
                TagIds = tagIds,
                ListIds = selectedListIds
            });
            return response;
        }

        /// <summary>
        /// The body serializes as {"tags": [ids]}, e.g. {1, 2} gives {"tags":[1,2]}; MuteTagsAsync
        /// and DeleteTagsAsync use the same shape.
        /// </summary>
        public async Task<DataResponseWrapper<JObject>> MarkTagsAsFulfilledAsync(int[] tagIds)
        {
            var body = new Dictionary<string, int[]>
            {
                {"tags", tagIds }
            };
            var response = await _webClient.PutAsync<JObject, Dictionary<string, int[]>>(FULFILL_TAGS_PATH, body);
            return response;
        }

        public async Task<DataResponseWrapper<JObject>> DeleteTagsAsync(int[] tagIds)
        {
            var body = new Dictionary<string, int[]>
            {
                {"tags", tagIds }
            };
            // Uses the DeleteAsync overload that carries a request body, since the ids travel in
            // the body rather than the path.
            var response = await _webClient.DeleteAsync<JObject, Dictionary<string, int[]>> (DELETE_TAGS_PATH, body);
            return response;
        }

        public async Task<DataResponseWrapper<JObject>> MuteTagsAsync(int[] tagIds)
        {
            var body = new Dictionary<string, int[]>
            {
                {"tags", tagIds }
            };
            var response = await _webClient.PutAsync<JObject, Dictionary<string, int[]>>(MUTE_TAGS_PATH, body);
            return response;
        }

        public async Task<DataResponseWrapper<Tag>> UpdateNotificationsStateAsync(int tagId, bool preventNotifications)
        {
            var body = new Dictionary<string, bool>
            {
                { "prevent_notifications", preventNotifications }
            };
            var response = await _webClient.PutAsync<Tag, Dictionary<string, bool>>(V2_TAG_PATH.FormatWith(tagId), body);
            return response;
        }

        public async Task<DataResponseWrapper<Tag>> UpdatePropertiesAsync(int tagId, TagPropertiesRequestModel properties)
        {
            var response = await _webClient.PutAsync<Tag, TagPropertiesRequestModel>(V2_TAG_PATH.FormatWith(tagId), properties);
            return response;
        }

        public Task<DataResponseWrapper<PriceEvolutionModel>> GetPriceEvolutionAsync(int tagId)
        {
            return _webClient.GetAsync<PriceEvolutionModel>(TAG_PRICE_EVOLUTION_PATH.FormatWith(tagId));
        }

        public async Task<DataResponseWrapper<ReviewsResponseModel>> GetTagReviewsAsync(int tagId)
        {
            var response = await _webClient.GetAsync<ReviewsResponseModel>(V2_TAG_REVIEWS_PATH.FormatWith(tagId));
            return response;
        }

        public async Task<DataResponseWrapper<SimilarTagsResponseModel>> GetSimilarTagsAsync(int tagId)
        {
            var response = await _webClient.GetAsync<SimilarTagsResponseModel>(V2_SIMILAR_TAGS_PATH.FormatWith(tagId));
            return response;
        }

        public async Task<DataResponseWrapper<CreateTagFromUrlResponseModel>> CreateTagFromUrlAsync(CreateTagFromUrlRequestModel body)
        {
            var response = await _webClient.PostAsync<CreateTagFromUrlResponseModel, CreateTagFromUrlRequestModel>(V3_CREATE_FROM_URL_PATH, body);
            return response;
        }

        /// <summary>
        /// Sends a POST to the v2 set_lists path, whereas the bulk AddToListTagsAsync sends a PUT;
        /// the reply is parsed as an ErrorModel.
        /// </summary>
        public async Task<DataResponseWrapper<ErrorModel>> SetListsToTag(int tagId, List<int> listsIds)
        {
            var response = await _webClient.PostAsync<ErrorModel, TagListsModel>(SET_LISTS_TO_TAG_PATH.FormatWith(tagId), new TagListsModel
            {
                ListIds = listsIds
            });

            return response;
        }

        /// <summary>
        /// Asks for counts for favourites, on sale, back in stock and low in stock under the same
        /// list, retailer, brand and search filters the list methods use.
        /// </summary>
        public Task<DataResponseWrapper<BaseResponseModel<CategoriesCountResponseModel>>> GetTagsFiltersCountAsync(string searchText, int[] listIds, int[] retailerIds, string[] brandNames)
        {
            var nameValueCollection = HttpUtility.ParseQueryString(string.Empty);

            // Each count key is added with a null value, so only its name is carried.
            nameValueCollection.Add("count[" + TagFilterType.Favorites.GetMemberValue() + "]", null);
            nameValueCollection.Add("count[" + TagFilterType.OnSale.GetMemberValue() + "]", null);
            nameValueCollection.Add("count[" + TagFilterType.BackInStock.GetMemberValue() + "]", null);
            nameValueCollection.Add("count[" + TagFilterType.LowInStock.GetMemberValue() + "]", null);

            // Unlike the list methods, null arrays are accepted here and simply skipped.
            if (listIds != null && listIds.Any())
                nameValueCollection["filter[lists]"] = listIds.Any() ? string.Join(",", listIds) : null;

            if (retailerIds != null && retailerIds.Any())
                nameValueCollection["filter[retailers]"] = retailerIds.Any() ? string.Join(",", retailerIds) : null;

            if (brandNames != null && brandNames.Any())
                nameValueCollection["filter[brands]"] = brandNames.Any() ? string.Join(",", brandNames) : null;

            if (!string.IsNullOrEmpty(searchText))
                nameValueCollection["filter[search]"] = searchText;


            return _webClient.GetAsync<BaseResponseModel<CategoriesCountResponseModel>>($"{TAGS_FILTERS_COUNT_PATH}?{nameValueCollection}");

        }

    }
}
