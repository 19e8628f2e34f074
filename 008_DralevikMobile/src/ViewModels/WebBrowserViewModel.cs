/*
 * Backs an in-app web browser page, holding the current URL, loading progress, title, web history
 * flags and buy and save button states for the view to bind to. The view reports page progress and
 * loading through SetLoadingProgressValue and SetIsLoadingValueAsync. Those calls end the initial
 * login check, hide the redirect state and check whether the page supports buying. Saving sends
 * the current URL to ExtensionHelper and shows a popup chosen by the returned status, while a
 * timer turns a save that never finishes into an error popup. Buying starts an SNRTService and
 * shows a loading sheet, and the toolbar menu offers opening in the native browser, refresh or
 * sharing. Back presses close the SNRT sheets first, then use web history, then leave the page,
 * and every analytics event carries a session id made per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Input;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups.DropDown;
using Dralevik.Mobile.ViewModels.Popups.TormeTor;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.TormeTor;
using System.Timers;
using Xamarin.Forms;
using System.Threading;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels
{
    /// <summary>
    /// Web browser view model.
    /// </summary>
    public class WebBrowserViewModel : BasePageViewModel
    {
        #region -- Private helpers --
        /// <summary>
        /// Timer interval in milliseconds, so a save still pending after 100 seconds is reported as
        /// not saved by the handler wired in ShowSavingUIProcess.
        /// </summary>
        private const int TIME_AFTER_CANCEL_SAVING = 100000;
        /// <summary>
        /// Milliseconds (2 seconds) that OnAppearing waits before its login check, and only while
        /// the page is still initialising.
        /// </summary>
        private const int DELAY_BEFORE_REDIRECT_IS_READY = 2000;
        /// <summary>
        /// Resolved from the container on every access instead of being cached.
        /// </summary>
        private StoreReviewManager StoreReviewManager => DependencyService.Container.Resolve<StoreReviewManager>();
        private ISocialSharingService SharingService => DependencyService.Container.Resolve<ISocialSharingService>();
        /// <summary>
        /// Substrings looked for in CurrentUrl by IsExtensionButtonEnabled; a URL containing either
        /// one turns off saving.
        /// </summary>
        private readonly List<string> _blockedUrls = new List<string>(2) { "ralleria.com", "ralleriahelp" };
        private int _redirectCounter;
        /// <summary>
        /// Taken from the "tag" query value of the starting URL, or null when there is none; sent
        /// with every LogEvent call.
        /// </summary>
        private int? _tagId;
        private double _loadingProgress;
        /// <summary>
        /// _isInitialising is set by the constructor and cleared once loading progress passes 0.7;
        /// OnAppearing only checks login while it is still true.
        /// </summary>
        private bool _isInitialising, _isLoading, _canWebGoBack, _canWebGoForward;
        private bool _isBuyButtonVisible, _isBuyButtonEnabled;
        private string _titleText;
        private string _subTitleText;

        private ICommand _backwardWebPageCommand;
        private ICommand _forwardWebPageCommand;
        private ICommand _toolbarMenuCommand;
        private ICommand _refreshCommand;
        private ICommand _saveCommand;
        private ICommand _overlayCommand;
        private ICommand _buyCommand;
        private ICommand _inappBackCommand;

        /// <summary>
        /// Starts true so the view shows its redirect state until SetLoadingProgressValue reports
        /// progress above 0.4.
        /// </summary>
        private bool _isLoadingRedirectPage = true;
        private string _currentUrl = string.Empty;
        /// <summary>
        /// Compared with the current host in UpdateBuyButtonVisibilityAsync; while it is empty,
        /// that check passes for any URL with a non-empty host.
        /// </summary>
        private string _baseUrl = string.Empty;
        /// <summary>
        /// A single timer, created by the first save and reused by later ones.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// A new GUID for each view model, added as inapp_session_id to every logged event so the
        /// events of one browser session can be grouped.
        /// </summary>
        private string _sessionId;
        /// <summary>
        /// Non-null only while the toolbar menu is open; OnToolbarMenuCommand uses null to decide
        /// between opening and closing it.
        /// </summary>
        private InappToolbarPickerViewModel _picker;
        /// <summary>
        /// Replaced by OnBuyCommand on each buy; OnGoBackCommandAsync cancels whichever instance is
        /// current.
        /// </summary>
        private SNRTService _snrtService;
        /// <summary>
        /// Belongs to the SNRTService made in the constructor; OnBuyCommand makes its own
        /// completion source for each purchase.
        /// </summary>
        private TaskCompletionSource<SNRTService.ResultModel> _snrtTaskCompletionSource;
        #endregion

        public IAuthorizationService AuthorizationService => DependencyService.Container.Resolve<IAuthorizationService>();
        private IApplicationLauncher ApplicationLauncher => DependencyService.Container.Resolve<IApplicationLauncher>();

        #region --Commands--
        /// <summary>
        /// Each command is created on first access and then kept in its field, so the view always
        /// binds the same instance.
        /// </summary>
        public ICommand BuyCommand => _buyCommand ?? (_buyCommand = new AsyncCommand(OnBuyCommand));
        public ICommand ToolbarMenuCommand => _toolbarMenuCommand ?? (_toolbarMenuCommand = new AsyncCommand(OnToolbarMenuCommand));
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new AsyncCommand(OnSaveCommand));
        public ICommand OverlayCommand => _overlayCommand ?? (_overlayCommand = new Command(OnOverlayCommand));
        /// <summary>
        /// Refresh, back and forward commands are set from outside with change notification; the
        /// menu and the back handler only invoke them.
        /// </summary>
        public ICommand RefreshCommand { get => _refreshCommand; set => SetField(ref _refreshCommand, value); }
        public ICommand InappBackCommand => _inappBackCommand ?? (_inappBackCommand = new AsyncCommand(OnInappBackCommand));
        #endregion

        #region --Properties--
        public int? RuleId { get; set; } = null;
        public int? RetailerId { get; set; } = null;

        public bool IsBuyButtonVisible
        {
            get => _isBuyButtonVisible;
            set => SetField(ref _isBuyButtonVisible, value);
        }
        public bool IsBuyButtonEnabled
        {
            get => _isBuyButtonEnabled;
            set => SetField(ref _isBuyButtonEnabled, value);
        }

        public bool IsLoadingRedirectPage
        {
            get => _isLoadingRedirectPage;
            set => SetField(ref _isLoadingRedirectPage, value);
        }

        /// <summary>
        /// False as soon as CurrentUrl contains any blocked substring, e.g. a URL containing
        /// "ralleriahelp". Being computed, it gets change notifications from the CurrentUrl and
        /// RedirectCounter setters.
        /// </summary>
        public bool IsExtensionButtonEnabled => !_blockedUrls.Where(c => CurrentUrl.Contains(c)).Any();

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            private set
            {
                SetField(ref _isLoading, value);
            }
        }
        public int RedirectCounter
        {
            get => _redirectCounter;
            set
            {
                SetField(ref _redirectCounter, value);
                // The computed property is notified here because nothing else would tell the view
                // to re-read it.
                OnPropertyChanged(nameof(IsExtensionButtonEnabled));
            }
        }

        public double LoadingProgress
        {
            get
            {
                return _loadingProgress;
            }
            private set => SetField(ref _loadingProgress, value);
        }

        public string CurrentUrl
        {
            get => _currentUrl;
            set
            {
                // PageName follows the URL, and it is set before the field changes.
                PageName = value;
                SetField(ref _currentUrl, value);
                OnPropertyChanged(nameof(IsExtensionButtonEnabled));
            }
        }

        public string TitleText
        {
            get => _titleText;
            set => SetField(ref _titleText, value);
        }

        public string SubTitleText
        {
            get => _subTitleText;
            set => SetField(ref _subTitleText, value);
        }

        public bool CanWebGoBack
        {
            get => _canWebGoBack;
            set => SetField(ref _canWebGoBack, value);
        }
        public bool CanWebGoForward
        {
            get => _canWebGoForward;
            set => SetField(ref _canWebGoForward, value);
        }
        public ICommand BackwardWebPageCommand
        {
            get => _backwardWebPageCommand;
            set => SetField(ref _backwardWebPageCommand, value);
        }
        public ICommand ForwardWebPageCommand
        {
            get => _forwardWebPageCommand;
            set => SetField(ref _forwardWebPageCommand, value);
        }
        public bool IsStoreTabInvoker { get; set; }
        /// <summary>
        /// True when the constructor got no title, so the title can be filled in from the page
        /// later.
        /// </summary>
        public bool IsNeedToUpdateTitle { get; set; }

        #endregion

        public WebBrowserViewModel(string url, string title, double? stake, int? ruleId, int? retailerId)
        {
            _sessionId = Guid.NewGuid().ToString();
            // A null or empty url keeps the empty default, so CurrentUrl is never null.
            CurrentUrl = !string.IsNullOrEmpty(url) ? url : _currentUrl;
            _snrtTaskCompletionSource = new TaskCompletionSource<SNRTService.ResultModel>();
            // Made here so UpdateBuyButtonVisibilityAsync can ask about support before any buy has
            // started.
            _snrtService = new SNRTService(CurrentUrl, _snrtTaskCompletionSource);
            RuleId = ruleId;
            RetailerId = retailerId;

            // Parses the URL text as a query string and converts a non-empty "tag" value to an
            // int; with no such value, _tagId stays null.
            var tag = HttpUtility.ParseQueryString(CurrentUrl)["tag"];
            _tagId = !string.IsNullOrEmpty(tag) ? Convert.ToInt32(tag) : (int?)null;

            _isInitialising = true;

            // Marks sessions opened from the stores page, detected by a marker in the URL.
            IsStoreTabInvoker = CurrentUrl.Contains("MOBILE_STORES_page");
            LogEvent("inapp_open");

            TitleText = title;
            IsNeedToUpdateTitle = string.IsNullOrEmpty(title);
            // The stake is shown only when it is positive; null or 0 gives an empty subtitle. An
            // empty subtitle also selects the non-cashback texts in the native browser dialog and
            // notification.
            SubTitleText = (stake.HasValue && stake.Value > 0) ? stake.Value.ToSaleString() : string.Empty;
            // The buy button is shown only when the wallet reports TormeTor as available; whether
            // it is enabled is decided later by UpdateBuyButtonVisibilityAsync.
            IsBuyButtonVisible = DependencyService.Container.Resolve<WalletService>().IsTormeTorAvailable;
        }

        /// <summary>
        /// Null progress counts as 1.0, meaning complete. Above 0.4 the redirect state is hidden,
        /// and above 0.7 initialising ends; e.g. 0.5 hides the redirect state while OnAppearing
        /// would still run its login check.
        /// </summary>
        public void SetLoadingProgressValue(double? value)
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() => {
                LoadingProgress = value ?? 1.0;
                if (LoadingProgress > 0.4)
                {
                    IsLoadingRedirectPage = false;
                }

                if (LoadingProgress > 0.7)
                {
                    _isInitialising = false;
                }
            });
        }

        /// <summary>
        /// The state change runs on the main thread, and the menu's native browser option is turned
        /// off while a page loads. The returned task is the buy support check, which may wait on a
        /// network query.
        /// </summary>
        public Task SetIsLoadingValueAsync(bool isLoading)
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() => {
                IsLoading = isLoading;
                if (_picker != null)
                {
                    _picker.IsOpenNativeBrowserEnabled = !isLoading;
                }
            });

            if (!isLoading)
            {
                // Logged right away on the calling thread, not inside the main-thread callback,
                // once a page finishes loading.
                LogEvent("open_url");
            }
            return UpdateBuyButtonVisibilityAsync();
        }

        private async Task UpdateBuyButtonVisibilityAsync()
        {
            // The Uri constructor only accepts an absolute URI, so CurrentUrl must hold one when
            // this runs.
            var host = new Uri(CurrentUrl).Host;
            // SNRT is queried only when the buy button is shown, no page is loading and the host
            // differs from _baseUrl; otherwise IsBuyButtonEnabled keeps its earlier value.
            if (IsBuyButtonVisible && !IsLoading && !_baseUrl.Equals(host))
            {
                var isBuyEnabled = await _snrtService.IsSupportedByTormeTorAsync(CurrentUrl);
                DeviceExtensions.InvokeOnMainThreadIfRequired(() => {
                    IsBuyButtonEnabled = isBuyEnabled;
                });
            }
        }

        /// <summary>
        /// Does its work only during initialisation: after the redirect delay it checks login, and
        /// a logged-out user sees an alert, has their user data invalidated and is sent to the
        /// authorization page.
        /// </summary>
        public override async void OnAppearing()
        {
            if (_isInitialising)
            {
                await Task.Delay(DELAY_BEFORE_REDIRECT_IS_READY);
                var result = await AuthorizationService.CheckIsUserLoggedInAsync();

                if (!result)
                {
                    // Pages recognised by these titles can be viewed without being logged in.
                    if (TitleText != AppResources.TermsConditions &&
                        TitleText != AppResources.PrivacyPolicy &&
                            TitleText != AppResources.KGDonations)
                    {
                        await DialogService.ShowPopup<PopupResult, NewAlertPopupViewModel>(new NewAlertPopupViewModel
                        {
                            Message = AppResources.UnauthorizedMessage,
                            ButtonText = AppResources.Ok
                        });


                        await DependencyService.Container.Resolve<MainViewModel>().InvalidateCurrentUserPropertiesAsync(true);
                        await NavigationService.NavigateToAsync<MainAuthorizationViewModel>(new MainAuthorizationViewModel(), true);
                        // Removes the pages below the authorization page, so going back cannot
                        // return to this browser.
                        NavigationService.ClearNavigationStackBeforeCurrentPage();
                    }
                }
            }
        }

        public void ShowBusyProcess() => DialogService.ShowPleaseWaitView(indicatorVisibility: true);
        public void HideBusyProcess() => DialogService.ClosePleaseWaitView();

        /// <summary>
        /// Shows the wait view and starts the timeout. If HideSavingUIProcess does not stop the
        /// timer within 100 seconds, the Elapsed handler shows the not-saved popup and hides the
        /// wait view.
        /// </summary>
        public void ShowSavingUIProcess()
        {
            ShowBusyProcess();
            if (_timer == null)
            {
                // AutoReset false makes the timer fire once, and Enabled true starts it as soon as
                // it is created.
                _timer = new System.Timers.Timer
                {
                    AutoReset = false,
                    Interval = TIME_AFTER_CANCEL_SAVING,
                    Enabled = true
                };
            }
            _timer.Interval = TIME_AFTER_CANCEL_SAVING;
            // System.Timers.Timer raises Elapsed on a thread-pool thread when no
            // SynchronizingObject is set, so this handler is not on the UI thread.
            _timer.Elapsed += async (object o, ElapsedEventArgs e) =>
            {
                _timer?.Stop();
                await ShowTagHasNotBeenSavedAsync(AppResources.ExtensionItemNotSavedError);
                HideBusyProcess();
            };
        }

        /// <summary>
        /// Called once the save result is known, so that the timeout does not fire afterwards.
        /// </summary>
        public void HideSavingUIProcess()
        {
            _timer?.Stop();
            HideBusyProcess();
        }

        public async Task ShowTagHasNotBeenSavedAsync(string errorMessage)
        {
            var message = GeneralHelper.GetFormattedMessageString(AppResources.ExtensionItemNotSavedError, errorMessage);
            await DialogService.ShowPopup<PopupResult, NewAlertPopupViewModel>(new NewAlertPopupViewModel
            {
                Message = message,
                ButtonText = AppResources.Ok,
                PageName = "tag_not_saved"
            });
            // Hiding the saving UI after the alert also stops any pending timeout.
            HideSavingUIProcess();
        }

        public Task ShowItemSavedSuccessPopupAsync(int? tagId) => DialogService.ShowItemSavedPopup(tagId);

        /// <summary>
        /// Shows the popup on the main thread and returns the user's choice. Empty title or button
        /// texts fall back to defaults; e.g. a null title shows the connection-lost message.
        /// </summary>
        public Task<PopupResult> ShowInformationMessageAsync(string text, string title = null, string negativeButtonText = null, string positiveButtonText = null)
        {
            return Extensions.DeviceExtensions.InvokeOnMainThreadAsync(async () => 
            {
                var result =  await DialogService.ShowPopup<PopupResult, AnimationDoubleButtonsPopupViewModel>(new AnimationDoubleButtonsPopupViewModel
                {
                    CloseWhenOverlayIsClicked = true,
                    AnimationSource = AnimationSourceProvider.BadAnimationSource,
                    Title = string.IsNullOrEmpty(title) ? AppResources.GeneralConnectionLostMessage : title,
                    Text = text,
                    NegativeButtonText = string.IsNullOrEmpty(negativeButtonText) ? AppResources.Cancel.ToUpper() : negativeButtonText,
                    PositiveButtonText = string.IsNullOrEmpty(positiveButtonText) ? AppResources.Ok : positiveButtonText,
                    PageName = "googleauth_error"
                }).ConfigureAwait(false);
                return result;
            });
        }

        public Task ShowStoreNotSupportedPopup(string url)
        {
            // ShowViewPopup adds the view later on the main thread, so the popup may still be pending when the returned
            // task completes.
            DialogService.ShowViewPopup(new StoreNotSupportedView(ApplicationLauncher, SharedPreferences, url, true));
            return Task.CompletedTask;
        }

        public async Task ShowNotProductPopupAsync() => await DialogService.ShowPopup<PopupResult, NotProductPageBottomSheetViewModel>(new NotProductPageBottomSheetViewModel());

        private void OnOverlayCommand()
        {
            ClosePicker();
        }

        public void ClosePicker()
        {
            // The command is sent PopupResult.None, so the ShowMenuPicker call that is still
            // awaiting the popup takes its non-Ok branch and clears _picker.
            _picker?.CloseCommand?.Execute(PopupResult.None);
        }

        /// <summary>
        /// Given to the SNRT loading sheet as its save-later callback; it differs from
        /// OnSaveCommand only in the click event it tracks.
        /// </summary>
        private Task OnSaveLater()
        {
            TrackClickEvent("save_later");
            return SaveTag();
        }
        private Task OnSaveCommand()
        {
            TrackClickEvent("share_extension", "footer");
            return SaveTag();
        }

        /// <summary>
        /// Closes the menu, then returns without a message if the URL is blocked or the user is not
        /// logged in. Otherwise it shows the saving UI, creates the tag and shows a popup chosen by
        /// status; on an exception it hides the UI and reports the exception.
        /// </summary>
        private async Task SaveTag()
        {
            ClosePicker();
            if (!IsExtensionButtonEnabled) return;

            var result = await AuthorizationService.CheckIsUserLoggedInAsync();
            if (!result)
                return;

            ShowSavingUIProcess();
            try
            {
                var url = CurrentUrl;
                if(!string.IsNullOrEmpty(url))
                {
                    var (status, tag) = await ExtensionHelper.CreateTagFromUrlAsync(url, "android_internal");

                    // Hidden before any popup, so the wait view does not cover it and the timeout
                    // cannot fire.
                    HideSavingUIProcess();

                    switch(status)
                    {
                        case NRTStatus.Success:
                            // The created tag is read only in the Success case.
                            await ShowItemSavedSuccessPopupAsync(tag.Tag.Id);
                            break;
                        case NRTStatus.StoreNotSupported:
                            await ShowStoreNotSupportedPopup(url);
                            break;
                        case NRTStatus.NotProductPage:
                            await ShowNotProductPopupAsync();
                            break;
                        // Any other status falls back to the generic error popup.
                        default:
                            await ShowTagHasNotBeenSavedAsync(errorMessage: AppResources.SomethingWentWrong);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                HideSavingUIProcess();
                AnalyticsService.TrackException(ex, "SaveTag");
            }
        }


        /// <summary>
        /// Toggles the menu. Opening runs on Task.Run without awaiting it, so the command finishes
        /// at once while the popup stays open.
        /// </summary>
        private Task OnToolbarMenuCommand()
        {
            TrackClickEvent("3_dots", "header");
            if (_picker is null)
                Task.Run(ShowMenuPicker);
            else
                ClosePicker();

            return Task.CompletedTask;
        }

        private async Task ShowMenuPicker()
        {
            // Set before the popup is shown so that OnToolbarMenuCommand and
            // SetIsLoadingValueAsync can see the open menu.
            _picker = new InappToolbarPickerViewModel { IsOpenNativeBrowserEnabled = !IsLoading };
            var result = await DialogService.ShowPopup<PopupResult, InappToolbarPickerViewModel>(_picker);
            
            if (result == PopupResult.Ok)
            {
                // The selection is handled on the main thread, and _picker is cleared only after
                // the chosen action has run.
                DeviceExtensions.InvokeOnMainThreadIfRequired(async () => {
                    switch (_picker.Selected)
                    {
                        case InappPickerMenu.OpenNativeBrowser:
                            await OnOpenNativeWebBrowserCommandAsync();
                            break;
                        case InappPickerMenu.Refresh:
                            RefreshCommand?.Execute(this);
                            break;
                        case InappPickerMenu.Share:
                            var shopName = string.IsNullOrEmpty(TitleText) ? "store" : TitleText;
                            // The link is chosen in this order: rule id, then retailer id, then
                            // the not-supported-shop link. CreateLinkAndOpen uses the same order.
                            var url = RuleId != null ? RedirectHelper.GetRelativeShopUrl(SharedPreferences.UserId, (int)RuleId, shopName, "INAPP", false, CurrentUrl) 
                                : RetailerId != null ? RedirectHelper.GetRelativeRetailerUrl(SharedPreferences.UserId, (int)RetailerId, shopName, "INAPP", false, CurrentUrl) 
                                : RedirectHelper.GetNotSupportedShopUrl(SharedPreferences.UserId, shopName, "INAPP", CurrentUrl);

                            var updURL = WebBrowserLauncher.NormalizeUrl(url, true);
                            await SharingService.ShareAsync("Ralleria", AppResources.MainMyItemsSharingMessageText, updURL);
                            break;
                    }

                    _picker = null;
                });
            }
            else
            {
                
                // Any result other than Ok, including a close through the overlay, clears the menu
                // so the next toolbar tap opens it again.
                _picker = null;

            }
            
        }

        private Task OnInappBackCommand()
        {
            TrackClickEvent("back", "header");
            LogEvent("inapp_return_to_application");
            // Logs the return to the app, then uses the base class's back navigation.
            return base.OnGoBackCommandAsync();
        }

        public async override void OnPopped()
        {
            // Runs the review request on a background task after the page is popped; a UseCoupon
            // trigger becomes FutureUseCoupon and anything else becomes FutureShopping.
            await Task.Run(() =>
                StoreReviewManager.AskUserToReviewApplicationImmediatelyAsync(StoreReviewManager.CurrentStoreReviewTrigger == StoreReviewTrigger.UseCoupon
                    ? StoreReviewTrigger.FutureUseCoupon
                    : StoreReviewTrigger.FutureShopping
                )
            );
        }
        /// <summary>
        /// Handles back in this order: an open SNRT loading sheet is cancelled and closed;
        /// otherwise an SNRT error sheet is closed; otherwise the web view goes back in its
        /// history; otherwise the browser is left.
        /// </summary>
        protected override Task OnGoBackCommandAsync()
        {
            var snrtInfoAvailable = DialogService.IsPopupActive<SnrtLoadingBottomSheetViewModel>() as SnrtLoadingBottomSheetViewModel;
            if (snrtInfoAvailable != null)
            {
                _snrtService?.Cancel();
                snrtInfoAvailable.CloseCommand?.Execute(PopupResult.Close);
            }
            else
            {
                var loadingErrorViewModel = DialogService.IsPopupActive<SnrtLoadingErrorBottomSheetViewModel>() as SnrtLoadingErrorBottomSheetViewModel;
                if (loadingErrorViewModel != null)
                {
                    loadingErrorViewModel.CloseCommand?.Execute(PopupResult.Close);
                }
                else if (CanWebGoBack)
                {
                    BackwardWebPageCommand.Execute(null);
                }
                else
                {
                    return OnInappBackCommand();
                }
            }

            return Task.CompletedTask;
        }
        private async Task OnBuyCommand()
        {
            TrackClickEvent("buy", "footer");
            // Each purchase gets a new completion source and service, so the loading sheet waits
            // only on the SNRT run started here.
            var tcs = new TaskCompletionSource<SNRTService.ResultModel> ();
            _snrtService = new SNRTService(CurrentUrl, tcs);
            _snrtService.Launch();

            var res = await DialogService.ShowPopup<PopupResult, SnrtLoadingBottomSheetViewModel>(new SnrtLoadingBottomSheetViewModel(tcs, OnSaveLater, CurrentUrl));
            // A Close result means the user dismissed the sheet, so the running SNRT work is
            // cancelled.
            if (res == PopupResult.Close)
            {
                _snrtService.Cancel();
            }
        }

        /// <summary>
        /// Adds the session id to the dictionary it is given, changing the caller's dictionary. If
        /// that dictionary already has inapp_session_id, Dictionary.Add throws an
        /// ArgumentException.
        /// </summary>
        public void LogEvent(string eventName, IDictionary<string, string> arguments = null)
        {
            if (arguments == null)
            {
                arguments = new Dictionary<string, string>();
            }

            arguments.Add("inapp_session_id", _sessionId);

            AnalyticServiceHelper.LogWebBrowserEvent(
                eventName,
                true,
                RuleId,
                _tagId,
                arguments,
                RetailerId,
                CurrentUrl
            );
        }

        private async Task OnOpenNativeWebBrowserCommandAsync()
        {
            LogEvent("inapp_globe_click", new Dictionary<string, string> { { "inapp_open_url", CurrentUrl } });
            // DeviceExtensions.OnPlatform chooses between the two delegates: the first asks
            // through the IDisplayAlert service, and the second through the Xamarin.Forms main
            // page alert. Both return true when the user picks the leave button.
            var isOpenNativeBrowser = await DeviceExtensions.OnPlatform(async () =>
            {
                // An empty subtitle selects the non-cashback title and buttons; with a subtitle,
                // the last argument is true.
                var isInNativeRequired = await DependencyService.Container.Resolve<IDisplayAlert>().ShowAlert
                (
                    AppResources.OpenNativeBrowserTitle,
                    string.IsNullOrEmpty(SubTitleText)?AppResources.OpenNativeBrowserMessageCashbackFalse:AppResources.OpenNativeBrowserMessagCashbackTrue,
                    AppResources.IWantLeave,
                    string.IsNullOrEmpty(SubTitleText) ? AppResources.IWantStay : AppResources.WantCashBack,
                    !string.IsNullOrEmpty(SubTitleText)
                );
                return isInNativeRequired;
            }, async () =>
            {
                var isInNativeRequired = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
                    AppResources.OpenNativeBrowserTitle,
                    string.IsNullOrEmpty(SubTitleText) ? AppResources.OpenNativeBrowserMessageCashbackFalse : AppResources.OpenNativeBrowserMessagCashbackTrue,
                    AppResources.IWantLeave,
                    string.IsNullOrEmpty(SubTitleText) ? AppResources.IWantStay : AppResources.WantCashBack
                );
                return isInNativeRequired;
            }
            );

            if (isOpenNativeBrowser)
            {
                // Opens the external browser before scheduling the reminder notification, whose
                // texts again depend on whether there is cashback.
                CreateLinkAndOpen();
                DependencyService.Container.Resolve<ILocalNotificationService>().ScheduleNotification
                (
                    "local.notification.inappbrowser",
                    string.IsNullOrEmpty(SubTitleText) ? AppResources.TitleNotificationOpenNativeBrowserNonCashback : AppResources.TitleNotificationOpenNativeBrowser,
                    string.IsNullOrEmpty(SubTitleText) ? AppResources.DescriptionNotificationOpenNativeBrowserNonCashback : AppResources.DescriptionNotificationOpenNativeBrowser,
                    null,
                    10L
                );

                LogEvent("inapp_native_browser_open", new Dictionary<string, string> { { "inapp_open_url", CurrentUrl } });
            }
        }


        /// <summary>
        /// Builds a redirect link for the current page in the same order as the share action, using
        /// "store" when there is no title, and opens it through WebBrowserLauncher.
        /// </summary>
        public void CreateLinkAndOpen()
        {
            var shopName = string.IsNullOrEmpty(TitleText) ? "store" : TitleText;
            var url = RuleId != null ? RedirectHelper.GetRelativeShopUrl(SharedPreferences.UserId, (int)RuleId, shopName, "INAPP", false, CurrentUrl)
                    : RetailerId != null ? RedirectHelper.GetRelativeRetailerUrl(SharedPreferences.UserId, (int)RetailerId, shopName, "INAPP", false, CurrentUrl)
                    : RedirectHelper.GetNotSupportedShopUrl(SharedPreferences.UserId, shopName, "INAPP", CurrentUrl);

            DependencyService.Container.Resolve<WebBrowserLauncher>().OpenLinkInBrowser(url, true);
        }
   }
}
