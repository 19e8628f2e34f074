/*
 * End-to-end tests for the app's shopping flows, run against a backend server supplied by the
 * fixture. All tests but one first sign up a brand-new account, so each starts with no saved
 * items, lists or alerts. Most tests call services resolved from the app's dependency container
 * and check what the server returns. Others build view models and Xamarin.Forms views, or launch
 * the app, run their commands on the main thread, and poll with WaitUntilAsync or
 * LaunchedApp.WaitForAsync until the asynchronous UI settles. AdvanceClockAsync shifts the
 * server's clock so that price history and alerts can be produced.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System;
using Dralevik.Mobile.Controls.WebBrowserControls;
using Dralevik.Mobile.Droid;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Models.RequestModel;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Pages.Native;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.Tabs;
using Dralevik.Mobile.Tests.App;
using Dralevik.Mobile.Tests.Launcher;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static Dralevik.Mobile.Tests.App.AppTestEnvironment;
using AppDependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Tests.Jobs
{
    /// <summary>
    /// Shopping jobs (stores, my items, lists, alerts) through the app's own services, as the
    /// container builds them, against the backend replacement.
    /// </summary>
    [Collection(AppStateCollection.Name)]
    public class ShoppingJobsTests : IDisposable
    {
        /// <summary>
        /// A product page on a store the server knows. SaveShirtAsync creates an item from it, and
        /// J25 expects that item to be named "Linen Shirt". J24 embeds the URL in shared text.
        /// </summary>
        private const string SHIRT_URL = "https://northwind-apparel.example/products/linen-shirt";
        /// <summary>
        /// Compared with RetailerResponseModel.Id in NorthwindAsync. Offers, coupons and favourites
        /// are checked against that store's RegionalId instead.
        /// </summary>
        private const int NORTHWIND_ID = 1;
        /// <summary>
        /// A store that J22 treats as having no store page, so opening it lands in the in-app
        /// browser. J22 also looks for it among recently visited stores.
        /// </summary>
        private const int KETTLE_ID = 6;
        /// <summary>
        /// Compared exactly with the browser's CurrentUrl, trailing slash included, after the
        /// click-out has been followed.
        /// </summary>
        private const string KETTLE_SITE = "https://kettleandco.example/";

        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own environment,
        /// released in Dispose.
        /// </summary>
        private readonly AppTestEnvironment _environment;
        /// <summary>
        /// Kept only for its Url, which AdvanceClockAsync posts to.
        /// </summary>
        private readonly BackendServerFixture _server;

        public ShoppingJobsTests(BackendServerFixture server)
        {
            _server = server;
            // The environment is pointed at the same server URL that the test-clock requests use.
            _environment = new AppTestEnvironment(server.Url);
        }

        /// <summary>
        /// Checks server-side filtering and sorting, then checks that the cashback tab shows the
        /// same order. In the sort check, the list of stakes must equal its own descending-sorted
        /// copy. For example, [5, 3, 3] passes and [3, 5] fails.
        /// </summary>
        [Fact]
        public async Task J16_CashbackStoresOfACategoryComeSortedByCashback()
        {
            await SignUpAsync();
            var retailers = AppDependencyService.Container.Resolve<RetailerService>();
            // First throws when no category has retailers, so the server's data must contain at
            // least one such category.
            var category = (await retailers.GetRetailerCategoriesAsync()).First(c => c.HasRetailers);

            // Asks for at most 50 stores, so the category and order checks cover only that first
            // page.
            var page = await retailers.GetRetailersAsync(1, 50, RetailerGroup.Cashback, RetailerSortType.CashbackStake, SortOrderType.Desc, null, new List<int> { category.Id });

            Assert.True(page.IsSuccess);
            Assert.NotEmpty(page.Data);
            Assert.All(page.Data, r => Assert.Contains(category.Id, r.CategoryIds));
            Assert.All(page.Data, r => Assert.True(r.Stake > 0));
            // Stake is nullable, but the previous assertion already failed on any null (a lifted
            // null > 0 is false), so Value cannot throw here.
            var stakes = page.Data.Select(r => r.Stake.Value).ToList();
            // OrderByDescending is stable, so stores with equal stakes keep their order, and
            // Assert.Equal compares the two sequences element by element.
            Assert.Equal(stakes.OrderByDescending(x => x), stakes);

            // The cashback tab lists the cashback stores by cashback once its sort is tapped, then keeps that sort for a category.
            await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App());
            var cashback = new CashbackTabViewModel();
            var tab = await Device.InvokeOnMainThreadAsync(() => new CashbackTab { BindingContext = cashback });
            // Initialize starts loading, and the poll waits until categories have arrived and the
            // refresh has ended before the sort button is used.
            cashback.Initialize();
            Assert.True(await WaitUntilAsync(() => cashback.Categories != null && !cashback.IsRefreshing));
            // Walks the tab's layout: a Grid whose first child is a StackLayout holding the sort
            // buttons. Single throws if no button, or more than one, carries SortOrderType.Desc,
            // so a layout change fails at this line.
            var sort = ((StackLayout)((Grid)tab.Container).Children[0]).Children.OfType<Button>().Single(b => Equals(b.CommandParameter, SortOrderType.Desc));
            await Device.InvokeOnMainThreadAsync(() => sort.Command.Execute(sort.CommandParameter));
            // The expected order is the first 10 cashback stores by descending stake, with no
            // category. SequenceEqual also requires the tab to hold exactly those ids, no more and
            // no fewer.
            var all = (await retailers.GetRetailersAsync(1, 10, RetailerGroup.Cashback, RetailerSortType.CashbackStake, SortOrderType.Desc)).Data.Select(r => r.Id);
            Assert.True(await WaitUntilAsync(() => !cashback.IsRefreshing && cashback.CashbackRetailers.Select(r => r.Model.Id).SequenceEqual(all)));
            // The next assertion does not poll, so the filtered list must already be in place when
            // this main-thread call returns. It must match the earlier 50-item page, which shows
            // the descending cashback sort carried over to the category.
            await Device.InvokeOnMainThreadAsync(() => cashback.SetCategoriesIds(new List<int> { category.Id }));
            Assert.Equal(page.Data.Select(r => r.Id), cashback.CashbackRetailers.Select(r => r.Model.Id));
        }

        [Fact]
        public async Task J17_AFavouredStoreIsAmongTheFavouritesUntilItIsRemoved()
        {
            await SignUpAsync();
            // Uses the API-level service directly, whose results wrap the favourite ids in
            // Data.Data.
            var retailers = AppDependencyService.Container.Resolve<RetailerAPIService>();
            var store = await NorthwindAsync();

            // Favourites are added and removed by the store's Id, but they come back as regional
            // ids.
            var added = await retailers.AddToFavouriteRetailersAsync(new IdsRequestModel { Ids = new List<int> { store.Id } });
            Assert.True(added.Success, added.ErrorMessage);
            // RetailerService matches the favourite ids against the stores' regional ids.
            Assert.Contains(store.RegionalId, (await retailers.GetFavouriteRetailersAsync()).Data.Data);

            // Removal takes the same Id list. The following read must then no longer contain the
            // RegionalId.
            Assert.True((await retailers.RemoveFromFavouriteRetailersAsync(new IdsRequestModel { Ids = new List<int> { store.Id } })).Success);
            Assert.DoesNotContain(store.RegionalId, (await retailers.GetFavouriteRetailersAsync()).Data.Data);
        }

        [Fact]
        public async Task J18_TheStorePageShowsTheStoreWithItsOffers()
        {
            await SignUpAsync();
            var store = await NorthwindAsync();

            // Loads one store by Id together with its offers and related stores.
            var page = await AppDependencyService.Container.Resolve<RetailerService>().GetRetailerWithRelatedRetailersAsync(store.Id);

            Assert.True(page.IsSuccess);
            Assert.Equal(store.Name, page.Data.Retailer.Name);
            Assert.NotEmpty(page.Data.ShopOffers);
            // Each offer refers to its store by RegionalId, not by Id.
            Assert.All(page.Data.ShopOffers, o => Assert.Equal(store.RegionalId, o.RetailerId));
            // The related stores must not include the store being shown.
            Assert.DoesNotContain(page.Data.RelatedRetailers, r => r.Id == store.Id);
        }

        [Fact]
        public async Task J19_AFinishedTutorialStaysFinished()
        {
            await SignUpAsync();
            var onboarding = AppDependencyService.Container.Resolve<IOnboardingService>();
            // A new account starts with the tutorial unfinished.
            Assert.False((await onboarding.GetTutorialStateAsync("Android")).TutorialFinished);

            Assert.True((await onboarding.FinishTutorialAsync("Android")).TutorialFinished);

            // Read back with a lowercase platform name, so the finished state is expected to be
            // found regardless of the name's case.
            var state = await onboarding.GetTutorialStateAsync("android");
            Assert.True(state.TutorialFinished);
            // Finishing the tutorial does not mark the congratulations popup as viewed.
            Assert.False(state.CongratsPopupViewed);
        }

        [Fact]
        public async Task J20_CouponsFilteredByAStoreAreThatStoresOnly()
        {
            await SignUpAsync();
            var store = await NorthwindAsync();

            // First page of 20 popular coupons in descending order, limited to the one store's Id.
            var coupons = await AppDependencyService.Container.Resolve<CouponAPIService>()
                .GetCouponsAsync(1, 20, CouponSortType.Popular, SortOrderType.Desc, new[] { store.Id }, true, false);

            Assert.True(coupons.Success, coupons.ErrorMessage);
            // OfType keeps only coupon models, so any other entries in the page are skipped by the
            // checks below. There must still be at least one coupon.
            var offers = coupons.Data.Data.OfType<CouponResponseModel>().ToList();
            Assert.NotEmpty(offers);
            Assert.All(offers, c => Assert.Equal(store.RegionalId, c.RetailerId));
        }

        [Fact]
        public async Task J21_NewSalesAndThePopupAdvertisementLoad()
        {
            await SignUpAsync();
            var advertisements = AppDependencyService.Container.Resolve<AdvertisementAPIService>();

            // First page of 20 new sales, each of which must name its retailer.
            var sales = await advertisements.GetNewSalesAsync(1, 20);
            Assert.True(sales.Success, sales.ErrorMessage);
            Assert.NotEmpty(sales.Data.Data);
            Assert.All(sales.Data.Data, s => Assert.False(string.IsNullOrEmpty(s.RetailerName)));

            var popup = await advertisements.GetAdvertisementsAsync("popup");
            Assert.True(popup.Success, popup.ErrorMessage);
            // Only one advertisement of the "popup" kind needs an image URL.
            Assert.Contains(popup.Data, a => !string.IsNullOrEmpty(a.PopupImageUrl));
        }

        // J22: a store without a store page opens from the Stores tab in the in-app browser, which follows the
        // click-out (recorded by the server) to the store's site; the menu's Refresh loads it again.
        [Fact]
        public async Task J22_AStoreFromTheStoresTabLoadsInTheInAppBrowserAndRefreshReloadsIt()
        {
            await SignUpAsync();
            // The launched app is disposed when the test ends, through the using declaration.
            using var app = new LaunchedApp();
            var (browser, control) = await OpenKettleInBrowserAsync();

            // Opening the store is expected to record a visit, which shows up in the first 10
            // recently visited stores.
            Assert.Contains((await AppDependencyService.Container.Resolve<RetailerService>().GetRecentlyVisitedRetailersAsync(1, 10)).Data, r => r.Id == KETTLE_ID);
            // The counter is read before Refresh, so the wait below can only pass on a new load,
            // not the earlier one.
            var loads = control.RedirectCounter;
            await Device.InvokeOnMainThreadAsync(() => browser.RefreshCommand.Execute(null));
            // Waits for both a new redirect and the end of loading. After that, the browser must
            // be back on the store's site.
            await LaunchedApp.WaitForAsync(() => control.RedirectCounter > loads && !browser.IsLoading, "the reload");
            Assert.Equal(KETTLE_SITE, browser.CurrentUrl);
        }

        // J22b: the in-app browser's "open in browser" reminder is cancelled by its category; another category's stays shown.
        [Fact]
        public async Task J22b_AReminderCancelledByItsCategoryLeavesTheOtherCategoriesShown()
        {
            // Needs no account: only the platform notification service and Android's
            // NotificationManager are used.
            var reminders = AppDependencyService.Container.Resolve<Interfaces.Platform.ILocalNotificationService>();
            var manager = Android.App.NotificationManager.FromContext(Android.App.Application.Context);
            // A reminder counts as shown when any active notification carries its title.
            bool Shown(string title) => manager.GetActiveNotifications().Any(n => n.Notification.Title == title);
            try
            {
                // Two reminders are scheduled under different keys. Both must appear before one is
                // cancelled, so the cancel is the only change being tested.
                reminders.ScheduleNotification("local.notification.inappbrowser", "Back to the store", "Your cart is waiting", null, 0);
                reminders.ScheduleNotification("local.notification.other", "Another reminder", "Something else", null, 0);
                Assert.True(await WaitUntilAsync(() => Shown("Back to the store") && Shown("Another reminder")), "both reminders are not shown");

                // Cancels by key. The assertions that follow do not poll, so the removal must take
                // effect before Cancel returns.
                reminders.Cancel("local.notification.other");

                Assert.False(Shown("Another reminder"));
                Assert.True(Shown("Back to the store"));
            }
            finally
            {
                // Clears every notification of the app's context, even after a failed assertion,
                // so that no reminder is left on screen.
                manager.CancelAll();
            }
        }

        [Fact]
        public async Task J23_AnItemSavedFromTheBrowserGoesIntoTheChosenList()
        {
            await SignUpAsync();
            using var app = new LaunchedApp();
            // Starts inside the in-app browser on the store's site, then opens the product page in
            // the same control.
            var (browser, control) = await OpenKettleInBrowserAsync();
            // The list is created through the service before the sheet opens, so the sheet is
            // expected to offer it.
            var list = await AppDependencyService.Container.Resolve<IListService>().CreateListAsync("Summer");
            await Device.InvokeOnMainThreadAsync(() => control.OpenUrlCommand.Execute(SHIRT_URL));
            await LaunchedApp.WaitForAsync(() => browser.CurrentUrl == SHIRT_URL && !browser.IsLoading, "the product page");
            // The save is started but not awaited. The test goes on to poll the server for the new
            // item and then works the popup that the save shows.
            _ = Device.InvokeOnMainThreadAsync(() => ((IAsyncCommand)browser.SaveCommand).ExecuteAsync());
            // SingleOrDefault yields null while nothing is saved, which keeps the wait going. It
            // throws if two items appear.
            var saved = await LaunchedApp.WaitForAsync(async () => (await Tags.GetTagsByFilterTypeAsync(1, TagFilterType.LastSaved, new FilterSettingsModel(), null)).Response.Data?.SingleOrDefault(), "the saved item");
            Assert.Equal(SHIRT_URL, saved.OriginUrl);

            // "Add to list" on the item-saved popup: the list picked, then its name typed under "Create new", stays picked.
            var popup = await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements().OfType<Popups.InAppBrowserPopups.ItemSavedPopupView>().FirstOrDefault(), "the item-saved popup");
            _ = LaunchedApp.OnMainThreadAsync(() => ((ViewModels.Popups.ItemSavedPopupViewModel)popup.BindingContext).AddToListCommand.Execute(null));
            // The sheet is found only once its items include the created list, so the list has
            // loaded before anything is tapped.
            var lists = await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements().Select(e => e.BindingContext).OfType<ViewModels.Popups.EditTagSavingViewModel>().FirstOrDefault(l => l.Items.Any(i => i.Id == list.Data.Id)), "the list sheet");
            // Picks the list, then the default entry, then types the list's name in lowercase and
            // taps Create new. The final assertion expects this to leave the existing list picked
            // rather than add another one.
            await LaunchedApp.TapAsync(lists.SelectCommand, lists.Items.Single(i => i.Id == list.Data.Id));
            await LaunchedApp.TapAsync(lists.SelectCommand, lists.Items.Single(i => i.IsDefault));
            await LaunchedApp.OnMainThreadAsync(() => lists.ListName.Value = "summer");
            await LaunchedApp.TapAsync(lists.CreateNewListCommand);
            // Closing with Ok is what applies the choice to the saved item.
            await LaunchedApp.TapAsync(lists.CloseCommand, PopupResult.Ok);

            // Polls until the item reports any list at all, then checks below that there is
            // exactly one and that it is the created list.
            await LaunchedApp.WaitForAsync(async () => (await Tags.GetTagByIdAsync(saved.Id)).Data.Lists?.FirstOrDefault(), "the item in the list");
            Assert.Equal(list.Data.Id, Assert.Single((await Tags.GetTagByIdAsync(saved.Id)).Data.Lists).Id);
            // Item1 is the status from creating an item from a URL. An unknown store gives
            // StoreNotSupported, and a store's home page gives NotProductPage.
            Assert.Equal(NRTStatus.StoreNotSupported, (await ExtensionHelper.CreateTagFromUrlAsync("https://unknown-shop.example/products/lamp", "android_internal")).Item1);
            Assert.Equal(NRTStatus.NotProductPage, (await ExtensionHelper.CreateTagFromUrlAsync("https://northwind-apparel.example/", "android_internal")).Item1);
        }

        // J23b: My items' "Add to list" for the selected items; the list picked, then its name typed under "Create new", stays picked.
        [Fact]
        public async Task J23b_ItemsAddedToAListFromMyItemsGoIntoItWhenItsNameIsTypedAgain()
        {
            await SignUpAsync();
            var tagId = await SaveShirtAsync();
            var list = await AppDependencyService.Container.Resolve<IListService>().CreateListAsync("Summer");
            var myItems = await StartOnMyItemsAsync();
            // Multiselect is started on the saved item, so the toolbar's Add to list applies to
            // it.
            await Device.InvokeOnMainThreadAsync(() => myItems.Tags.Single(t => t.Id == tagId).MultiselectActivateCommand.Execute(null));
            // Kept as a task rather than awaited, because the command finishes only after the
            // popup below has been worked and closed.
            var adding = Device.InvokeOnMainThreadAsync(() => ((IAsyncCommand<ViewModels.Items.Menu.MenuItemModel>)myItems.ToolbarItemSelectedCommand).ExecuteAsync(myItems.ToolbarItems.Single(m => m.MenuItem == Enums.MenuItem.AddToList)));
            var dialogs = AppDependencyService.Container.Resolve<IDialogService>();
            // IsPopupActive returns an untyped value, so it is cast. The wait ends only once the
            // popup's items include the created list.
            Assert.True(await WaitUntilAsync(() => (dialogs.IsPopupActive<ViewModels.Popups.AddToListViewModel>() as ViewModels.Popups.AddToListViewModel)?.Items.Any(l => l.Id == list.Data.Id) == true));
            var lists = (ViewModels.Popups.AddToListViewModel)dialogs.IsPopupActive<ViewModels.Popups.AddToListViewModel>();

            // The same sequence as in J23, run in one main-thread block: pick the list, pick the
            // default entry, type the name in lowercase, create, then close with Ok.
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                lists.SelectCommand.Execute(lists.Items.Single(l => l.Id == list.Data.Id));
                lists.SelectCommand.Execute(lists.Items.Single(l => l.IsDefault));
                lists.ListName.Value = "summer";
                await ((IAsyncCommand)lists.CreateNewListCommand).ExecuteAsync();
                lists.CloseCommand.Execute(PopupResult.Ok);
            });

            // WaitAsync throws a TimeoutException if the add-to-list command has not finished
            // within 30 seconds.
            await adding.WaitAsync(TimeSpan.FromSeconds(30));
            Assert.Equal(list.Data.Id, Assert.Single((await Tags.GetTagByIdAsync(tagId)).Data.Lists).Id);
        }

        // J24: a link shared from another app is saved; "Save to list", a list picked and the list sheet's Save
        // put the item into that list.
        [Fact]
        public async Task J24_AnItemSharedFromAnotherAppIsSavedIntoTheListPickedInTheSheet()
        {
            await SignUpAsync();
            var list = await AppDependencyService.Container.Resolve<IListService>().CreateListAsync("Summer");
            // Launches the app as if text containing the product URL had been shared into it.
            using var app = new LaunchedApp("--send", "Look at this: " + SHIRT_URL);
            var extension = ExtensionActivity.Instance;
            // Searches only the extension activity's shown elements, where the shared link is
            // handled.
            var saved = await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements(extension).OfType<ItemSavedPopupPage>().FirstOrDefault(), "the item-saved popup");
            await LaunchedApp.TapAsync(saved.AddToListCommand);
            var sheet = await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements(extension).OfType<EditTagSavingBottomSheet>().FirstOrDefault(), "the list sheet");
            var lists = (EditTagSavingViewModel)sheet.BindingContext;
            // Waits until the sheet's items contain the created list before tapping it.
            await LaunchedApp.TapAsync(lists.SelectCommand, await LaunchedApp.WaitForAsync(() => lists.Items.FirstOrDefault(l => l.Id == list.Data.Id), "the user's lists"));

            // The Save button is found by its localized text and clicked through
            // IButtonController. Single throws if there is none, or more than one.
            await LaunchedApp.OnMainThreadAsync(() => ((Xamarin.Forms.IButtonController)LaunchedApp.ShownElements(extension).OfType<Xamarin.Forms.Button>().Single(b => b.Text == AppResources.Save)).SendClicked());

            // The extension finishing marks the end of the save. After that there must be exactly
            // one saved item, and it must be in the list.
            await LaunchedApp.WaitForAsync(() => extension.IsFinishing, "the extension to finish");
            var item = Assert.Single((await Tags.GetTagsByFilterTypeAsync(1, TagFilterType.LastSaved, new FilterSettingsModel(), null)).Response.Data);
            Assert.Equal(list.Data.Id, Assert.Single((await Tags.GetTagByIdAsync(item.Id)).Data.Lists).Id);
        }

        [Fact]
        public async Task J25_ASavedItemShowsInMyItems()
        {
            await SignUpAsync();
            var tagId = await SaveShirtAsync();

            // A new account holds only the shirt, so the first page of last-saved items has
            // exactly one entry.
            var page = await Tags.GetTagsByFilterTypeAsync(1, TagFilterType.LastSaved, new FilterSettingsModel(), null);

            Assert.True(page.IsSuccess);
            var item = Assert.Single(page.Response.Data);
            Assert.Equal(tagId, item.Id);
            Assert.Equal("Linen Shirt", item.Name);
        }

        // J25b: My items' "Filter by" opens its sheet (its list buttons name icons the app package lacks).
        [Fact]
        public async Task J25b_TheFilterBySheetOpensFromMyItems()
        {
            await SignUpAsync();
            await SaveShirtAsync();
            using var app = new LaunchedApp();
            var main = await LaunchedApp.WaitForPageAsync<MainViewModel>();
            var myItems = await LaunchedApp.WaitForAsync(() => main.ChildrenViewModels?.OfType<NavigationTabViewModel>().Select(t => t.RootTabViewModel).OfType<MyItemsViewModel>().FirstOrDefault(), "the My items tab");

            // Not awaited. The test only waits for the sheet to be shown.
            _ = LaunchedApp.OnMainThreadAsync(() => myItems.FilterByCommand.Execute(null));

            await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements().OfType<Popups.FilterBySheet>().FirstOrDefault(), "the Filter by sheet");
        }

        [Fact]
        public async Task J26_TheProductPageShowsThePriceHistoryEndingAtTheCurrentPrice()
        {
            await SignUpAsync();
            var tagId = await SaveShirtAsync();

            var item = await Tags.GetTagByIdAsync(tagId);
            var history = await Tags.GetPriceEvolutionModelAsync(tagId);

            Assert.True(item.IsSuccess);
            // Dates and prices are parallel lists of equal length.
            Assert.Equal(history.Dates.Count, history.Prices.Count);
            // Compared to 2 decimal places, since Assert.Equal rounds both values. For example,
            // 39.999 and 40.00 both round to 40.00 and count as equal.
            Assert.Equal(item.Data.Price.CurrentPrice.Full, history.Prices.Last(), 2);
            Assert.NotEmpty(await Tags.GetSimilarTagsAsync(tagId));
        }

        // J26b: the product page of an item saved long ago (loaded afresh) can be left before it has loaded.
        [Fact]
        public async Task J26b_TheProductPageOfAnOldItemCanBeLeftBeforeItLoads()
        {
            await SignUpAsync();
            // The clock is moved back 40 days before saving and forward 40 days after, so the item
            // is 40 days old by server time when it is opened.
            await AdvanceClockAsync(days: -40);
            var tagId = await SaveShirtAsync();
            await AdvanceClockAsync(days: 40);
            var myItems = await StartOnMyItemsAsync();
            var navigation = AppDependencyService.Container.Resolve<INavigationService>();
            await Device.InvokeOnMainThreadAsync(() => myItems.Tags.Single(t => t.Id == tagId).ItemTapCommand.Execute(null));
            // Tapping the item navigates to a product page. The wait ends once the current page's
            // binding context is a ProductViewModel.
            Assert.True(await WaitUntilAsync(() => navigation.CurrentPage.BindingContext is ProductViewModel));
            var product = (ProductViewModel)navigation.CurrentPage.BindingContext;
            // A null Tag means the product has not loaded yet, which is the state the test leaves
            // from.
            Assert.Null(product.Tag);

            await Device.InvokeOnMainThreadAsync(() => ((IAsyncCommand)product.GoBackCommand).ExecuteAsync());

            // After going back, the current page must be the main shell again.
            Assert.IsType<MainViewModel>(navigation.CurrentPage.BindingContext);
        }

        [Fact]
        public async Task J27_FavouriteAndMuteAreKeptOnTheItem()
        {
            await SignUpAsync();
            var tagId = await SaveShirtAsync();

            // Each call returns the updated flag, and the reread below checks that both flags were
            // stored on the item.
            Assert.True((await Tags.MarkTagAsFavoriteAsync(tagId, true)).Favorites);
            Assert.True((await Tags.UpdateNotificationsStateAsync(tagId, true)).PreventNotifications);

            var reread = await Tags.GetTagByIdAsync(tagId);
            Assert.True(reread.Data.IsFavorite);
            Assert.True(reread.Data.ShouldPreventNotifications);
        }

        [Fact]
        public async Task J28_BulkDeleteEmptiesMyItems()
        {
            await SignUpAsync();
            var tagId = await SaveShirtAsync();

            // My items: Undo on the first delete's toast keeps that item; the second delete goes through.
            var trousers = await AppDependencyService.Container.Resolve<TagAPIService>().CreateTagFromUrlAsync(new CreateTagFromUrlRequestModel { Url = "https://northwind-apparel.example/products/chino-trousers" });
            var myItems = await StartOnMyItemsAsync();
            var dialogs = AppDependencyService.Container.Resolve<IDialogService>();
            // The shirt comes first, so Undo is tapped on the first delete's toast only.
            foreach (var id in new[] { tagId, trousers.Data.Tag.Id })
            {
                // Deletes through the item's own menu action, which shows an information toast.
                await Device.InvokeOnMainThreadAsync(() => myItems.Tags.Single(t => t.Id == id).TagAction(id, Enums.MenuItem.Delete));
                Assert.True(await WaitUntilAsync(() => dialogs.IsPopupActive<InformationToastViewModel>() != null));
                var toast = (InformationToastViewModel)dialogs.IsPopupActive<InformationToastViewModel>();
                // The toast closes by itself even when a garbage collection comes first.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (id == tagId)
                {
                    // The toast's button undoes the delete, and the toast must then close.
                    await Device.InvokeOnMainThreadAsync(() => toast.ButtonCommand.Execute(null));
                    Assert.True(await WaitUntilAsync(() => dialogs.IsPopupActive<InformationToastViewModel>() == null));
                }
            }
            // For the trousers, nothing is tapped: the toast must close on its own and the item
            // must be gone. The predicate blocks on .Result, and it treats a null response as the
            // item being gone.
            Assert.True(await WaitUntilAsync(() => dialogs.IsPopupActive<InformationToastViewModel>() == null && Tags.GetTagByIdAsync(trousers.Data.Tag.Id).Result?.IsSuccess != true));
            // The undone item stays both in the My items list and on the server.
            Assert.Contains(myItems.Tags, t => t.Id == tagId);
            Assert.True((await Tags.GetTagByIdAsync(tagId))?.IsSuccess);

            // Bulk delete of the remaining item leaves the account with no items, which both the
            // existence check and an empty first page confirm.
            Assert.True(await Tags.DeleteTagsAsync(new[] { tagId }));

            Assert.False(await Tags.IsExistsTags());
            var page = await Tags.GetTagsByFilterTypeAsync(1, TagFilterType.LastSaved, new FilterSettingsModel(), null);
            Assert.Empty(page.Response.Data);
        }

        [Fact]
        public async Task J29_ACreatedListIsListedAndGoneAfterDelete()
        {
            await SignUpAsync();
            var lists = AppDependencyService.Container.Resolve<IListService>();

            // The new account starts with no lists, so exactly one list is returned after the
            // create.
            var created = await lists.CreateListAsync("Gifts", "for mum");
            Assert.True(created.IsSuccess);
            var listed = Assert.Single((await lists.GetListsAsync()).Lists);
            Assert.Equal(created.Data.Id, listed.Id);
            Assert.Equal("Gifts", listed.Name);

            // After the delete returns true, no lists remain.
            Assert.True(await lists.DeleteListAsync(created.Data.Id));
            Assert.Empty((await lists.GetListsAsync()).Lists);
        }

        [Fact]
        public async Task J30_APriceChangeOnASavedItemRaisesAnAlert()
        {
            await SignUpAsync();
            var tagId = await SaveShirtAsync();
            var notifications = AppDependencyService.Container.Resolve<NotificationAPIService>();
            // Right after saving, there are no notifications.
            Assert.Empty((await notifications.GetNotificationsSortByDateAsync(true, false)).Data.Data);

            // Thirty days of server time are expected to produce a price change on the shirt, and
            // with it an alert for that item.
            await AdvanceClockAsync(days: 30);

            var recent = await notifications.GetNotificationsSortByDateAsync(true, false);
            Assert.True(recent.Success, recent.ErrorMessage);
            Assert.Contains(recent.Data.Data, n => n.Tag?.Id == tagId);
            // The alert must also be counted as unseen.
            Assert.True((await notifications.GetUnseenNotificationsCount()).Data.Data.UnseenCount > 0);
        }

        // J31: tapping an item's notification starts the app on that item's product page.
        [Fact]
        public async Task J31_TappingAnItemsNotificationOpensItsProductPage()
        {
            await SignUpAsync();
            var tagId = await SaveShirtAsync();

            // Launches with a notification payload carrying the item's id. For example, tagId 42
            // gives {"id":42}.
            using var app = new LaunchedApp("--notification", "{\"id\":" + tagId + "}");

            // The app must start on the product page of that same item.
            Assert.Equal(tagId, (await LaunchedApp.WaitForPageAsync<ProductViewModel>()).Tag.Id);
        }

        private static async Task<RetailerResponseModel> NorthwindAsync()
        {
            // Only the first 50 stores are fetched. Assert.Single fails unless exactly one of them
            // has the wanted Id, and returns that store.
            var stores = await AppDependencyService.Container.Resolve<RetailerService>().GetRetailersAsync(1, 50);
            return Assert.Single(stores.Data, r => r.Id == NORTHWIND_ID);
        }

        /// <summary>Opens Kettle & Co (no store page) from the main shell's Stores tab and waits for its site in the in-app browser.</summary>
        private async Task<(WebBrowserViewModel Browser, WebBrowserControl Control)> OpenKettleInBrowserAsync()
        {
            // Waits for the main shell, then for its Stores tab, which appears among the children
            // only once they have loaded.
            var main = await LaunchedApp.WaitForPageAsync<MainViewModel>();
            var stores = await LaunchedApp.WaitForAsync(() => main.ChildrenViewModels?.OfType<NavigationTabViewModel>().Select(t => t.RootTabViewModel).OfType<StoresViewModel>().FirstOrDefault(), "the Stores tab");
            // The store must be within the first 50 stores, or Single throws.
            var kettle = (await AppDependencyService.Container.Resolve<RetailerService>().GetRetailersAsync(1, 50)).Data.Single(r => r.Id == KETTLE_ID);

            // Opens the store as a cashback store, through the same command the Stores tab uses.
            await Device.InvokeOnMainThreadAsync(() => ((IAsyncCommand<RetailerCommandParameter>)stores.OpenRetailerCommand).ExecuteAsync(new RetailerCommandParameter(RetailerGroup.Cashback, kettle)));

            // ShownPage is null, or some other page, until the in-app browser is shown, which
            // keeps the wait going.
            var page = await LaunchedApp.WaitForAsync(() => PageDisplay.ShownPage as Pages.WebBrowserPage, "the in-app browser");
            var browser = (WebBrowserViewModel)page.BindingContext;
            await LaunchedApp.WaitForAsync(() => browser.CurrentUrl == KETTLE_SITE && !browser.IsLoading, "the store's site");
            // The control is looked up by the name "Browser" inside the page.
            return (browser, page.FindByName<WebBrowserControl>("Browser"));
        }

        /// <summary>Starts the app on the main shell and loads its My items tab.</summary>
        private static async Task<MyItemsViewModel> StartOnMyItemsAsync()
        {
            // The page is started with the view model before Initialize is called. The wait then
            // ends once the tabs exist.
            var main = new MainViewModel();
            await StartOnAsync(main);
            main.Initialize();
            Assert.True(await WaitUntilAsync(() => main.ChildrenViewModels != null));
            // Single requires exactly one My items tab among the navigation tabs.
            var myItems = main.ChildrenViewModels.OfType<NavigationTabViewModel>().Select(t => t.RootTabViewModel).OfType<MyItemsViewModel>().Single();
            // Awaiting the refresh means the items are loaded on return, which callers rely on
            // when they pick an item by id.
            await ((IAsyncCommand)myItems.RefreshItemsCommand).ExecuteAsync();
            return myItems;
        }

        /// <summary>
        /// Resolved from the container on every access rather than kept in a field.
        /// </summary>
        private static ITagService Tags => AppDependencyService.Container.Resolve<ITagService>();

        private static async Task SignUpAsync()
        {
            var authorization = AppDependencyService.Container.Resolve<IAuthorizationService>();
            // A new GUID in "N" format (32 hex digits, no hyphens) gives each call an unused
            // email, and therefore a fresh account with no data.
            var email = "shopper." + Guid.NewGuid().ToString("N") + "@mail.example";
            var signUp = await authorization.SignUpAsync(email, "secret-123", "secret-123", "", "NA");
            Assert.True(signUp.Success, signUp.ErrorMessage);
        }

        private static async Task<int> SaveShirtAsync()
        {
            // Creates the item on the server through the API-level service and returns the new
            // item's id.
            var saved = await AppDependencyService.Container.Resolve<TagAPIService>()
                .CreateTagFromUrlAsync(new CreateTagFromUrlRequestModel { Url = SHIRT_URL });
            Assert.True(saved.Success, saved.ErrorMessage);
            return saved.Data.Tag.Id;
        }

        /// <summary>
        /// Moves the backend's clock by the given number of days. Negative values move it back, as
        /// J26b does with -40.
        /// </summary>
        private async Task AdvanceClockAsync(int days)
        {
            using var client = new HttpClient();
            // Builds the body {"advance_days":N}. For example, days 30 gives {"advance_days":30}.
            var body = new StringContent("{\"advance_days\":" + days + "}", Encoding.UTF8, "application/json");
            (await client.PostAsync(_server.Url.TrimEnd('/') + "/test/clock", body)).EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Releases this test's environment when xUnit disposes the instance after the test.
        /// </summary>
        public void Dispose() => _environment.Dispose();
    }
}
