/*
 * List contract: fetch, create, update and delete lists, singly or in bulk, plus filter parameters
 * and the user's own lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Lists;

namespace Dralevik.Mobile.Interfaces
{
    public interface IListService
    {
        Task<ListsResponseModel> GetListsAsync();

        Task<bool> DeleteListAsync(int listId);

        /// <summary>
        /// description is optional when creating a list but a required parameter when updating one.
        /// </summary>
        Task<BaseResponseModel<ListResponseModel>> CreateListAsync(string name, string description = null);

        Task<BaseResponseModel<ListResponseModel>> UpdateListAsync(int id, string name, string description);

        Task<BaseResponseModel<ListsResponseModel>> GetFilterParamsAsync();
        
        Task<BaseResponseModel<List<ListResponseModel>>> GetMyListsAsync();

        /// <summary>
        /// Bulk delete takes any sequence of ids.
        /// </summary>
        Task<bool> DeleteListsAsync(IEnumerable<int> ids);
    }
}
