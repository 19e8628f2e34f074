/*
 * Registers the app's shared services, storage, managers and API clients, and pairs each screen's
 * view model with its view, all on the IDependencyContainer passed to Initialize. The first and
 * last blocks call RegisterSingle with either an interface and its class or a concrete class
 * paired with itself. Those keyed only by their class must be requested by that class name. The
 * middle blocks call RegisterBinding, always with a view model first and a view second, and
 * several views appear with more than one view model. The using directives bring the registered
 * types into scope, so a type from a new namespace needs its own directive here.
 */
using Dralevik.Mobile.Controllers.Onboarding;
using Dralevik.Mobile.Handlers;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Managers.Onboarding;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Pages.TormeTor;
using Dralevik.Mobile.Pages.MyAccount;
using Dralevik.Mobile.Popups;
using Dralevik.Mobile.Popups.BlurredPopups;
using Dralevik.Mobile.Popups.Tormetor;
using Dralevik.Mobile.Popups.Pickers;
using Dralevik.Mobile.Popups.Toasts;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.Services.Google;
using Dralevik.Mobile.Services.TormeTor;
using Dralevik.Mobile.Storage;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Repositories;
using Dralevik.Mobile.Tabs;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Details;
using Dralevik.Mobile.ViewModels.TormeTor;
using Dralevik.Mobile.ViewModels.Limitations;
using Dralevik.Mobile.ViewModels.MyAccount;
using Dralevik.Mobile.ViewModels.Onboarding;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups.Bonuses;
using Dralevik.Mobile.ViewModels.Popups.DropDown;
using Dralevik.Mobile.ViewModels.Popups.TormeTor;
using Dralevik.Mobile.ViewModels.Popups.Tormetor;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.ViewModels.Tabs.Retailers;
using Dralevik.Mobile.WebClients;

namespace Dralevik.Mobile
{
    /// <summary>
    /// Has no fields and no constructor, so every instance does the same work, and the container it
    /// fills is passed in rather than kept.
    /// </summary>
    public class SharedDependenciesRegistrator : IDependenciesRegistrator
    {
        /// <summary>
        /// Only calls methods on the given container and returns nothing. A null container fails at
        /// the first call with a NullReferenceException before anything is registered.
        /// </summary>
        public void Initialize(IDependencyContainer container)
        {    
            // IWebClient maps to WebClient, while JavaWebClient on the next line is keyed by its
            // own class. Code that wants JavaWebClient must ask for that class by name; asking for
            // IWebClient gives WebClient.
            container.RegisterSingle<IWebClient, WebClient>();
            container.RegisterSingle<JavaWebClient, JavaWebClient>();
            container.RegisterSingle<INavigationService, NavigationService>();
            container.RegisterSingle<IDialogService, DialogService>();
            container.RegisterSingle<ITooltipService, TooltipService>();
            // Authentication-related registrations (the social authenticator provider and the
            // authorization service) are keyed by interface. Another class can be put behind
            // either one by changing only the second type argument.
            container.RegisterSingle<ISocialAuthenticatorProvider, SocialAuthenticatorProvider>();
            container.RegisterSingle<IAuthorizationService, AuthorizationService>();
            container.RegisterSingle<IListService, ListService>();
            container.RegisterSingle<ISocialSharingService, SocialSharingService>();
            container.RegisterSingle<IReviewsService, ReviewsService>();
            container.RegisterSingle<INotificationsService, NotificationsService>();
            container.RegisterSingle<IUserProfileService, UserProfileService>();
            container.RegisterSingle<IOnboardingService, OnboardingService>();
            // ExtensionService and AnalyticsService have no interface key. Putting another class
            // behind them through the container means changing the requested type as well as this
            // line.
            container.RegisterSingle<ExtensionService, ExtensionService>();
            container.RegisterSingle<AnalyticsService, AnalyticsService>();
            container.RegisterSingle<ICouponsService, CouponsService>();
            // The fully qualified name picks the ConfigurationService in Dralevik.Mobile.Services.
            // This matters because Dralevik.Mobile.Services.ConfigurationFeatures is also
            // imported, so a bare name could bind to a different type or fail to compile.
            container.RegisterSingle<IConfigurationService, Dralevik.Mobile.Services.ConfigurationService>();
            container.RegisterSingle<IClipboardService, ClipboardService>();
            // Registered under its own class, a separate key from IConfigurationService above, so
            // the two never stand in for each other.
            container.RegisterSingle<FeaturesConfigurationService, FeaturesConfigurationService>();
            container.RegisterSingle<IRuleService, RuleService>();
            container.RegisterSingle<HeartbeatService, HeartbeatService>();
            container.RegisterSingle<DownloadImageService, DownloadImageService>();
            // Image handling is spread over several keys. DownloadImageService is above, this
            // interface is here, and ImageCacheService and ImageCacheExtensionService are further
            // down, each registered on its own.
            container.RegisterSingle<IImageMemoryCacheService, ImageMemoryCacheService>();
            container.RegisterSingle<TormeTorStoresService, TormeTorStoresService>();
            container.RegisterSingle<AddressAutocompleteService, AddressAutocompleteService>();
            container.RegisterSingle<ITagService, TagService>();
            container.RegisterSingle<StoreReviewService, StoreReviewService>();
            container.RegisterSingle<RetailerService, RetailerService>();
            // Lifecycle, silent-push, browser-launch, start-page and notification-response types
            // follow. Only the first two are keyed by an interface.
            container.RegisterSingle<ILifecycleHandler, LifecycleHandler>();
            container.RegisterSingle<ISilentPushNotificationsBroadcaster, SilentPushNotificationsBroadcaster>();
            container.RegisterSingle<WebBrowserLauncher, WebBrowserLauncher>();
            container.RegisterSingle<StartPageInitializer, StartPageInitializer>();
            container.RegisterSingle<NotificationResponseHandler, NotificationResponseHandler>();
            container.RegisterSingle<IScheduleService, ScheduleService>();
            // The storage group is ISharedPreferences, the database connection provider and four
            // repositories. Each is keyed by an interface, so its class can be swapped by editing
            // only the second type argument.
            container.RegisterSingle<ISharedPreferences, SharedPreferences>();
            container.RegisterSingle<IDatabaseConnectionProvider, DatabaseConnectionProvider>();
            container.RegisterSingle<IRulesRepository, RulesRepository>();
            container.RegisterSingle<ISettingsRepository, SettingsRepository>();
            container.RegisterSingle<IRetailersRepository, RetailersRepository>();
            container.RegisterSingle<ILogsRepository, LogsRepository>();
            container.RegisterSingle<RetailerRedirectService, RetailerRedirectService>();
            // The onboarding controller is a separate key from IOnboardingService registered
            // earlier, so both exist side by side.
            container.RegisterSingle<IOnboardingController, OnboardingController>();
            container.RegisterSingle<TabbedPageHelper, TabbedPageHelper>();
            container.RegisterSingle<ICurrencyImageSourceResolver, CurrencyImageSourceResolver>();
            container.RegisterSingle<ImageCacheService, ImageCacheService>();
            container.RegisterSingle<ImageCacheExtensionService, ImageCacheExtensionService>();
            // Rule handling uses three separate keys: IRuleService earlier, IRulesRepository in
            // the storage group, and this validator.
            container.RegisterSingle<IRuleValidator, RuleValidator>();
            // IUserProfileManager is keyed apart from IUserProfileService above, and each resolves
            // to its own class.
            container.RegisterSingle<IUserProfileManager, UserProfileManager>();
            container.RegisterSingle<StoreReviewManager, StoreReviewManager>();
            container.RegisterSingle<NotificationRedirectManager, NotificationRedirectManager>();
            container.RegisterSingle<AdvertisementPopupManager, AdvertisementPopupManager>();
            // WalletService sits among the managers but is registered the same way as they are,
            // keyed by its own class.
            container.RegisterSingle<WalletService, WalletService>();
            container.RegisterSingle<BonusesManager, BonusesManager>();
            container.RegisterSingle<PaymentManager, PaymentManager>();
            container.RegisterSingle<TagManager, TagManager>();
            container.RegisterSingle<RemovedTagManager, RemovedTagManager>();
            container.RegisterSingle<OrderManager, OrderManager>();

            //pages
            container.RegisterBinding<GetStartedViewModel, GetStartedPage>();
            // From here on, RegisterBinding takes a view model as the first type argument and the
            // page, popup, sheet, tab or view that shows it as the second. Every call through the
            // tabs section has this same form.
            container.RegisterBinding<LoginViewModel, LoginPage>();
            container.RegisterBinding<MainViewModel, DralevikMainPage>();
            container.RegisterBinding<ReviewsViewModel, ReviewsPage>();
            container.RegisterBinding<MyListsViewModel, MyListsPage>();
            container.RegisterBinding<EditListItemViewModel, EditListItemPage>();
            container.RegisterBinding<SignUpViewModel, SignUpPage>();
            container.RegisterBinding<ForgotPasswordViewModel, ForgotPasswordPage>();
            // SignUpPage is bound a second time, here for ConvertFromGuestViewModel after
            // SignUpViewModel above. One view serves both flows, so a change to SignUpPage touches
            // both.
            container.RegisterBinding<ConvertFromGuestViewModel, SignUpPage>();
            container.RegisterBinding<MainAuthorizationViewModel, MainAuthorizationPage>();
            container.RegisterBinding<TransactionsViewModel, TransactionsPage>();
            container.RegisterBinding<PayoutsViewModel, PayoutsPage>();
            container.RegisterBinding<ClicksJourneyViewModel, ClicksJourneyPage>();
            container.RegisterBinding<HowItWorksViewModel, HowItWorksPage>();
            container.RegisterBinding<ResetPasswordViewModel, ResetPasswordPage>();
            // PleaseWaitView and SaveToBottomSheet are bound like the pages, though they are a
            // view and a sheet rather than pages.
            container.RegisterBinding<PleaseWaitViewModel, PleaseWaitView>();
            container.RegisterBinding<SaveToSheetViewModel, SaveToBottomSheet>();

            // These popup and bottom-sheet bindings come before the popups heading further down.
            // The grouping only orders the calls, which are identical in form.
            container.RegisterBinding<EditTagSavingViewModel, EditTagSavingPopup>();
            container.RegisterBinding<AddToListViewModel, AddToListPopup>();
            container.RegisterBinding<FilterBySheetViewModel, FilterBySheet>();
            container.RegisterBinding<DralevikPlusPreLaunchBottomSheetViewModel, DralevikPlusPreLaunchBottomSheet>();
            container.RegisterBinding<DralevikPlusPreLaunchGuestBottomSheetViewModel, DralevikPlusPreLaunchGuestBottomSheet>();
            container.RegisterBinding<DralevikPlusThanksBottomSheetViewModel, DralevikPlusThanksBottomSheet>();
            container.RegisterBinding<PaypalUserAlreadyExistPopupViewModel, PaypalUserAlreadyExistPopup>();


            // Account screens for payment details, shipping addresses and orders, each with
            // separate add and edit view models where both exist.
            container.RegisterBinding<AddPaymentDetailsViewModel, AddPaymentDetailsPage>();
            container.RegisterBinding<EditPaymentDetailsViewModel, EditPaymentDetailsPage>();
            container.RegisterBinding<EditShippingAddressViewModel, EditShippingAddressPage>();
            container.RegisterBinding<MyOrdersViewModel, MyOrdersPage>();
            container.RegisterBinding<AddShippingAddressViewModel, AddShippingAddressPage>();
            // The logs, log details, dev admin and logs filter bindings have no condition around
            // them. They are registered on every call to Initialize, like the other screens.
            container.RegisterBinding<LogsViewModel, LogsPage>();
            container.RegisterBinding<LogDetailsViewModel, LogDetailsPage>();
            container.RegisterBinding<DevAdminViewModel, DevAdminPage>();
            container.RegisterBinding<LogsFilterBottomSheetViewModel, LogsFilterBottomSheet>();
            //popups 
            container.RegisterBinding<NotProductPageBottomSheetViewModel, NotProductPageBottomSheet>();
            container.RegisterBinding<ReviewOrderViewModel, ReviewOrderPage>();
            // InappReviewOrderViewModel reuses ReviewOrderPage, which the line above binds to
            // ReviewOrderViewModel, so that page must work with either view model.
            container.RegisterBinding<InappReviewOrderViewModel, ReviewOrderPage>();
            container.RegisterBinding<SelectDeliveryViewModel, SelectDeliveryPage>();
            container.RegisterBinding<AnimationPopupViewModel, AnimationPopup>();
            container.RegisterBinding<WithdrawPopupViewModel, WithdrawPopup>();
            // View model and view names need not match. NewAlertPopupViewModel is bound to
            // CustomAlertPopup, so searching by name prefix will not find the view.
            container.RegisterBinding<NewAlertPopupViewModel, CustomAlertPopup>();
            container.RegisterBinding<RemovePopupViewModel, RemovePopup>();
            container.RegisterBinding<EditTagSettingsPopupViewModel, EditTagSettingsPopup>();
            container.RegisterBinding<ContinueAsGuestPopupViewModel, ContinueAsGuestPopup>();
            container.RegisterBinding<GetStartedPopupViewModel, GetStartedPopup>();
            container.RegisterBinding<EnableNotificationsPopupViewModel, EnableNotificationsPopup>();
            container.RegisterBinding<CongratulationPopupViewModel, CongratulationPopup>();
            container.RegisterBinding<StoreReviewPopupViewModel, StoreReviewPopup>();
            container.RegisterBinding<CongratulationConvertPopupViewModel, CongratulationConvertPopup>();
            container.RegisterBinding<AdvertisementPopupViewModel, AdvertisementPopup>();
            container.RegisterBinding<CustomCancellablePopupViewModel, CustomCancellablePopup>();
            container.RegisterBinding<ProductPopupViewModel, ProductPopup>();
            container.RegisterBinding<TransactionPeriodsPickerViewModel, TransactionPeriodsPicker>();
            container.RegisterBinding<TransactionsInfoPopupViewModel, TransactionsInfoPopup>();
            // WebBrowserPage is bound inside the popups group. Later pages such as the address,
            // payment and notification settings pages are also bound here.
            container.RegisterBinding<WebBrowserViewModel, WebBrowserPage>();
            container.RegisterBinding<AlertWithTitlePopupViewModel, AlertWithTitlePopup>();
            container.RegisterBinding<AnimationDoubleButtonsPopupViewModel, AnimationDoubleButtonsPopup>();
            // Another pairing whose names differ: WelcomeBonusPopupViewModel is shown by
            // BonusPopup.
            container.RegisterBinding<WelcomeBonusPopupViewModel, BonusPopup>();
            container.RegisterBinding<BottomSheetPickerViewModel, BottomSheetPicker>();
            container.RegisterBinding<ImageAlertWithTitlePopupViewModel, ImageAlertWithTitlePopup>();
            // The two notification popups for Black Friday and New Year have separate view models
            // and views, each bound on its own line.
            container.RegisterBinding<BlackFridayEnableNotificationsPopupViewModel, BlackFridayEnableNotificationsPopup>();
            container.RegisterBinding<NewYearEnableNotificationsPopupViewModel, NewYearEnableNotificationsPopup>();
            container.RegisterBinding<ConfirmationPurchaseViewModel, ConfirmationPurchaseBottomSheet>(); 
            container.RegisterBinding<SelectActiveAddressViewModel, SelectActiveAddressPage>();
            container.RegisterBinding<MultiselectConfirmationPopupViewModel, MultiselectConfirmationPopup>();
            container.RegisterBinding<SelectActivePaymentViewModel, SelectActivePaymentPage>();
            container.RegisterBinding<ItemAlertsNotificationViewModel, ItemAlertsNotificationPage>();
            container.RegisterBinding<PromotionsActivityNotificationViewModel, PromotionsActivityNotificationPage>();
            container.RegisterBinding<PersonalInfoViewModel, PersonalInfoPage>();
            container.RegisterBinding<PaymentMethodsViewModel, PaymentMethodsPage>();
            container.RegisterBinding<ShippingAddressViewModel, ShippingAddressPage>();
            container.RegisterBinding<SnrtLoadingBottomSheetViewModel, SnrtLoadingBottomSheet>();
            container.RegisterBinding<SnrtLoadingErrorBottomSheetViewModel, SnrtLoadingErrorBottomSheet>();
            container.RegisterBinding<TagDetailsViewModel, TagDetailsPage>();
            container.RegisterBinding<InappToolbarPickerViewModel, InappToolbarPicker>();

            //tabs
            container.RegisterBinding<GetStartedTabViewModel, GetStartedTab>();
            // Both NotificationsTab and OldNotificationsTab are bound, each with its own view
            // model, so both remain available in the container.
            container.RegisterBinding<NotificationsViewModel, NotificationsTab>();
            container.RegisterBinding<OldNotificationsViewModel, OldNotificationsTab>();
            container.RegisterBinding<StoresViewModel, StoresTab>();
            container.RegisterBinding<HomeTabViewModel, HomeTab>();
            container.RegisterBinding<CashbackTabViewModel, CashbackTab>();
            // RetailerInfoPage is a page but is bound within the tabs group, in the same form as
            // the tabs around it.
            container.RegisterBinding<RetailerInfoViewModel, RetailerInfoPage>();
            container.RegisterBinding<NewSalesViewModel, NewSalesTab>();
            container.RegisterBinding<WalkthroughViewModel, WalkthroughPage>();
            container.RegisterBinding<RecentlyVisitedRetailersViewModel, RecentlyVisitedStoresTab>();
            // RetailerStoresTab is shared by three view models: this one and the next two. That
            // tab must work with any of the three.
            container.RegisterBinding<RetailersWithCategoryViewModel, RetailerStoresTab>();
            container.RegisterBinding<SimpleRetailersViewModel, RetailerStoresTab>();
            container.RegisterBinding<FeaturedRetailersViewModel, RetailerStoresTab>();
            // TormeTor stores use their own tab, backed by the TormeTorStoresService singleton.
            container.RegisterBinding<TormeTorRetailersViewModel, TormeTorStoresTab>();

            // More popups and bottom sheets follow the tabs, covering notification menus, tag
            // menus, similar items, price evolution, retailer picking and the guest limitation
            // popup.
            container.RegisterBinding<NotificationMorePopupViewModel, NotificationMorePopup>();
            container.RegisterBinding<TagMenuViewModel, TagMenuBottomSheet>();
            container.RegisterBinding<SimilarItemsSheetViewModel, SimilarItemsBottomSheet>();
            container.RegisterBinding<PriceEvolutionSheetViewModel, PriceEvolutionBottomSheet>();
            container.RegisterBinding<AddRetailersBottomSheetViewModel, AddRetailersBottomSheet>();
            container.RegisterBinding<GuestLimitationViewModel, GuestLimitationPopup>();

            container.RegisterBinding<DoubleButtonsPopupViewModel, DoubleButtonsPopup>();
            // Toast bindings: ActionInformationToast is shown for InformationToastViewModel, and
            // ChangesSavedToast for ChangesSavedToastViewModel.
            container.RegisterBinding<InformationToastViewModel, ActionInformationToast>();
            container.RegisterBinding<ChangesSavedToastViewModel, ChangesSavedToast>();
            container.RegisterBinding<RemindMeNotificationsPopupViewModel, RemindMeNotificationsPopup>();
            container.RegisterBinding<TagPropertiesViewModel, TagPropertiesBottomSheet>();
            // Tabs for navigation, the empty state of my items, coupons, profile and wallet. They
            // are bound here and not in the tabs group above.
            container.RegisterBinding<NavigationTabViewModel, NavigationTab>();
            container.RegisterBinding<MyItemsEmptyStateTabViewModel, MyItemsEmptyStateTab>();
            container.RegisterBinding<CouponsTabViewModel, CouponsTab>();
            container.RegisterBinding<ProfileViewModel, ProfileTab>();
            container.RegisterBinding<WalletViewModel, WalletTab>();
            container.RegisterBinding<SeeAllCouponsViewModel, SeeAllCouponsTab>();
            container.RegisterBinding<MyItemsViewModel, MyItemsTab>();
            // The product tab and its settings popup are bound as a pair of separate view models,
            // each with its own view.
            container.RegisterBinding<ProductViewModel, ProductTab>();
            container.RegisterBinding<ProductSettingsPopupViewModel, ProductSettingsPopup>();

            // The last block goes back to RegisterSingle for the API-facing services, each keyed
            // by its own class. Consumers must ask for these concrete types, since no interface
            // key exists for them.
            container.RegisterSingle<AdvertisementAPIService, AdvertisementAPIService>();
            container.RegisterSingle<AuthorizationAPIService, AuthorizationAPIService>();
            container.RegisterSingle<CashbackAPIService, CashbackAPIService>();
            container.RegisterSingle<ConfigurationAPIService, ConfigurationAPIService>();
            container.RegisterSingle<CouponAPIService,CouponAPIService>();
            container.RegisterSingle<ListAPIService,ListAPIService>();
            container.RegisterSingle<NotificationAPIService, NotificationAPIService>();
            container.RegisterSingle<OnBoardingAPIService, OnBoardingAPIService>();
            container.RegisterSingle<ProfileAPIService, ProfileAPIService>();
            container.RegisterSingle<RuleAPIService, RuleAPIService>();
            container.RegisterSingle<TagAPIService, TagAPIService>();
            container.RegisterSingle<RetailerAPIService, RetailerAPIService>();
            container.RegisterSingle<BonusesAPIService, BonusesAPIService>();
            container.RegisterSingle<CardAPIService, CardAPIService>();
            container.RegisterSingle<TormeTorAPIService, TormeTorAPIService>();
            container.RegisterSingle<OrderAPIService, OrderAPIService>();
            // StripeService and GoogleMapsApiService are registered the same way as the other API
            // services, keyed by their own class.
            container.RegisterSingle<StripeService, StripeService>();
            container.RegisterSingle<GoogleMapsApiService, GoogleMapsApiService>();
            // UtilAPIService is the final registration. Initialize returns after it without
            // querying the container, so nothing here confirms that each registered class can be
            // built.
            container.RegisterSingle<UtilAPIService, UtilAPIService>();
        }
    }
}
