/*
 * Drives app start-up and session teardown for the main screen. InitializeAsync repeats a version
 * check until the user is no longer sent to the store, then runs the upgrade, restores the login
 * and updates stored settings. With a profile it loads feature flags, starts feature services,
 * builds the tab view models, selects a tab and fires several onboarding, bonus and
 * notification-popup tasks. Without one it closes the launch view, tears user state down through
 * InvalidateCurrentUserPropertiesAsync and navigates to authorization. Subscribe runs only at the
 * end of a successful start, and Unsubscribe undoes it during invalidation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Autofac;
using Dralevik.Mobile.Controllers.Onboarding;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.AnalyticServices;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Managers.Onboarding;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Models.ResponseModels.Configuration;
using Dralevik.Mobile.Models.ResponseModels.Onboarding;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures.Models;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Details;
using Dralevik.Mobile.ViewModels.MyAccount;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels
{
    /// <summary>
    /// Start-up and root view model that owns the tab view models and the launch, animation and
    /// back-navigation hooks set by the view.
    /// </summary>
    public class MainViewModel : BaseStartViewModel
    {
        /// <summary>
        /// Milliseconds (5 seconds) that SendCustomBrazeEventIfNeededAsync waits before logging its
        /// event.
        /// </summary>
        private const int DelayBeforeSendCustomEvent = 5_000;

        /// <summary>
        /// Created once in the constructor and passed to whichever My Items variant
        /// InitializeChildrenViewModels builds, so both variants get the same instance.
        /// </summary>
        private readonly CongratsRule _congratsRule;

        /// <summary>
        /// Each service accessor resolves from the container every time it is read; this class
        /// keeps no reference, so registration in the container decides which instance comes back.
        /// </summary>
        private IAuthorizationService AuthorizationService => DependencyService.Container.Resolve<IAuthorizationService>();
        private IDevicePushNotificationManager DevicePushNotificationManager => DependencyService.Container.Resolve<IDevicePushNotificationManager>();
        private IOnboardingController OnboardingController => DependencyService.Container.Resolve<IOnboardingController>();
        private IOnboardingService OnboardingService => DependencyService.Container.Resolve<IOnboardingService>();
        private IRuleValidator RuleValidator => DependencyService.Container.Resolve<IRuleValidator>();
        private IConfigurationService ConfigurationService => DependencyService.Container.Resolve<IConfigurationService>();
        private ISettingsRepository SettingsRepository => DependencyService.Container.Resolve<ISettingsRepository>();
        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();
        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();
        private ISilentPushNotificationsBroadcaster SilentPushNotificationsBroadcaster => DependencyService.Container.Resolve<ISilentPushNotificationsBroadcaster>();
        private ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();
        private StoreReviewManager StoreReviewManager => DependencyService.Container.Resolve<StoreReviewManager>();
        private NotificationRedirectManager NotificationRedirectManager => DependencyService.Container.Resolve<NotificationRedirectManager>();
        private AdvertisementPopupManager AdvertisementPopupManager => DependencyService.Container.Resolve<AdvertisementPopupManager>();
        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();
        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();
        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();
        private IBrazeAnalyticService BrazeAnalyticService => DependencyService.Container.Resolve<IBrazeAnalyticService>();
        private IScheduleService ScheduleService => DependencyService.Container.Resolve<IScheduleService>();
        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();
        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();
        private ImageCacheService ImageCacheService => DependencyService.Container.Resolve<ImageCacheService>();
        private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();
        private PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();
        private RetailerService RetailerService => DependencyService.Container.Resolve<RetailerService>();
        private IBackgroundTaskService BackgroundTaskService => DependencyService.Container.Resolve<IBackgroundTaskService>();
        private BonusesManager BonusesManager => DependencyService.Container.Resolve<BonusesManager>();
        private ISyravoService SyravoService => DependencyService.Container.Resolve<ISyravoService>();

        #region ---------- Properties ----------

        /// <summary>
        /// Set by InitializeChildrenViewModels, sorted by each tab's Type. It stays null until a
        /// start with a profile succeeds. The currency_updated handler iterates it.
        /// </summary>
        public List<BaseTabViewModel> ChildrenViewModels { get; set; }

        #endregion

        #region ---------- View actions ----------

        // Actions from VM to V
        public Action<TaskCompletionSource<bool>> CloseLaunchViewAction;
        /// <summary>
        /// Invoked after the initial tab is selected, once the tabs exist.
        /// </summary>
        public Action CloseInitializingAnimation;
        /// <summary>
        /// Called by OnGoBackCommandAsync; its bool result is not used here.
        /// </summary>
        public Func<bool> TryGoBackAction;

        #endregion

        #region ---------- Variables ----------

        /// <summary>
        /// Set in InitializeChildrenViewModels and null before then; OnResumeAsync checks for null,
        /// and Subscribe, which runs after them, reads them directly.
        /// </summary>
        private HomeTabViewModel _homeTabViewModel;
        private ProfileViewModel _profileTabViewModel;
        private NotificationsViewModel _myNotificationsTabViewModel;

		#endregion

		#region -------------- Constructors --------------

		/// <summary>
		/// Only the shared congrats rule is built here; all other work waits for InitializeAsync.
		/// </summary>
		public MainViewModel()
        {
            _congratsRule = new CongratsRule();
        }

        #endregion

        #region -------------- Override --------------

        /// <summary>
        /// After the base resume logic, refreshes the profile tab's push-notification state on each
        /// resume; before the tabs are built the field is null and this step is skipped.
        /// </summary>
        public override async Task OnResumeAsync()
        {
            await base.OnResumeAsync();
            if (_profileTabViewModel != null)
                await _profileTabViewModel.RefreshPushNotificationPropertiesAsync();
        }

        #endregion
        
        #region -------------- Initialization methods --------------

        /// <summary>
        /// Start sequence whose order matters: lifecycle hooks, then the blocking update check,
        /// upgrade, login and settings, then the path with or without a profile.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            
            // Registers this instance for resume and pause so OnResumeAsync is called.
            LifecycleHandler.SubscribeOnAppResume(this);
            LifecycleHandler.SubscribeOnAppPause(this);
            
            while (await CheckNeedForUpdatingAsync()) ;
            
            // The loop above calls CheckNeedForUpdatingAsync again each time it returns true,
            // which happens only after the user accepted an update and was sent to the store. The
            // upgrade runs only once the check returns false.
            await ApplicationUpgradeService.RunApplicationUpgradeAsync();
            
            // Null means no usable profile, either because token login answered Unauthorized or
            // because the profile fetch returned null. That result picks the branch below.
            UserProfileModel userProfile = await AuthorizeAndUpdateSettingsAsync();

            if (userProfile != null)
            {
                while (!await FeaturesConfigurationService.LoadFeaturesAsync()) ;

                // The loop above retries LoadFeaturesAsync until it reports success, so the
                // feature lookups later in this method and in the popup helpers come after a
                // successful load.
                await InitializeFeaturesServicesAsync();
                // The tabs need the profile for the wallet value and the saved-tag count.
                InitializeChildrenViewModels(userProfile);

                // A pending URL-scheme path and then a pending push are processed before loading
                // is cleared and the tabs are initialized.
                await DeepLinkingHelper.TryToProcessUnhandledUrlSchemePathIfNeeded();
                await DependencyService.Container.Resolve<NotificationRedirectManager>().TryToProcessUnhandledPushIfNeeded();
                
                App.IsLoading = false;
                InitializeTabs();
                // The 10 ms and 50 ms awaits yield between tab initialization, tab selection and
                // closing the animation, so queued work can run between these steps.
                await Task.Delay(10);
                SelectInitialTab(userProfile);
                await Task.Delay(50);
                CloseInitializingAnimation?.Invoke();
                
                // Loads retailers on the thread pool through the background task service; this
                // method does not wait for it.
                BackgroundTaskService.RunAsync(Task.Run(() => RetailerService.LoadAvailableRetailersAsync()), nameof(IBackgroundTaskService));
                
                // If the GetStarted feature is present, the new onboarding is treated as enabled.
                // That flag decides legacy onboarding, when push registration happens and whether
                // the regular push popup is offered.
                bool isNewOnboardingFeatureEnabled = (await DependencyService.Container.Resolve<FeaturesConfigurationService>().GetFeatureAsync<GetStartedFeatureModel>()) != null;
                
                if (!isNewOnboardingFeatureEnabled)
                {
                    // Legacy onboarding is started without awaiting, only when the new onboarding
                    // feature is absent.
                    LaunchOnboardingFeaturesAsync(userProfile);
                }

                // Bonuses and the TormeTor payment cache are started without awaiting, so start-up
                // goes on while they run.
                LaunchBonusesFeaturesAsync();

                InitializeTormeTorDataAsync();
                
                // Registers immediately in every case except new onboarding on iOS. For example,
                // Android with the flag on registers here, and iOS with the flag off also
                // registers here.
                if (!isNewOnboardingFeatureEnabled || Device.RuntimePlatform == Device.Android)
                {
                    await DevicePushNotificationManager.RegisterDeviceForPushAsync();
                }
                
                // On iOS with new onboarding, a pending token send is continued. Otherwise the
                // device registers only if notifications are already allowed, so iOS with the flag
                // on, nothing pending and notifications denied does not register.
                if (isNewOnboardingFeatureEnabled && Device.RuntimePlatform == Device.iOS)
                {
                    if (DevicePushNotificationManager.IsSendTokenWaitingForContinue)
                    {
                        await DevicePushNotificationManager.ContinueSendTokenToServerIfRequiredAsync();
                    }
                    else
                    {
                        bool isNotificationAllowed = await DevicePushNotificationManager.AreNotificationsAllowed();

                        if (isNotificationAllowed)
                        {
                            await DevicePushNotificationManager.RegisterDeviceForPushAsync();
                        }
                    }
                }

                // The Black Friday and New Year popup checks start without awaiting and run
                // alongside the rest of start-up.
                ShowIfNeededBlackFridayEnableNotificationsPopupAsync();
                ShowIfNeededNewYearEnableNotificationsPopupAsync();

                // Same condition as the push registration above: the regular popup is skipped only
                // for new onboarding on iOS.
                if (!isNewOnboardingFeatureEnabled || Device.RuntimePlatform == Device.Android)
                {
                    ShowIfNeededRegularEnableNotificationsPopupAsync();
                }
                
                // Placed after the tabs are built because the scheduled task and the currency
                // handler use the notifications and home tab view models.
                Subscribe();

                SendCustomBrazeEventIfNeededAsync();

                // On success the launch view closes last. On the path without a profile it closes
                // first, before the state is cleared and the user is sent to authorization.
                await CloseLaunchViewAsync();
            }
            else
            {
                await CloseLaunchViewAsync();
                
                // Awaited so that teardown, including clearing authorization data by default,
                // finishes before the authorization page is pushed.
                await InvalidateCurrentUserPropertiesAsync();

                // After pushing the authorization page, the navigation stack before it is cleared.
                await NavigationService.NavigateToAsync<MainAuthorizationViewModel>(new MainAuthorizationViewModel(), true);
                NavigationService.ClearNavigationStackBeforeCurrentPage();
            }
        }

        /// <summary>
        /// Tracks the back tap, then hands the decision to the view through TryGoBackAction; the
        /// result is ignored and the task is already complete.
        /// </summary>
        protected override Task OnGoBackCommandAsync()
        {
            TrackBackClick();
            TryGoBackAction?.Invoke();
            return Task.CompletedTask;
        }

        #region -------------- Launch onboarding features --------------

        /// <summary>
        /// Legacy onboarding. Does nothing if ShowOnboarding is false. An onboarding that was
        /// already started resumes at its saved step index. Otherwise the server's tutorial state
        /// for this platform is fetched; a null response leaves settings unchanged and launches
        /// nothing.
        /// </summary>
        private async Task LaunchOnboardingFeaturesAsync(UserProfileModel userProfileModel)
        {
            Settings settingsModel = await SettingsRepository.FirstAsync();
            if (settingsModel.ShowOnboarding)
            {
                if (settingsModel.OnboardingStarted)
                {
                    await OnboardingController.StartFromStepAsync(settingsModel.OnboardingStepIndex);
                }
                else
                {
                    OnboardingInfoResponseModel responseModel = await OnboardingService.GetTutorialStateAsync(Device.RuntimePlatform);
                    if (responseModel != null)
                    {
                        settingsModel.OnboardingFinished = responseModel.TutorialFinished;

                        settingsModel.CongratsViewedBefore = responseModel.CongratsPopupViewed;
                        // A user who has ever saved a tag is counted as having seen the congrats
                        // popup. For example, TotalTagsEverCount 3 with CongratsPopupViewed false
                        // sets the local flag and tells the server.
                        if (!settingsModel.CongratsViewedBefore && userProfileModel.TotalTagsEverCount > 0)
                        {
                            settingsModel.CongratsViewedBefore = true;
                            await OnboardingService.MarkCongratsPopupAsViewedAsync(Device.RuntimePlatform);
                        }

                        // Settings are saved before the launch check, so the finished and congrats
                        // flags persist even when onboarding is not launched.
                        await SettingsRepository.UpdateAsync(settingsModel);

                        if (!settingsModel.OnboardingFinished)
                        {
                            await OnboardingController.LaunchAsync();
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Fetches the bonus list and shows each bonus in list order, awaiting each one so they
        /// appear one after another.
        /// </summary>
        private async Task LaunchBonusesFeaturesAsync()
        {
            List<BonusResponseModel> bonusesList = await BonusesManager.GetBonusesAsync();
            
            foreach (var bonus in bonusesList)
            {
                await BonusesManager.ShowBonusAsync(bonus);
            }
        }

        /// <summary>
        /// Only when TormeTor is available, fetches payment info and caches it locally; a null
        /// result leaves the cache untouched.
        /// </summary>
        private async Task InitializeTormeTorDataAsync()
        {
            if (WalletService.IsTormeTorAvailable)
            {
                var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
                if (paymentInfo != null)
                {
                    PaymentManager.SaveLocalCache(paymentInfo);
                }
            }
        }


        #endregion

		#region ---------- Utils ----------

		/// <summary>
		/// Picks the first tab after the tabs are initialized. When the current page is the web
		/// browser or reset-password view model, IgnorePopToRootPage is set before any tab is
		/// selected.
		/// </summary>
		private void SelectInitialTab(UserProfileModel userProfileModel)
        {
            if (NavigationService.CurrentPage.BindingContext is WebBrowserViewModel || NavigationService.CurrentPage.BindingContext is ResetPasswordViewModel)
            {
                TabbedPageHelper.IgnorePopToRootPage = true;
            }

            // Opens the Stores tab only when no tab change has happened yet and the user has never
            // saved a tag (TotalTagsEverCount 0); any other case uses the helper's default initial
            // tab.
            if (!TabbedPageHelper.IsSelectedTabChanged && userProfileModel.TotalTagsEverCount == 0)
            {
                TabbedPageHelper.SetSelectedTab(TabType.Stores);
            }
            else
            {
                TabbedPageHelper.SelectInitialTab();
            }
        }

        /// <summary>
        /// Delegates to the helper; it must run before SelectInitialTab.
        /// </summary>
        private void InitializeTabs() => TabbedPageHelper.InitializeTabs();

        /// <summary>
        /// Runs the whole teardown on the thread pool and unsubscribes first, so scheduled tasks,
        /// silent-push handlers and the currency message stop before services are invalidated. By
        /// default authorization data is cleared too.
        /// </summary>
        public Task InvalidateCurrentUserPropertiesAsync(bool isNeedToClearAuthorizationData = true)
        {
            return Task.Run(async () =>
            {
                Unsubscribe();

                // Both tasks run at the same time and are awaited together at the end. The Syravo
                // logout is started but not awaited.
                Task task1 = InvalidateFeaturesServicesAsync();
                Task task2 = UserProfileManager.InvalidateLogoutLogic(isNeedToClearAuthorizationData);
                
                // Clearing the analytics user and the image cache runs synchronously on this
                // thread while the two tasks above are in progress.
                AnalyticsService.Instance.ClearUser();
                SyravoService.LogoutAsync();
                ImageCacheService.ClearAllCache();

                await Task.WhenAll(task1, task2);
            });
        }

        private async Task<UserProfileModel> AuthorizeAndUpdateSettingsAsync() //return user profile if user has logged in
        {
            // If a login is recorded but no current user is in memory, the stored auth and uid
            // tokens are used to log in again.
            bool userLoggedIn = await AuthorizationService.CheckIsUserLoggedInAsync();
            if (userLoggedIn && AuthorizationService.CurrentUser == null)
            {
                DataResponseWrapper<UserInfoModel> result;
                // Retries token login until it succeeds. An Unauthorized status ends the method
                // with null at once, while any other failure loops again.
                while (!(result = await AuthorizationService.LoginTokenAsync(SharedPreferences.AuthToken, SharedPreferences.UidToken)).Success)
                {
                    if (result.StatusCode == HttpStatusCode.Unauthorized) return null;
                }
            }

            // Read after the login step; a null profile skips the settings update and analytics
            // setup and is returned as is.
            Settings settings = await SettingsRepository.FirstAsync();
            UserProfileModel userProfileModel = await UserProfileManager.GetUserProfileAsync(false);
            if (userProfileModel != null)
            {
                if (settings != null)
                {
                    // Counts successful starts. The regular push popup needs a value above 1 and
                    // the Braze event a value above 2.
                    settings.CurrentAppSession++;
                    settings.IsGuest = userProfileModel.Guest;
                    settings.SavedItemsCounter = userProfileModel.CurrentTagsCount;
                    await SettingsRepository.UpdateAsync(settings);
                }
                else
                {
                    // A missing settings row is reported to analytics, and start-up continues with
                    // the profile.
                    AnalyticsService.TrackException("Settings is null", nameof(AuthorizeAndUpdateSettingsAsync));
                }

                // Identifies the user to analytics; a gender with no value is sent as NotDefined.
                AnalyticsService.Instance.SetupUserAfterLogin(
                    userProfileModel.Id,
                    userProfileModel.Email,
                    userProfileModel.Name,
                    userProfileModel.LastName,
                    userProfileModel.Gender.GetValue(Gender.NotDefined),
                    userProfileModel.Birthday,
                    userProfileModel.CountryCode,
                    userProfileModel.Guest);
            }
            else
            {
                AnalyticsService.TrackException("User profile is null", nameof(AuthorizeAndUpdateSettingsAsync));
            }

            return userProfileModel;
        }

        /// <summary>
        /// Builds seven tab view models. Home, My Items, notifications, coupons and stores are
        /// wrapped in navigation tabs, while wallet and profile are added directly. The final list
        /// is sorted by Type, so the order of AddRange does not set the tab order.
        /// </summary>
        private void InitializeChildrenViewModels(UserProfileModel userProfileModel)
        {
            var childrenViewModels = new List<BaseTabViewModel>();

            _homeTabViewModel = new HomeTabViewModel();
            var homePageTabViewModel = new NavigationTabViewModel(_homeTabViewModel);

            // With CurrentTagsCount above 0 the full My Items view model is used, and at 0 the
            // empty-state one is used. Both get the shared congrats rule.
            BaseTabViewModel myItemsTabVM = userProfileModel.CurrentTagsCount > 0
                ? new MyItemsViewModel(_congratsRule) as BaseTabViewModel
                : new MyItemsEmptyStateTabViewModel(_congratsRule);
            var myItemsPageTabViewModel = new NavigationTabViewModel(myItemsTabVM);

            _myNotificationsTabViewModel = new NotificationsViewModel();
            var myNotificationsPageTabViewModel = new NavigationTabViewModel(_myNotificationsTabViewModel);

            var dropsPageTabViewModel = new NavigationTabViewModel(new CouponsTabViewModel());

            var storesPageTabViewModel = new NavigationTabViewModel(new StoresViewModel());

            var walletViewModel = new WalletViewModel();
            // The wallet gets its value from the profile, and its badge update runs without being
            // awaited. The profile tab's push refresh below is also started without waiting.
            walletViewModel.SetWalletControlValue(userProfileModel.Wallet);
            walletViewModel.UpdateWalletBadgeAsync().ConfigureAwait(false);

            _profileTabViewModel = new ProfileViewModel();
            _profileTabViewModel.RefreshPushNotificationPropertiesAsync().ConfigureAwait(false);

            childrenViewModels.AddRange(new List<BaseTabViewModel>
            {
                homePageTabViewModel,
                myItemsPageTabViewModel,
                myNotificationsPageTabViewModel,
                dropsPageTabViewModel,
                storesPageTabViewModel,
                walletViewModel,
                _profileTabViewModel
            });

            ChildrenViewModels = childrenViewModels.OrderBy(vm => vm.Type).ToList();
        }

        /// <summary>
        /// Returns true only when the user accepts an update popup and is sent to the store, which
        /// makes InitializeAsync check again.
        /// </summary>
        private async Task<bool> CheckNeedForUpdatingAsync()
        {
            string currentVersionString = DeviceInfoService.GetApplicationVersion();
            AppVersionResponseModel appVersionResponseModel = null;
            // Asks for the latest version info until a non-null response arrives.
            while (appVersionResponseModel == null)
            {
                appVersionResponseModel = await ConfigurationService.GetLastAppVersion();
            }

            // The latest, current and force-update strings must all parse as System.Version, which
            // needs two to four numeric parts; if any fails, no popup is shown and the result is
            // false.
            if (Version.TryParse(appVersionResponseModel.LatestVersion, out Version latestVersion) &&
                Version.TryParse(currentVersionString, out Version currentVersion) &&
                Version.TryParse(appVersionResponseModel.ForceUpdateVersion, out Version forceUpdateVersion))
            {
                // Compares version parts as numbers. For example, with current 2.3.0 and latest
                // 2.5.0, a force version of 2.4.0 shows the required-update popup, while 2.2.0
                // shows the optional one.
                if (latestVersion > currentVersion)
                {
                    var result = PopupResult.None;

                    if (forceUpdateVersion > currentVersion)
                        result = await DialogService.ShowPopup<PopupResult, AlertWithTitlePopupViewModel>(
                            new AlertWithTitlePopupViewModel
                            {
                                Title = AppResources.NewVersion,
                                Message = string.Format(AppResources.NeedToUpdate, appVersionResponseModel.LatestVersion),
                                ButtonText = AppResources.UpdateTextButton,
                                CloseWhenOverlayIsClicked = false,
                                PageName = "update_required"
                            }, true);
                    else
                        result = await DialogService.ShowPopup<PopupResult, AnimationDoubleButtonsPopupViewModel>(
                            new AnimationDoubleButtonsPopupViewModel
                            {
                                AnimationSource = AnimationSourceProvider.SignupAnimationSource,
                                Text = string.Format(AppResources.YouCanUpdate, appVersionResponseModel.LatestVersion),
                                Title = AppResources.NewVersion,
                                NegativeButtonText = AppResources.NotNowTextButton,
                                PositiveButtonText = AppResources.UpdateTextButton,
                                CloseWhenOverlayIsClicked = false,
                                PageName = "update_newversion",
                            }, true);

                    // Only Ok opens the store. Any other result, such as choosing the negative
                    // button on the optional popup, ends with false.
                    if (result == PopupResult.Ok)
                    {
                        await GoToApplicationMarketAsync();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Offers the Black Friday notifications popup when the feature exists, the account is
        /// older than 4 days and the popup was last closed more than 100 days ago. It is shown only
        /// if push permission or some in-app notification option is off.
        /// </summary>
        private async Task ShowIfNeededBlackFridayEnableNotificationsPopupAsync()
        {
            UserProfileModel userProfile = await UserProfileManager.GetUserProfileAsync(false);
            // A profile without CreatedAt uses DateTime.MinValue, giving a very large age, so the
            // more-than-4-days rule passes.
            double userDaysOld = (DateTime.UtcNow - (userProfile.CreatedAt ?? DateTime.MinValue)).TotalDays;
            double userClickedBlackFridayPopupDaysOld = (DateTime.UtcNow - SharedPreferences.LastBlackFridayPopupClosedDate).TotalDays;

            bool isBlackFridayFeatureOn = await FeaturesConfigurationService.GetFeatureAsync<BlackFridayFeatureModel>() != null;

            bool showPopup = isBlackFridayFeatureOn && userDaysOld > 4 && userClickedBlackFridayPopupDaysOld > 100;

            if (showPopup)
            {
                bool isNotificationAllowed = await DevicePushNotificationManager.AreNotificationsAllowed();
                bool needToTurnOnPushNotifications = !isNotificationAllowed;

                bool needToTurnOnInternalNotifications = await GetNeedToTurnOnInternalNotifications();
                
                if (needToTurnOnPushNotifications || needToTurnOnInternalNotifications)
                {
                    await DialogService.ShowPopup<PopupResult, BlackFridayEnableNotificationsPopupViewModel>(new BlackFridayEnableNotificationsPopupViewModel(needToTurnOnPushNotifications, needToTurnOnInternalNotifications), true);
                }
            }
        }

        /// <summary>
        /// Same flow as the Black Friday popup, but it checks the holiday feature, the New Year
        /// close date and a gap of more than 50 days.
        /// </summary>
        private async Task ShowIfNeededNewYearEnableNotificationsPopupAsync()
        {
            UserProfileModel userProfile = await UserProfileManager.GetUserProfileAsync(false);
            double userDaysOld = (DateTime.UtcNow - (userProfile.CreatedAt ?? DateTime.MinValue)).TotalDays;
            double userClickedNewYearPopupDaysOld = (DateTime.UtcNow - SharedPreferences.LastNewYearPopupClosedDate).TotalDays;

            bool isBlackFridayFeatureOn = await FeaturesConfigurationService.GetFeatureAsync<HolidayFeatureModel>() != null;

            bool showPopup = isBlackFridayFeatureOn && userDaysOld > 4 && userClickedNewYearPopupDaysOld > 50;

            if (showPopup)
            {
                bool isNotificationAllowed = await DevicePushNotificationManager.AreNotificationsAllowed();
                bool needToTurnOnPushNotifications = !isNotificationAllowed;

                bool needToTurnOnInternalNotifications = await GetNeedToTurnOnInternalNotifications();

                if (needToTurnOnPushNotifications || needToTurnOnInternalNotifications)
                {
                    await DialogService.ShowPopup<PopupResult, NewYearEnableNotificationsPopupViewModel>(new NewYearEnableNotificationsPopupViewModel(needToTurnOnPushNotifications, needToTurnOnInternalNotifications), true);
                }
            }
        }

        /// <summary>
        /// Checked only after the first counted session (CurrentAppSession above 1) and when the
        /// popup was last closed more than 30 days ago. Only system push permission decides whether
        /// it is shown.
        /// </summary>
        private async Task ShowIfNeededRegularEnableNotificationsPopupAsync()
        {
            double userClickedRegularPopupDaysOld = (DateTime.UtcNow - SharedPreferences.LastRegularPushPopupClosedDate).TotalDays;
            Settings settingsModel = await SettingsRepository.FirstAsync();
            bool needToShowByCurrentAppSession = settingsModel.CurrentAppSession > 1 && userClickedRegularPopupDaysOld > 30;

            if (needToShowByCurrentAppSession)
            {
                bool isNotificationAllowed = await DevicePushNotificationManager.AreNotificationsAllowed();
                if (!isNotificationAllowed)
                {
                    await DialogService.ShowPopup<PopupResult, EnableNotificationsPopupViewModel>(new EnableNotificationsPopupViewModel(), true);
                }
            }
        }

        /// <summary>
        /// True if any of seven flags is off: profile push plus the six account options. A null
        /// PersonalizedSalesAlerts counts as off, so with every other flag on the result is still
        /// true.
        /// </summary>
        private async Task<bool> GetNeedToTurnOnInternalNotifications()
        {
            var userProfile = await UserProfileManager.GetUserProfileAsync(false);
            var attributes = userProfile.AccountOptionAttributes;

            bool needToTurnOnInternalNotifications = !(userProfile.PushNotificationsEnabled &&
                                                     attributes.PersonalizedSalesAlertsMobile &&
                                                     attributes.SendBackInStockMobile &&
                                                     attributes.SendLowInStockMobile &&
                                                     attributes.PersonalizedSalesAlerts.GetValueOrDefault() &&
                                                     attributes.SendBackInStock &&
                                                     attributes.SendLowInStock);
            return needToTurnOnInternalNotifications;
        }

        /// <summary>
        /// When the app animation has not been shown, hands the view a completion source and waits
        /// until the view completes it; otherwise returns at once.
        /// </summary>
        private async Task CloseLaunchViewAsync()
        {
            if (!App.IsAppAnimationShown)
            {
                TaskCompletionSource<bool> closeLaunchViewTask = new TaskCompletionSource<bool>();
                CloseLaunchViewAction?.Invoke(closeLaunchViewTask);
                await closeLaunchViewTask.Task;
            }
        }

        /// <summary>
        /// Resolves the store review service on each call and opens the app's store page.
        /// </summary>
        private async Task GoToApplicationMarketAsync()
        {
            var storeReviewService = DependencyService.Container.Resolve<IStoreReviewService>();
            await storeReviewService.NavigateToStoreAsync();
        }

        /// <summary>
        /// Logs the Braze event only from the third counted session on. A null settings row makes
        /// the lifted comparison false, so nothing is sent.
        /// </summary>
        private async Task SendCustomBrazeEventIfNeededAsync()
        {
            Settings settings = await SettingsRepository.FirstAsync();
            if (settings?.CurrentAppSession > 2)
            {
                await Task.Delay(DelayBeforeSendCustomEvent);
                BrazeAnalyticService.LogEvent("mobile_ready_to_inapp_message");
            }
        }

        #endregion

        #region -------------- Subscription logic --------------

        /// <summary>
        /// Registers what Unsubscribe later removes. Heartbeat silent pushes go to the heartbeat
        /// service, store review and advertisement popups hook into app resume, and the
        /// notification count refreshes every 5 minutes with retries, first running after one
        /// interval rather than immediately.
        /// </summary>
        private void Subscribe()
        {
            SilentPushNotificationsBroadcaster.Subscribe(DependencyService.Container.Resolve<HeartbeatService>(), NotificationType.Heartbeat);
            LifecycleHandler.SubscribeOnAppResume(StoreReviewManager);
            LifecycleHandler.SubscribeOnAppResume(AdvertisementPopupManager);
            ScheduleService.ScheduleAsyncTask(_myNotificationsTabViewModel.UpdateNotificationsCount, TimeSpan.FromMinutes(5), useRetries: true, shouldExecuteImmediately: false);

            // On a currency change, refreshes the home, notifications and full My Items tabs, but
            // only those already initialized. My Items is found inside a navigation wrapper, so
            // the empty-state variant is not refreshed.
            MessagingCenter.Subscribe<PersonalInfoViewModel>(this, "currency_updated", sender =>
            {
                if (_homeTabViewModel.IsInitialized)
                {
                    _homeTabViewModel.RefreshItemsCommand?.Execute(null);
                }

                if (_myNotificationsTabViewModel.IsInitialized)
                {
                    _myNotificationsTabViewModel.RefreshItemsCommand?.Execute(null);
                }

                foreach (var baseTabViewModel in ChildrenViewModels)
                {
                    if (baseTabViewModel is NavigationTabViewModel navigationTabViewModel &&
                        navigationTabViewModel.RootTabViewModel is MyItemsViewModel myItemsViewModel && myItemsViewModel.IsInitialized)
                    {
                        myItemsViewModel.RefreshItemsCommand?.Execute(null);
                    }
                }
            });
        }

        /// <summary>
        /// Cancels all scheduled tasks, drops every TagSaved and Heartbeat silent-push subscriber
        /// and the currency message subscription.
        /// </summary>
        private void Unsubscribe()
        {
            ScheduleService.UnscheduleAllTasks();
            SilentPushNotificationsBroadcaster.UnsubscribeAll(NotificationType.TagSaved);
            SilentPushNotificationsBroadcaster.UnsubscribeAll(NotificationType.Heartbeat);
            MessagingCenter.Unsubscribe<PersonalInfoViewModel>(this, "currency_updated");
        }

        #endregion
        
        #region -------------- Features Services --------------

        /// <summary>
        /// Starts each feature service one after another, each awaited before the next; the wallet
        /// is started with false.
        /// </summary>
        private async Task InitializeFeaturesServicesAsync()
        {
            await StoreReviewManager.InitializeAsync();
            await TagService.InitializeAsync();
            await WalletService.InitializeAsync(false);
            await WebBrowserLauncher.InitializeAsync();
        }

        /// <summary>
        /// Invalidates four services synchronously, then awaits the retailer service's
        /// invalidation. It is awaited together with the logout logic in
        /// InvalidateCurrentUserPropertiesAsync.
        /// </summary>
        private async Task InvalidateFeaturesServicesAsync()
        {
            StoreReviewManager.Invalidate();
            NotificationRedirectManager.Invalidate();
            TagService.Invalidate();
            WalletService.Invalidate();
            await RetailerService.InvalidateAsync();
        }

        #endregion
    }
}
