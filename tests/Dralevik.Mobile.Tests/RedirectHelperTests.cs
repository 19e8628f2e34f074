/*
 * Fixes the exact query strings RedirectHelper builds for retailer and notification click-outs,
 * and the full URL the web browser launcher makes from a retailer one.
 */
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Services;
using Xunit;

namespace Dralevik.Mobile.Tests
{
    public class RedirectHelperTests
    {
        [Fact]
        public void RetailerUrlEscapesTheNameAndAddsTheLinkOnlyWhenGiven()
        {
            // The & and the space in the shop name become %26 and %20, and with no link given
            // there is no linked_url parameter.
            Assert.Equal("redirect?user=7&retailer_id=12&shop=H%26M%20Store&source=store_page&cashback=true",
                         RedirectHelper.GetRelativeRetailerUrl(7, 12, "H&M Store", "store_page", true));

            // A null user id leaves "user=" empty, and the link is escaped as a whole value,
            // including its colon, slashes, question mark and equals sign.
            Assert.Equal("redirect?user=&retailer_id=12&shop=Zara&source=search&cashback=false&linked_url=https%3A%2F%2Fzara.example%2Fa%3Fb%3D1",
                         RedirectHelper.GetRelativeRetailerUrl(null, 12, "Zara", "search", false, "https://zara.example/a?b=1"));
        }

        // The launcher opens a store's click-out with its parameters encoded once, so the server finds the store and the link.
        [Fact]
        public void TheLauncherOpensAStoreUrlWithItsParametersEncodedOnce()
        {
            // The true flag makes NormalizeUrl append mobile_in_app_browser=true; the link keeps
            // its single encoding, such as %3A, rather than becoming %253A.
            var url = WebBrowserLauncher.NormalizeUrl(RedirectHelper.GetRelativeRetailerUrl(7, 12, "H&M Store", "INAPP", false, "https://hm.example/a?b=1"), true);

            Assert.EndsWith("/redirect?user=7&retailer_id=12&shop=H%26M%20Store&source=INAPP&cashback=false&linked_url=https%3A%2F%2Fhm.example%2Fa%3Fb%3D1&mobile_in_app_browser=true", url);
        }

        [Fact]
        public void NotificationUrlPicksShopOrTagUrlAndAppendsTheNotification()
        {
            // A true first argument puts the id under "rule", false puts it under "tag"; the
            // notification and referrer ids follow the cashback flag.
            Assert.Equal("redirect?user=3&rule=5&shop=Zara&source=push&cashback=false&notification_id=9&referrer_id=4",
                         RedirectHelper.V2GetRelativeNotificationUrl(true, 3, 5, "Zara", "push", 9, 4, false));
            Assert.Equal("redirect?user=3&tag=5&shop=Zara&source=push&cashback=true&notification_id=9&referrer_id=4",
                         RedirectHelper.V2GetRelativeNotificationUrl(false, 3, 5, "Zara", "push", 9, 4, true));
        }
    }
}
