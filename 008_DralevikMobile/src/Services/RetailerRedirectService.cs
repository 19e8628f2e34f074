/*
 * Decides how a retailer is opened. If its store page is available and its stake allows cashback,
 * the app navigates to the retailer info page. Otherwise it opens a URL built by RedirectHelper
 * through WebBrowserLauncher. OpenTormeTorRetailer always goes to the external browser and builds
 * the URL from the retailer's Id. The in-app browser path uses RegionalId instead.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.ViewModels;
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Services
{
    public class RetailerRedirectService
    {
        /// <summary>
        /// These services are resolved from the container on every access rather than stored in
        /// fields.
        /// </summary>
        private INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();
        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();
        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        public void OpenTormeTorRetailer(RetailerResponseModel model)
        {
            var url = RedirectHelper.GetRelativeRetailerUrl(
                SharedPreferences.UserId,
                model.Id,
                model.Name,
                "MOBILE_STORES_page",
                model.Stake.IsCashbackAvailable(),
                null);

            WebBrowserLauncher.OpenLinkInBrowser(url);
        }

        public async Task OpenRetailer(RetailerResponseModel model)
        {
            // Both overloads apply the same test, so a model and an entity with equal flags and
            // stake open the same way.
            if (model.IsStorePageAvailable && model.Stake.IsCashbackAvailable())
            {
                await NavigationService.NavigateToAsync(new RetailerInfoViewModel(model));
            }
            else
            {
                await OpenRetailerInAppBrowser(model.RegionalId, model.Name, model.Stake);
            }
        }

        public async Task OpenRetailer(RetailerEntity retailerEntity)
        {
            if (retailerEntity.IsStorePageAvailable && retailerEntity.Stake.IsCashbackAvailable())
            {
                await NavigationService.NavigateToAsync(new RetailerInfoViewModel(retailerEntity));
            }
            else
            {
                await OpenRetailerInAppBrowser(retailerEntity.RegionalId, retailerEntity.Name, retailerEntity.Stake);
            }
        }

        /// <summary>
        /// The stake serves two purposes: it decides the cashback flag in the URL, and it is passed
        /// on to the launcher with the name and id.
        /// </summary>
        private async Task OpenRetailerInAppBrowser(int retailerId, string retailerName, double? retailerStake)
        {
            var url = RedirectHelper.GetRelativeRetailerUrl(
                        SharedPreferences.UserId,
                        retailerId,
                        retailerName,
                        "MOBILE_STORES_page",
                        retailerStake.IsCashbackAvailable(),
                        null);

            await WebBrowserLauncher.OpenLinkAsync(
                        url,
                        retailerName,
                        retailerStake,
                        null,
                        retailerId);
        }
    }
}
