/*
 * Reads the bonuses the backend lists as not yet shown and marks a single bonus as shown, both
 * through IWebClient. Both calls return the client's task without inspecting it. Their payloads
 * come wrapped in BaseResponseModel, holding either a list of bonuses or a bool.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.WebClients.ResponseWrappers;

using System.Threading.Tasks;
using System.Collections.Generic;

using BonusResponseModel = Dralevik.Mobile.Models.ResponseModel.BonusResponseModel;
using DralevikBaseResponseModel = Dralevik.Mobile.Models.BaseResponseModel<System.Collections.Generic.List<Dralevik.Mobile.Models.ResponseModel.BonusResponseModel>>;
using DralevikBaseResponseBoolModel = Dralevik.Mobile.Models.BaseResponseModel<bool>;

namespace Dralevik.Mobile.Services.API
{
    public class BonusesAPIService
    {
        #region FIELDS

        private const string BONUSES_PATH               = "v3/my/bonuses/not_shown";
        /// <summary>
        /// {0} takes the bonus id, so id 42 gives "v3/my/bonuses/42/mark_as_shown".
        /// </summary>
        private const string BONUS_MARK_AS_SHOWN_PATH   = "v3/my/bonuses/{0}/mark_as_shown";

        private readonly IWebClient _webClient;

        #endregion

        public BonusesAPIService(
            IWebClient webClient
        )
        {
            _webClient = webClient;
        }

        public Task<DataResponseWrapper<DralevikBaseResponseModel>> GetBonusesAsync()
        {
            return _webClient.GetAsync<DralevikBaseResponseModel>(BONUSES_PATH);
        }

        public Task<DataResponseWrapper<DralevikBaseResponseBoolModel>> MarkAsShownAsync(long id)
        {
            // Only the path is passed, with no request body; object fills the request type
            // argument.
            return _webClient.PostAsync<DralevikBaseResponseBoolModel, object>(string.Format(BONUS_MARK_AS_SHOWN_PATH, id));
        }
    }
}
