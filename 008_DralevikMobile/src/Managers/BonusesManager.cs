/*
 * Fetches the user's bonuses from the API and shows a popup for a bonus whose kind has a
 * registered strategy. A non-empty server list is returned only when the call and its payload both
 * report success; any other case yields a new empty list. Showing a bonus looks up its kind,
 * starts the mark-as-shown call without awaiting it, then awaits the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Helpers.BonusStrategies;

namespace Dralevik.Mobile.Managers
{
    public class BonusesManager
    {
        /// <summary>
        /// Each strategy is built on first use and reused for the life of this manager. Keys use
        /// the default case-sensitive comparer, so a kind must match exactly.
        /// </summary>
        private readonly Dictionary<string, Lazy<IBonusPopupStrategy>> _bonusMapper = new Dictionary<string, Lazy<IBonusPopupStrategy>>
        {
            { "welcome", new Lazy<IBonusPopupStrategy>(() => new WelcomeBonusPopupStrategy()) },
        };


        private BonusesAPIService BonusesAPIService => DependencyService.Container.Resolve<BonusesAPIService>();


        public async Task<List<BonusResponseModel>> GetBonusesAsync()
        {
            var bonusesResp = await BonusesAPIService.GetBonusesAsync();
            if (bonusesResp.Success && bonusesResp.Data != null && bonusesResp.Data.IsSuccess && bonusesResp.Data.Data.Any())
            {
                return bonusesResp.Data.Data;
            }

            return new List<BonusResponseModel>();
        }

        public async Task ShowBonusAsync(BonusResponseModel bonusModel)
        {
            // An unrecognised kind is ignored: no API call is made and no popup is shown.
            if (_bonusMapper.TryGetValue(bonusModel.Kind, out var bonusPopupStrategy))
            {
                // The call runs on the thread pool and is discarded, so the popup never waits for
                // the network. A failure there does not reach the caller.
                _ = Task.Run(() => BonusesAPIService.MarkAsShownAsync(bonusModel.Id));
                await bonusPopupStrategy.Value.ShowPopupAsync(bonusModel);
            }
        }
    }
}
