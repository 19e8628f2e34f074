/*
 * Exercises wallet, Plus, checkout and profile behaviour end to end: each test signs up a fresh
 * user through the app's own container-resolved services, then drives view models, managers and
 * API services against the backend replacement server. Setup that the app cannot do by itself
 * (affiliate orders, OAuth codes, billing approvals) goes straight to the server's /test/ control
 * endpoints over plain HttpClient. View-model commands run on the main thread through
 * Device.InvokeOnMainThreadAsync, and results are checked by polling with WaitUntilAsync until the
 * server's copy or a view-model property changes. Some tests also start the whole app with
 * LaunchedApp, or build an App and point the navigation service at a single page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Tests.App;
using Dralevik.Mobile.Tests.Launcher;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Details;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.MyAccount;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Tabs;
using Dralevik.Mobile.ViewModels.TormeTor;
using Xamarin.Auth.Presenters;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static Dralevik.Mobile.Tests.App.AppTestEnvironment;
using AppDependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Tests.Jobs
{
    /// <summary>
    /// Wallet, Plus, checkout and profile jobs (J31-J45) through the app's own services and managers,
    /// as the container builds them, against the backend replacement.
    /// </summary>
    [Collection(AppStateCollection.Name)]
    public class WalletAndCheckoutJobsTests : IDisposable
    {
        /// <summary>
        /// Used as both the password and its confirmation in SignUpAsync.
        /// </summary>
        private const string PASSWORD = "secret-123";
        /// <summary>
        /// The same URL creates the saved item and is later compared with the placed order's Url,
        /// so it must stay identical in both places.
        /// </summary>
        private const string PRODUCT_URL = "https://northwind-apparel.example/products/linen-shirt";

        private readonly AppTestEnvironment _environment;
        private readonly BackendServerFixture _server;
        private readonly string _serverUrl;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own AppTestEnvironment
        /// on the shared server. The server comes from the collection because the class declares no
        /// class fixture.
        /// </summary>
        public WalletAndCheckoutJobsTests(BackendServerFixture server)
        {
            _server = server;
            _serverUrl = server.Url;
            _environment = new AppTestEnvironment(_serverUrl);
        }

        /// <summary>
        /// Runs after each test, so the environment a test built never reaches the next test.
        /// </summary>
        public void Dispose()
        {
            _environment.Dispose();
        }

        [Fact]
        public async Task J33_AToggledItemAlertIsSavedToTheProfile()
        {
            await SignUpAsync();
            // The starting flags come from the profile manager, so the settings view model starts
            // from the same values the app would show.
            var before = (await Resolve<IUserProfileManager>().GetUserProfileAsync(true, false)).AccountOptionAttributes;
            // Both sale-alert flags are kept as a pair, so the wait below passes when either one
            // differs from the starting state.
            var wasOn = (before.PersonalizedSalesAlertsMobile, before.PersonalizedSalesAlerts);
            var profileTab = new ProfileViewModel();
            // The view model is wired to the profile tab's update action, so a toggle is saved
            // through the same path the Profile tab uses.
            var settings = new ItemAlertsNotificationViewModel(before)
            {
                NotificationsSettingsChangedAction = profileTab.CallUserSettingsUpdate
            };
            // Row 0 is the sale-alerts row.
            var salesAlerts = settings.PersonalizedNotificationsPreferences[0];

            await Device.InvokeOnMainThreadAsync(() =>
            {
                // Flips the switch and then runs its command with the new value, in that order, as
                // a tapped switch would; both steps run on the main thread.
                salesAlerts.IsOn = !salesAlerts.IsOn;
                salesAlerts.StateChangedCommand.Execute(salesAlerts.IsOn);
            });

            var profiles = Resolve<ProfileAPIService>();
            // Reads the server's copy through the API service rather than the manager, so the
            // assertion shows what was actually saved.
            Assert.True(await WaitUntilAsync(async () =>
            {
                var options = (await profiles.GetUserProfileAsync()).Data.AccountOptionAttributes;
                return (options.PersonalizedSalesAlertsMobile, options.PersonalizedSalesAlerts) != wasOn;
            }));

            // With the device's notifications switched off, a later session's start prompts to enable them.
            var settingsRepository = Resolve<ISettingsRepository>();
            var appSettings = await settingsRepository.FirstAsync();
            // Saved to the settings repository before the launch, so the app started next treats
            // this as a later session.
            appSettings.CurrentAppSession = 1;
            await settingsRepository.UpdateAsync(appSettings);
            // A static switch on the Android stub. The finally block turns it back on, even if the
            // prompt never appears, so other tests run with notifications enabled.
            Android.App.NotificationManager.NotificationsEnabledSetting = false;
            try
            {
                // Disposed at the end of the try block, which takes the activities down before
                // notifications are switched back on.
                using var app = new LaunchedApp();
                await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements().Any(e => e.BindingContext is EnableNotificationsPopupViewModel), "the prompt to enable notifications");
            }
            finally
            {
                Android.App.NotificationManager.NotificationsEnabledSetting = true;
            }
        }

        [Fact]
        public async Task J33b_TappingTheOpenAlertsTabKeepsTheOtherChannelsSettings()
        {
            await SignUpAsync();
            var profileTab = new ProfileViewModel();
            var settings = new ItemAlertsNotificationViewModel((await Resolve<IUserProfileManager>().GetUserProfileAsync(true, false)).AccountOptionAttributes)
            {
                NotificationsSettingsChangedAction = profileTab.CallUserSettingsUpdate
            };
            var profiles = Resolve<ProfileAPIService>();
            // Always re-reads from the server, so every check sees saved state rather than the
            // view model's own.
            async Task<AccountOptionAttributes> SavedAsync() => (await profiles.GetUserProfileAsync()).Data.AccountOptionAttributes;
            async Task ToggleAsync(NotificationPreferencesViewModel row) => await Device.InvokeOnMainThreadAsync(() =>
            {
                row.IsOn = !row.IsOn;
                row.StateChangedCommand.Execute(row.IsOn);
            });

            // Sale alerts off on mobile only; then the open Mobile tab is tapped and another mobile alert is switched off.
            await ToggleAsync(settings.PersonalizedNotificationsPreferences[0]);
            // Waits for the first save before the tab tap, so the two saves cannot overlap.
            Assert.True(await WaitUntilAsync(async () => !(await SavedAsync()).PersonalizedSalesAlertsMobile));
            // Taps the tab that is already open; the next toggle must still apply to the mobile
            // channel.
            await Device.InvokeOnMainThreadAsync(() => settings.SwitchPersonalizedNotificationsTabsCommand.Execute("mobile_push"));
            // Row 1 on the Mobile tab is the back-in-stock alert, as the next wait shows.
            await ToggleAsync(settings.PersonalizedNotificationsPreferences[1]);
            Assert.True(await WaitUntilAsync(async () => !(await SavedAsync()).SendBackInStockMobile));

            // The comparison with true also fails on a null. The email flag is expected to keep
            // the value it had after sign-up, not copy the mobile value, which is now off.
            Assert.True((await SavedAsync()).PersonalizedSalesAlerts == true, "the email sale alerts took the mobile value");
        }

        [Fact]
        public async Task J34_TheWalletTabShowsTheWelcomeBonusEarning()
        {
            await SignUpAsync();
            await LoadProfileAsAtStartUpAsync();
            var wallet = new WalletViewModel();

            await Device.InvokeOnMainThreadAsync(() =>
            {
                // Initialize runs before OnAppearing, in the order a page's lifecycle calls them.
                wallet.Initialize();
                wallet.OnAppearing();
            });

            // For a new user the only transaction expected is the welcome-bonus earning.
            Assert.True(await WaitUntilAsync(() => wallet.HasTransactions));
            // Ends the page's appearing state so nothing it started outlives the test.
            await Device.InvokeOnMainThreadAsync(() => wallet.OnDisappearing());
        }

        // J34b: the wallet's transactions keep their paging when a pull-to-refresh fails (the server does not answer in
        // time), so the next page after it brings new transactions, not page 2 again.
        [Fact]
        public async Task J34b_AFailedRefreshOfTheTransactionsKeepsTheirPaging()
        {
            await SignUpAsync();
            var userId = Resolve<ISharedPreferences>().UserId;
            // 45 orders with amounts 10 to 54. Together with the welcome bonus, that makes 46
            // transactions.
            for (var i = 0; i < 45; i++)
            {
                await PostTestControlAsync("/test/affiliate/orders", "{\"user_id\":" + userId + ",\"retailer_id\":1,\"amount\":" + (10 + i) + "}");
            }

            var transactions = new TransactionsViewModel();
            await Device.InvokeOnMainThreadAsync(((IAsyncCommand)transactions.RefreshItemsCommand).ExecuteAsync);
            await Device.InvokeOnMainThreadAsync(((IAsyncCommand)transactions.LoadMoreItemsCommand).ExecuteAsync);
            // Two loads give two pages of 20, so 40 of the 46 transactions are loaded.
            Assert.Equal(40, transactions.Transactions.Count);

            // The server stops answering, so the refresh times out. Resume sits in finally so the
            // server is live again for later tests even if the refresh throws.
            _server.Pause();
            try
            {
                await Device.InvokeOnMainThreadAsync(((IAsyncCommand)transactions.RefreshItemsCommand).ExecuteAsync);
            }
            finally
            {
                _server.Resume();
            }

            // With paging kept, this brings page 3: the last 6 transactions, giving 40 + 6 = 46.
            // If the failed refresh had reset paging, page 2 would come again; the Distinct count
            // then stays at 40 and the total count rises to 60.
            await Device.InvokeOnMainThreadAsync(((IAsyncCommand)transactions.LoadMoreItemsCommand).ExecuteAsync);
            Assert.Equal(46, transactions.Transactions.Select(t => t.OrderId).Distinct().Count());
            Assert.Equal(46, transactions.Transactions.Count);
        }

        [Fact]
        public async Task J35_ConnectingPayPalShowsTheLinkedAccountInTheWallet()
        {
            await SignUpAsync();
            // The email and the code are made unique with a Guid, so repeated or parallel runs
            // never collide on the server.
            var payPalEmail = "payer." + Guid.NewGuid().ToString("N") + "@paypal.example";
            var code = "code-" + Guid.NewGuid().ToString("N");
            // Registers the code so that exchanging it yields this PayPal email as a confirmed
            // account.
            await PostTestControlAsync("/test/oauth/codes", "{\"provider\":\"paypal\",\"code\":\"" + code + "\",\"email\":\"" + payPalEmail + "\",\"full_name\":\"Tee Bee\",\"confirmed\":true}");
            await LoadProfileAsAtStartUpAsync();
            var wallet = new WalletViewModel();
            await Device.InvokeOnMainThreadAsync(() =>
            {
                wallet.Initialize();
                wallet.OnAppearing();
            });
            // The command only becomes executable once the wallet has loaded.
            Assert.True(await WaitUntilAsync(() => wallet.ConnectWithPayPalCommand.CanExecute(null)));
            // Gives the sign-in presenter the redirect that carries the registered code before the
            // command opens it.
            OAuthLoginPresenter.SignInWith(new Uri("https://www.shop-web.example/v3/wallet?code=" + code));

            await Device.InvokeOnMainThreadAsync(() => wallet.ConnectWithPayPalCommand.Execute(null));

            // Both conditions are checked, so a wallet shown with a different email does not pass.
            Assert.True(await WaitUntilAsync(() => wallet.HasWallet && wallet.PayPalAccountEmail == payPalEmail));
            await Device.InvokeOnMainThreadAsync(() => wallet.OnDisappearing());
        }

        [Fact]
        public async Task J36_WithdrawWithoutPayPalAnswersTheServersReason()
        {
            await SignUpAsync();

            // The user has no PayPal account connected, so the server refuses the withdrawal.
            var result = await Resolve<WalletService>().WithdrawAsync();

            // A null result also fails, because IsNullOrEmpty of null is true.
            Assert.False(string.IsNullOrEmpty(result?.Errors));
        }

        [Fact]
        public async Task J37_TheWelcomeBonusIsOfferedAfterSignUp()
        {
            await SignUpAsync();

            var bonuses = await Resolve<BonusesManager>().GetBonusesAsync();

            Assert.Contains(bonuses, b => b.Kind == "welcome" && b.Value > 0);
        }

        [Fact]
        public async Task J38_JoiningTheWaitListSetsThePlanOnTheProfile()
        {
            var email = await SignUpAsync();
            var wallet = Resolve<WalletService>();
            // Any pre-launch plan will do; the first one is used.
            var plans = await wallet.GetPreLaunchPlansAsync();
            var plan = plans.Data.First();

            var joined = await wallet.JoinWaitList("Tee", "Bee", email, (int)plan.Id);

            Assert.True(joined.IsSuccess);
            // The profile is re-read from the server rather than taken from the join reply.
            var profile = await Resolve<ProfileAPIService>().GetUserProfileAsync();
            Assert.NotNull(profile.Data.PrelaunchPlan);
        }

        [Fact]
        public async Task J40_ACardIsDeclinedUntilBillingApprovesItThenListed()
        {
            await SignUpAsync();
            var payments = Resolve<PaymentManager>();
            var address = NewAddress();

            var number = NewCardNumber();
            // Clears every approval on the server, so this number starts out unapproved and is
            // declined.
            await ForgetBillingApprovalsAsync();

            // A declined card comes back as a null card.
            var (_, declinedCard) = await payments.AddCardAsync(NewCard(number), address);
            Assert.Null(declinedCard);
            // An empty card list may come back as null, so null is treated as empty.
            Assert.Empty((await payments.GetPaymentInfoAsync()).Entity.Cards ?? new List<CardModel>());

            // After approval the very same number is accepted.
            await ApproveBillingAsync(number);
            var (_, card) = await payments.AddCardAsync(NewCard(number), address);

            Assert.NotNull(card);
            var info = await payments.GetPaymentInfoAsync();
            // Substring(12) of the 16-digit number is its last four digits, characters 12 to 15.
            Assert.Contains(info.Entity.Cards, c => c.Id == card.Id && c.LastFourDigits == number.Substring(12));

            // Through the form (Profile, Payment methods, Add card): the declined card's error, then its alert,
            // which stays open until it is answered; then Save works again.
            using var app = new LaunchedApp();
            var main = await LaunchedApp.WaitForPageAsync<MainViewModel>();
            var profile = await LaunchedApp.WaitForAsync(() => main.ChildrenViewModels?.OfType<ProfileViewModel>().FirstOrDefault(), "the Profile tab");
            // Not awaited: the test waits for the page the command opens instead.
            _ = Device.InvokeOnMainThreadAsync(((IAsyncCommand)profile.OpenPaymentMethodsCommand).ExecuteAsync);
            var methods = await LaunchedApp.WaitForPageAsync<PaymentMethodsViewModel>();
            _ = Device.InvokeOnMainThreadAsync(((IAsyncCommand)methods.AddCardCommand).ExecuteAsync);
            var form = await LaunchedApp.WaitForPageAsync<AddPaymentDetailsViewModel>();
            // A fresh number that is never approved, so the form's first save is declined.
            var formNumber = NewCardNumber();
            await Device.InvokeOnMainThreadAsync(() =>
            {
                (form.CardNumber.Value, form.ExpiryDate.Value, form.Cvv.Value, form.CardholderName.Value) = (formNumber, "12/30", "123", "Tee Bee");
                (form.Address.Value, form.City.Value, form.State.Value, form.PostalCode.Value) = ("1 Main St", "Austin", "TX", "73301");
            });
            var save = (IAsyncCommand)form.SaveCommand;

            // Held, not awaited: the save stays running while the error popup and the alert are
            // open.
            var declined = Device.InvokeOnMainThreadAsync(save.ExecuteAsync);
            var cardError = await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements().Select(e => e.BindingContext).OfType<AnimationPopupViewModel>().FirstOrDefault(), "the card error");
            // Closing the card error popup is what brings up the declined card's alert.
            await Device.InvokeOnMainThreadAsync(() => cardError.CloseCommand.Execute(PopupResult.Close));
            var alert = await LaunchedApp.WaitForAsync(() => PageDisplay.OpenAlerts.FirstOrDefault(), "the declined card's alert");
            Assert.False(string.IsNullOrEmpty(alert.Message));
            // Save cannot run again while the first save is still waiting on the alert.
            Assert.False(save.CanExecute());
            // The alert has exactly one button; choosing it ends the first save.
            alert.Choose(alert.Buttons.Single());
            await declined;
            Assert.True(save.CanExecute());

            // Approved only now, so the same form and the same save command succeed the second
            // time.
            await ApproveBillingAsync(formNumber);
            await Device.InvokeOnMainThreadAsync(save.ExecuteAsync);
            await LaunchedApp.WaitForAsync(() => methods.Cards?.Any(c => c.LastFourDigits == formNumber.Substring(12)) == true, "the new card in the list");
        }

        [Fact]
        public async Task J40b_TheCardPickedOnTheReviewIsKeptWhenACardIsAddedInThePicker()
        {
            await SignUpAsync();
            var payments = Resolve<PaymentManager>();
            // The review needs a shipping address as well as cards.
            await payments.AddShippingAddressAsync(NewAddress());
            // Two approved cards, so the picker has exactly one card that is not selected.
            foreach (var number in new[] { NewCardNumber(), NewCardNumber() })
            {
                await ApproveBillingAsync(number);
                await payments.AddCardAsync(NewCard(number), NewAddress());
            }
            // Fills the manager's local cache with the payment info just fetched, which holds both
            // cards and the address.
            payments.SaveLocalCache(await payments.GetPaymentInfoAsync());
            var (_, saved) = await ExtensionHelper.CreateTagFromUrlAsync(PRODUCT_URL, "android_internal");
            // The review is built from the tag as re-read from the server.
            var review = new ReviewOrderViewModel(new TagViewModel((await Resolve<ITagService>().GetTagByIdAsync(saved.Tag.Id)).Data));
            await StartOnAsync(review);
            // Returns the front page's view model when it is a T, and null otherwise.
            T Front<T>() where T : class => ((NavigationPage)Application.Current.MainPage).CurrentPage?.BindingContext as T;

            // The review's card picker: the other card is tapped, then a third card is added from the picker.
            var picking = Device.InvokeOnMainThreadAsync(((IAsyncCommand)review.Context.SelectCardCommand).ExecuteAsync);
            Assert.True(await WaitUntilAsync(() => Front<SelectActivePaymentViewModel>() != null));
            var picker = Front<SelectActivePaymentViewModel>();
            // Single also asserts that exactly one of the two cards is unselected.
            var other = picker.CardModels.Single(c => !c.IsSelected);
            await Device.InvokeOnMainThreadAsync(() => picker.SelectActiveCardCommand.Execute(other));
            // Not awaited, because the command opens the form and the test drives that form
            // itself.
            _ = Device.InvokeOnMainThreadAsync(((IAsyncCommand)picker.AddNewCardCommand).ExecuteAsync);
            Assert.True(await WaitUntilAsync(() => Front<AddPaymentDetailsViewModel>() != null));
            var form = Front<AddPaymentDetailsViewModel>();
            var third = NewCardNumber();
            // Approved before saving, so the third card is added rather than declined.
            await ApproveBillingAsync(third);
            await Device.InvokeOnMainThreadAsync(() => (form.CardNumber.Value, form.ExpiryDate.Value, form.Cvv.Value, form.CardholderName.Value) = (third, "12/30", "123", "Tee Bee"));
            await Device.InvokeOnMainThreadAsync(((IAsyncCommand)form.SaveCommand).ExecuteAsync);
            // Waits for the picker's own list to hold the new card.
            Assert.True(await WaitUntilAsync(() => picker.CardModels.Count == 3));

            await Device.InvokeOnMainThreadAsync(((IAsyncCommand)picker.GoBackCommand).ExecuteAsync);
            await picking;

            // The review keeps the card tapped in the picker, not the card added after it.
            Assert.Equal(other.Card.LastFourDigits, review.Context.Card.LastFourDigits);
        }

        [Fact]
        public async Task J41_AnAddedShippingAddressIsListedAndDeletingRemovesIt()
        {
            await SignUpAsync();
            var payments = Resolve<PaymentManager>();

            var (_, address) = await payments.AddShippingAddressAsync(NewAddress());
            Assert.NotNull(address);
            // The saved address must come back with its own id and city.
            Assert.Contains((await payments.GetPaymentInfoAsync()).Entity.Addresses, a => a.Id == address.Id && a.City == "Austin");

            // Editing it saves the form as filled from the saved address, with only the city changed.
            var edit = new EditShippingAddressViewModel(address, false, false);
            // The App is created on the main thread before the navigation service shows the edit
            // page.
            await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App());
            Resolve<INavigationService>().Init(edit);
            Assert.True(await WaitUntilAsync(() => Application.Current.MainPage is NavigationPage page && page.CurrentPage?.BindingContext == edit));
            edit.City.Value = "Dallas";
            await ((IAsyncCommand)edit.UpdateCommand).ExecuteAsync();
            // The phone number must equal the saved one, which shows the form was filled from the
            // saved address and only the city was changed.
            Assert.Contains((await payments.GetPaymentInfoAsync()).Entity.Addresses, a => a.Id == address.Id && a.City == "Dallas" && a.PhoneNumber == address.PhoneNumber);

            // Deleting by id; the flag reports the server's answer.
            var (deleted, _) = await payments.DeleteShippingAddressAsync(address.Id);

            Assert.True(deleted);
            var after = (await payments.GetPaymentInfoAsync()).Entity.Addresses ?? new List<AddressModel>();
            Assert.DoesNotContain(after, a => a.Id == address.Id);
        }

        [Fact]
        public async Task J39_J42_J43_AnOrderAtTheQuotedPriceIsPlacedAndShowsInMyOrders()
        {
            await SignUpAsync();
            var payments = Resolve<PaymentManager>();
            var number = NewCardNumber();
            await ApproveBillingAsync(number);
            await payments.AddShippingAddressAsync(NewAddress());
            await payments.AddCardAsync(NewCard(number), NewAddress());
            // Fills the payment cache as the app would before checkout, so the review finds the
            // card and the address.
            payments.SaveLocalCache(await payments.GetPaymentInfoAsync());
            await Resolve<WalletService>().InitializeAsync(false);

            // A saved item with its size and colour chosen, opened on its product page.
            var (_, saved) = await ExtensionHelper.CreateTagFromUrlAsync(PRODUCT_URL, "android_internal");
            var tags = Resolve<ITagService>();
            // Size and colour are set on the server before the product page is built from the
            // re-read tag.
            await tags.UpdatePropertiesAsync(saved.Tag.Id, new TagPropertiesRequestModel(new Dictionary<string, string> { { "size", "M" }, { "color", "White" } }, "any"));
            var product = new ProductViewModel(new TagViewModel((await tags.GetTagByIdAsync(saved.Tag.Id)).Data));
            // The host's activity, which the checkout's fingerprint check asks for, then the app on the product page.
            var app = await Device.InvokeOnMainThreadAsync(() =>
            {
                // The activity instance itself is discarded; creating it is enough for the
                // fingerprint check.
                _ = new Dralevik.Mobile.Droid.MainActivity();
                return new Dralevik.Mobile.App();
            });
            Resolve<INavigationService>().Init(product);
            // The last page on the navigation stack, read on the main thread.
            Task<Page> FrontAsync() => Device.InvokeOnMainThreadAsync(() => app.MainPage?.Navigation.NavigationStack.LastOrDefault());
            Assert.True(await WaitUntilAsync(async () => (await FrontAsync())?.BindingContext == product));

            // J39: Buy checks availability with the scraper and opens the order review.
            await Device.InvokeOnMainThreadAsync(() => product.BuyCommand.Execute(null));
            Assert.True(await WaitUntilAsync(async () => (await FrontAsync())?.BindingContext is ReviewOrderViewModel));
            var review = ((ReviewOrderViewModel)(await FrontAsync()).BindingContext).Context;
            // Buying before delivery options and payment are ready would test a different path.
            Assert.True(await WaitUntilAsync(() => review.IsDeliveryOptionsLoaded && review.IsPaymentPossible));

            // J42: the slider places the order at the reviewed total (the confirmation popup stays open).
            await Device.InvokeOnMainThreadAsync(() => review.BuyCommand.Execute(null));
            var orders = Resolve<OrderManager>();
            Assert.True(await WaitUntilAsync(async () => (await orders.GetOrdersAsync(1, 20)).Item2?.Any() == true));
            // Single also asserts that exactly one order was placed.
            var order = Assert.Single((await orders.GetOrdersAsync(1, 20)).Item2);
            Assert.Equal(PRODUCT_URL, order.Url);
            // The review's total is rounded to 2 places and compared with the order's amount,
            // which is parsed with the invariant culture so a '.' decimal works under any locale.
            // For example, a total of 49.999 rounds to 50 and matches "50.00".
            Assert.Equal(Math.Round(review.TotalPrice, 2), double.Parse(order.FinalAmount, System.Globalization.CultureInfo.InvariantCulture));

            // J43: with more orders than a page holds (20), My orders loads the rest on scrolling down.
            for (var placed = 1; placed < 21; placed++)
            {
                Assert.True(await WaitUntilAsync(async () => (await FrontAsync())?.BindingContext == product));
                await Device.InvokeOnMainThreadAsync(() => product.BuyCommand.Execute(null));
                // Requires a new review context, so the previous order's review, still in front,
                // is not reused.
                Assert.True(await WaitUntilAsync(async () => (await FrontAsync())?.BindingContext is ReviewOrderViewModel next && next.Context != review && next.Context.IsDeliveryOptionsLoaded && next.Context.IsPaymentPossible));
                review = ((ReviewOrderViewModel)(await FrontAsync()).BindingContext).Context;
                await Device.InvokeOnMainThreadAsync(() => review.BuyCommand.Execute(null));
            }
            // Waits until the server itself has a second page before My orders loads it.
            Assert.True(await WaitUntilAsync(async () => (await orders.GetOrdersAsync(2, 20)).Item2?.Any() == true));
            var myOrders = new MyOrdersViewModel();
            // My orders starts loading page 1 by itself; loading more before that load ends would
            // race with it.
            Assert.True(await WaitUntilAsync(() => !myOrders.IsLoading));

            await Device.InvokeOnMainThreadAsync(((IAsyncCommand)myOrders.LoadMoreItemsCommand).ExecuteAsync);

            // 20 orders from page 1 plus 1 from page 2 gives 21.
            Assert.Equal(21, myOrders.Orders.Count);
            Assert.True(myOrders.HasOrders);
        }

        // J42b: an order whose reply comes later than the checkout client's time limit (30 s) is sent once, not again.
        [Fact]
        public async Task J42b_AnOrderWhoseReplyComesTooLateIsSentOnlyOnce()
        {
            // Port 0 lets the system pick a free port.
            var checkout = new TcpListener(IPAddress.Loopback, 0);
            checkout.Start();
            var connections = new List<TcpClient>();
            // Accepts connections and never answers, so every request on them runs into the
            // client's time limit. The loop keeps accepting until the listener is stopped.
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    var connection = await checkout.AcceptTcpClientAsync();
                    // The connection list is shared by the accept loop and the test thread, so
                    // every use of it takes this lock.
                    lock (connections)
                    {
                        connections.Add(connection);
                    }
                }
            });
            try
            {
                // Set only around this Resolve, so the order service built here talks to the
                // silent listener. It is reset straight after, so everything resolved later
                // reaches the backend replacement again.
                Environment.SetEnvironmentVariable("DRALEVIK_BACKEND_URL", "http://127.0.0.1:" + ((IPEndPoint)checkout.LocalEndpoint).Port);
                var orders = Resolve<OrderAPIService>();
                Environment.SetEnvironmentVariable("DRALEVIK_BACKEND_URL", _serverUrl);

                var placed = await orders.DoOrderAsync(1, "device", new OrderRequestModel());

                Assert.False(placed.Success);
                lock (connections)
                {
                    // One connection means the order was sent once; sending it again would open a
                    // second connection.
                    Assert.Single(connections);
                }
            }
            finally
            {
                // Stopped and disposed in finally, so the port and the open connections do not
                // outlive the test.
                checkout.Stop();
                lock (connections)
                {
                    connections.ForEach(c => c.Dispose());
                }
            }
        }

        [Fact]
        public async Task J44_PersonalInfoChangesAreKeptByTheServer()
        {
            await SignUpAsync();
            var profiles = Resolve<ProfileAPIService>();
            var profile = (await profiles.GetUserProfileAsync()).Data;
            profile.FirstName = "Tess";
            profile.Gender = "female";
            profile.PreferredCurrency = "EUR";
            profile.Birthday = new DateTime(1990, 5, 17);

            var saved = await profiles.UpdateUserProfileAsync(profile);

            Assert.True(saved.Success, saved.ErrorMessage);
            var reread = (await profiles.GetUserProfileAsync()).Data;
            Assert.Equal("Tess", reread.FirstName);
            Assert.Equal("female", reread.Gender);
            Assert.Equal("EUR", reread.PreferredCurrency);
            // Only the date part is compared, because the server may return the birthday with a
            // time.
            Assert.Equal(new DateTime(1990, 5, 17), reread.Birthday?.Date);

            // The personal info page's gender picker opens and saves the gender chosen in it.
            var personalInfo = new PersonalInfoViewModel();
            // The App is built on the main thread before the navigation service shows the page.
            await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App());
            Resolve<INavigationService>().Init(personalInfo);
            // Waits for OnAppearing to finish as well as for the page, so the page's own loading
            // cannot overwrite the gender chosen below.
            Assert.True(await WaitUntilAsync(() => personalInfo.IsOnAppearingFinished && Application.Current.MainPage is NavigationPage page && page.CurrentPage?.BindingContext == personalInfo));
            Task choosing = null;
            // The command's task is kept from inside the main-thread call and awaited once the
            // picker has been answered.
            await Device.InvokeOnMainThreadAsync(() => { choosing = ((IAsyncCommand)personalInfo.ChangeGenderCommand).ExecuteAsync(); });
            // The dialog service returns the open picker's view model, or null while no picker is
            // open.
            Assert.True(await WaitUntilAsync(() => Resolve<IDialogService>().IsPopupActive<BottomSheetPickerViewModel>() != null));
            var picker = (BottomSheetPickerViewModel)Resolve<IDialogService>().IsPopupActive<BottomSheetPickerViewModel>();
            // Picks the item keyed "NA"; the wait below expects that key to be saved as the
            // gender.
            await Device.InvokeOnMainThreadAsync(() => picker.MenuItemSelectedСommand.Execute(picker.MenuItems.Single(i => i.Key == "NA")));
            await choosing;
            Assert.True(await WaitUntilAsync(async () => (await profiles.GetUserProfileAsync()).Data.Gender == "NA"));
        }

        [Fact]
        public async Task J45_SadFeedbackIsSent()
        {
            await SignUpAsync();

            var sent = await Resolve<StoreReviewService>().SendApplicationReviewAsync(StoreReviewType.Sad, StoreReviewTrigger.UseCoupon, "too many popups");

            Assert.True(sent);
        }

        /// <summary>
        /// Resolves from whichever app container is current, as the app itself would.
        /// </summary>
        private static T Resolve<T>()
            where T : class
        {
            return AppDependencyService.Container.Resolve<T>();
        }

        private static async Task<string> SignUpAsync()
        {
            // A Guid makes the address unique, so each test has its own user.
            var email = "user." + Guid.NewGuid().ToString("N") + "@mail.example";
            var signUp = await Resolve<IAuthorizationService>().SignUpAsync(email, PASSWORD, PASSWORD, "Tee Bee", "male");
            // The test stops here with the server's message if sign-up fails; later calls in the
            // test act as this user.
            Assert.True(signUp.Success, signUp.ErrorMessage);
            return email;
        }

        // The app loads the profile once at start-up; the wallet tab reads it from there.
        private static Task LoadProfileAsAtStartUpAsync()
        {
            return Resolve<IUserProfileManager>().GetUserProfileAsync(true, false);
        }

        private Task ApproveBillingAsync(string number)
        {
            return PostTestControlAsync("/test/billing/approve", "{\"number\":\"" + number + "\"}");
        }

        /// <summary>
        /// EnsureSuccessStatusCode throws on a failed setup call, so a bad setup fails the test at
        /// that call rather than later.
        /// </summary>
        private async Task PostTestControlAsync(string path, string json)
        {
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync(_serverUrl + path, new StringContent(json, Encoding.UTF8, "application/json"));
                response.EnsureSuccessStatusCode();
            }
        }

        private async Task ForgetBillingApprovalsAsync()
        {
            using (var client = new HttpClient())
            {
                // A DELETE on the approve endpoint removes every approval, not just one number.
                var response = await client.DeleteAsync(_serverUrl + "/test/billing/approve");
                response.EnsureSuccessStatusCode();
            }
        }

        // A Visa-like 16-digit number of its own, with a valid check digit, so no other test's approval covers it.
        private static string NewCardNumber()
        {
            var random = new Random();
            // "4" plus 14 random digits gives 15 digits; the check digit appended at the end makes
            // 16.
            var digits = "4" + string.Concat(Enumerable.Range(0, 14).Select(_ => random.Next(10).ToString()));
            var sum = 0;
            // The Luhn sum walks from the rightmost of the 15 digits. Even positions from the
            // right are doubled, because once the check digit is appended they become every second
            // digit counted from the new right end.
            for (var i = 0; i < digits.Length; i++)
            {
                var d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 0)
                {
                    d *= 2;
                    // Subtracting 9 equals adding the two digits of the product: 7 doubled is 14,
                    // and 14 − 9 = 5 = 1 + 4.
                    d = d > 9 ? d - 9 : d;
                }

                sum += d;
            }

            // Makes the total sum a multiple of 10: a sum of 67 gives 3, and a sum of 70 gives (10
            // − 0) % 10 = 0.
            return digits + ((10 - sum % 10) % 10);
        }

        private static AddressModel NewAddress()
        {
            // Austin is the city that J41 expects to find before it edits the address.
            return new AddressModel
            {
                AddressLine1 = "1 Main St",
                City = "Austin",
                State = "TX",
                Zip = "73301",
                Country = "US",
                FullName = "Tee Bee",
                PhoneNumber = "5125550100",
                Type = "shipping",
            };
        }

        private static CreditCardModel NewCard(string number)
        {
            // The expiry of 12/2030 matches the "12/30" typed into the add-card form in the other
            // tests.
            return new CreditCardModel
            {
                CardNumber = number,
                ExpiringMonth = 12,
                ExpiringYear = 2030,
                CardCvc = "123",
                CardholderName = "Tee Bee",
            };
        }
    }
}
