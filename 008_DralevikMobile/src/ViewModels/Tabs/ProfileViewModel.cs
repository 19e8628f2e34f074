/*
 * Backs the Profile tab. When the tab appears it loads the signed-in user's profile and settings.
 * It exposes lazily built commands that open account pages, help, chat and videos, and it handles
 * redirects from other tabs by calling those same handlers. Notification preference changes, from
 * the push switch or from the notification settings pages, go through CallUserSettingsUpdate,
 * which debounces them with a DralevikTimer. The timer then calls UpdateUserSettings, which posts
 * a cloned profile on a background task and uses a cancellation token to drop stale results.
 * OnAppearing must finish before the push switch command can run and before a guest-conversion
 * redirect goes ahead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Autofac;
using DralevikTimer = Dralevik.Mobile.Helpers.DralevikTimer;
using System.Threading;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.MyAccount;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    public class ProfileViewModel : ScrollableTabViewModel, ITabRedirectionAwareAsync, IAppResumeHandler
    {
        /// <summary>
        /// Delay passed to each DralevikTimer created by the CallUserSettingsUpdate overloads;
        /// every new call restarts it by replacing the pending timer.
        /// </summary>
        private const int SAVE_TRIGGER_DELAY_TIME = 500;

        /// <summary>
        /// Replaced on every UpdateUserSettings run after cancelling the previous one. An older run
        /// that is still waiting on the server therefore skips its result handling.
        /// </summary>
        private CancellationTokenSource _saveTriggerCancellationTokenSource;

        /// <summary>
        /// The single pending save timer. Each CallUserSettingsUpdate call disposes it before
        /// creating a replacement.
        /// </summary>
        private DralevikTimer _saveTriggerTimer;

        #region -- Private helpers --

        /// <summary>
        /// Each of these helpers resolves from the container on every access rather than caching
        /// the instance. Whether the same object comes back depends on how the container registered
        /// the type.
        /// </summary>
        private IApplicationLauncher ApplicationLauncher => DependencyService.Container.Resolve<IApplicationLauncher>();

        private ISyravoService SyravoService => DependencyService.Container.Resolve<ISyravoService>();

        private ICurrencyImageSourceResolver CurrencyImageSourceResolver => DependencyService.Container.Resolve<ICurrencyImageSourceResolver>();

        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();

        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();

        private IDevicePushNotificationManager DevicePushNotificationManager => DependencyService.Container.Resolve<IDevicePushNotificationManager>();

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();

        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();

        private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();

        private PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        private ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();

        private OrderManager OrderManager => DependencyService.Container.Resolve<OrderManager>();

        #endregion

        /// <summary>
        /// Each command is built on first read and stored in its backing field, so bindings keep
        /// getting the same instance.
        /// </summary>
        public ICommand BottomButtonCommand => _bottomButtonCommand ?? (_bottomButtonCommand = new AsyncCommand(OnBottomButtonCommand));

        public ICommand ManageListsCommand => _manageListsCommand ?? (_manageListsCommand = new AsyncCommand(OnManageListsCommand));

        /// <summary>
        /// CanExecute stays false until OnAppearing has set IsOnAppearingFinished. Toggles made
        /// before the profile and OS permission are loaded are therefore refused.
        /// </summary>
        public ICommand SwitchPushNotificationsCommand => _switchPushNotificationsCommand ?? (_switchPushNotificationsCommand = new AsyncCommand<bool>(OnSwitchPushNotificationsCommand, e => IsOnAppearingFinished));

        public ICommand OpenAppSettingsCommand => _openAppSettingsCommand ?? (_openAppSettingsCommand = new AsyncCommand(OnOpenAppSettingsCommand));

        public ICommand LoginToExistingAccountCommand => _loginToExistingAccountCommand ?? (_loginToExistingAccountCommand = new AsyncCommand(OnLoginToExistingAccountCommand));

        public ICommand HowToEnableShowVideoCommand => _howToEnableShowVideoCommand ?? (_howToEnableShowVideoCommand = new AsyncCommand(OnHowToEnableShowVideoCommand));

        public ICommand HowToSaveShowVideoCommand => _howToSaveShowVideoCommand ?? (_howToSaveShowVideoCommand = new AsyncCommand(OnHowToSaveShowVideoCommand));

        public ICommand UnsubscribePayPalCommand => _unsubscribePayPalCommand ?? (_unsubscribePayPalCommand = new AsyncCommand(OnUnsubscribePayPalCommand));

        public ICommand RetailerNotificationSettingsCommand => _retailerNotificationSettingsCommand ?? (_retailerNotificationSettingsCommand = new AsyncCommand(OnNotificationSettingsCommand));

        public ICommand PersonalizedNotificationSettingsCommand => _personalizedNotificationSettingsCommand ?? (_personalizedNotificationSettingsCommand = new AsyncCommand(OnPersonalizedNotificationSettingsCommand));

        public ICommand OpenProfileInfoCommand => _openProfileInfoCommand ?? (_openProfileInfoCommand = new AsyncCommand(OnOpenProfileInfoCommand));

        public ICommand OpenMyOrdersCommand => _openMyOrdersCommand ?? (_openMyOrdersCommand = new AsyncCommand(OnOpenMyOrdersCommand));

        public ICommand OpenPaymentMethodsCommand => _openPaymentMethodsCommand ?? (_openPaymentMethodsCommand = new AsyncCommand(OnOpenPaymentMethodsCommand));

        public ICommand OpenShippingAddressCommand => _openShippingAddressCommand ?? (_openShippingAddressCommand = new AsyncCommand(OnOpenShippingAddressCommand));

        /// <summary>
        /// The only command built with the synchronous Command type, because its handler just
        /// records a click and switches tabs.
        /// </summary>
        public ICommand OpenKarmaCashTabCommand => _openKarmaCashTabCommand ?? (_openKarmaCashTabCommand = new Command(OnOpenKarmaCashTabCommand));

        public ICommand OpenSyravoChatCommand => _openSyravoChatCommand ?? (_openSyravoChatCommand = new AsyncCommand(OnOpenSyravoChatCommand));

        public ICommand HelpCenterCommand => _helpCenterCommand ?? (_helpCenterCommand = new AsyncCommand(OnHelpCenterCommand));

        public ICommand OpenLogsCommand => _openLogsCommand ?? (_openLogsCommand = new AsyncCommand(OnOpenLogsCommand));

        public ICommand OpenDevAdminCommand => _openDevAdminCommand ?? (_openDevAdminCommand = new AsyncCommand(OnOpenDevAdminCommand));

        /// <summary>
        /// Backing fields for the lazily created commands above; null until the matching property
        /// is first read.
        /// </summary>
        private ICommand _bottomButtonCommand;
        private ICommand _openPaymentMethodsCommand;
        private ICommand _openShippingAddressCommand;
        private ICommand _openKarmaCashTabCommand;
        private ICommand _manageListsCommand;
        private ICommand _openAppSettingsCommand;
        private ICommand _switchPushNotificationsCommand;
        private ICommand _loginToExistingAccountCommand;
        private ICommand _howToSaveShowVideoCommand;
        private ICommand _howToEnableShowVideoCommand;
        private ICommand _unsubscribePayPalCommand;
        private ICommand _retailerNotificationSettingsCommand;
        private ICommand _personalizedNotificationSettingsCommand;
        private ICommand _openProfileInfoCommand;
        private ICommand _openMyOrdersCommand;
        private ICommand _openSyravoChatCommand;
        private ICommand _helpCenterCommand;
        private ICommand _openLogsCommand;
        private ICommand _openDevAdminCommand;

        /// <summary>
        /// Set to true only at the end of OnAppearing. GoConvertFromGuestAsync polls it, and the
        /// push switch command uses it as its CanExecute.
        /// </summary>
        private bool _isOnAppearingFinished;

        public string WelcomeTitle
        {
            get => _welcomeTitle;
            set => SetField(ref _welcomeTitle, value);
        }

        public bool IsTormeTorAvailable
        {
            get => _isTormeTorAvailable;
            set => SetField(ref _isTormeTorAvailable, value);
        }

        public bool NotificationBadgeIsVisible
        {
            get => _notificationBadgeIsVisible;
            set => SetField(ref _notificationBadgeIsVisible, value);
        }

        /// <summary>
        /// Flag that informs whether connected PayPal account can be disconnected.
        /// </summary>
        public bool IsUnsubscribePayPalPossible
        {
            get => _isUnsubscribePayPalPossible;
            set => SetField(ref _isUnsubscribePayPalPossible, value);
        }

        /// <summary>
        /// Indicates whether user have push notifications allowed and enabled
        /// </summary>
        public bool PushNotificationsEnabledAndAllowed => _arePushNotificationsEnabled && PushNotificationsAllowed;

        /// <summary>
        /// True if user have push notifications allowed in the OS
        /// </summary>
        public bool PushNotificationsAllowed
        {
            get => _pushNotificationsAllowed;
            set => SetField(ref _pushNotificationsAllowed, value);
        }

        /// <summary>
        /// True if user is guest
        /// </summary>
        public bool IsGuest
        {
            get => _isGuest;
            set
            {
                // BottomButtonText and IsSyravoChatEnabled are computed from _isGuest and have no
                // setters, so their change notifications must be raised here whenever the guest
                // flag actually changes.
                if (SetField(ref _isGuest, value))
                {
                    OnPropertyChanged(nameof(BottomButtonText));
                    OnPropertyChanged(nameof(IsSyravoChatEnabled));
                }
            }
        }

        public bool IsOnAppearingFinished
        {
            get => _isOnAppearingFinished;
            set => SetField(ref _isOnAppearingFinished, value);
        }

        /// <summary>
        /// Chat needs a signed-in user and the Syravo feature config. A missing config disables
        /// it.
        /// </summary>
        public bool IsSyravoChatEnabled => !_isGuest && _syravoChatFeatureEnabled;

        /// <summary>
        /// Built on each read from the current year plus the application version and build number
        /// supplied by DeviceInfoService.
        /// </summary>
        public string CopyrightText => string.Format(AppResources.MainMenuPopupRightsReservedText, DateTime.Today.Year, DeviceInfoService.GetApplicationVersion(), DeviceInfoService.GetApplicationBuildNumber()) + string.Empty;

        /// <summary>
        /// Guests see the log-in/create-account text; everyone else sees the logout text.
        /// OnBottomButtonCommand branches on the same IsGuest flag.
        /// </summary>
        public string BottomButtonText => IsGuest ? AppResources.LogInCreateAccountText : AppResources.MainProfileLogoutText;

        /// <summary>
        /// Used only by the two scroll redirects. While it is null, those redirects do nothing
        /// after waiting for initialization.
        /// </summary>
        public Func<ProfileNavigationOption, Task> ScrollToAction { get; set; }

        /// <summary>
        /// Local copy of the profile's push setting. It feeds PushNotificationsEnabledAndAllowed
        /// and is written back into the profile by UpdateUserSettings.
        /// </summary>
        private bool _arePushNotificationsEnabled;
        private bool _pushNotificationsAllowed;
        private bool _isGuest;
        private bool _notificationBadgeIsVisible;
        private bool _isUnsubscribePayPalPossible;
        private bool _isTormeTorAvailable;
        /// <summary>
        /// True when FeaturesConfigurationService returns a non-null Syravo chat configuration
        /// during InitializeAsync.
        /// </summary>
        private bool _syravoChatFeatureEnabled;

        /// <summary>
        /// These three fields are filled from the profile by UpdatePropertiesFromModel. The name
        /// and email go to the chat page, and the gender goes to the guest-conversion page.
        /// </summary>
        private string _userEmail;
        private string _userFullName;
        private string _welcomeTitle;
        private Gender _selectedUserGender;

        public ProfileViewModel()
            : base(TabType.Profile)
        {
            Title = AppResources.MyAccountTabName;
            // Starts as allowed so the combined push flag reflects only the profile setting until
            // RefreshPushNotificationPropertiesAsync asks the OS.
            PushNotificationsAllowed = true;
        }

        /// <summary>
        /// Redirects into this tab are always accepted.
        /// </summary>
        public bool CanBeInvoked => true;

        /// <summary>
        /// Nothing is refreshed on resume, even though InitializeAsync subscribes this instance to
        /// app-resume events.
        /// </summary>
        public Task OnResumeAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// async void, so the caller resumes as soon as the first await is reached, and the
        /// navigation or scroll finishes later. Data that is not a ProfileNavigationOption, or an
        /// option with no case, is ignored.
        /// </summary>
        public async void OnRedirectingTo(object data)
        {
            if (data is ProfileNavigationOption navigationOption)
            {
                switch (navigationOption)
                {
                    case ProfileNavigationOption.PersonalInfo:
                        await OnOpenProfileInfoCommand();
                        break;
                    case ProfileNavigationOption.MyOrders:
                        // The orders, payment methods and shipping address redirects are ignored
                        // when TormeTor is unavailable.
                        if (WalletService.IsTormeTorAvailable) await OnOpenMyOrdersCommand();
                        break;
                    case ProfileNavigationOption.PaymentMethods:
                        if (WalletService.IsTormeTorAvailable) await OnOpenPaymentMethodsCommand();
                        break;
                    case ProfileNavigationOption.ShippingAddress:
                        if (WalletService.IsTormeTorAvailable) await OnOpenShippingAddressCommand();
                        break;
                    case ProfileNavigationOption.Chat:
                        await OnOpenSyravoChatCommand();
                        break;
                    case ProfileNavigationOption.ManageLists:
                        await OnManageListsCommand();
                        break;
                    case ProfileNavigationOption.OpenHowToEnable:
                        await OnHowToEnableShowVideoCommand();
                        break;
                    case ProfileNavigationOption.OpenHowToSave:
                        await OnHowToSaveShowVideoCommand();
                        break;
                    // This case goes through GoConvertFromGuestAsync rather than calling
                    // OnBottomButtonCommand directly. It waits until OnAppearing has loaded
                    // IsGuest, which decides where the bottom button leads.
                    case ProfileNavigationOption.ConvertFromGuest:
                        await GoConvertFromGuestAsync();
                        break;
                    // AddCreditCard and OpenTormeTorOrders reuse the payment methods and orders
                    // handlers under the same TormeTor check.
                    case ProfileNavigationOption.AddCreditCard:
                        if (WalletService.IsTormeTorAvailable) await OnOpenPaymentMethodsCommand();
                        break;
                    case ProfileNavigationOption.OpenTormeTorOrders:
                        if (WalletService.IsTormeTorAvailable) await OnOpenMyOrdersCommand();
                        break;
                    case ProfileNavigationOption.ScrollToUnsubscribeButton:
                    case ProfileNavigationOption.ScrollToNotificationSettings:
                            // The scroll must wait until the tab has initialized, so the target
                            // view is present before ScrollToAction runs.
                            await WaitWhileTabIsInitializingAsync();

                            if (ScrollToAction != null)
                            {
                                await ScrollToAction(navigationOption);
                            }
                        break;
                }
            }
        }

        /// <summary>
        /// No-op overrides; this tab has no list to page through or refresh.
        /// </summary>
        protected override Task OnLoadMoreItemsCommand()
        {
            return Task.CompletedTask;
        }

        protected override Task OnRefreshItemsCommand()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// InitializeAsync reads the Syravo feature flag and a snapshot of
        /// WalletService.IsTormeTorAvailable before running the base initialization. The combined
        /// push property is re-announced afterwards so bindings pick up its current value.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            LifecycleHandler.SubscribeOnAppResume(this);

            var syravoConfig = await FeaturesConfigurationService.GetFeatureAsync<SyravoChatFeatureModel>();
            // Only the presence of a configuration is checked, not its contents. A null result
            // disables chat together with the guest check in IsSyravoChatEnabled.
            _syravoChatFeatureEnabled = syravoConfig != null;
            OnPropertyChanged(nameof(IsSyravoChatEnabled));

            IsTormeTorAvailable = WalletService.IsTormeTorAvailable;

            await base.InitializeAsync();

            OnPropertyChanged(nameof(PushNotificationsEnabledAndAllowed));
        }

        /// <summary>
        /// async void override, so the view does not wait for it. If there is no profile, the
        /// profile-derived fields and IsGuest keep their earlier values. The OS permission is still
        /// refreshed before the finished flag is raised.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();

            if (await UserProfileManager.GetUserProfileAsync() is UserProfileModel userProfileModel)
            {
                UpdatePropertiesFromModel(userProfileModel);
                UpdateWelcomeLabel(userProfileModel.FirstName);
                // PayPal can only be disconnected when the wallet holds a PayPal account. A null
                // wallet counts as no account.
                IsUnsubscribePayPalPossible = userProfileModel.Wallet?.PayPalAccount != null;

                // Only the first stored settings record is read. When the repository returns null,
                // IsGuest keeps its previous value.
                if (await DependencyService.Container.Resolve<ISettingsRepository>().FirstAsync() is var userSettings && userSettings != null)
                {
                    IsGuest = userSettings.IsGuest;
                }
            }

            await RefreshPushNotificationPropertiesAsync();
            // This must stay after the profile and permission updates. The guest redirect and the
            // push switch both treat this flag as meaning that state is loaded.
            IsOnAppearingFinished = true;
        }

        /// <summary>
        /// Calls update user profile async with delay.
        /// If it called in rapid succession - only last call will invoke the update.
        /// </summary>
        public void CallUserSettingsUpdate()
        {
            // Disposing the previous timer before creating a new one is how rapid calls collapse
            // into a single save. This overload saves with the notification options already held
            // by the profile.
            _saveTriggerTimer?.Dispose();

            _saveTriggerTimer = new DralevikTimer(async state =>
            {
                await UpdateUserSettings(true);
            }, SAVE_TRIGGER_DELAY_TIME);
        }

        /// <summary>
        /// Calls update user profile async with delay.
        /// If it called in rapid succession - only last call will invoke the update.
        /// </summary>
        /// <param name="notificationOptions">New values for notification options that the user has set</param>
        public void CallUserSettingsUpdate(AccountOptionAttributes notificationOptions)
        {
            // Same debounce as the parameterless overload. The captured notificationOptions
            // replace the profile's options when the save runs.
            _saveTriggerTimer?.Dispose();

            _saveTriggerTimer = new DralevikTimer(async state =>
            {
                await UpdateUserSettings(true, notificationOptions);
            }, SAVE_TRIGGER_DELAY_TIME);
        }

        /// <summary>
        /// Updates <see cref="PushNotificationsAllowed"/> and <see cref="NotificationBadgeIsVisible"/> from the OS.
        /// </summary>
        public async Task RefreshPushNotificationPropertiesAsync()
        {
            // The badge is the inverse of OS permission: it shows when the OS blocks
            // notifications. The combined property is re-announced because it has no setter of its
            // own.
            PushNotificationsAllowed = await DevicePushNotificationManager.AreNotificationsAllowed();
            OnPropertyChanged(nameof(PushNotificationsEnabledAndAllowed));
            NotificationBadgeIsVisible = !PushNotificationsAllowed;
        }

        #region -- Private helpers --

        /// <summary>
        /// The chat page is started without awaiting it. The chat screen view is recorded a fixed
        /// one second later whether or not the page opened.
        /// </summary>
        private async Task OnOpenSyravoChatCommand()
        {
            TrackClickEvent("chat");
            SyravoService.OpenChatPageAsync(_userFullName, _userEmail);

            await Task.Delay(1000);

            AnalyticsService.Instance.TrackScreen("chat_window");
        }

        /// <summary>
        /// The wallet service is called only when the user confirms with Ok. After a successful
        /// disconnect, the profile is reloaded with a true argument. Only when that returns a
        /// profile is the button hidden and the Wallet tab selected; a failed disconnect changes
        /// nothing here.
        /// </summary>
        private async Task OnUnsubscribePayPalCommand()
        {
            TrackClickEvent("unsubscribe");

            var dialogResult = await DialogService.ShowPopup<PopupResult, CustomCancellablePopupViewModel>(new CustomCancellablePopupViewModel
            {
                Title = AppResources.DisconnectFromPayPal,
                Message = AppResources.DisconnectPayPalQuestion,
                OkButtonText = AppResources.Disconnect,
                CancelButtonText = AppResources.Cancel.ToUpper(),
                IsVisibleCloseButton = true,
                PageName = "unsubscribe_paypal"
            });

            if (dialogResult == PopupResult.Ok)
            {
                var isDisconnected = await WalletService.UnsubscribePayPalAccountAsync();
                if (isDisconnected)
                {
                    if (await UserProfileManager.GetUserProfileAsync(true) is var userProfile && userProfile != null)
                    {
                        IsUnsubscribePayPalPossible = false;

                        TabbedPageHelper.SetSelectedTab(TabType.Wallet);
                    }
                }
            }
        }

        /// <summary>
        /// Records the click, then returns the browser launcher's task so the command awaits the
        /// help center opening.
        /// </summary>
        private Task OnHelpCenterCommand()
        {
            TrackClickEvent("help_center");

            var webBrowserLauncher = DependencyService.Container.Resolve<WebBrowserLauncher>();
            return webBrowserLauncher.OpenHelpCenterAsync();
        }

        private async Task OnOpenLogsCommand()
        {
            await NavigationService.NavigateToAsync<LogsViewModel>(new LogsViewModel());
        }

        private async Task OnOpenDevAdminCommand()
        {
            await NavigationService.NavigateToAsync<DevAdminViewModel>(new DevAdminViewModel());
        }

        /// <summary>
        /// Requires an existing profile, since its AccountOptionAttributes are read without a null
        /// check. The child page reports changes through CallUserSettingsUpdate, bound as a method
        /// group, so the overload matching the action's signature is used and each change goes
        /// through the debounced save.
        /// </summary>
        private async Task OnNotificationSettingsCommand()
        {
            TrackClickEvent("mobile_push", "personalized_notifications");
            var userProfile = await UserProfileManager.GetUserProfileAsync();

            var viewModel = new PromotionsActivityNotificationViewModel(userProfile.AccountOptionAttributes)
            {
                NotificationsSettingsChangedAction = CallUserSettingsUpdate
            };

            await NavigationService.NavigateToAsync<PromotionsActivityNotificationViewModel>(viewModel);
        }

        /// <summary>
        /// Same flow as OnNotificationSettingsCommand, but for the item alerts page and a different
        /// analytics category.
        /// </summary>
        private async Task OnPersonalizedNotificationSettingsCommand()
        {
            TrackClickEvent("email_push", "personalized_notifications");
            var userProfile = await UserProfileManager.GetUserProfileAsync();

            var viewModel = new ItemAlertsNotificationViewModel(userProfile.AccountOptionAttributes)
            {
                NotificationsSettingsChangedAction = CallUserSettingsUpdate
            };

            await NavigationService.NavigateToAsync<ItemAlertsNotificationViewModel>(viewModel);
        }

        /// <summary>
        /// The greeting changes only when the personal info page returns a string result. Any other
        /// or null result leaves it as it was.
        /// </summary>
        private async Task OnOpenProfileInfoCommand()
        {
            TrackClickEvent("personal_info");

            if (await NavigationService.NavigateToAsyncWithResult<PersonalInfoViewModel>(new PersonalInfoViewModel()) is string updatedFirstName)
            {
                UpdateWelcomeLabel(updatedFirstName);
            }
        }

        private async Task OnOpenMyOrdersCommand()
        {
            TrackClickEvent("my_orders");

            await NavigationService.NavigateToAsync<MyOrdersViewModel>(new MyOrdersViewModel());
        }

        private async Task OnOpenPaymentMethodsCommand()
        {
            TrackClickEvent("payment_methods");

            await NavigationService.NavigateToAsync<PaymentMethodsViewModel>(new PaymentMethodsViewModel());
        }

        private async Task OnOpenShippingAddressCommand()
        {
            TrackClickEvent("shipping_address");

            await NavigationService.NavigateToAsync<ShippingAddressViewModel>(new ShippingAddressViewModel());
        }

        /// <summary>
        /// Switches to the Wallet tab instead of pushing a page.
        /// </summary>
        private void OnOpenKarmaCashTabCommand()
        {
            TrackClickEvent("karma_cash");

            TabbedPageHelper.SetSelectedTab(TabType.Wallet);
        }

        /// <summary>
        /// Passes the guest's profile id with IsMerge set, so the login page can tie the guest
        /// account to the existing one. It requires a loaded profile.
        /// </summary>
        private async Task OnLoginToExistingAccountCommand()
        {
            var userProfile = await UserProfileManager.GetUserProfileAsync();

            LoginViewModel loginViewModel = new LoginViewModel
            {
                GuestUserId = userProfile.Id,
                IsMerge = true
            };

            await NavigationService.NavigateToAsync<LoginViewModel>(loginViewModel);
        }

        /// <summary>
        /// Marks the onboarding walkthrough finished in both branches. Guests are sent to the
        /// conversion page with their id and the gender loaded in OnAppearing. Other users have
        /// their current-user properties invalidated before going to the authorization page.
        /// </summary>
        private async Task OnBottomButtonCommand()
        {
            TrackClickEvent(BottomButtonText);

            var sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();
            sharedPreferences.OnboardingWalkthroughFinished = true;

            if (IsGuest)
            {
                var userProfile = await UserProfileManager.GetUserProfileAsync();

                var convertFromGuestViewModel = new ConvertFromGuestViewModel()
                {
                    SelectedGender = _selectedUserGender,
                    GuestUserId = userProfile.Id,
                    IsMerge = true,
                };

                await NavigationService.NavigateToAsync<ConvertFromGuestViewModel>(convertFromGuestViewModel);
            }
            else
            {
                await DependencyService.Container.Resolve<MainViewModel>().InvalidateCurrentUserPropertiesAsync(true);

                var mainAuthorizationViewModel = new MainAuthorizationViewModel();

                await NavigationService.NavigateToAsync<MainAuthorizationViewModel>(mainAuthorizationViewModel);

                // Runs after the navigation so the pages behind the authorization page are
                // removed, and back cannot return to the signed-in tabs.
                NavigationService.ClearNavigationStackBeforeCurrentPage();
            }
        }

        private async Task OnOpenAppSettingsCommand()
        {
            TrackClickEvent("settings");

            // When the OS currently blocks notifications, the device is registered for push before
            // the settings page opens.
            if (!PushNotificationsAllowed)
            {
                await DevicePushNotificationManager.RegisterDeviceForPushAsync();
            }

            await ApplicationLauncher.OpenApplicationSettingsAsync();
        }

        /// <summary>
        /// The tracked "text" property holds the switch value from before this toggle. A change is
        /// applied only when the OS allows notifications and the new value differs from the stored
        /// one. Repeated or blocked toggles are just tracked.
        /// </summary>
        private async Task OnSwitchPushNotificationsCommand(bool isEnabled)
        {
            var properties = new Dictionary<string, string>
                             {
                                 {"text", _arePushNotificationsEnabled.ToString()}
                             };

            TrackClickEvent("push_notifications", properties);

            if (PushNotificationsAllowed
                && _arePushNotificationsEnabled != isEnabled)
            {
                _arePushNotificationsEnabled = isEnabled;
                 OnPropertyChanged(nameof(PushNotificationsEnabledAndAllowed));

                var userProfile = await UserProfileManager.GetUserProfileAsync();
                var accountOptionAttributes = userProfile.AccountOptionAttributes;

                // All five mobile notification options on the profile's AccountOptionAttributes
                // object follow the single switch. The whole object is then handed to the
                // debounced save.
                accountOptionAttributes.PersonalizedSalesAlertsMobile = isEnabled;
                accountOptionAttributes.SendBackInStockMobile = isEnabled;
                accountOptionAttributes.SendLowInStockMobile = isEnabled;
                accountOptionAttributes.SendPromotionsMobile = isEnabled;
                accountOptionAttributes.SendAccountInformationMobile = isEnabled;

                CallUserSettingsUpdate(accountOptionAttributes);
            }
        }

        private async Task OnManageListsCommand()
        {
            TrackClickEvent("manage_lists");
            await NavigationService.NavigateToAsync<MyListsViewModel>(new MyListsViewModel());
        }

        /// <summary>
        /// Called from OnAppearing and from a failed save. It overwrites the local push flag with
        /// the profile's value.
        /// </summary>
        private void UpdatePropertiesFromModel(UserProfileModel userProfileModel)
        {
            _arePushNotificationsEnabled = userProfileModel.PushNotificationsEnabled;

            _userFullName = userProfileModel.Name;
            // The profile email must not be null, since Replace is called on it directly.
            _userEmail = userProfileModel.Email.Replace("@dralevik.example", "@ralleria.example");
            _selectedUserGender = userProfileModel.Gender.GetValue(Gender.NotDefined);
        }

        /// <summary>
        /// Each run cancels the previous run's token. An earlier run can still post its update,
        /// because UpdateUserProfileAsync gets no token, but it is stopped at the second check and
        /// neither shows a toast nor reverts fields. For example, when two saves overlap, only the
        /// later one reaches the result handling.
        /// </summary>
        private async Task UpdateUserSettings(bool needToShowToast = true, AccountOptionAttributes notificationOptions = null)
        {
            _saveTriggerCancellationTokenSource?.Cancel();
            _saveTriggerCancellationTokenSource = new CancellationTokenSource();
            var token = _saveTriggerCancellationTokenSource.Token;

            await Task.Run(async () =>
            {
                try
                {
                    token.ThrowIfCancellationRequested();

                    if (await UserProfileManager.GetUserProfileAsync() is UserProfileModel userProfileModel)
                    {
                        var changedUserProfileModel = userProfileModel.Clone();
                        // The saved profile is a clone. The caller's options win when supplied;
                        // otherwise the profile's own options are kept. The push flag always comes
                        // from _arePushNotificationsEnabled.
                        changedUserProfileModel.AccountOptionAttributes = notificationOptions ?? changedUserProfileModel.AccountOptionAttributes;
                        changedUserProfileModel.PushNotificationsEnabled = _arePushNotificationsEnabled;

                        var postingResult = await UserProfileManager.UpdateUserProfileAsync(changedUserProfileModel);

                        token.ThrowIfCancellationRequested();

                        // A null result is treated as a failed save. The fields are reloaded from
                        // the stored profile, so the local push flag goes back to the stored
                        // value.
                        if (postingResult == null)
                        {
                            UpdatePropertiesFromModel(await UserProfileManager.GetUserProfileAsync());
                        }
                        else if (needToShowToast)
                        {
                            // The toast runs on the main thread because this code runs inside
                            // Task.Run.
                            DeviceExtensions.InvokeOnMainThreadIfRequired(() => DialogService.ShowPopup<PopupResult, ChangesSavedToastViewModel>(new ChangesSavedToastViewModel()));
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    //operation canceled
                }
            });
        }

        private async Task OnHowToEnableShowVideoCommand()
        {
            TrackClickEvent("how_to_enable");

            // The enable video is opened only on iOS. On other platforms the command records the
            // click and does nothing else.
            if (Device.RuntimePlatform == Device.iOS)
            {
                await ApplicationLauncher.OpenVideoFileAsync("how_to_enable_button.mp4");
            }
        }

        private async Task OnHowToSaveShowVideoCommand()
        {
            TrackClickEvent("how_to_save");
            await ApplicationLauncher.OpenVideoFileAsync("how_to_save.mp4");
        }

        /// <summary>
        /// Polls every 200 before continuing so that IsGuest and the gender are loaded first. If
        /// OnAppearing never completes, this loop keeps waiting.
        /// </summary>
        private async Task GoConvertFromGuestAsync()
        {
            while (!IsOnAppearingFinished)
            {
                await Task.Delay(200);
            }

            await OnBottomButtonCommand();
        }

        /// <summary>
        /// Time windows are 06:00 to before 12:00 for morning, 12:00 to before 17:00 for afternoon,
        /// and otherwise evening. For example, 09:30 with name N formats ", N" into the morning
        /// text. At 17:00 or at 05:59 the evening text is used, and an empty or null name adds no
        /// suffix.
        /// </summary>
        private void UpdateWelcomeLabel(string name)
        {
            string readyName = string.IsNullOrEmpty(name) ? string.Empty : ", " + name;

            if (DateTime.Now.TimeOfDay >= TimeSpan.FromHours(6) && DateTime.Now.TimeOfDay < TimeSpan.FromHours(12))
            {
                WelcomeTitle = string.Format(AppResources.GoodMorning, readyName);
            }
            else if (DateTime.Now.TimeOfDay >= TimeSpan.FromHours(12) && DateTime.Now.TimeOfDay < TimeSpan.FromHours(17))
            {
                WelcomeTitle = string.Format(AppResources.GoodAfternoon, readyName);
            }
            else
            {
                WelcomeTitle = string.Format(AppResources.GoodEvening, readyName);
            }
        }
        #endregion
    }
}
