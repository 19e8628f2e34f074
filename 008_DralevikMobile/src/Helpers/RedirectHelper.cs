/*
 * Builds relative redirect query strings for ads, shops, retailers, tags and notifications. Shop
 * names and redirect targets are escaped with Uri.EscapeDataString, and cashback flags are written
 * as lowercase "true" or "false". A null user id leaves "user=" empty instead of dropping the
 * parameter.
 */
using System;

namespace Dralevik.Mobile.Helpers
{
    public static class RedirectHelper
    {
        public static string GetRelativeAdvertisementUrl(int userId, int packageId, string shopName, bool isCashbackAvailable)
        {
            // For example, user 5, package 7, shop "A&B" and cashback true give
            // "redirect?user=5&package=7&shop=A%26B&source=mobile_dashboard&cashback=true".
            return $"redirect?user={userId}&package={packageId}&shop={Uri.EscapeDataString(shopName)}&source=mobile_dashboard&cashback={isCashbackAvailable.ToString().ToLower()}";
        }

        /// <summary>
        /// modelId is used as the rule id for the shop URL and as the tag id for the tag URL.
        /// </summary>
        public static string V2GetRelativeNotificationUrl(bool useShopReferralLink, int userId, int modelId, string shopName, string source, int notificationId,
                                                          int referrerId, bool isCashbackAvailable)
        {
            string url = useShopReferralLink
                             ? GetRelativeShopUrl(userId, modelId, shopName, source, isCashbackAvailable)
                             : GetRelativeTagUrl(userId, modelId, shopName, source, isCashbackAvailable);

            // Starts with "&" because both base URLs already contain "?".
            url += $"&notification_id={notificationId}&referrer_id={referrerId}";
            return url;
        }

        public static string GetNotSupportedShopUrl(int? userId, string shopName, string source, string redirectUrl)
        {
            // With a null userId this produces "redirect?user=&shop=…", so the parameter is
            // present but empty.
            return "redirect?user=" + (userId != null ? userId.Value.ToString() : string.Empty) + "&shop=" + Uri.EscapeDataString(shopName) + "&source=" +
                   source + "&query=" + Uri.EscapeDataString(redirectUrl);
        }

        public static string GetRelativeShopUrl(int? userId, int ruleId, string shopName, string source, bool isCashbackAvailable, string redirectUrl = null)
        {
            string url = $"redirect?user={(userId != null ? userId.Value.ToString() : string.Empty)}&rule={ruleId}&shop={Uri.EscapeDataString(shopName)}&source={source}&cashback={isCashbackAvailable.ToString().ToLower()}";

            // linked_url is appended only for a non-empty redirect URL, so null and "" give the
            // same result.
            if (!string.IsNullOrEmpty(redirectUrl))
                url += $"&linked_url={Uri.EscapeDataString(redirectUrl)}";

            return url;
        }

        public static string GetRelativeRetailerUrl(int? userId, int retailerId, string retailerName, string source, bool isCashbackAvailable, string redirectUrl = null)
        {
            // Same shape as the shop URL, but the id goes in retailer_id and the retailer name
            // fills the shop parameter.
            string url = $"redirect?user={(userId != null ? userId.Value.ToString() : string.Empty)}&retailer_id={retailerId}&shop={Uri.EscapeDataString(retailerName)}&source={source}&cashback={isCashbackAvailable.ToString().ToLower()}";

            if (!string.IsNullOrEmpty(redirectUrl))
                url += $"&linked_url={Uri.EscapeDataString(redirectUrl)}";

            return url;
        }

        public static string GetRelativeTagUrl(int userId, int tagId, string shopName, string source, bool isCashbackAvailable)
        {
            // For example, user 5, tag 9, shop "X Y", source "push" and cashback false give
            // "redirect?user=5&tag=9&shop=X%20Y&source=push&cashback=false".
            return $"redirect?user={userId}&tag={tagId}&shop={Uri.EscapeDataString(shopName)}&source={source}&cashback={isCashbackAvailable.ToString().ToLower()}";
        }
    }
}
