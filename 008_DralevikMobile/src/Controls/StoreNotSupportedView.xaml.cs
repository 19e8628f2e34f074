/*
 * Shows a popup telling the user that a store is not supported, and sends them on to a store URL
 * or to the app's list of stores. The constructor stores its inputs, sets up resources, loads the
 * XAML, binds the view to itself and logs a screen view. Each action first closes the popup
 * through ClosePopup and then opens a link. The in-app flag decides between the in-app browser and
 * the external browser, and it goes with every analytics call. If a TaskCompletionSource is given,
 * closing completes it; otherwise the view removes itself from its parent layout.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;


namespace Dralevik.Mobile.Controls
{
    /// <inheritdoc />
    /// <summary>
    /// Represents the store not supported xaml. Used for developing in xaml for the store not supported view.
    /// </summary>
    public partial class StoreNotSupportedView : ContentView
    {
        private readonly IApplicationLauncher _applicationLauncher;
        private readonly ISharedPreferences _sharedPreferences;
        /// <summary>
        /// May be null. When it is null the view removes itself from its parent on close; otherwise
        /// closing only completes this task with true, and the code awaiting it handles dismissal.
        /// </summary>
        private readonly TaskCompletionSource<bool> _taskCompletionSource;
        private readonly string _notSupportedStoreUrl;
        /// <summary>
        /// Picks in-app or external opening for store redirects, turns off the redirect to the
        /// original URL on close, and is reported with each analytics event.
        /// </summary>
        private readonly bool _isInAppBrowser;

        private ICommand _closeCommand;

        /// <summary>
        /// The launcher is resolved from the container on every access and is never cached.
        /// </summary>
        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        /// <summary>
        /// The command is created on first access and reused after that.
        /// </summary>
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new Command(OnClosePopupCommand));

        public ColumnDefinition ContentWidthProxy => ContentWidth;

        public ColumnDefinition LeftSpacingProxy => LeftSpacing;

        public ColumnDefinition RightSpacingProxy => RightSpacing;

        public string ScreenName { get; set; }

        public StoreNotSupportedView(IApplicationLauncher applicationLauncher, ISharedPreferences sharedPreferences, string notSupportedStoreUrl, bool isInAppBrowser, TaskCompletionSource<bool> taskCompletionSource = null)
        {
            // Set first because TrackScreen in the constructor and every later click event use
            // ScreenName.
            ScreenName = $"not_supported_{ScreenType.Popup}";
            _applicationLauncher = applicationLauncher;
            _sharedPreferences = sharedPreferences;
            _taskCompletionSource = taskCompletionSource;
            _notSupportedStoreUrl = notSupportedStoreUrl;
            _isInAppBrowser = isInAppBrowser;

            // Resources are added before InitializeComponent so the keys already exist when the
            // XAML is loaded.
            SetupResources();
            InitializeComponent();
            // The view is its own binding source, so the XAML can bind to CloseCommand and the
            // column proxies.
            BindingContext = this;

            TrackScreen();
        }

        /// <summary>
        /// Logs a "cross" click and closes the popup. Only when not in the in-app browser, and only
        /// if the stored URL parses as absolute, does it open a redirect link for that store
        /// externally.
        /// </summary>
        private void OnClosePopupCommand()
        {
            TrackClickEvent("cross");

            ClosePopup();

            if (!_isInAppBrowser && Uri.TryCreate(_notSupportedStoreUrl, UriKind.Absolute, out var uri))
            {
                var notSupportedStoreUrl = RedirectHelper.GetNotSupportedShopUrl(_sharedPreferences.UserId == -1 ? null : (int?)_sharedPreferences.UserId, uri.Host.Replace("www.", string.Empty), "mobile_store_not_supported", _notSupportedStoreUrl);

                WebBrowserLauncher.OpenLinkInBrowser(notSupportedStoreUrl, true);
            }
        }

        private void ClosePopup()
        {
            if (_taskCompletionSource is null)
            {
                // Without a task, the view can remove itself only when its parent is a
                // Layout<View>; any other parent leaves it in place.
                if (Parent is Layout<View> layout)
                {
                    layout.Children.Remove(this);
                }

                return;
            }

            // TrySetResult does not throw if the task is already complete, so closing twice is
            // harmless.
            _taskCompletionSource.TrySetResult(true);
        }

        private void AmazonClicked(object sender, EventArgs e)
        {
            RedirectToStore(1, "Amazon");
        }

        private void AsosClicked(object sender, EventArgs e)
        {
            RedirectToStore(8, "Asos");
        }

        private void Forever21Clicked(object sender, EventArgs e)
        {
            RedirectToStore(228, "Forever 21");
        }

        /// <summary>
        /// Logs a "store" click and closes the popup before opening the link. The URL is built from
        /// the rule id and store name, with a UserId of -1 sent as null.
        /// </summary>
        private async void RedirectToStore(int ruleId, string storeName)
        {
            TrackClickEvent("store");

            ClosePopup();

            var popularStoreUrl = RedirectHelper.GetRelativeShopUrl(_sharedPreferences.UserId == -1 ? null : (int?)_sharedPreferences.UserId, ruleId, storeName, "mobile_store_not_supported", false);

            if (_isInAppBrowser)
            {
                // In the in-app browser the rule id is passed as well as the URL and name.
                await WebBrowserLauncher.OpenLinkInAppAsync(popularStoreUrl, storeName, ruleId: ruleId);
            }
            else
            {
                WebBrowserLauncher.OpenLinkInBrowser(popularStoreUrl, true);
            }
        }

        /// <summary>
        /// Closes the popup, then asks the launcher to open the app's stores page, passing a
        /// package id, a web URL and an app URI.
        /// </summary>
        private async void AllSupportedStoresClicked(object sender, EventArgs e)
        {
            ClosePopup();

            await _applicationLauncher.OpenAppAsync("com.dralevik", "https://www.shopping-app.example", "shopapp://stores");
        }

        private void SetupResources()
        {
            // TormeTorExtensionStyles is added to this view's resources.
            Resources.Add(new TormeTorExtensionStyles());

            // nameof supplies the member name as the value, so this key maps to the string
            // "KarmaPrimaryTextColor".
            this.AddDynamicResourceForVisualElement("DynamicPrimaryTextColor", nameof(ColorResources.KarmaPrimaryTextColor));
            this.AddDynamicResourceForVisualElement("DynamicSecondaryTextColor", nameof(ColorResources.KarmaSecondaryTextColor));
            this.AddDynamicResourceForVisualElement("DynamicSeparatorColor", nameof(ColorResources.KarmaSeparatorColor));
            this.AddDynamicResourceForVisualElement("DynamicMainBlueColor", nameof(ColorResources.KarmaMainBlueColor));
            this.AddDynamicResourceForVisualElement("DynamicSemiBoldFontName", nameof(KarmaFontNames.KarmaSemiBoldFontName));
            this.AddDynamicResourceForVisualElement("DynamicLightFontName", nameof(KarmaFontNames.KarmaLightFontName));
            this.AddDynamicResourceForVisualElement("DynamiBoldFontName", nameof(KarmaFontNames.KarmaBoldFontName));
        }

        private void TrackScreen()
        {
            // The screen view carries the unsupported store URL as its "url" property.
            AnalyticsService.Instance.TrackScreen(ScreenName, _isInAppBrowser, new Dictionary<string, string> { { "url", _notSupportedStoreUrl } });
        }

        private void TrackClickEvent(string elementName)
        {
            // Each click event carries the store URL and the name of the element that was tapped.
            var properties = new Dictionary<string, string> { { "url", _notSupportedStoreUrl }, { "element_name", elementName } };

            AnalyticsService.Instance.LogAloomaEvent("click", ScreenName, _isInAppBrowser, properties);
        }
    }
}
