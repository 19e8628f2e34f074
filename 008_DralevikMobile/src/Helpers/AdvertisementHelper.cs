/*
 * Routes an advertisement tap to one of three destinations picked from the redirect URL. With no
 * URL, RedirectHelper builds an address from the user, package, shop and the stake's cashback
 * availability, and the resolved WebBrowserLauncher opens it. A URL containing the app scheme
 * anywhere goes to DeepLinkingHelper, and any other URL opens in the launcher unchanged.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Helpers
{
    public static class AdvertisementHelper
    {
        public static async Task HandleRedirectAsync(string advertisementRedirectUrl, int userId, int packageId, string shopName, double? stake)
        {
            var webBrowserLauncher = DependencyService.Container.Resolve<WebBrowserLauncher>();
            if (string.IsNullOrEmpty(advertisementRedirectUrl))
            {
                string url = RedirectHelper.GetRelativeAdvertisementUrl(userId, packageId, shopName, stake.IsCashbackAvailable());
                await webBrowserLauncher.OpenLinkAsync(url, shopName, stake);
            }
            else if (advertisementRedirectUrl.Contains("karma://"))
            {
                await DeepLinkingHelper.TryHandleUrlSchemeAsync(advertisementRedirectUrl);
            }
            else
            {
                await webBrowserLauncher.OpenLinkAsync(advertisementRedirectUrl, shopName, stake);
            }
        }
    }
}
