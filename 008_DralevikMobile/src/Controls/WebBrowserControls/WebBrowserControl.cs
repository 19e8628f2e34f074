/*
 * Adds a Xamarin.Forms web view that exposes its browsing state (current URL, loading flag and
 * progress, navigation commands, shop data) as two-way bindable properties, plus a
 * string-to-boolean helper. Loading changes flow one way: setting IsLoading or LoadingProgress
 * fires a static change callback, which finds the control and pushes the new value into the
 * WebBrowserViewModel taken from BindingContext. The control also raises user-facing popups
 * through the dialog service. The SSL-warning popup is awaited by its caller, while the
 * unsupported-login notice runs in the background.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Popups;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    public class WebBrowserControl : WebView
    {
        /// <summary>
        /// Matched as a substring by the CurrentUrl setter, so any URL containing it is rejected,
        /// not just an exact match.
        /// </summary>
        public const string NOT_FOUND_PAGE = "shopping.example/undefined";
        public const string BLANK_PAGE = "about:blank";

        public const string EXTENSION_JS_FILE_NAME = "Dralevik.Mobile.Resources.ExtensionJs.js";

        public static readonly BindableProperty CurrentUrlProperty = BindableExtensions.Create<string, WebBrowserControl>(
            nameof(CurrentUrl),
            null,
            BindingMode.TwoWay, null);

        /// <summary>
        /// Registers IsLoadingPropertyChanged, so each change of the value reaches the view model.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = BindableExtensions.Create<bool, WebBrowserControl>(
            nameof(IsLoading),
            null,
            BindingMode.TwoWay,
            IsLoadingPropertyChanged);

        /// <summary>
        /// Registers LoadingProgressChanged, which forwards every new progress value, including
        /// null, to the view model.
        /// </summary>
        public static readonly BindableProperty LoadingProgressProperty = BindableExtensions.Create<double?, WebBrowserControl>(
            nameof(LoadingProgress),
            null,
            BindingMode.TwoWay,
            LoadingProgressChanged);

        public static readonly BindableProperty RefreshCommandProperty = BindableExtensions.Create<ICommand, WebBrowserControl>(
            nameof(RefreshCommand),
            null,
            BindingMode.TwoWay, null);
        public static readonly BindableProperty ForwardWebPageCommandProperty = BindableExtensions.Create<ICommand, WebBrowserControl>(
            nameof(ForwardWebPageCommand),
            null,
            BindingMode.TwoWay, null);
        public static readonly BindableProperty BackwardWebPageCommandProperty = BindableExtensions.Create<ICommand, WebBrowserControl>(
            nameof(BackwardWebPageCommand),
            null,
            BindingMode.TwoWay, null);
        public static readonly BindableProperty OpenUrlCommandProperty = BindableExtensions.Create<ICommand, WebBrowserControl>(
            nameof(OpenUrlCommand),
            null,
            BindingMode.TwoWay, null);
        public static readonly BindableProperty CloseCommandProperty = BindableExtensions.Create<ICommand, WebBrowserControl>(
            nameof(CloseCommand),
            null,
            BindingMode.TwoWay, null);

        public static readonly BindableProperty IsCanGoBackProperty = BindableExtensions.Create<bool, WebBrowserControl>(
            nameof(IsCanGoBack),
            null,
            BindingMode.TwoWay, null);
        public static readonly BindableProperty IsCanGoForwardProperty = BindableExtensions.Create<bool, WebBrowserControl>(
            nameof(IsCanGoForward),
            null,
            BindingMode.TwoWay, null);
        public static readonly BindableProperty IsNeedToUpdateTitleProperty = BindableExtensions.Create<bool, WebBrowserControl>(
            nameof(IsNeedToUpdateTitle),
            null,
            BindingMode.TwoWay, null);

        public static readonly BindableProperty RedirectCounterProperty = BindableExtensions.Create<uint, WebBrowserControl>(
            nameof(RedirectCounter),
            null,
            BindingMode.TwoWay, null);
        public static readonly BindableProperty ShopNameProperty = BindableExtensions.Create<string, WebBrowserControl>(
            nameof(ShopName),
            null,
            BindingMode.TwoWay, null);

        public static readonly BindableProperty ActivityIndicatorVisibleProperty = BindableExtensions.Create<bool, WebBrowserControl>(
            nameof(ActivityIndicatorVisible),
            null,
            BindingMode.TwoWay, null);


        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        /// <summary>
        /// Null when the binding context is not a WebBrowserViewModel; the loading callbacks and
        /// UnsupportedAuthentication dereference it directly.
        /// </summary>
        public WebBrowserViewModel ViewModel => BindingContext as WebBrowserViewModel;

        public bool ActivityIndicatorVisible
        {
            get { return (bool)GetValue(ActivityIndicatorVisibleProperty); }
            set { SetValue(ActivityIndicatorVisibleProperty, value); }
        }
        public string ShopName
        {
            get { return (string)GetValue(ShopNameProperty); }
            set { SetValue(ShopNameProperty, value); }
        }
        public uint RedirectCounter
        {
            get { return (uint)GetValue(RedirectCounterProperty); }
            set { SetValue(RedirectCounterProperty, value); }
        }
        public string CurrentUrl
        {
            get { return (string)GetValue(CurrentUrlProperty); }
            set
            {
                // Null, empty and not-found URLs are dropped silently, so the property keeps its
                // previous value. Bindings that write through SetValue bypass this property setter
                // and are not filtered.
                if (!string.IsNullOrEmpty(value) && !value.Contains(NOT_FOUND_PAGE))
                    SetValue(CurrentUrlProperty, value);
            }
        }

        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set
            {
                SetValue(IsLoadingProperty, value);

                // Finishing a load pins progress to 1. For example, IsLoading = false with
                // progress at 0.4 sets it to 1, which fires LoadingProgressChanged and tells the
                // view model the bar is full.
                if (!value)
                {
                    LoadingProgress = 1;
                }
            }
        }
        public double? LoadingProgress
        {
            get { return (double?)GetValue(LoadingProgressProperty); }
            set { SetValue(LoadingProgressProperty, value); }
        }
        public ICommand RefreshCommand
        {
            get { return (ICommand)GetValue(RefreshCommandProperty); }
            set { SetValue(RefreshCommandProperty, value); }
        }
        public ICommand ForwardWebPageCommand
        {
            get { return (ICommand)GetValue(ForwardWebPageCommandProperty); }
            set { SetValue(ForwardWebPageCommandProperty, value); }
        }
        public ICommand BackwardWebPageCommand
        {
            get { return (ICommand)GetValue(BackwardWebPageCommandProperty); }
            set { SetValue(BackwardWebPageCommandProperty, value); }
        }
        public ICommand OpenUrlCommand
        {
            get { return (ICommand)GetValue(OpenUrlCommandProperty); }
            set { SetValue(OpenUrlCommandProperty, value); }
        }
        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        public bool IsCanGoBack
        {
            get { return (bool)GetValue(IsCanGoBackProperty); }
            set { SetValue(IsCanGoBackProperty, value); }
        }
        public bool IsCanGoForward
        {
            get { return (bool)GetValue(IsCanGoForwardProperty); }
            set { SetValue(IsCanGoForwardProperty, value); }
        }
        public bool IsNeedToUpdateTitle
        {
            get { return (bool)GetValue(IsNeedToUpdateTitleProperty); }
            set { SetValue(IsNeedToUpdateTitleProperty, value); }
        }

        public WebBrowserControl()
        {
        }

        /// <summary>
        /// Async void because change callbacks must return void; the setter that triggered it
        /// continues without waiting for the view model to finish.
        /// </summary>
        private static async void IsLoadingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is WebBrowserControl browser)
                await browser.ChangeIsLoadingAsync();
        }

        private static void LoadingProgressChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is WebBrowserControl browser)
                browser.ChangeLoadingProgress();
        }

        private Task ChangeIsLoadingAsync()
        {
            return ViewModel.SetIsLoadingValueAsync(IsLoading);
        }

        private void ChangeLoadingProgress()
        {
            ViewModel.SetLoadingProgressValue(LoadingProgress);
        }

        /// <summary>
        /// Shows a Yes/No warning about an SSL error and returns the user's choice. Tapping the
        /// overlay does not dismiss it, so a button must be pressed.
        /// </summary>
        public async Task<PopupResult> AskUserAllowUnsecuredConnection()
        {
            var popupViewModel = new AnimationDoubleButtonsPopupViewModel
            {
                AnimationSource = AnimationSourceProvider.BadAnimationSource,
                Text = AppResources.SslError,
                Title = AppResources.Warning,
                NegativeButtonText = AppResources.No,
                PositiveButtonText = AppResources.Yes,
                CloseWhenOverlayIsClicked = false,
                PageName = "inapp_noconnection"
            };

            // The dialog service receives the filled-in popup view model and completes with the
            // chosen result.
            var result = await DialogService.ShowPopup<PopupResult, AnimationDoubleButtonsPopupViewModel>(popupViewModel, true, true);

            return result;
        }

        /// <summary>
        /// Fire-and-forget: the work is queued with Task.Run and the method returns at once, so
        /// callers get no result and no exceptions from it.
        /// </summary>
        public void UnsupportedAuthentication(SocialAuthType type)
        {
            Task.Run(async () =>
            {
                var result = await this.ViewModel.ShowInformationMessageAsync(
                    AppResources.InAppAuthFailedMessage,
                    string.Format(AppResources.InAppAuthFailedTitle, type),
                    AppResources.Cancel.ToUpper(),
                    AppResources.Ok);

                // Only an OK answer continues; cancel or any other result ends the task without
                // opening anything.
                if (result == PopupResult.Ok)
                {
                    var preferencesClient = DependencyService.Container.Resolve<ISharedPreferences>();
                    
                    // With a RuleId, a relative shop URL is built for that rule; without one, a
                    // not-supported shop URL is built instead. Both carry the user id, shop name,
                    // the "INAPP" tag and the page currently shown.
                    var url = ViewModel.RuleId.HasValue ? RedirectHelper.GetRelativeShopUrl(preferencesClient.UserId, ViewModel.RuleId.Value, this.ShopName, "INAPP", false, this.CurrentUrl)
                                                        : RedirectHelper.GetNotSupportedShopUrl(preferencesClient.UserId, this.ShopName, "INAPP", this.CurrentUrl);

                    DependencyService.Container.Resolve<WebBrowserLauncher>().OpenLinkInBrowser(url, true);
                }
            });
        }

        public static bool IsUrlContainAdvertisement(string url)
        {
            return !string.IsNullOrEmpty(url) && url.Contains("https://www.shopping.example");
        }
    }

    public static class BrowserControlExtension
    {
        /// <summary>
        /// A static field, so one value is shared by every caller in the process.
        /// </summary>
        public static string Currency;
        /// <summary>
        /// Converts a JavaScript-style string to bool. Null or empty gives false. After
        /// lowercasing, "true", "t" and "1" give true, and "false", "f" and "0" give false. For
        /// example, "T" lowercases to "t" and returns true.
        /// </summary>
        public static bool JSBoolConverter(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return default;

            switch (value.ToLower())
            {
                case "true":
                    return (true);
                case "t":
                    return (true);
                case "1":
                    return (true);
                case "0":
                    return (false);
                case "false":
                    return (false);
                case "f":
                    return (false);

            }

            // Fallback for anything not in the switch. Convert.ToBoolean accepts "true" or "false"
            // with surrounding whitespace, so " true " returns true. Text such as "yes" throws a
            // FormatException and is caught as false.
            try
            {
                return Convert.ToBoolean(value);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
