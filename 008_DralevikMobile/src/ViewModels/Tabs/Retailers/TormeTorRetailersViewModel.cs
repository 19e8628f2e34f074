/*
 * Tab for TormeTor retailers, registered under the RecentlyVisitedRetailers tab type. It replaces
 * the base page loader with GetTormeTorStoresAsync, which loads pages of 15. It keeps the same
 * page index, has-more and in-progress bookkeeping as the base class. Opening a retailer tracks a
 * click with its regional id before handing off to the TormeTor redirect.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Tabs.Retailers
{
    public class TormeTorRetailersViewModel : RetailerStoresTabViewModel<TormeTorRetailerViewModel>
    {
        /// <summary>
        /// Page size for this tab. A page shorter than 15 items ends paging.
        /// </summary>
        private const int PaginationCount = 15;

        public TormeTorRetailersViewModel(RetailerGroup retailersGroup, IList<TormeTorRetailerViewModel> defaultCollection) :
            base(retailersGroup, defaultCollection, TabType.RecentlyVisitedRetailers)
        {
        }

        /// <summary>
        /// Replaces the base open behaviour, and the tracked click includes the TormeTor label.
        /// </summary>
        protected override Task OnOpenRetailerCommand(RetailerCommandParameter commandParameter)
        {
            var trackingData = new Dictionary<string, string>
                        {
                            {"retailer_id", commandParameter.Model.RegionalId.ToString()}
                        };

            TrackClickEvent("retailer", AppResources.TormeTor, trackingData);

            RetailerRedirectService.OpenTormeTorRetailer(commandParameter.Model);

            // Returns a completed task and awaits nothing.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Follows the same steps as the base LoadData, with only the service call and the page
        /// size changed.
        /// </summary>
        protected override async Task<IEnumerable<TormeTorRetailerViewModel>> LoadData()
        {
            var pageIndex = CurrentPageIndex + 1;

            if (LoadingPages.Contains(pageIndex))
                return null;

            LoadingPages.Push(pageIndex);

            if (HasMoreItems)
            {
                var result = await RetailerService.GetTormeTorStoresAsync(pageIndex, PaginationCount);

                if (result != null && result.IsSuccess)
                {
                    // For example, 15 returned items keep paging open, while 9 items end it.
                    HasMoreItems = result.Data.Count == PaginationCount;
                    CurrentPageIndex = pageIndex;
                    LoadingPages.TryPop(out pageIndex);

                    return result.Data.Select(r =>
                         GetRetailerViewModel(new RetailerCommandParameter(RetailersGroup, r))).ToList();
                }

                // A null result stops paging, and an unsuccessful result leaves paging on so a
                // later call retries.
                HasMoreItems = !result?.IsSuccess ?? false;
            }

            LoadingPages.TryPop(out pageIndex);

            return null;
        }
    }
}
