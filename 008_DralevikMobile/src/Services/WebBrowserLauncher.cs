/*
 * Opens links either in the system browser or in the app's WebBrowserPage, chosen by the
 * BrowserFeatureModel setting. It falls back to Internal when that feature is absent. _browserType
 * is read lazily on the first OpenLinkAsync and cleared by Invalidate, so the setting is read
 * again after invalidation. Both paths go through NormalizeUrl, which makes relative paths
 * absolute, escapes the URL, collapses doubled slashes after the scheme and adds a flag saying
 * which kind of browser opened the page. The remaining public methods open fixed pages in the
 * in-app browser.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.ViewModels;
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{
    public class WebBrowserLauncher : IInvalidatable
    {
        private const string URL_SEPARATOR = "://";
        /// <summary>
        /// Null means the setting has not been read yet. OpenLinkAsync uses this to trigger
        /// InitializeAsync.
        /// </summary>
        private BrowserType? _browserType;

        private IApplicationLauncher ApplicationLauncher => DependencyService.Container.Resolve<IApplicationLauncher>();
        private INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();
        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();

        public void Invalidate()
        {
            _browserType = null;
        }

        public async Task InitializeAsync()
        {
            var browserFeature = await FeaturesConfigurationService.GetFeatureAsync<BrowserFeatureModel>();
            _browserType = browserFeature?.BrowserType ?? BrowserType.Internal;
        }

        public async Task OpenLinkAsync(string url, string title = null, double? stake = null, int? ruleId = null, int? retailerId = null)
        {
            await InitializeBrowserTypeIfNeeded();

            // Any value other than External, including Internal, uses the in-app browser.
            if (_browserType == BrowserType.External)
            {
                OpenLinkInBrowser(url);
            }
            else
            {
                await OpenLinkInAppAsync(url, title, stake, ruleId, retailerId);
            }
        }

        public void OpenLinkInBrowser(string url, bool useDefaultBrowser = false)
        {
            var normalizedUrl = NormalizeUrl(url, false);
            ApplicationLauncher.OpenUrlAsync(normalizedUrl, useDefaultBrowser);
        }

        public async Task OpenLinkInAppAsync(string url, string title = null, double? stake = null, int? ruleId = null, int? retailerId = null)
        {
            var normalizedUrl = NormalizeUrl(url, true);

            // An open browser page is popped without animation first, so the new page replaces it
            // instead of stacking on top.
            if (NavigationService.CurrentPage is WebBrowserPage)
            {
                await NavigationService.PopAsync(false);                
            }

            await NavigationService.NavigateToAsync<WebBrowserViewModel>(new WebBrowserViewModel(normalizedUrl, title, stake, ruleId, retailerId), true);
        }

        public async Task OpenLinkInAppWithDelayAsync(string url)
        {
            if (!App.IsAppAnimationShown)
            {
                // The 450 ms wait applies only while App.IsAppAnimationShown is false. Otherwise
                // the link opens immediately.
                await Task.Delay(450);
            }

            await OpenLinkInAppAsync(url);
        }

        public async Task OpenTermsAndConditionsAsync()
        {
            // Relative paths like "terms" become full site URLs in NormalizeUrl.
            await OpenLinkInAppAsync("terms", AppResources.TermsConditions);
        }

        public async Task OpenPrivacyPolicyAsync()
        {
            await OpenLinkInAppAsync("privacy", AppResources.PrivacyPolicy);
        }

        public async Task OpenKarmaGivesDonationAsync()
        {
            await OpenLinkInAppAsync("karmagives/selectcause", AppResources.KGDonations);
        }

        public async Task OpenHelpCenterAsync()
        {
            await OpenLinkInAppAsync("https://help.storefront.example/hc/en-us", AppResources.HelpCenter);
        }

        private async Task InitializeBrowserTypeIfNeeded()
        {
            if (!_browserType.HasValue)
            {
                await InitializeAsync();
            }
        }

        public static string NormalizeUrl(string url, bool isInAppBrowser)
        {
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                // DRALEVIK_BACKEND_URL, when set, serves the web pages instead.
                var backendUrl = Environment.GetEnvironmentVariable("DRALEVIK_BACKEND_URL");
                url = string.IsNullOrEmpty(backendUrl) ? $"https://www.storefront.example/{url}" : $"{backendUrl.TrimEnd('/')}/{url}";
            }

#pragma warning disable CS0618 // Type or member is obsolete
            // EscapeUriString also escapes "%" in sequences that are already encoded. The regex
            // undoes this: "a%20b" becomes "a%2520b" and then "a%20b" again.
            url = Uri.EscapeUriString(url);
            url = Regex.Replace(url, "%25([0-9A-Fa-f]{2})", "%$1");
#pragma warning restore CS0618 // Type or member is obsolete
            var listOfUrlSlices = url.Split(new[] { URL_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
            if (listOfUrlSlices.Length > 1)
            {
                listOfUrlSlices[1] = listOfUrlSlices[1].Replace("//", "/");

                url = string.Join(URL_SEPARATOR, listOfUrlSlices);
            }

            // The key depends on the browser kind, and its value is always "true".
            var mobileBrowserParameterKey = isInAppBrowser ? "mobile_in_app_browser" : "mobile_browser";
            url = url.AddQueryParameterToURL(mobileBrowserParameterKey, bool.TrueString.ToLower());

            return url;
        }
    }
}
