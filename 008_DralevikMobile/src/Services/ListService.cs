/*
 * Wraps each ListAPIService call and hands back one of two shapes. The reads and deletes pass the
 * wrapper through IsSuccess and give null or false on any failure. The create, update, filter and
 * my-lists calls return the wrapper's Data even when the request was refused, so the server's
 * Errors and StatusCode reach the caller, and they give null only when the call produced no
 * wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.Base;
using Dralevik.Mobile.Models.RequestModel;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// The user's lists over ListAPIService. Reads give null when the call failed; the v3 calls
    /// hand back the server model, whose Errors and StatusCode callers read on a refused request.
    /// </summary>
    public class ListService : IListService
    {
        private readonly ListAPIService _listAPIService;

        public ListService(ListAPIService listAPIService)
        {
            _listAPIService = listAPIService;
        }

        public async Task<ListsResponseModel> GetListsAsync()
        {
            var response = await _listAPIService.GetListsAsync();
            // A wrapper that fails IsSuccess gives null here, even if it carries Data.
            return IsSuccess(response) ? response.Data : null;
        }

        public async Task<bool> DeleteListAsync(int listId)
        {
            var response = await _listAPIService.DeleteListAsync(listId);
            return IsSuccess(response);
        }

        public async Task<BaseResponseModel<ListResponseModel>> CreateListAsync(string name, string description = null)
        {
            var response = await _listAPIService.CreateListAsync(new BaseListModel
            {
                Name = name,
                Description = description
            });

            // IsSuccess is not applied, so a refused create still returns its model with Errors
            // filled in.
            return response?.Data;
        }

        public async Task<BaseResponseModel<ListResponseModel>> UpdateListAsync(int id, string name, string description)
        {
            var response = await _listAPIService.UpdateListAsync(new RequestListModel
            {
                Id = id,
                Name = name,
                Description = description
            });

            return response?.Data;
        }

        public async Task<BaseResponseModel<ListsResponseModel>> GetFilterParamsAsync()
        {
            var response = await _listAPIService.GetFilterParamsAsync();
            return response?.Data;
        }

        public async Task<BaseResponseModel<List<ListResponseModel>>> GetMyListsAsync()
        {
            var response = await _listAPIService.GetMyListsAsync();
            return response?.Data;
        }

        public async Task<bool> DeleteListsAsync(IEnumerable<int> ids)
        {
            // A null ids sequence is sent as an empty list rather than a null field.
            var response = await _listAPIService.DeleteListsAsync(new IdsRequestModel
            {
                Ids = ids?.ToList() ?? new List<int>()
            });

            // Both checks must pass: a successful reply whose Data lists any error, for example
            // one id that could not be deleted, still gives false.
            return IsSuccess(response) && (response.Data?.Errors == null || !response.Data.Errors.Any());
        }

        /// <summary>
        /// A 4xx reply arrives as Success with an HttpClientError, which is a failure here.
        /// </summary>
        private static bool IsSuccess(BaseResponseWrapper response)
        {
            // A missing wrapper is a failure, but a missing status code is not; when a code is
            // present, it must also pass IsSuccess.
            return response != null &&
                   response.Success &&
                   response.ErrorType == ResponseErrorType.None &&
                   (!response.StatusCode.HasValue || response.StatusCode.Value.IsSuccess());
        }
    }
}
