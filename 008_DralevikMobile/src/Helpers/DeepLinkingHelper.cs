/*
 * Routes custom-scheme deep links to screens of the app. TryHandleUrlSchemeAsync accepts only URIs
 * with the scheme it checks and strips the scheme prefix. It then either dispatches the remaining
 * path at once or, while App.IsLoading, stores it in _unhandledPath for
 * TryToProcessUnhandledUrlSchemePathIfNeeded to replay later. HandleUrlSchemePathAsync splits the
 * path on '/' and '?' and switches on the first segment. Later segments become tab selections on
 * TabbedPageHelper, profile options, a web page or the reset-password page. Services are resolved
 * from DependencyService.Container at each use rather than held in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Tabs;

namespace Dralevik.Mobile.Helpers
{
    public static class DeepLinkingHelper
    {
        private const string HOME_KEY = "home";
        private const string ITEMS_KEY = "items";
        private const string NOTIFICATIONS_KEY = "notifications";
        private const string COUPONS_KEY = "coupons";
        private const string STORES_KEY = "stores";
        private const string SEARCH_KEY = "search=";
        private const string CASHBACK_ENABLED_KEY = "cashback-enabled";
        private const string WALLET_KEY = "wallet";
        private const string PRE_LAUNCH_KEY = "plus-pre-launch";
        private const string CASHBACK_HOME_KEY = "cashback-home";
        private const string IDS_KEY = "ids=";

        private const string PROFILE_KEY = "profile";
        private const string PERSONAL_INFO_KEY = "personal-info";
        private const string ORDERS_KEY = "orders";
        private const string PAYMENT_METHODS_KEY = "payment-methods";
        private const string SHIPPING_ADDRESS_KEY = "shipping-address";
        private const string CHAT_KEY = "chat";
        private const string HOW_TO_ENABLE_KEY = "how-to-enable";
        private const string MANAGE_LISTS_KEY = "manage-lists";
        private const string HOW_TO_SAVE_KEY = "how-to-save";
        private const string CONVERT_FROM_GUEST_KEY = "convert-from-guest";
        private const string ADD_CREDIT_CARD_KEY = "add-credit-card";
        private const string NOTIFICATION_SETTINGS_KEY = "notification-settings";

        private const string TORMETOR_KEY = "tormetor";

        private const string OPEN_WEB_PAGE_KEY = "open-web-page";
        private const string RESET_PASSWORD_KEY = "reset_password";

        private const string ALL_LOVING_KEY = "all-loving";
        private const string TRANDING_KEY = "trending";
        private const string FEATURED_KEY = "featured";
        private const string ALL_NEW_KEY = "all-new";
        private const string TAD_KEY = "tag";
        private const string TAD_ID_KEY = "tgid";

        /// <summary>
        /// Link types that may be dispatched while the app is still loading. The condition in
        /// TryHandleUrlSchemeAsync still defers an open-web-page link whose URL carries a tag
        /// query.
        /// </summary>
        private static readonly List<string> _canHandleBeforeMainPage = new List<string>() { OPEN_WEB_PAGE_KEY, RESET_PASSWORD_KEY };


        /// <summary>
        /// Holds a single pending path saved during loading. A second link arriving before replay
        /// overwrites the first, so only the latest one is kept.
        /// </summary>
        private static string _unhandledPath;

        /// <summary>
        /// Resolved on every access, so GetTagModel uses whatever ITagService the container
        /// provides at that moment.
        /// </summary>
        private static ITagService TagService => DependencyService.Container.Resolve<ITagService>();

        /// <summary>
        /// Call once loading has finished. It dispatches the stored path and clears it afterwards,
        /// so a repeat call does nothing.
        /// </summary>
        public static async Task TryToProcessUnhandledUrlSchemePathIfNeeded()
        {
            if (!string.IsNullOrEmpty(_unhandledPath))
            {
                await HandleUrlSchemePathAsync(_unhandledPath);
                _unhandledPath = null;
            }
        }

        public static Task<bool> TryHandleUrlSchemeAsync(string url)
        {
            return TryHandleUrlSchemeAsync(new Uri(url));
        }

        public static async Task<bool> TryHandleUrlSchemeAsync(Uri uri)
        {
            // Any other scheme returns false so the caller can treat the URI some other way. A
            // matching scheme returns true even when the path is empty or has been deferred.
            if (uri.Scheme == "karma")
            {
                var path = uri.OriginalString.Substring("karma://".Length);

                if (!string.IsNullOrEmpty(path))
                {
                    var subStrings = path.Split('/', '?');

                    if (subStrings.Any())
                    {
                        var type = subStrings[0];
                        var canHandleBeforeMainPage = false;

                        if (type == OPEN_WEB_PAGE_KEY)
                        {
                            var url = new Uri(path.Substring(OPEN_WEB_PAGE_KEY.Length + 1), UriKind.Absolute);
                            var querys = UriHelper.DecodeQueryParameters(url);

                            // True when the embedded URL carries the id the tag lookup reads. That
                            // is the tag parameter if the path contains redirect anywhere,
                            // otherwise tgid, which matches the choice made in GetTagModel.
                            canHandleBeforeMainPage = type == OPEN_WEB_PAGE_KEY && querys.ContainsKey(path.Contains("redirect") ? TAD_KEY : TAD_ID_KEY);
                        }


                        // Traced cases: an open-web-page link with a tag query, and every type
                        // outside _canHandleBeforeMainPage, runs only when not loading and is
                        // deferred otherwise. An open-web-page link without a tag query, and
                        // reset_password, run immediately even during loading.
                        if ((!canHandleBeforeMainPage && _canHandleBeforeMainPage.Contains(type)) || !App.IsLoading)
                        {
                            await HandleUrlSchemePathAsync(path);
                        }
                        else if (App.IsLoading)
                        {
                            _unhandledPath = path;
                        }
                    }
                }

                return true;
            }

            return false;
        }

        private static async Task HandleUrlSchemePathAsync(string path)
        {
            // Login state decides tabbedPageHelper. For a signed-out user it stays null and every
            // tabbedPageHelper?. call below does nothing, while browser links and the
            // reset-password page still open.
            var isLoggedIn = await DependencyService.Container.Resolve<IAuthorizationService>().CheckIsUserLoggedInAsync();

            var tabbedPageHelper = isLoggedIn ? DependencyService.Container.Resolve<TabbedPageHelper>() : null;

            // Split again because the path arrives as a plain string, including from the deferred
            // replay. Splitting on '?' as well makes stores?search=x act like stores/search=x.
            var subStrings = path.Split('/', '?');

            switch (subStrings[0])
            {
                case HOME_KEY:
                    {
                        // Example: home/trending selects the Home tab with the Trending section. A
                        // bare home, home/ or an unknown second segment just selects Home.
                        if (subStrings.Length > 1 && !string.IsNullOrEmpty(subStrings[1]))
                        {
                            switch (subStrings[1])
                            {
                                case ALL_LOVING_KEY:
                                    tabbedPageHelper?.SetSelectedTab(TabType.Home, new RedirectionData(TabType.Home, DralevikSectionType.WeAreLoving));
                                    break;
                                case TRANDING_KEY:
                                    tabbedPageHelper?.SetSelectedTab(TabType.Home, new RedirectionData(TabType.Home, DralevikSectionType.Trending));
                                    break;
                                case FEATURED_KEY:
                                    tabbedPageHelper?.SetSelectedTab(TabType.Home, new RedirectionData(TabType.Home, DralevikSectionType.Featured));
                                    break;
                                case ALL_NEW_KEY:
                                    tabbedPageHelper?.SetSelectedTab(TabType.Home, new RedirectionData(TabType.Home, DralevikSectionType.NewRetailers));
                                    break;
                                default:
                                    tabbedPageHelper?.SetSelectedTab(TabType.Home);
                                    break;
                            }
                        }
                        else
                            tabbedPageHelper?.SetSelectedTab(TabType.Home);
                    }
                    break;
                case ITEMS_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.MyItems);
                    break;
                case NOTIFICATIONS_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Notifications);
                    break;
                case COUPONS_KEY:
                    {
                        // The second segment is parsed case-insensitively as a CouponSortType
                        // name. A missing or unparsable one falls back to the plain Coupons tab.
                        if (subStrings.Length > 1 && Enum.TryParse(subStrings[1], true, out CouponSortType couponSortType))
                            tabbedPageHelper?.SetSelectedTab(TabType.Coupons, couponSortType);
                        else
                            tabbedPageHelper?.SetSelectedTab(TabType.Coupons);
                    }
                    break;
                case STORES_KEY:
                    {
                        // stores/cashback-enabled opens Stores with Cashback redirection data.
                        // stores/search=shoes passes the text after search=, here shoes, as the
                        // tab argument.
                        if (subStrings.Length > 1 && subStrings[1] == CASHBACK_ENABLED_KEY)
                        {
                            tabbedPageHelper?.SetSelectedTab(TabType.Stores, new RedirectionData(TabType.Cashback));
                        }
                        else if (subStrings.Length > 1 && subStrings[1].StartsWith(SEARCH_KEY))
                        {
                            tabbedPageHelper?.SetSelectedTab(TabType.Stores, subStrings[1].Substring(SEARCH_KEY.Length));
                        }
                        else
                            tabbedPageHelper?.SetSelectedTab(TabType.Stores);
                    }
                    break;
                case WALLET_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Wallet);
                    break;
                case CASHBACK_HOME_KEY:
                    {
                        List<int> redirectionArgument = null;

                        // Example: cashback-home/ids=3,,7 yields [3, 7], because empty entries are
                        // dropped. Without ids= the list stays null and is still passed in the
                        // Cashback redirection on the Home tab.
                        if (subStrings.Length > 1 && subStrings[1].StartsWith(IDS_KEY))
                        {
                            redirectionArgument = subStrings[1].Substring(IDS_KEY.Length).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => Convert.ToInt32(id)).ToList();
                        }
                        tabbedPageHelper?.SetSelectedTab(TabType.Home, new RedirectionData(TabType.Cashback, redirectionArgument));
                    }
                    break;
                case PROFILE_KEY:
                    if (subStrings.Length > 1)
                        HandleProfileUrlScheme(subStrings[1], tabbedPageHelper);
                    else
                        tabbedPageHelper?.SetSelectedTab(TabType.Profile);
                    break;
                case PRE_LAUNCH_KEY:
                    // The prelaunch redirection is sent only while WalletService reports the
                    // pre-launch offer as available; otherwise this link does nothing.
                    if (DependencyService.Container.Resolve<WalletService>().IsPlusPreLaunchAvailable)
                        tabbedPageHelper?.SetSelectedTab(TabType.Home, new RedirectionData(TabType.Home, "PrelaunchPlan"));
                    break;
                case TORMETOR_KEY:
                    // Only add-credit-card and orders are recognised under this key. Any other or
                    // missing second segment is ignored.
                    if (subStrings.Length > 1)
                    {
                        if (subStrings[1] == ADD_CREDIT_CARD_KEY)
                            tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.AddCreditCard);
                        else if (subStrings[1] == ORDERS_KEY)
                            tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.OpenTormeTorOrders);
                    }
                    break;
                case OPEN_WEB_PAGE_KEY:
                    // The whole path is passed on, because the target URL may itself contain '/'
                    // and '?', which the split above has cut apart.
                    await OpenWebPageWithUrl(path, tabbedPageHelper);
                    break;
                case RESET_PASSWORD_KEY:
                    // The token is the segment after reset_password, cut at the next '/' or '?'.
                    if (subStrings.Length > 1)
                        await OpenResetPasswordPageAsync(subStrings[1]);
                    break;
            }
        }

        /// <summary>
        /// A URL that resolves to a tag goes to the MyItems tab with that tag, and any other URL
        /// opens in the browser through WebBrowserLauncher. A URL that is empty or not absolute is
        /// ignored.
        /// </summary>
        private static async Task OpenWebPageWithUrl(string path, TabbedPageHelper tabbedPageHelper)
        {
            var url = path.Substring(OPEN_WEB_PAGE_KEY.Length + 1);

            if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                // Waits 450 ms before navigating when the app's opening animation has not yet been
                // shown.
                if (!App.IsAppAnimationShown)
                {
                    await Task.Delay(450);
                }

                // A null result covers a missing id, a non-numeric id, an unsuccessful response
                // and any exception inside GetTagModel.
                var tagModel = await GetTagModel(url);

                if (tagModel != null)
                {
                    tabbedPageHelper?.SetSelectedTab(TabType.MyItems, tagModel);
                }
                else
                {
                    var webpageOpenService = DependencyService.Container.Resolve<WebBrowserLauncher>();

                    await webpageOpenService.OpenLinkAsync(url);
                }
            }
        }

        private static async Task<Models.ResponseModel.Tags.ExtendedTagResponseModel> GetTagModel(string url)
        {
            try
            {
                var uri = new Uri(url, UriKind.Absolute);
                var querys = UriHelper.DecodeQueryParameters(uri);
                // Query keys are compared lower-cased, so TGID=42 also matches. A missing key
                // yields the default pair, whose null value the next check rejects.
                var id = url.Contains("redirect") ? querys.FirstOrDefault(x => x.Key.ToLower() == TAD_KEY).Value : querys.FirstOrDefault(x => x.Key.ToLower() == TAD_ID_KEY).Value;

                if (!string.IsNullOrEmpty(id) && int.TryParse(id, out var itemId))
                {
                    var response = await TagService.GetTagByIdAsync(itemId, false);

                    if (response != null && response.IsSuccess)
                    {
                        return response.Data;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Maps the second segment of a profile link to a ProfileNavigationOption on the Profile
        /// tab. An unknown segment selects nothing, unlike a bare profile link, which opens the
        /// Profile tab.
        /// </summary>
        private static void HandleProfileUrlScheme(string path, TabbedPageHelper tabbedPageHelper)
        {
            switch (path)
            {
                case PERSONAL_INFO_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.PersonalInfo);
                    break;
                case ORDERS_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.MyOrders);
                    break;
                case PAYMENT_METHODS_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.PaymentMethods);
                    break;
                case ADD_CREDIT_CARD_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.AddCreditCard);
                    break;
                case SHIPPING_ADDRESS_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.ShippingAddress);
                    break;
                case NOTIFICATION_SETTINGS_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.ScrollToNotificationSettings);
                    break;
                case MANAGE_LISTS_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.ManageLists);
                    break;
                case CHAT_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.Chat);
                    break;
                case HOW_TO_ENABLE_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.OpenHowToEnable);
                    break;
                case HOW_TO_SAVE_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.OpenHowToSave);
                    break;
                case CONVERT_FROM_GUEST_KEY:
                    tabbedPageHelper?.SetSelectedTab(TabType.Profile, ProfileNavigationOption.ConvertFromGuest);
                    break;
            }
        }

        /// <summary>
        /// An already open reset page is given the new token instead of having another page pushed
        /// on top of it. Otherwise the method navigates to a new ResetPasswordViewModel built from
        /// the token.
        /// </summary>
        private static async Task OpenResetPasswordPageAsync(string token)
        {
            if (!App.IsAppAnimationShown)
            {
                await Task.Delay(450);
            }
            var navigationService = DependencyService.Container.Resolve<INavigationService>();

            if (navigationService.CurrentPage is ResetPasswordPage resetPasswordPage)
                resetPasswordPage.ViewModel?.UpdateToken(token);
            else
                await navigationService.NavigateToAsync<ResetPasswordViewModel>(new ResetPasswordViewModel(token), true);
        }
    }
}
