/*
 * Wraps the list endpoints around an injected IWebClient, with one call per method and no state
 * besides the client. The v2 paths read all lists and delete one list. The v3 "my/lists" paths
 * create, update, read and bulk-delete the user's lists and fetch filter parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.Base;
using Dralevik.Mobile.Models.RequestModel;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class ListAPIService
    {
        private const string LISTS_PATH = "v2/lists";
        private const string LIST_PATH = "v2/lists/{0}";
        /// <summary>
        /// The V3 names run opposite to the v2 ones: this constant is the collection path, and
        /// V3_LISTS_PATH is the one that takes an id.
        /// </summary>
        private const string V3_LIST_PATH = "v3/my/lists";
        private const string V3_LISTS_PATH = "v3/my/lists/{0}";
        private const string V3_FILTER_PARAMS = "v3/my/filter_params";

        private readonly IWebClient _webClient;

        public ListAPIService(IWebClient webClient)
        {
            _webClient = webClient;
        }

        public async Task<DataResponseWrapper<ListsResponseModel>> GetListsAsync()
        {
            return await _webClient.GetAsync<ListsResponseModel>(LISTS_PATH, true, false);
        }

        public async Task<BaseResponseWrapper> DeleteListAsync(int listId)
        {
            return await _webClient.DeleteAsync(string.Format(LIST_PATH, listId));
        }

        /// <summary>
        /// checkSuccessStatus is forwarded to PostAsync and defaults to true, the same value the
        /// other write calls here pass as a fixed argument.
        /// </summary>
        public async Task<DataResponseWrapper<BaseResponseModel<ListResponseModel>>> CreateListAsync(BaseListModel listModel, bool checkSuccessStatus = true)
        {
            return await _webClient.PostAsync<BaseResponseModel<ListResponseModel>, BaseListModel>(V3_LIST_PATH, listModel, checkSuccessStatus);
        }

        public async Task<DataResponseWrapper<BaseResponseModel<ListResponseModel>>> UpdateListAsync(RequestListModel listModel)
        {
            // The list's own Id picks the URL, so listModel must be non-null and carry the id of
            // the list to change. A null model throws here, before any request is made.
            return await _webClient.PutAsync<BaseResponseModel<ListResponseModel>, RequestListModel>(
                string.Format(V3_LISTS_PATH, listModel.Id), listModel, true);
        }

        public async Task<DataResponseWrapper<BaseResponseModel<ListsResponseModel>>> GetFilterParamsAsync()
        {
            return await _webClient.GetAsync<BaseResponseModel<ListsResponseModel>>(V3_FILTER_PARAMS, true, false);
        }

        public async Task<DataResponseWrapper<BaseResponseModel<List<ListResponseModel>>>> GetMyListsAsync()
        {
            return await _webClient.GetAsync<BaseResponseModel<List<ListResponseModel>>>(V3_LIST_PATH, true, false);
        }

        public async Task<DataResponseWrapper<BaseResponseModel<object>>> DeleteListsAsync(IdsRequestModel requestModel)
        {
            // Bulk delete sends the ids in the body of a DELETE on the collection path, unlike
            // DeleteListAsync, which puts a single id in the URL.
            return await _webClient.DeleteAsync<BaseResponseModel<object>, IdsRequestModel>(V3_LIST_PATH, requestModel, true);
        }
    }
}
