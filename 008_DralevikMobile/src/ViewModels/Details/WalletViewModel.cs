/*
 * Runs the wallet tab. It reads the user's wallet from the profile manager, turns balances into
 * display strings and flags, and previews the first transaction, payout and cashback click from a
 * separate wallet-data call. InitializeAsync reads feature flags and sets up the guest limitation
 * popup. Initialize, pull-to-refresh, appearing, a successful withdraw and a PayPal connect all
 * pass through UpdateWalletData, which ends in SetWalletControlValue. The withdraw command leads
 * to PayPal connection, email verification or the withdraw request, depending on wallet state.
 * PayPal login results arrive through an event that is subscribed only between OnAppearing and
 * OnDisappearing, and the progress value is saved and replayed across those two calls.
 */
using Autofac;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models.ResponseModel.Wallet;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Models.ResponseModels.Wallet;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Limitations;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;
using TabbedPageHelper = Dralevik.Mobile.Helpers.TabbedPageHelper;

namespace Dralevik.Mobile.ViewModels.Details
{
    public class WalletViewModel : ScrollableTabViewModel
    {
        #region private fields

        /// <summary>
        /// Starts true, but the constructor sets it to false at once. After that it is true only
        /// when the loaded wallet has a PayPal account attached.
        /// </summary>
        private bool _hasWallet = true;
        /// <summary>
        /// Overwritten from PayPalAccount.Confirmed only when an account exists. It decides whether
        /// a withdraw tap sends a verification email, and it feeds IsWithdrawButtonActive.
        /// </summary>
        private bool _isVerifiedPayPal = true;
        private ICommand _browseStoresCommand;
        private ICommand _editCommand;
        private ICommand _termsAndConditionCommand;
        private ICommand _moreTransactionsCommand;
        private ICommand _morePayoutsCommand;
        private ICommand _withdrawCommand;
        private ICommand _connectWithPayPalCommand;
        private ICommand _transactionsInfoCommand;
        private ICommand _moreClicksCommand;
        private ICommand _learnMoreDonationCommand;

        /// <summary>
        /// Preview built from the first item of the wallet-data transaction list.
        /// </summary>
        private TransactionViewModel _lasTransactionViewModel;
        private PayoutViewModel _lastPayout;
        private ClickJourneyViewModel _lastCashbackClick;

        private FormattedString _balanceValue;
        private string _payPalAccountName;
        private string _payPalAccountEmail;
        private string _walletControlValue;
        private string _donationBalance;
        private string _pendingCashValue;

        private bool _hasTransactions;
        private bool _hasPayouts;
        private bool _hasClicks;
        private bool _isNeedToShowDaysRemaining;
        /// <summary>
        /// Has no public property. SetBalanceFormattedString reads it to pick span styles, so
        /// UpdateWalletData must set it before SetWalletControlValue runs.
        /// </summary>
        private bool _isBalanceNotNull;
        private bool _isPendingCashNotNull;
        private bool _isWithdrawAvailable;
        private bool _isConnectWithPayPalAvailable;
        /// <summary>
        /// True whenever the manual-withdraw feature model exists, whatever its content. Manual
        /// mode asks for confirmation before withdrawing; automatic mode shows a notice after a
        /// successful withdraw.
        /// </summary>
        private bool _isWithdrawTypeManual;

        private bool _hasDonationBalance;
        private bool _isBalanceNull;
        private bool _isWithdrawButtonActive;

        private int _daysRemaining;
        /// <summary>
        /// Comes from the days-between-payouts feature and stays 0 when that feature is absent. It
        /// is formatted into the pending status text of the transactions info popup.
        /// </summary>
        private int _daysBetweenPayout;
        private int _leftToRewards;

        /// <summary>
        /// Copied from the wallet on each update. The MinimalWithdrawAmount text, the
        /// completed-status info text and the upper bound check in StartWalletProgressAnimation all
        /// read it.
        /// </summary>
        private double _minimalWithdrawAmount;
        private double _walletProgress;
        #endregion

        #region Feature Flags

        /// <summary>
        /// Holds the balance-to-minimum ratio computed in SetWalletControlValue, and keeps
        /// WalletProgress across a disappear/appear cycle. The delayed animation writes this value,
        /// not its argument.
        /// </summary>
        private double _savedWalletProgressValue;
        /// <summary>
        /// Created once in InitializeAsync, and only for guests when the feature has button text.
        /// Keeping it lets OnAppearing show it again on each appearance and OnDisappearing close
        /// it.
        /// </summary>
        private GuestLimitationViewModel _walletLimitationPopup;

        #endregion

        #region Services

        /// <summary>
        /// Each service is resolved from the container on every access instead of being stored in a
        /// field.
        /// </summary>
        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();
        private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();
        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();
        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();
        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();
        private IPaypalAuthService PaypalAuthService => DependencyService.Container.Resolve<IPaypalAuthService>();

        #endregion

        /// <summary>
        /// Set to -1 while the tab is hidden or refreshing. StartWalletProgressAnimation later
        /// replaces it with the saved ratio.
        /// </summary>
        public double WalletProgress
        {
            get => _walletProgress;
            set => SetField(ref _walletProgress, value);
        }

        public bool HasWallet
        {
            get => _hasWallet;
            set => SetField(ref _hasWallet, value);
        }

        public TransactionViewModel LastTransaction
        {
            get => _lasTransactionViewModel;
            set => SetField(ref _lasTransactionViewModel, value);
        }

        public PayoutViewModel LastPayout
        {
            get => _lastPayout;
            set => SetField(ref _lastPayout, value);
        }

        public ClickJourneyViewModel LastCashbackClick
        {
            get => _lastCashbackClick;
            set => SetField(ref _lastCashbackClick, value);
        }

        public bool HasTransactions
        {
            get => _hasTransactions;
            set => SetField(ref _hasTransactions, value);
        }

        public bool HasPayouts
        {
            get => _hasPayouts;
            set => SetField(ref _hasPayouts, value);
        }

        public bool HasClicks
        {
            get => _hasClicks;
            set => SetField(ref _hasClicks, value);
        }

        /// <summary>
        /// Because the connect command's availability depends on this flag, the setter asks the
        /// command to re-query CanExecute. The cast holds because ConnectWithPayPalCommand is built
        /// as a Command, and reading the property creates it on first use.
        /// </summary>
        public bool IsConnectWithPayPalAvailable
        {
            get => _isConnectWithPayPalAvailable;
            set
            {
                SetField(ref _isConnectWithPayPalAvailable, value);
                ((Command)ConnectWithPayPalCommand).ChangeCanExecute();
            }
        }

        public int DaysRemaining
        {
            get => _daysRemaining;
            set => SetField(ref _daysRemaining, value);
        }

        public bool IsPendingCashNotNull
        {
            get => _isPendingCashNotNull;
            set => SetField(ref _isPendingCashNotNull, value);
        }

        public string PayPalAccountName
        {
            get => _payPalAccountName;
            set => SetField(ref _payPalAccountName, value);
        }

        public string PayPalAccountEmail
        {
            get => _payPalAccountEmail;
            set => SetField(ref _payPalAccountEmail, value);
        }

        public bool IsNeedToShowDaysRemaining
        {
            get => _isNeedToShowDaysRemaining;
            set => SetField(ref _isNeedToShowDaysRemaining, value);
        }

        public bool IsWithdrawAvailable
        {
            get => _isWithdrawAvailable;
            set => SetField(ref _isWithdrawAvailable, value);
        }

        public bool IsWithdrawButtonActive
        {
            get => _isWithdrawButtonActive;
            set => SetField(ref _isWithdrawButtonActive, value);
        }

        /// <summary>
        /// Built by SetBalanceFormattedString as whole and fractional spans with different sizes.
        /// </summary>
        public FormattedString BalanceValue
        {
            get => _balanceValue;
            set => SetField(ref _balanceValue, value);
        }

        public string PendingCashValue
        {
            get => _pendingCashValue;
            set => SetField(ref _pendingCashValue, value);
        }

        /// <summary>
        /// Total of balance plus pending balance, always with two decimals and a dot separator.
        /// </summary>
        public string WalletControlValue
        {
            get => _walletControlValue;
            set => SetField(ref _walletControlValue, value);
        }

        public string DonationBalance
        {
            get => _donationBalance;
            set => SetField(ref _donationBalance, value);
        }

        public bool HasDonationBalance
        {
            get => _hasDonationBalance;
            set => SetField(ref _hasDonationBalance, value);
        }

        /// <summary>
        /// True when the wallet balance is exactly 0. It is the inverse of _isBalanceNotNull.
        /// </summary>
        public bool IsBalanceNull
        {
            get => _isBalanceNull;
            set => SetField(ref _isBalanceNull, value);
        }

        /// <summary>
        /// No setter raises a change for this value, so UpdateWalletData raises it by hand once
        /// both inputs are set. It is true when withdrawing is not possible but the balance is
        /// nonzero.
        /// </summary>
        public bool IsGettingCloserState => !IsWithdrawAvailable && !IsBalanceNull;

        /// <summary>
        /// The amount is cast to int, so a minimum of 25.9 shows as "$25". UpdateWalletData raises
        /// the change after updating the field.
        /// </summary>
        public string MinimalWithdrawAmount => $"${(int)_minimalWithdrawAmount}";

        public int LeftToRewards
        {
            get => _leftToRewards;
            set => SetField(ref _leftToRewards, value);
        }

        public bool IsVerifiedPayPal
        {
            get => _isVerifiedPayPal;
            set => SetField(ref _isVerifiedPayPal, value);
        }

        /// <summary>
        /// A null wallet gives "$0.00", zero spans and a zero progress ratio before any data loads.
        /// </summary>
        public WalletViewModel() : base(TabType.Wallet)
        {
            Title = AppResources.WalletTabTitle;
            SetWalletControlValue(null);
            HasWallet = false;
        }

        /// <summary>
        /// Reads the profile without the refresh flag, then the guest popup and three feature
        /// flags, and applies the wallet last so the feature values are in place for popups and
        /// info text.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            var user = await UserProfileManager.GetUserProfileAsync(false, false);
            // Guests get a limitation popup that cannot be dismissed by tapping the overlay, but
            // only when the feature supplies button text.
            if (user.Guest)
            {
                var featureModel = await FeaturesConfigurationService.GetFeatureAsync<GuestLimitationFeatureModel>();
                if (!string.IsNullOrEmpty(featureModel?.ButtonText))
                {
                    _walletLimitationPopup = new GuestLimitationViewModel(featureModel.ButtonText,
                                                     GuestLimitationViewType.Wallet)
                    {
                        CloseWhenOverlayIsClicked = false
                    };
                    // If the page is not visible yet, the popup is left for OnAppearing, which
                    // shows it because the field is now set.
                    if (IsAppeared)
                    {
                        await DialogService
                            .ShowPopup<PopupResult, GuestLimitationViewModel>(_walletLimitationPopup);
                    }
                }
            }

            var cashbackManualWithdrawFeatureModel = await FeaturesConfigurationService.GetFeatureAsync<CashbackManualWithdrawFeatureModel>();
            _isWithdrawTypeManual = cashbackManualWithdrawFeatureModel != null;

            var daysBetweenPayoutsFeatureModel = await FeaturesConfigurationService.GetFeatureAsync<DaysBetweenPayoutsFeatureModel>();
            if (daysBetweenPayoutsFeatureModel != null)
            {
                _daysBetweenPayout = daysBetweenPayoutsFeatureModel.Value;
            }

            // When this feature is missing the flag keeps its default of false, so the connect
            // command cannot execute.
            var cashbackPaypalWithdrawFeatureModel = await FeaturesConfigurationService.GetFeatureAsync<CashbackConnectWithPaypalFeatureModel>();
            if (cashbackPaypalWithdrawFeatureModel != null)
            {
                IsConnectWithPayPalAvailable = cashbackPaypalWithdrawFeatureModel.Value;
            }

            await UpdateWalletData(user?.Wallet);
        }

        /// <summary>
        /// The wallet tab has no paging, so loading more is a completed no-op.
        /// </summary>
        protected override Task OnLoadMoreItemsCommand() => Task.CompletedTask;

        /// <summary>
        /// Pull-to-refresh requests the profile with a first argument of true, unlike the other
        /// reads. It then rebuilds all wallet state.
        /// </summary>
        protected override async Task OnRefreshItemsCommand()
        {
            // Clearing progress first lets the delayed animation set it again from the new ratio.
            WalletProgress = -1;

            IsRefreshing = true;
            var user = await UserProfileManager.GetUserProfileAsync(true, false);
            var walletModel = user?.Wallet;
            await UpdateWalletData(walletModel);
            IsRefreshing = false;
        }

        #region Overrides

        /// <summary>
        /// Undoes what OnAppearing sets up, so each appear/disappear pair leaves no extra handler
        /// or open popup behind.
        /// </summary>
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Paired with the subscription in OnAppearing. Without it, repeated appearances would
            // stack handlers and process one PayPal code several times.
            PaypalAuthService.Completed -= ProcessPaypalResult;
            // Closes the guest popup with a None result but keeps the field, so it comes back on
            // the next appearance.
            _walletLimitationPopup?.CloseCommand?.Execute(PopupResult.None);
            // Saves the current bar value before resetting it to -1, so OnAppearing can animate it
            // back in.
            _savedWalletProgressValue = WalletProgress;
            WalletProgress = -1;
        }

        /// <summary>
        /// Declared async void because the base method returns void. Callers do not wait for the
        /// popup or the wallet reload.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            PaypalAuthService.Completed += ProcessPaypalResult;
            if (_walletLimitationPopup != null)
            {
                await DialogService
                                .ShowPopup<PopupResult, GuestLimitationViewModel>(_walletLimitationPopup);
            }

            var user = await UserProfileManager.GetUserProfileAsync(false, false);
            // Reloads wallet data only when the view still thinks a PayPal account is connected
            // but the profile's wallet has none. This brings HasWallet and the related flags back
            // in line.
            if (HasWallet && user?.Wallet?.PayPalAccount == null)
            {
                await UpdateWalletData(user?.Wallet);
            }

            // Started on every appearance. It restores the value saved in OnDisappearing or the
            // ratio computed by the latest update.
            StartWalletProgressAnimation(_savedWalletProgressValue);
        }

        #endregion

        #region Command methods

        /// <summary>
        /// Each command is created on first access and then reused. Async handlers are wrapped in
        /// AsyncCommand, and synchronous ones in Command.
        /// </summary>
        public ICommand WithdrawCommand => _withdrawCommand ?? (_withdrawCommand = new AsyncCommand(OnWithdrawCommand));

        public ICommand BrowseStoresCommand => _browseStoresCommand ?? (_browseStoresCommand = new Command(OnBrowseStoresCommand));

        public ICommand EditCommand => _editCommand ?? (_editCommand = new Command(OnEditCommand));

        public ICommand TermsAndConditionCommand => _termsAndConditionCommand ?? (_termsAndConditionCommand = new AsyncCommand(OnTermsAndConditionCommand));

        public ICommand TransactionsInfoCommand => _transactionsInfoCommand ?? (_transactionsInfoCommand = new AsyncCommand(OnTransactionsInfoCommand));

        /// <summary>
        /// The predicate reads HasTransactions whenever CanExecute is queried. The same pattern
        /// gates the payouts and clicks commands.
        /// </summary>
        public ICommand MoreTransactionsCommand => _moreTransactionsCommand ?? (_moreTransactionsCommand = new AsyncCommand(OnMoreTransactionsCommand, () => HasTransactions));

        public ICommand MorePayoutsCommand => _morePayoutsCommand ?? (_morePayoutsCommand = new AsyncCommand(OnMorePayoutsCommand, () => HasPayouts));

        public ICommand MoreClicksCommand => _moreClicksCommand ?? (_moreClicksCommand = new AsyncCommand(OnMoreClicksCommand, () => HasClicks));

        /// <summary>
        /// Built as a Command so the IsConnectWithPayPalAvailable setter can cast it and call
        /// ChangeCanExecute.
        /// </summary>
        public ICommand ConnectWithPayPalCommand => _connectWithPayPalCommand ?? (_connectWithPayPalCommand = new Command(OnConnectWithPayPalCommand, () => IsConnectWithPayPalAvailable));

        public ICommand LearnMoreDonationCommand => _learnMoreDonationCommand ?? (_learnMoreDonationCommand = new AsyncCommand(OnLearnMoreDonationCommand));

        #endregion


        #region Public methods

        /// <summary>
        /// Updates only HasWallet from the profile. It leaves the balance and list previews
        /// unchanged.
        /// </summary>
        public async Task UpdateWalletBadgeAsync()
        {
            var user = await UserProfileManager.GetUserProfileAsync(false, false);
            HasWallet = user?.Wallet?.PayPalAccount != null;
        }

        /// <summary>
        /// Example: balance 12.5 and pending 3.25 give a total of 15.75, shown as "$15.75". Under a
        /// culture with a comma separator, "15,75" is turned into "$15.75" by the replace.
        /// </summary>
        public void SetWalletControlValue(WalletModel walletModel)
        {
            var balance = walletModel == null ? 0 : walletModel.Balance + walletModel.PendingBalance;
            WalletControlValue = $"${balance:0.00}".Replace(',', '.');
            SetBalanceFormattedString(walletModel?.Balance ?? 0);
            SetPendingCashFormattedString(walletModel?.PendingBalance ?? 0);
            // Ratio of balance to minimum, for example 15 / 20 = 0.75. The guard returns 0 for a
            // missing wallet or a minimum of 0 or less, which also avoids dividing by zero.
            _savedWalletProgressValue = walletModel == null || walletModel.MinimalWithdrawAmount <= 0 ? 0 : walletModel.Balance / walletModel.MinimalWithdrawAmount;
            // While hidden, the ratio is only saved; OnAppearing starts the animation later.
            if (IsAppeared)
            {
                StartWalletProgressAnimation(_savedWalletProgressValue);
            }
        }

        #endregion

        #region Actions

        private void OnBrowseStoresCommand()
        {
            TrackClickEvent("browse_stores");
            TabbedPageHelper.SetSelectedTab(TabType.Stores, true);
        }

        /// <summary>
        /// Order matters: with no PayPal account it offers to connect, with an unconfirmed account
        /// it sends a verification email, and only then does it confirm (in manual mode) and call
        /// the withdraw service.
        /// </summary>
        private async Task OnWithdrawCommand()
        {
            TrackClickEvent("withdraw");
            if (!HasWallet)
            {
                var result = await DialogService.ShowPopup<PopupResult, ImageAlertWithTitlePopupViewModel>(new ImageAlertWithTitlePopupViewModel()
                {
                    AboveTitleText = AppResources.InOrderToWithdraw,
                    Title = AppResources.ConnectToPaypal,
                    ButtonText = AppResources.ConnectWithPayPal,
                    IsVisibleCloseButton = true,
                    ImageSource = "paypal_verification",
                });
                // Pressing the popup button starts the same PayPal login as the connect command.
                // Any other result just returns.
                if (result == PopupResult.Ok)
                {
                    ConnectWithPayPalCommand?.Execute(null);
                }
                return;
            }

            if (!IsVerifiedPayPal)
            {
                await VerificationFlow();
                return;
            }

            // In automatic mode this returns true at once, so the withdraw request is sent without
            // a popup.
            var yesClicked = await RequestOnAvailabilityOfWithdraw();
            if (yesClicked)
            {
                var responseModel = await WalletService.WithdrawAsync();
                // A null response is ignored. Otherwise the response's error string decides
                // between the success path and the warning popup.
                if (responseModel != null)
                {
                    await ProcessWithdrawResponse(responseModel.Errors);
                }
            }
        }

        /// <summary>
        /// Asks the service to send a verification email, then shows the address from the profile
        /// so the user knows which inbox to check.
        /// </summary>
        private async Task VerificationFlow()
        {
            await WalletService.SendVerificationPaypalEmail();
            var user = await UserProfileManager.GetUserProfileAsync(false, false);
            await DialogService.ShowPopup<PopupResult, ImageAlertWithTitlePopupViewModel>(new ImageAlertWithTitlePopupViewModel
            {
                Title = AppResources.CheckEmailForVerification,
                BoldMessage = user.Email,
                Message = AppResources.WeHaveSentEmailTo,
                IsVisibleCloseButton = true,
                ImageSource = "paypal_verification"
            });
        }

        /// <summary>
        /// A null or empty error means success. The profile is read again with the same arguments
        /// as pull-to-refresh, and the wallet is rebuilt to show the reduced balance.
        /// </summary>
        private async Task ProcessWithdrawResponse(string error)
        {
            if (string.IsNullOrEmpty(error))
            {
                var user = await UserProfileManager.GetUserProfileAsync(true, false);
                await UpdateWalletData(user.Wallet);
                // Manual mode already asked for confirmation beforehand, so the success notice is
                // shown only in automatic mode.
                if (!_isWithdrawTypeManual)
                {
                    await DialogService
                                    .ShowPopup<PopupResult, WithdrawPopupViewModel>(new WithdrawPopupViewModel
                                    {
                                        AnimationSource = AnimationSourceProvider.WithdrawAnimationSource,
                                        Text = AppResources.WithdrawPopupAutoModeMessage,
                                        Title = AppResources.WithdrawPopupAutoModeTitle,
                                        ButtonText = AppResources.Ok,
                                        IsVisibleCloseButton = true,
                                        CloseWhenOverlayIsClicked = true
                                    });
                }
            }
            else
            {
                // Shows the server's error text with its first character capitalised.
                await DialogService.ShowPopup<PopupResult, AnimationPopupViewModel>(new AnimationPopupViewModel
                {
                    IsVisibleCloseButton = true,
                    AnimationSource = (AnimationSourceProvider.BadAnimationSource),
                    Title = AppResources.Warning,
                    Text = error.FirstCharToUpper(),
                    PageName = "withdraw_error"
                });
            }
        }

        /// <summary>
        /// Returns whether the withdraw request should be sent. In manual mode that needs an Ok
        /// from a popup that the overlay cannot dismiss.
        /// </summary>
        private async Task<bool> RequestOnAvailabilityOfWithdraw()
        {
            if (_isWithdrawTypeManual)
            {
                var popupResult = await DialogService
                                        .ShowPopup<PopupResult, WithdrawPopupViewModel>(new WithdrawPopupViewModel
                                        {
                                            AnimationSource = AnimationSourceProvider.WithdrawAnimationSource,
                                            Text = AppResources.WithdrawPopupMessage,
                                            Title = AppResources.WithdrawPopupTitle,
                                            ButtonText = AppResources.Withdraw,
                                            IsVisibleCloseButton = true,
                                            CloseWhenOverlayIsClicked = false
                                        });
                return popupResult == PopupResult.Ok;
            }

            return true;
        }

        /// <summary>
        /// Switches to the Profile tab with an option asking it to scroll to its unsubscribe
        /// button.
        /// </summary>
        private void OnEditCommand()
        {
            TrackClickEvent("edit");
            TabbedPageHelper.SetSelectedTab(TabType.Profile, ProfileNavigationOption.ScrollToUnsubscribeButton);
        }

        private async Task OnTermsAndConditionCommand()
        {
            TrackClickEvent("terms");
            await WebBrowserLauncher.OpenTermsAndConditionsAsync();
        }

        private async Task OnMoreTransactionsCommand()
        {
            TrackClickEvent("more", "transactions");
            await NavigationService.NavigateToAsync(new TransactionsViewModel());
        }

        private async Task OnMorePayoutsCommand()
        {
            TrackClickEvent("more", "payouts");
            // Passes the masked PayPal email that UpdateWalletData stored, so the payouts page can
            // show it.
            await NavigationService.NavigateToAsync(new PayoutsViewModel(PayPalAccountEmail));
        }

        private async Task OnMoreClicksCommand()
        {
            TrackClickEvent("more", "clicks_journey");
            await NavigationService.NavigateToAsync(new ClicksJourneyViewModel());
        }

        private async Task OnTransactionsInfoCommand()
        {
            TrackClickEvent("transactions");
            // The popup text is built at tap time, so it uses the latest days-between-payouts
            // value and minimum amount.
            await DialogService
                .ShowPopup<PopupResult, TransactionsInfoPopupViewModel>(new TransactionsInfoPopupViewModel(GetTransactionsInfoFormattedString()), true, true);
        }

        /// <summary>
        /// Only starts the login. The result arrives through PaypalAuthService.Completed and is
        /// handled in ProcessPaypalResult while the tab is visible.
        /// </summary>
        private void OnConnectWithPayPalCommand()
        {
            TrackClickEvent("connect_with_paypal");
            PaypalAuthService.Login();
        }

        private async Task OnLearnMoreDonationCommand()
        {
            TrackClickEvent("karmagives_donation");
            await WebBrowserLauncher.OpenKarmaGivesDonationAsync();
        }

        /// <summary>
        /// Event handler for the PayPal login result. An empty code counts as a failed connection.
        /// A non-empty code is sent to the wallet service, and IsInitializing is raised during that
        /// call.
        /// </summary>
        private async void ProcessPaypalResult(object sender, string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                IsInitializing = true;
                var response = await WalletService.ConnectWithPayPalAsync(code);
                // Success needs both a successful response and a returned PayPal account. Then the
                // event is logged with the account's email and name, and the wallet is rebuilt
                // from a refreshed profile.
                if (response.Success && response.Data?.PaypalAccount != null)
                {
                    AnalyticsService.Instance.LogEvent("paypal_account_connected_successfully",
                                                       new Dictionary<string, string>
                                                       {
                                                               {"paypal_email", response.Data.PaypalAccount.Email},
                                                               {"paypal_name", response.Data.PaypalAccount.FullName},
                                                       });
                    var user = await UserProfileManager.GetUserProfileAsync(true, false);
                    await UpdateWalletData(user.Wallet);
                }
                else
                {
                    // A client error whose message says the email is already taken gets its own
                    // popup. Every other failure is only logged.
                    if (response.ErrorType == ResponseErrorType.HttpClientError &&
                         !string.IsNullOrEmpty(response.ErrorMessage) &&
                         response.ErrorMessage.Contains("Email has already been taken"))
                    {
                        var popupResult = await DialogService
                                          .ShowPopup<PopupResult, PaypalUserAlreadyExistPopupViewModel>(new
                                                                                                            PaypalUserAlreadyExistPopupViewModel());
                        if (popupResult == PopupResult.Ok)
                        {
                            // Ok in that popup starts the PayPal login again, which leads back
                            // into this handler.
                            OnConnectWithPayPalCommand();
                        }
                    }
                    else
                    {
                        AnalyticsService.Instance.LogEvent("paypal_account_connected_unsuccessfully");
                    }
                }
                IsInitializing = false;
            }
            else
            {
                AnalyticsService.Instance.LogEvent("paypal_account_connected_unsuccessfully");
            }
        }

        #endregion

        /// <summary>
        /// Sets every wallet flag and text, fetches wallet lists for the previews, and finally
        /// rebuilds the balance strings and progress ratio. Flags must be set before
        /// SetWalletControlValue, because the balance span styles read _isBalanceNotNull and
        /// IsWithdrawAvailable.
        /// </summary>
        private async Task UpdateWalletData(WalletModel walletModel)
        {
            if (walletModel != null)
            {
                DaysRemaining = walletModel.DaysRemaining;
                // The days-remaining label shows only for a positive count.
                IsNeedToShowDaysRemaining = DaysRemaining > 0;
                _isBalanceNotNull = walletModel.Balance != 0;
                IsBalanceNull = !_isBalanceNotNull;
                IsPendingCashNotNull = walletModel.PendingBalance != 0;
                HasWallet = walletModel.PayPalAccount != null;
                // Example: minimum 20 and balance 12.75 give (int)(20 - 12) = 8. When the balance
                // reaches the minimum, the previous LeftToRewards value stays.
                if (walletModel.Balance < walletModel.MinimalWithdrawAmount)
                {
                    LeftToRewards = (int)(walletModel.MinimalWithdrawAmount - (int)walletModel.Balance);
                }
                IsWithdrawAvailable = walletModel.WithdrawPossible;
                HasDonationBalance = walletModel.DonationBalance > 0;
                // The donation amount is cast to int, so 7.9 shows as "$7".
                DonationBalance = $"${(int)walletModel.DonationBalance}";
                OnPropertyChanged(nameof(IsGettingCloserState));
                if (walletModel.PayPalAccount != null)
                {
                    IsVerifiedPayPal = walletModel.PayPalAccount.Confirmed;
                    // Masking asterisks in the email are shown as bullet characters.
                    PayPalAccountEmail = walletModel.PayPalAccount.Email?.Replace('*', '•');
                    PayPalAccountName = walletModel.PayPalAccount.FullName;
                }
                // The button is active when withdrawing is possible. It is also active when a
                // connected but unconfirmed account has reached the minimum, so tapping it starts
                // the verification flow.
                IsWithdrawButtonActive = IsWithdrawAvailable || (HasWallet && walletModel.MinimalWithdrawAmount <= walletModel.Balance && !IsVerifiedPayPal);
                // The lists come from a separate service call. If it returns null, the previous
                // previews and their flags stay as they were.
                var walletData = await WalletService.GetWalletDataAsync();
                _minimalWithdrawAmount = walletModel.MinimalWithdrawAmount;
                OnPropertyChanged(nameof(MinimalWithdrawAmount));
                if (walletData != null)
                {
                    // Any() == true treats a null list as empty. The first element of each list
                    // becomes the preview.
                    HasTransactions = walletData.Transaction?.Any() == true;
                    if (HasTransactions)
                    {
                        LastTransaction = new TransactionViewModel(walletData.Transaction.First());
                    }

                    HasPayouts = walletData.Payouts?.Any() == true;
                    if (HasPayouts)
                    {
                        LastPayout = new PayoutViewModel(walletData.Payouts.First(), PayPalAccountEmail);
                    }

                    HasClicks = walletData.Clicks?.Any() == true;
                    if (HasClicks)
                    {
                        // The click preview takes this tab's PageName, presumably so that events
                        // it tracks are attributed to the wallet page.
                        LastCashbackClick = new ClickJourneyViewModel(walletData.Clicks.First()) { PageName = PageName };
                    }
                }
            }
            else
            {
                // With no wallet, the day count and list previews are cleared.
                // SetWalletControlValue(null) then shows "$0.00" and a zero ratio.
                DaysRemaining = 0;
                HasTransactions = false;
                LastTransaction = null;
                HasPayouts = false;
                _lastPayout = null;
                LastCashbackClick = null;
            }

            SetWalletControlValue(walletModel);
        }

        /// <summary>
        /// Builds four status sections (pending, cancelled, completed, not qualified), each a
        /// semi-bold heading followed by a light description. The pending text takes
        /// _daysBetweenPayout and the completed text takes _minimalWithdrawAmount.
        /// </summary>
        private FormattedString GetTransactionsInfoFormattedString()
        {
            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span
            {
                Text = $"{AppResources.Pending}{Environment.NewLine}",
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorSpanStyle")
            });
            formattedString.Spans.Add(new Span
            {
                Text = $"{string.Format(AppResources.PendingStatusInfo, _daysBetweenPayout)}{Environment.NewLine}{Environment.NewLine}",
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorSpanStyle")
            });
            formattedString.Spans.Add(new Span
            {
                Text = $"{AppResources.Cancelled}{Environment.NewLine}",
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorSpanStyle")
            });
            formattedString.Spans.Add(new Span
            {
                Text = $"{AppResources.CancelledStatusInfo}{Environment.NewLine}{Environment.NewLine}",
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorSpanStyle")
            });
            formattedString.Spans.Add(new Span
            {
                Text = $"{AppResources.Completed}{Environment.NewLine}",
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorSpanStyle")
            });
            formattedString.Spans.Add(new Span
            {
                Text = $"{string.Format(AppResources.CompletedStatusInfo, _minimalWithdrawAmount)}{Environment.NewLine}{Environment.NewLine}",
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorSpanStyle")
            });
            formattedString.Spans.Add(new Span
            {
                Text = $"{AppResources.NotQualified}{Environment.NewLine}",
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorSpanStyle")
            });
            formattedString.Spans.Add(new Span
            {
                Text = AppResources.NotQualifiedStatusInfo,
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorSpanStyle")
            });
            return formattedString;
        }

        /// <summary>
        /// Splits the two-decimal text on either separator, so culture does not matter. Example:
        /// 1234.5 becomes "1234.50", giving a 16-point "$1234" and a 10-point ".50".
        /// </summary>
        private void SetBalanceFormattedString(double value)
        {
            var formattedString = new FormattedString();
            var splitted = string.Format("{0:0.00}", value).Split(',', '.');
            // The format has no grouping separators, so two parts are expected. Otherwise
            // BalanceValue is set to an empty formatted string.
            if (splitted.Length == 2)
            {
                // A zero balance uses the disabled style. A nonzero balance is white when
                // withdrawing is possible and primary colour otherwise.
                formattedString.Spans.Add(new Span
                {
                    Text = $"${splitted[0]}",
                    FontSize = 16,
                    Style = _isBalanceNotNull ?
                                IsWithdrawAvailable ? ResourcesHelper.GetResource<Style>("SemiBoldWhiteTextSpanStyle") :
                                        ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorSpanStyle")
                                : ResourcesHelper.GetResource<Style>("SemiBoldSecondaryDisabledTextColorSpanStyle")
                });
                // A zero balance shows only "$0", with no decimal span.
                if (_isBalanceNotNull)
                {
                    formattedString.Spans.Add(new Span
                    {
                        Text = $".{splitted[1]}",
                        FontSize = 10,
                        Style = IsWithdrawAvailable ? ResourcesHelper.GetResource<Style>("SemiBoldWhiteTextSpanStyle") : ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorSpanStyle"),
                    });
                }
            }

            BalanceValue = formattedString;
        }

        /// <summary>
        /// Whole amounts drop the decimals: 5 becomes "$5" and 5.5 becomes "$5.50".
        /// </summary>
        private void SetPendingCashFormattedString(double value)
        {
            PendingCashValue = value % 1 == 0 ? $"${value:0}" : $"${value:0.00}";
        }

        /// <summary>
        /// After a 500 ms delay, a continuation copies _savedWalletProgressValue into
        /// WalletProgress. The condition is checked when the delay ends, so later updates to the
        /// saved value are honoured.
        /// </summary>
        private void StartWalletProgressAnimation(double progressValue)
        {
            Task.Delay(500).ContinueWith(c =>
            {
                // Only a value above 0 and below _minimalWithdrawAmount is written. Example: 0.75
                // with a minimum of 20 is applied, while 0 is skipped and leaves the bar at its
                // current value, such as -1 after a reset.
                if (_savedWalletProgressValue > 0 && _savedWalletProgressValue < _minimalWithdrawAmount)
                {
                    WalletProgress = _savedWalletProgressValue;
                }
            });
        }
    }
}
