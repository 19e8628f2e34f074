/*
 * Drives the home tab. On load it fills the retailer group sections, new sales, popular coupons,
 * favourite and last-saved tag lists and recently visited retailers, either at once from
 * SharedPreferences caches or by fetching them in parallel, and the Set* helpers make each
 * assignment on the main thread. A favourite-retailers banner reacts to FavoriteStoresManager
 * events, keeping an ordered selection of retailer ids and a FavouriteRetailersState that moves
 * between loading, empty, coupon and selected-retailer states. Tag edits from list items, silent
 * pushes and other screens are reconciled through TagManager marks keyed by this type and through
 * a flag checked on appearing and resume. Redirections push section lists or the cashback screen
 * onto the NavigationTabViewModel stack.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Models.ResponseModels.BaseModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Dralevik.Mobile.ViewModels.Tabs.Retailers;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using FavoriteRetailersState = Dralevik.Mobile.Enums.FavouriteRetailersState;
using Settings = Dralevik.Mobile.Storage.Models.Settings;
using MenuItem = Dralevik.Mobile.Enums.MenuItem;
using DependencyService = Dralevik.Mobile.Services.DependencyService;
using Dralevik.Mobile.Managers;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    /// <summary>
    /// Besides its base tab behaviour it is a redirection target, a subscriber to silent tag-saved
    /// pushes and an app-resume handler; the subscriptions are made in InitializeAsync and removed
    /// in OnPopped.
    /// </summary>
    public class HomeTabViewModel : BaseCacheTabViewModel, ITabRedirectionAwareAsync, ISilentPushNotificationSubscriber, IAppResumeHandler
    {
        #region -- Private fields --

        private string _welcomeTitle;
        /// <summary>
        /// The section lists below are replaced as whole instances by the Set* helpers, so the
        /// setters can raise the matching Is*Visible flags; only the tag and favourite collections
        /// are edited in place.
        /// </summary>
        private IList<NewSaleViewModel> _newSales;
        private IList<CashbackRetailerViewModel> _cashbackRetailers;
        private IList<RetailerWithCategoryViewModel> _trendingRetailers;
        private IList<FeaturedRetailerViewModel> _featuredRetailers;
        private IList<RecentlyVisitedRetailerViewModel> _lastVisitedRetailers;
        private IList<TormeTorRetailerViewModel> _tormeTorRetailers;
        private IList<BaseRetailerViewModel> _lovingRetailers;
        private IList<BaseRetailerViewModel> _newRetailers;
        private IList<ICouponStrategy> _popularCoupons;
        /// <summary>
        /// Edited in place (insert, remove) as well as replaced, so in-place edits must raise
        /// IsLastSavedTagsVisible by hand.
        /// </summary>
        private ObservableRangeCollection<TagViewModel> _lastSavedTags;
        /// <summary>
        /// Kept newest-first and capped at 20 entries by HandleFavouriteAction when a tag is
        /// favourited from the last-saved list.
        /// </summary>
        private ObservableRangeCollection<TagViewModel> _favoriteTags;
        private ObservableRangeCollection<FavouriteRetailerViewModel> _favouriteRetailers;
        private ObservableRangeCollection<CouponViewModel> _favouriteCouponsList;
        private IList<GetStartedVideoModel> _getStartedVideos;
        private FavoriteRetailersState _favouriteRetailersState;
        /// <summary>
        /// Ids of the favourite retailers the user has picked in the banner, newest pick first;
        /// empty means coupons are shown for every favourite retailer.
        /// </summary>
        private List<int> _selectedRetailers;
        private List<CouponViewModel> _allFavouriteCoupons;
        /// <summary>
        /// Full list from the last FavouriteRetailersLoaded event; it stays null until that event
        /// has fired once, and OnGotItTapCommand and UnselectFavouriteRetailersCoupons read it.
        /// </summary>
        private List<FavouriteRetailerViewModel> _allFavouriteRetailers;
        private ICommand _cashbackClickedCommand;
        private ICommand _seeAllRetailersCommand;
        private ICommand _seeAllLastSavedTagsCommand;
        private ICommand _openRetailerCommand;
        private ICommand _openNewSalesCommand;
        private ICommand _seeAllCouponsCommand;
        private ICommand _openGetStartedCommand;
        private ICommand _seeAllFavoriteTagsCommand;
        private ICommand _openTormeTorRetailerCommand;
        private ICommand _addRetailerToFavouritesCommand;
        private ICommand _selectFavouriteRetailerCommand;
        private ICommand _gotItCommand;
        private bool _isGetStartedVideosVisible;
        /// <summary>
        /// Set when a tag-saved push arrives while the app is not running or the tab is not shown;
        /// the next appearing or resume then reloads the whole last-saved list instead of inserting
        /// single tags.
        /// </summary>
        private bool _wasSilentSavedTags;
        private string _featuredName;
        private string _cashbackName;
        private string _trendingName;
        private string _weAreLovingName;
        private string _newRetailersName;
        /// <summary>
        /// The undo toast of the last delete; LoadLastTagsSectionAsync cancels it before reloading
        /// so it cannot act on a list that is being replaced.
        /// </summary>
        private InformationToastViewModel _toast;

        #endregion

        #region -- Private helpers --

        /// <summary>
        /// Each of these helpers resolves from the container on every access rather than holding an
        /// instance.
        /// </summary>
        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();

        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();

        private ICouponsService CouponsService => DependencyService.Container.Resolve<ICouponsService>();

        private ISilentPushNotificationsBroadcaster SilentPushNotificationsBroadcaster => DependencyService.Container.Resolve<ISilentPushNotificationsBroadcaster>();

        private ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();

        private ISettingsRepository SettingsRepository => DependencyService.Container.Resolve<ISettingsRepository>();

        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();

        private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();

        private AdvertisementAPIService AdvertisementAPIService => DependencyService.Container.Resolve<AdvertisementAPIService>();

        private TagManager TagManager => DependencyService.Container.Resolve<TagManager>();

        #endregion

        #region -- Public properties --
        /// <summary>
        /// Raised after a silently saved tag has been added to LastSavedTags, either by direct
        /// insert or by the reload on appearing or resume.
        /// </summary>
        public Action SilentTagSavedAction;
        /// <summary>
        /// Raised after a tag is favourited while the favourites section is visible, so the view
        /// can scroll that list back to its start, where new favourites are usually inserted.
        /// </summary>
        public Action ScrollFavoriteTagsToStartAction;
        /// <summary>
        /// Each command is created lazily on first read and then reused, so bindings always get the
        /// same instance.
        /// </summary>
        public ICommand CashbackClickedCommand => _cashbackClickedCommand ??= new AsyncCommand<CashbackRetailerCommandParameter>(OnCashbackClickedCommand);

        public ICommand SeeAllRetailersCommand => _seeAllRetailersCommand ??= new Command<DralevikSectionType>(OnSeeAllRetailersCommand);

        public ICommand SeeAllLastSavedTagsCommand => this._seeAllLastSavedTagsCommand ??= new Command(OnSeeAllLastSavedTagsCommand);

        public ICommand OpenRetailerCommand => _openRetailerCommand ??= new AsyncCommand<RetailerCommandParameter>(OnOpenRetailerCommand);

        public ICommand OpenNewSalesCommand => _openNewSalesCommand ??= new AsyncCommand<NewSaleViewModel>(OnOpenNewSaleCommand);

        public ICommand SeeAllCouponsCommand => _seeAllCouponsCommand ??= new Command(OnSeeAllCouponsCommand);

        public ICommand OpenGetStartedCommand => _openGetStartedCommand ??= new Command(OnOpenGetStartedCommand);

        public ICommand SeeAllFavoriteTagsCommand => _seeAllFavoriteTagsCommand ??= new Command(OnSeeAllFavoriteTagsCommand);

        public ICommand OpenTormeTorRetailerCommand => _openTormeTorRetailerCommand ??= new AsyncCommand<RetailerCommandParameter>(OnOpenTormeTorRetailerCommand);

        public ICommand AddRetailerToFavouritesCommand => _addRetailerToFavouritesCommand ??= new AsyncCommand(OnAddRetailerToFavouritesCommand);

        public ICommand SelectFavouriteRetailerCommand => _selectFavouriteRetailerCommand ??= new AsyncCommand<FavouriteRetailerViewModel>(OnSelectFavouriteRetailerCommand);

        public ICommand GotItCommand => _gotItCommand ??= new AsyncCommand(OnGotItTapCommand);

        public string WelcomeTitle
        {
            get => _welcomeTitle;
            set => SetField(ref _welcomeTitle, value);
        }

        public bool IsGetStartedVideosVisible
        {
            get => _isGetStartedVideosVisible;
            private set => SetField(ref _isGetStartedVideosVisible, value);
        }

        public IList<GetStartedVideoModel> GetStartedVideos
        {
            get => _getStartedVideos;
            private set => SetField(ref _getStartedVideos, value);
        }

        /// <summary>
        /// True as soon as the list holds one tag; a null list gives null == true, which is false.
        /// </summary>
        public bool IsLastSavedTagsVisible => LastSavedTags?.Any() == true;

        public ObservableRangeCollection<TagViewModel> LastSavedTags
        {
            get => _lastSavedTags;
            set
            {
                if (SetField(ref _lastSavedTags, value))
                {
                    OnPropertyChanged(nameof(IsLastSavedTagsVisible));
                }
            }
        }

        /// <summary>
        /// Needs more than three favourites: with 3 tags it is false, with 4 it becomes true.
        /// </summary>
        public bool IsFavoriteTagsVisible => FavoriteTags?.Any() == true && this.FavoriteTags.Count > 3;

        public ObservableRangeCollection<TagViewModel> FavoriteTags
        {
            get => _favoriteTags;
            set
            {
                if (SetField(ref _favoriteTags, value))
                {
                    OnPropertyChanged(nameof(IsFavoriteTagsVisible));
                }
            }
        }

        public bool IsFeaturedRetailersVisible => FeaturedRetailers?.Any() == true;

        public IList<FeaturedRetailerViewModel> FeaturedRetailers
        {
            get => _featuredRetailers;
            set
            {
                if (SetField(ref _featuredRetailers, value))
                {
                    OnPropertyChanged(nameof(IsFeaturedRetailersVisible));
                }
            }
        }

        public bool IsCashbackRetailersVisible => CashbackRetailers?.Any() == true;

        public IList<CashbackRetailerViewModel> CashbackRetailers
        {
            get => _cashbackRetailers;
            set
            {
                if (SetField(ref _cashbackRetailers, value))
                {
                    OnPropertyChanged(nameof(IsCashbackRetailersVisible));
                }
            }
        }

        public bool IsTrendingRetailersVisible => TrendingRetailers?.Any() == true;

        public IList<RetailerWithCategoryViewModel> TrendingRetailers
        {
            get => _trendingRetailers;
            set
            {
                if (SetField(ref _trendingRetailers, value))
                {
                    OnPropertyChanged(nameof(IsTrendingRetailersVisible));
                }
            }
        }

        public bool IsLovingRetailersVisible => LovingRetailers?.Any() == true;

        public IList<BaseRetailerViewModel> LovingRetailers
        {
            get => _lovingRetailers;
            set
            {
                if (SetField(ref _lovingRetailers, value))
                {
                    OnPropertyChanged(nameof(IsLovingRetailersVisible));
                }
            }
        }

        public bool IsLastVisitedRetailersVisible => LastVisitedRetailers?.Any() == true;

        public IList<RecentlyVisitedRetailerViewModel> LastVisitedRetailers
        {
            get => _lastVisitedRetailers;
            set
            {
                if (SetField(ref _lastVisitedRetailers, value))
                {
                    OnPropertyChanged(nameof(IsLastVisitedRetailersVisible));
                }
            }
        }

        public bool IsNewRetailersVisible => NewRetailers?.Any() == true;

        public IList<BaseRetailerViewModel> NewRetailers
        {
            get => _newRetailers;
            set
            {
                if (SetField(ref _newRetailers, value))
                {
                    OnPropertyChanged(nameof(IsNewRetailersVisible));
                }
            }
        }

        public bool IsNewSalesVisible => NewSales?.Any() == true;

        public IList<NewSaleViewModel> NewSales
        {
            get => _newSales;
            set
            {
                if (SetField(ref _newSales, value))
                {
                    OnPropertyChanged(nameof(IsNewSalesVisible));
                }
            }
        }

        public bool IsPopularCouponsVisible => PopularCoupons?.Any() == true;

        public IList<ICouponStrategy> PopularCoupons
        {
            get => _popularCoupons;
            set
            {
                if (SetField(ref _popularCoupons, value))
                {
                    OnPropertyChanged(nameof(IsPopularCouponsVisible));
                }
            }
        }

        public string FeaturedName
        {
            get => _featuredName;
            set => SetField(ref _featuredName, value);
        }

        public string CashbackName
        {
            get => _cashbackName;
            set => SetField(ref _cashbackName, value);
        }

        public string TrendingName
        {
            get => _trendingName;
            set => SetField(ref _trendingName, value);
        }

        public string WeAreLovingName
        {
            get => _weAreLovingName;
            set => SetField(ref _weAreLovingName, value);
        }

        public string NewRetailersName
        {
            get => _newRetailersName;
            set => SetField(ref _newRetailersName, value);
        }

        public ObservableRangeCollection<FavouriteRetailerViewModel> FavouriteRetailers
        {
            get => _favouriteRetailers;
            set => SetField(ref _favouriteRetailers, value);
        }

        /// <summary>
        /// The setter stamps each coupon in the assigned collection with the banner's section name,
        /// the same name used in the banner's click tracking.
        /// </summary>
        public ObservableRangeCollection<CouponViewModel> FavouriteCouponsList
        {
            get => _favouriteCouponsList;
            set
            {
                if (value != null)
                {
                    value.ForEach(x => x.SectionName = "favorite_retailers_banner");
                }

                SetField(ref _favouriteCouponsList, value);
            }
        }

        public FavoriteRetailersState FavouriteRetailersState
        {
            get => _favouriteRetailersState;
            set => SetField(ref _favouriteRetailersState, value);
        }

        #endregion

        /// <summary>
        /// Starts the banner in FullLoading and subscribes to FavouriteRetailersLoaded, whose
        /// handler rebuilds the banner on the main thread; the favourites themselves are requested
        /// in InitializeAsync.
        /// </summary>
        public HomeTabViewModel() : base(TabType.Home)
        {
            Title = AppResources.Home;
            GetStartedVideos = GetStartedTabViewModel.GetVideos();
            FavouriteRetailers = new ObservableRangeCollection<FavouriteRetailerViewModel>();
            FavouriteCouponsList = new ObservableRangeCollection<CouponViewModel>();
            _selectedRetailers = new List<int>();
            _allFavouriteCoupons = new List<CouponViewModel>();

            SetFavouriteRetailersSectionState(FavoriteRetailersState.FullLoading);
            RetailerService.FavoriteStoresManager.FavouriteRetailersLoaded += (_, list) => DeviceExtensions.InvokeOnMainThreadIfRequired(async () => await UpdateFavouriteRetailersAndCoupons(list));
        }

        /// <summary>
        /// Exposes whether tag-saved pushes are waiting to be applied to the last-saved list.
        /// </summary>
        public bool CanBeInvoked => _wasSilentSavedTags;

        #region -- IAppResumeHandler implementation --

        /// <summary>
        /// On resume only the silent-push flag is checked; the modified-tag reload happens in
        /// OnAppearing.
        /// </summary>
        public async Task OnResumeAsync() => await UpdateTagsIfRequiredAndPossibleAsync();

        #endregion

        #region -- ITabRedirectionAwareAsync implementation --

        /// <summary>
        /// Handles three kinds of redirection: to the cashback list, to the prelaunch popup, or to
        /// one of the home sections' full lists. Being async void, exceptions here are not observed
        /// by the caller.
        /// </summary>
        public async void OnRedirectingTo(object data)
        {
            if (data is RedirectionData redirectionData)
            {
                if (redirectionData.Tab == TabType.Cashback)
                {
                    // Reuses a cashback screen already on the stack: it pops until that screen is
                    // on top, so any screens above it are dropped.
                    var cashbackViewModel = this.NavigationTabViewModel
                        .ViewModelStack
                        .LastOrDefault(vm => vm.Type == TabType.Cashback) as CashbackTabViewModel;
                    if (cashbackViewModel != null)
                    {
                        // The loop relies on the found view model being reachable by popping; it
                        // stops as soon as any CashbackTabViewModel is current.
                        while (!(this.NavigationTabViewModel.CurrentTabViewModel is CashbackTabViewModel))
                        {
                            this.NavigationTabViewModel.Pop();
                        }

                        if (redirectionData.Data is List<int> categoryIds && categoryIds.Any())
                        {
                            await cashbackViewModel.SetCategoriesIds(categoryIds);
                        }
                    }
                    else
                    {
                        // No cashback screen on the stack, so a new one is built with the group
                        // name from the server, falling back to the localized Cashback text, and
                        // given the category filter before it is pushed.
                        var groups = await RetailerService.GetRetailerGroupsAsync();
                        var cashbackViewModel2 = new CashbackTabViewModel
                        {
                            CanGoBack = true,
                            Title = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Cashback, AppResources.Cashback)
                        };

                        if (redirectionData.Data is List<int> categoryIds && categoryIds.Any())
                        {
                            await cashbackViewModel2.SetCategoriesIds(categoryIds);
                        }

                        this.NavigationTabViewModel.Push(cashbackViewModel2);
                    }
                }
                else if (redirectionData.Tab == TabType.Home && redirectionData.Data is string dataString && dataString.Equals("PrelaunchPlan"))
                {
                    await DralevikPreLaunchService.ShowPopup();
                }
                else if (redirectionData.Tab == TabType.Home && redirectionData.Data is DralevikSectionType)
                {
                    // The section lists are built during initialization, so the redirect waits in
                    // 50 ms steps until it ends to avoid opening an empty list.
                    while (IsInitializing)
                    {
                        await Task.Delay(50);
                    }

                    // The boxed enum in Data is matched against constant patterns; section types
                    // other than these four are ignored here.
                    switch (redirectionData.Data)
                    {
                        case DralevikSectionType.Trending:
                            // A new list is pushed only when the current screen is not already
                            // that group's list, so repeating the same redirect does not stack
                            // duplicates; each push is followed by RemovePrevious(1).
                            if (!(this.NavigationTabViewModel.CurrentTabViewModel is RetailersWithCategoryViewModel categoryViewModel) || categoryViewModel.RetailersGroup != RetailerGroup.Trending)
                            {
                                this.NavigationTabViewModel.Push(new RetailersWithCategoryViewModel(RetailerGroup.Trending, TrendingRetailers) { Title = TrendingName });
                                this.NavigationTabViewModel.RemovePrevious(1);
                            }
                            break;

                        case DralevikSectionType.WeAreLoving:
                            if (!(this.NavigationTabViewModel.CurrentTabViewModel is SimpleRetailersViewModel retailersViewModel) || retailersViewModel.RetailersGroup != RetailerGroup.WeAreLoving)
                            {
                                this.NavigationTabViewModel.Push(new SimpleRetailersViewModel(RetailerGroup.WeAreLoving, LovingRetailers) { Title = WeAreLovingName });
                                this.NavigationTabViewModel.RemovePrevious(1);
                            }
                            break;

                        case DralevikSectionType.Featured:
                            if (!(this.NavigationTabViewModel.CurrentTabViewModel is FeaturedRetailersViewModel featuredRetailersViewModel) || featuredRetailersViewModel.RetailersGroup != RetailerGroup.Featured)
                            {
                                this.NavigationTabViewModel.Push(new FeaturedRetailersViewModel(RetailerGroup.Featured, FeaturedRetailers) { Title = FeaturedName });
                                this.NavigationTabViewModel.RemovePrevious(1);
                            }
                            break;

                        case DralevikSectionType.NewRetailers:
                            if (!(this.NavigationTabViewModel.CurrentTabViewModel is SimpleRetailersViewModel retailersViewModelNew) || retailersViewModelNew.RetailersGroup != RetailerGroup.NewRetailers)
                            {
                                this.NavigationTabViewModel.Push(new SimpleRetailersViewModel(RetailerGroup.NewRetailers, NewRetailers) { Title = NewRetailersName });
                                this.NavigationTabViewModel.RemovePrevious(1);
                            }
                            break;
                    }
                }
            }
        }

        #endregion

        #region -- ISilentPushNotificationSubscriber implementation --

        /// <summary>
        /// Only ExtendedTagResponseModel payloads are handled. If the tab cannot show the change
        /// now, only the flag is set and the whole list is fetched later; otherwise the tag is
        /// inserted on the main thread and the new count is saved to settings.
        /// </summary>
        public void HandleNotification(IPushModel data)
        {
            TagViewModel tag;
            if (data is ExtendedTagResponseModel tagResponseModel)
            {
                tag = new TagViewModel(tagResponseModel, TagAction, null) {PageName = PageName};

                if (!App.IsAppRun || !IsAppeared)
                {
                    _wasSilentSavedTags = true;
                }
                else
                {
                    DeviceExtensions.InvokeOnMainThreadIfRequired(async () =>
                    {
                        InsertTagInLastSaved(tag);
                        await UpdateSettings(LastSavedTags.Count);
                    });
                }
            }
        }

        /// <summary>
        /// An empty or null list is replaced by a one-item collection, whose setter raises the
        /// visibility flag. A tag whose Id is already listed is ignored. Otherwise the tag goes to
        /// the front; the visibility change is raised by hand since the collection instance is
        /// unchanged, and SilentTagSavedAction is invoked only in this branch.
        /// </summary>
        private void InsertTagInLastSaved(TagViewModel tag)
        {
            if (LastSavedTags == null || !LastSavedTags.Any())
            {
                LastSavedTags = new ObservableRangeCollection<TagViewModel> {tag};
            }
            else if (LastSavedTags.All(t => t.Id != tag.Id))
            {
                LastSavedTags.Insert(0, tag);
                OnPropertyChanged(nameof(IsLastSavedTagsVisible));
                SilentTagSavedAction?.Invoke();
            }
        }

        #endregion

        #region -- BaseViewModel implementation --

        /// <summary>
        /// Registers for tag-saved pushes and app resume before loading, then runs the
        /// favourite-retailers reload and the section load in parallel; the favourites arrive
        /// through the FavouriteRetailersLoaded handler set up in the constructor.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            SilentPushNotificationsBroadcaster.Subscribe(this, NotificationType.TagSaved);
            LifecycleHandler.SubscribeOnAppResume(this);

            var loadFavouriteRetailers = RetailerService.FavoriteStoresManager.ReloadAsync();
            var loadDataTask = LoadData(true);

            await Task.WhenAll(loadFavouriteRetailers, loadDataTask);
        }

        /// <summary>
        /// Pull-to-refresh does the same loads without the cache, then clears IsRefreshing once
        /// both finish.
        /// </summary>
        protected override async Task OnRefreshItemsCommand()
        {
            var loadFavouriteRetailers = RetailerService.FavoriteStoresManager.ReloadAsync();
            var loadDataTask = LoadData(false);

            await Task.WhenAll(loadFavouriteRetailers, loadDataTask);

            IsRefreshing = false;
        }

        #endregion

        /// <summary>
        /// Applies pending silent tags first, then reloads sections with tags marked modified
        /// elsewhere, then refreshes the greeting. The AddRetailersLoading handler is attached here
        /// and detached in OnDisappearing so it only runs while the tab is visible.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            await UpdateTagsIfRequiredAndPossibleAsync();
            await ReloadTagsIfRequiredAndPossibleAsync();
            await LoadUserInfoSectionAsync();
            RetailerService.FavoriteStoresManager.AddRetailersLoading += HandleAddingRetailersLoading;
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            RetailerService.FavoriteStoresManager.AddRetailersLoading -= HandleAddingRetailersLoading;
        }

        /// <summary>
        /// Undoes the subscriptions made in InitializeAsync once the tab leaves the navigation
        /// stack.
        /// </summary>
        public override void OnPopped()
        {
            base.OnPopped();
            SilentPushNotificationsBroadcaster.Unsubscribe(this, NotificationType.TagSaved);
            LifecycleHandler.UnsubscribeOnAppResume(this);
        }

        #region -- Private helpers --

        /// <summary>
        /// Runs on the main thread so the IsAppeared check and flag reset cannot interleave with
        /// HandleNotification's UI updates. The flag is cleared before the fetch, so a push
        /// arriving meanwhile sets it again for the next pass.
        /// </summary>
        private async Task UpdateTagsIfRequiredAndPossibleAsync()
        {
            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                if (IsAppeared && _wasSilentSavedTags)
                {
                    _wasSilentSavedTags = false;
                    var (response, doUpdate) = await TagService.GetTagsInSectionAsync(1, TagFilterType.LastSaved, new FilterSettingsModel(), string.Empty);

                    if (response != null && doUpdate)
                    {
                        SetLastSavedTags(response.Data);
                    }

                    // Invoked even when the fetch returned nothing, so listeners are told the
                    // pending state has been handled.
                    SilentTagSavedAction?.Invoke();
                }
            });
        }

        private async Task ReloadTagsIfRequiredAndPossibleAsync()
        {
            // Ids of tags that other screens, or this tab's own item actions, have marked as
            // changed for this view model.
            var modifiedTagsId = TagManager.ModifiedIds(typeof(HomeTabViewModel));
            if (modifiedTagsId != null && modifiedTagsId.Any())
            {
                // A null collection yields null, and null != false is true, so a section not
                // loaded yet always counts as needing reload; a loaded section needs it only if it
                // holds a changed id.
                var updateLastSaved = LastSavedTags?.Any(c => modifiedTagsId.Contains(c.Id)) != false;
                var updateFavorites = FavoriteTags?.Any(c => modifiedTagsId.Contains(c.Id)) != false;

                if (updateLastSaved || updateFavorites)
                {
                    // Both sections are reloaded together whenever either needs it; marks are
                    // cleared only after the reload, so a failed call leaves them for the next
                    // appearing.
                    await Task.WhenAll(LoadLastTagsSectionAsync(), LoadFavoriteSectionAsync());
                    OnPropertyChanged(nameof(IsLastSavedTagsVisible));
                    OnPropertyChanged(nameof(IsFavoriteTagsVisible));
                    TagManager.Clear(typeof(HomeTabViewModel));
                }
            }
        }

        /// <summary>
        /// Removes every tag of the collection whose Id is in removeTagsIds; null or empty
        /// collections are left alone.
        /// </summary>
        private void ClearCollection(ObservableRangeCollection<TagViewModel> collection, IEnumerable<int> removeTagsIds)
        {
            if (collection != null && collection.Any())
            {
                var deletedItems = collection.Where(c => removeTagsIds.Contains(c.Id));
                collection.RemoveRange(deletedItems);
            }
        }

        /// <summary>
        /// Shows the refresh spinner only for non-cache loads. The network fetch is started at once
        /// via Task.Run in both cases; when every cache is present the sections are filled from it
        /// immediately and the fetch keeps running unawaited, overwriting them when it finishes.
        /// </summary>
        private async Task LoadData(bool useCache = false)
        {
            await DeviceExtensions.InvokeOnMainThreadAsync(() => IsRefreshing = !useCache);

            var fetchDataTask = Task.Run( async () =>
            {
                // Categories and groups are fetched in parallel first because the retailer and
                // recently visited sections need both to build names and category labels.
                var categoriesTask = LoadRetailerCategoriesAsync();
                var groupsTask = LoadRetailerGroupsAsync();
                var categories = await categoriesTask;
                var groups = await groupsTask;

                var retailersSectionsTask = LoadRetailersSectionsAsync(groups, categories);
                var salesTask = LoadSalesSectionAsync();
                var favouritesTask = LoadFavoriteSectionAsync();
                var lastTagsTask = LoadLastTagsSectionAsync();
                var couponsTask = LoadCouponsSectionAsync();
                var recentlyVisitedTask = LoadRecentlyVisitedSectionAsync(categories);

                // The six section loads run concurrently; each one writes its own section and
                // cache, so one failing response leaves the others unaffected.
                await Task.WhenAll(retailersSectionsTask, salesTask, favouritesTask, lastTagsTask, couponsTask, recentlyVisitedTask);
            });

            // With useCache false the cache is never read; TryToApplyCache runs only when useCache
            // is true.
            var cacheApplyInstantly = useCache && TryToApplyCache();
            if (!cacheApplyInstantly)
            {
                await fetchDataTask;
                // The saved-items counter in settings is updated only on the fetched path, not
                // when the cache was applied.
                if (LastSavedTags != null)
                {
                    await UpdateSettings(LastSavedTags.Count);
                }
            }

            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                await LoadUserInfoSectionAsync();
                IsRefreshing = false;
            });
        }

        /// <summary>
        /// Applies the cache only when all seven entries exist, so a missing one sends the whole
        /// first load to the network. Popular coupons are never cached and always come from the
        /// network fetch.
        /// </summary>
        private bool TryToApplyCache()
        {
            var cachedCategories = SharedPreferences.RetailerCategoriesCache;
            var cachedGroups = SharedPreferences.RetailerGroupsCache;
            var cachedGroupedRetailers = SharedPreferences.GroupedRetailersCache;
            var cachedSales = SharedPreferences.SalesCache;
            var cachedFavoriteTags = SharedPreferences.FavoriteTagsCache;
            var cachedLastTags = SharedPreferences.LastSavedTagsCache;
            var cachedRecentlyVisited = SharedPreferences.RecentlyVisitedCache;

            if (cachedCategories != null &&
                cachedGroups != null &&
                cachedGroupedRetailers != null &&
                cachedSales != null &&
                cachedFavoriteTags != null &&
                cachedLastTags != null &&
                cachedRecentlyVisited != null)
            {
                SetRetailersSections(cachedGroupedRetailers, cachedGroups, cachedCategories);
                SetNewSalesSections(cachedSales);
                SetFavoriteSection(cachedFavoriteTags);
                SetLastSavedTags(cachedLastTags);
                SetRecentlyVisitedSection(cachedRecentlyVisited, cachedCategories);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A cached profile with zero tags, or a Get Started block already on show, triggers a
        /// second profile call with true to confirm the count. A null profile leaves the block
        /// visible, since !(null &gt; 0) is true.
        /// </summary>
        private async Task LoadUserInfoSectionAsync()
        {
            var profile = await UserProfileManager.GetUserProfileAsync();
            if (profile?.TotalTagsEverCount == 0 || IsGetStartedVideosVisible)
            {
                profile = await UserProfileManager.GetUserProfileAsync(true);
                IsGetStartedVideosVisible = !(profile?.TotalTagsEverCount > 0);
            }

            // A first name X turns into ", X" for the greeting format; without one the greeting
            // gets an empty suffix.
            var message = string.IsNullOrEmpty(profile?.FirstName) ? string.Empty : ", " + profile?.FirstName;

            // The local clock picks the greeting: 06:00 to 11:59 is morning, 12:00 to 16:59
            // afternoon, and everything else, including 05:59 and 17:00, evening.
            if (DateTime.Now.TimeOfDay >= TimeSpan.FromHours(6) && DateTime.Now.TimeOfDay < TimeSpan.FromHours(12))
            {
                WelcomeTitle = string.Format(AppResources.GoodMorning, message);
            }
            else if (DateTime.Now.TimeOfDay >= TimeSpan.FromHours(12) && DateTime.Now.TimeOfDay < TimeSpan.FromHours(17))
            {
                WelcomeTitle = string.Format(AppResources.GoodAfternoon, message);
            }
            else
            {
                WelcomeTitle = string.Format(AppResources.GoodEvening, message);
            }
        }

        /// <summary>
        /// First page of 10 sales; a missing response keeps the previous section and cache
        /// untouched.
        /// </summary>
        private async Task LoadSalesSectionAsync()
        {
            var newSalesResponse = await AdvertisementAPIService.GetNewSalesAsync(1, 10, null);
            if (newSalesResponse?.Data?.Data != null)
            {
                SharedPreferences.SalesCache = newSalesResponse.Data.Data;
                SetNewSalesSections(newSalesResponse.Data.Data);
            }
        }

        /// <summary>
        /// Writes the cache and section only when the service says to update, the call succeeded
        /// and data exists; any other result keeps what is shown.
        /// </summary>
        private async Task LoadFavoriteSectionAsync()
        {
            var (response, doUpdate) = await TagService.GetTagsInSectionAsync(1, TagFilterType.Favorites, new FilterSettingsModel(), string.Empty);
            if (doUpdate && (response?.IsSuccess ?? false) && response.Data != null)
            {
                SharedPreferences.FavoriteTagsCache = response.Data;
                SetFavoriteSection(response.Data);
            }
        }

        /// <summary>
        /// No success check here: a response with null Data is cached as null, which makes the next
        /// TryToApplyCache fail, and SetLastSavedTags clears the list.
        /// </summary>
        private async Task LoadLastTagsSectionAsync()
        {
            _toast?.Cancel();

            var (response, doUpdate) = await TagService.GetTagsInSectionAsync(1, TagFilterType.LastSaved, new FilterSettingsModel(), string.Empty);
            if (response != null && doUpdate)
            {
                SharedPreferences.LastSavedTagsCache = response.Data;
                SetLastSavedTags(response.Data);
            }
        }

        /// <summary>
        /// Coupons are first page, 10 newest, and are not written to any cache.
        /// </summary>
        private async Task LoadCouponsSectionAsync()
        {
            var coupons = await CouponsService.GetCouponsAsync(1, 10, CouponSortType.Newest, SortOrderType.Desc, null, true);
            if (coupons != null)
            {
                SetCouponsSection(coupons);
            }
        }

        /// <summary>
        /// Needs the categories from LoadData to build each retailer's category label; failures
        /// leave the section as it was.
        /// </summary>
        private async Task LoadRecentlyVisitedSectionAsync(List<RetailerCategoryResponseModel> categories)
        {
            var recentlyVisited = await RetailerService.GetRecentlyVisitedRetailersAsync(1, 10);
            if (recentlyVisited?.Data != null && recentlyVisited.IsSuccess)
            {
                SharedPreferences.RecentlyVisitedCache = recentlyVisited.Data;
                SetRecentlyVisitedSection(recentlyVisited.Data, categories);
            }
        }

        /// <summary>
        /// Each group missing from the dictionary leaves its section and title as they were. Titles
        /// come from the server groups with a localized fallback, and category labels are resolved
        /// against the passed categories.
        /// </summary>
        protected override void SetRetailersSections(Dictionary<RetailerGroup, List<RetailerResponseModel>> retailers,
            List<RetailerGroupResponseModel> groups, List<RetailerCategoryResponseModel> categories)
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (retailers.ContainsKey(RetailerGroup.Featured))
                {
                    FeaturedName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Featured, AppResources.Featured);
                    FeaturedRetailers = retailers[RetailerGroup.Featured].SelectRetailers(r => new FeaturedRetailerViewModel(
                        new RetailerCommandParameter(RetailerGroup.Featured, r))
                    {
                        Category = RetailerService.GetMainCategoryName(r, categories)
                    });
                }

                if (retailers.ContainsKey(RetailerGroup.Cashback))
                {
                    CashbackName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Cashback, AppResources.Cashback);
                    CashbackRetailers = retailers[RetailerGroup.Cashback].SelectRetailers(r => new CashbackRetailerViewModel(
                        new RetailerCommandParameter(RetailerGroup.Cashback, r)));
                }

                if (retailers.ContainsKey(RetailerGroup.Trending))
                {
                    TrendingName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Trending, AppResources.Trending);
                    TrendingRetailers = retailers[RetailerGroup.Trending].SelectRetailers(r => new RetailerWithCategoryViewModel(
                        new RetailerCommandParameter(RetailerGroup.Trending, r))
                    {
                        Category = RetailerService.GetMainCategoryName(r, categories)
                    }).ToList();
                }

                if (retailers.ContainsKey(RetailerGroup.WeAreLoving))
                {
                    WeAreLovingName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.WeAreLoving, AppResources.WeAreLoving);
                    LovingRetailers = retailers[RetailerGroup.WeAreLoving].SelectRetailers(r => new BaseRetailerViewModel(
                        new RetailerCommandParameter(RetailerGroup.WeAreLoving, r))).ToList();
                }

                if (retailers.ContainsKey(RetailerGroup.NewRetailers))
                {
                    NewRetailersName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.NewRetailers, AppResources.New);
                    NewRetailers = retailers[RetailerGroup.NewRetailers].SelectRetailers(r => new BaseRetailerViewModel(
                        new RetailerCommandParameter(RetailerGroup.NewRetailers, r))).ToList();
                }
            });
        }

        /// <summary>
        /// Expects a non-null list; both callers check it before calling.
        /// </summary>
        private void SetNewSalesSections(List<NewSalesResponseModel> sales) => DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
        {
            NewSales = sales.Select(r => new NewSaleViewModel(r)).ToList();
        });

        /// <summary>
        /// BuildCouponViewModel returns an ICouponStrategy; the cast assumes each built view model
        /// derives from ExtendedBindableObject, otherwise it throws InvalidCastException.
        /// </summary>
        private void SetCouponsSection(List<BaseCouponTextAdvertisementResponseModel> coupons) => DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
        {
            PopularCoupons = coupons.Select(couponModel =>
            {
                var vm = CouponHelpers.BuildCouponViewModel(couponModel);
                ((ExtendedBindableObject)vm).PageName = PageName;
                return vm;
            }).ToList();
        });

        /// <summary>
        /// Each tag gets TagAction as its action callback and opens its product page with a delete
        /// hook that routes back through TagAction, so deletions from the product page update this
        /// tab too. tags must be non-null.
        /// </summary>
        private void SetFavoriteSection(List<ExtendedTagResponseModel> tags)
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                var selectedTags = tags.Select(tag => new TagViewModel(tag, TagAction, null)
                {
                    PageName = PageName,
                    OpenProductPage = async (tagViewModel, scrollRequestedItem) =>
                    {
                        await NavigationService.NavigateToAsync(new ProductViewModel(tagViewModel, scrollRequestedItem)
                        {
                            CanGoBack = true,
                            RemoveTagAction = t => TagAction(t.Id, MenuItem.Delete)
                        });
                    }
                });

                // A new collection instance is assigned so the setter raises
                // IsFavoriteTagsVisible.
                FavoriteTags = new ObservableRangeCollection<TagViewModel>(selectedTags);
            });
        }

        /// <summary>
        /// Category labels are upper-cased and IsUnderlined alternates starting with true: three
        /// retailers give true, false, true.
        /// </summary>
        private void SetRecentlyVisitedSection(List<RetailerResponseModel> retailers, List<RetailerCategoryResponseModel> categories)
            => DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                var previousIsUnderlined = false;
                var items = retailers.SelectRetailers(r =>
                    new RecentlyVisitedRetailerViewModel(new RetailerCommandParameter(RetailerGroup.RecentlyVisited, r))
                    {
                        Category = RetailerService.GetMainCategoryName(r, categories)?.ToUpper(),
                        IsUnderlined = previousIsUnderlined = !previousIsUnderlined
                    }).ToList();

                // A single result gets an invisible placeholder, so the section then holds two
                // items, one hidden.
                if (items.Count == 1)
                {
                    items.Add(new RecentlyVisitedRetailerViewModel(
                        new RetailerCommandParameter(RetailerGroup.RecentlyVisited, new RetailerResponseModel()))
                    {
                        IsVisible = false
                    });
                }

                LastVisitedRetailers = new List<RecentlyVisitedRetailerViewModel>(items);
            });

        /// <summary>
        /// An empty or null input clears a non-empty list by assigning an empty collection; when
        /// the list is already empty or null it is left as is, so no change event is raised.
        /// </summary>
        private void SetLastSavedTags(List<ExtendedTagResponseModel> lastTags) =>
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (lastTags != null && lastTags.Any())
                {
                    var selectedTags = lastTags.Select(tag => new TagViewModel(tag, TagAction, null)
                    {
                        PageName = PageName,
                        OpenProductPage = async (tagViewModel, scrollRequestedItem) =>
                        {
                            await NavigationService.NavigateToAsync(new ProductViewModel(tagViewModel, scrollRequestedItem)
                            {
                                CanGoBack = true,
                                RemoveTagAction = t => TagAction(t.Id, MenuItem.Delete)
                            });
                        }
                    });
                    LastSavedTags = new ObservableRangeCollection<TagViewModel>(selectedTags);
                }
                else if (LastSavedTags?.Any() == true)
                {
                    LastSavedTags = new ObservableRangeCollection<TagViewModel>();
                }
            });

        /// <summary>
        /// Each full-list screen is built over the section list currently shown, not a fresh fetch;
        /// unknown section types are only reported to analytics.
        /// </summary>
        private void OnSeeAllRetailersCommand(DralevikSectionType sectionType)
        {
            switch (sectionType)
            {
                case DralevikSectionType.Cashback:
                    this.NavigationTabViewModel.Push(new CashbackTabViewModel { CanGoBack = true, Title = CashbackName });
                    break;

                case DralevikSectionType.RecentlyVisited:
                    this.NavigationTabViewModel.Push(new RecentlyVisitedRetailersViewModel(LastVisitedRetailers) {Title = AppResources.RecentlyVisited});
                    break;

                case DralevikSectionType.NewSales:
                    this.NavigationTabViewModel.Push(new NewSalesViewModel(NewSales));
                    break;

                case DralevikSectionType.Trending:
                    this.NavigationTabViewModel.Push(new RetailersWithCategoryViewModel(RetailerGroup.Trending, TrendingRetailers) { Title = TrendingName });
                    break;

                case DralevikSectionType.WeAreLoving:
                    this.NavigationTabViewModel.Push(new SimpleRetailersViewModel(RetailerGroup.WeAreLoving, LovingRetailers) { Title = WeAreLovingName });
                    break;

                case DralevikSectionType.NewRetailers:
                    this.NavigationTabViewModel.Push(new SimpleRetailersViewModel(RetailerGroup.NewRetailers, NewRetailers) { Title = NewRetailersName });
                    break;

                case DralevikSectionType.Featured:
                    this.NavigationTabViewModel.Push(new FeaturedRetailersViewModel(RetailerGroup.Featured, FeaturedRetailers) { Title = FeaturedName });
                    break;

                default:
                    AnalyticsService.TrackException($"Not found key for see all: {sectionType}", nameof(OnSeeAllRetailersCommand));
                    break;
            }
        }

        /// <summary>
        /// Switches to the My Items tab filtered to last saved instead of pushing a screen in this
        /// tab.
        /// </summary>
        private void OnSeeAllLastSavedTagsCommand() => TabbedPageHelper.SetSelectedTab(TabType.MyItems, TagFilterType.LastSaved);

        /// <summary>
        /// The click is tracked with the ad package id before the redirect, so tracking happens
        /// even if the redirect fails.
        /// </summary>
        private async Task OnOpenNewSaleCommand(NewSaleViewModel newSale)
        {
            var parameters = new Dictionary<string, string> {{"package_id", newSale.AdPackageId.ToString()}};
            TrackClickEvent("ad_package_card", AppResources.StealsDeals, parameters);

            await AdvertisementHelper.HandleRedirectAsync(newSale.Url, SharedPreferences.UserId, newSale.AdPackageId, newSale.Name, newSale.CashbackValue);
        }

        /// <summary>
        /// Always uses the newest sort; a new screen is pushed only when the current one is not
        /// already a newest-sorted coupon list, followed by RemovePrevious(1).
        /// </summary>
        private void OnSeeAllCouponsCommand()
        {
            var sortType = CouponSortType.Newest;

            if (!(this.NavigationTabViewModel.CurrentTabViewModel is SeeAllCouponsViewModel seeAllCoupons) || seeAllCoupons.SortType != sortType)
            {
                var couponsViewModel = new SeeAllCouponsViewModel
                {
                    CanGoBack = true,
                    SortType = sortType
                };
                this.NavigationTabViewModel.Push(couponsViewModel);
                this.NavigationTabViewModel.RemovePrevious(1);
            }
        }

        private void OnOpenGetStartedCommand() => this.NavigationTabViewModel.Push(new GetStartedTabViewModel());

        private void OnSeeAllFavoriteTagsCommand() => TabbedPageHelper.SetSelectedTab(TabType.MyItems, TagFilterType.Favorites);

        /// <summary>
        /// Tracks the click with the retailer id and opens it synchronously, returning a completed
        /// task to fit the async command.
        /// </summary>
        private Task OnOpenTormeTorRetailerCommand(RetailerCommandParameter retailer)
        {
            var parameters = new Dictionary<string, string>
            {
                {"tormetor_id", retailer.Model.Id.ToString()}
            };
            TrackClickEvent("tormetor_retailer", AppResources.TormeTor, parameters);

            RetailerRedirectService.OpenTormeTorRetailer(retailer.Model);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Drops the banner selection and loads coupons for all favourite retailers, which ends in
        /// the Coupons state; it requires FavouriteRetailersLoaded to have fired so
        /// _allFavouriteRetailers is set.
        /// </summary>
        private async Task OnGotItTapCommand()
        {
            SetFavouriteRetailersSectionState(FavoriteRetailersState.CouponsLoading);
            _selectedRetailers?.Clear();
            FavouriteRetailers.ForEach(x => x.IsSelected = false);
            await LoadFavouriteCoupons(_allFavouriteRetailers.Select(x => x.Model.Id).ToArray());
        }

        #endregion


        #region -- Favourite retailer section --

        /// <summary>
        /// Called on the main thread for each FavouriteRetailersLoaded event. It resets the
        /// selection and shows RetailerAdding or Empty; with no favourites the id array is empty,
        /// LoadFavouriteCoupons does nothing and the state stays Empty.
        /// </summary>
        private async Task UpdateFavouriteRetailersAndCoupons(List<FavouriteRetailerViewModel> list)
        {
            _allFavouriteRetailers = new List<FavouriteRetailerViewModel>(list);
            _selectedRetailers = new List<int>();
            var retailerIds = _allFavouriteRetailers.Select(x => x.Model.Id).ToArray();

            FavouriteRetailers.Clear();
            FavouriteRetailers.AddRange(list, NotifyCollectionChangedAction.Add);
            SetFavouriteRetailersSectionState(FavouriteRetailers.Any() ? FavoriteRetailersState.RetailerAdding : FavoriteRetailersState.Empty);
            await LoadFavouriteCoupons(retailerIds);
        }

        private async Task<List<CouponViewModel>> GetCouponsByRetailers(int[] retailerIds)
        {
            // First page of up to 20 coupons for the given retailers; OfType keeps only
            // CouponResponseModel entries, and a null response gives an empty list.
            var coupons = await CouponsService.GetCouponsAsync(1, 20, CouponSortType.None, SortOrderType.Desc, retailerIds, true);
            var couponResult = coupons?.OfType<CouponResponseModel>();
            return couponResult?
                       .Select(x => new CouponViewModel(x))
                       .ToList()
                   ?? new List<CouponViewModel>();
        }

        /// <summary>
        /// The list is cleared and refilled in place rather than replaced. With no selection the
        /// state becomes Coupons even when no coupons came back; with a selection it reflects
        /// whether any came back. Empty ids change nothing.
        /// </summary>
        private async Task LoadFavouriteCoupons(int[] ids)
        {
            if (ids.Any())
            {
                var coupons = await GetCouponsByRetailers(ids);
                FavouriteCouponsList.Clear();
                FavouriteCouponsList.AddRange(coupons);

                if (!_selectedRetailers.Any())
                {
                    SetFavouriteRetailersSectionState(FavoriteRetailersState.Coupons);
                }
                else
                {
                    SetFavouriteRetailersSectionState(coupons.Any()
                        ? FavoriteRetailersState.SelectedRetailerWithCoupons
                        : FavoriteRetailersState.SelectedRetailerWithoutCoupons);
                }
            }
        }

        /// <summary>
        /// Tracking comes first; the result of adding arrives through the manager's
        /// AddRetailersLoading and FavouriteRetailersLoaded events.
        /// </summary>
        private async Task OnAddRetailerToFavouritesCommand()
        {
            TrackClickEvent("add_favorite_store", "favorite_retailers_banner");
            await RetailerService.FavoriteStoresManager.AddRetailerToFavouritesAsync();
        }

        /// <summary>
        /// If this was the last selected retailer, coupons for all favourites are fetched again.
        /// Otherwise the retailer's coupons are just removed from the shown list: with picks [7, 3]
        /// and 3 removed, coupons whose RetailerId is 3 go and the state says whether any coupons
        /// are left for 7.
        /// </summary>
        private async Task UnselectFavouriteRetailersCoupons(int retailerId)
        {
            var selected = FavouriteRetailers.FirstOrDefault(x => x.Model.Id == retailerId);
            if (selected != null)
            {
                selected.IsSelected = false;
            }

            var index = _selectedRetailers.IndexOf(r => r == retailerId);
            if (index != -1)
            {
                _selectedRetailers.RemoveAt(index);
            }

            if (!_selectedRetailers.Any())
            {
                await LoadFavouriteCoupons(_allFavouriteRetailers.Select(x => x.Model.Id).ToArray());
                SetFavouriteRetailersSectionState(FavoriteRetailersState.Coupons);
            }
            else
            {
                var coupons = FavouriteCouponsList.Where(c => c.RetailerId == retailerId).ToArray();

                if (coupons.Any())
                {
                    FavouriteCouponsList.RemoveRange(coupons);
                }

                SetFavouriteRetailersSectionState(FavouriteCouponsList.Any()
                    ? FavoriteRetailersState.SelectedRetailerWithCoupons
                    : FavoriteRetailersState.SelectedRetailerWithoutCoupons);
            }
        }

        /// <summary>
        /// The state is set to CouponsLoading before the toggle so the banner shows loading during
        /// either branch.
        /// </summary>
        private async Task OnSelectFavouriteRetailerCommand(FavouriteRetailerViewModel retailerModel)
        {
            TrackClickEvent("favorite_retailer", "favorite_retailers_banner");
            SetFavouriteRetailersSectionState(FavoriteRetailersState.CouponsLoading);

            retailerModel.IsSelected = !retailerModel.IsSelected;

            if (!retailerModel.IsSelected)
            {
                await UnselectFavouriteRetailersCoupons(retailerModel.Model.Id);
            }
            else
            {
                // New picks go to the front; picking 5 then 9 gives [9, 5], and coupons are
                // fetched for all picks at once.
                _selectedRetailers.Insert(0, retailerModel.Model.Id);
                await LoadFavouriteCoupons(_selectedRetailers.ToArray());
            }
        }

        /// <summary>
        /// State changes may come from background continuations, so the assignment is moved to the
        /// main thread.
        /// </summary>
        private void SetFavouriteRetailersSectionState(FavoriteRetailersState state) => DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
        {
            FavouriteRetailersState = state;
        });

        /// <summary>
        /// Only the start of loading is handled: the selection is dropped and the banner shows
        /// RetailerAdding over existing favourites or FullLoading when there are none; the end is
        /// reflected by the next FavouriteRetailersLoaded.
        /// </summary>
        private void HandleAddingRetailersLoading(object sender, bool isLoading)
        {
            if (isLoading)
            {
                _selectedRetailers.Clear();
                SetFavouriteRetailersSectionState(
                    FavouriteRetailers.Any()
                        ? FavoriteRetailersState.RetailerAdding
                        : FavoriteRetailersState.FullLoading);
            }
        }

        #endregion

        #region -- Tag section logic --

        /// <summary>
        /// Called by tag items with an action. The TagManager mark for this id and action is
        /// toggled, so doing the same action twice, such as favourite then unfavourite, leaves it
        /// unmarked. Being async void, errors in the delete path are not seen by the caller.
        /// </summary>
        private async void TagAction(int id, MenuItem action)
        {
            var lastSavedItem = LastSavedTags?.FirstOrDefault(tag => tag.Id == id);
            var favoriteItem = FavoriteTags?.FirstOrDefault(tag => tag.Id == id);

            if (TagManager.IsMarkedAsModified(typeof(HomeTabViewModel), id, action))
            {
                TagManager.UnMarkTagAsModified(typeof(HomeTabViewModel), id, action);
            }
            else
            {
                TagManager.MarkTagAsModified(typeof(HomeTabViewModel), id, action);
            }

            switch (action)
            {
                case MenuItem.AddToFavorites:
                    // Syncs both sections, then scrolls the favourites list only if it is visible,
                    // which needs more than three tags.
                    HandleFavouriteAction(lastSavedItem, favoriteItem);
                    if (IsFavoriteTagsVisible)
                    {
                        ScrollFavoriteTagsToStartAction?.Invoke();
                    }
                    break;

                case MenuItem.Delete:
                    // The tag leaves both lists at once and the undo toast is shown; the server
                    // delete waits on the toast.
                    RemovedFromCollection(id, lastSavedItem, favoriteItem);
                    await HandleDeleteTagActionAsync(id);
                    break;
            }
        }

        private async Task HandleDeleteTagActionAsync(int id)
        {
            // The first callback reloads both sections and removes the delete mark; the second
            // runs the server delete. DeleteTagAsync is called only from that second path, so
            // undoing just has to reload lists that still hold the tag on the server.
            _toast = new InformationToastViewModel(
                InformationToastType.Deleted,
                async () =>
                {
                    await Task.WhenAll(LoadLastTagsSectionAsync(), LoadFavoriteSectionAsync());
                    TagManager.UnMarkTagAsModified(typeof(HomeTabViewModel), id, MenuItem.Delete);
                },
                async () => await CompleteRemovingAsync(id))
            {
                ButtonText = AppResources.Undo,
                Title = AppResources.ItemDeleted
            };

            await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(_toast, true, true);
        }

        /// <summary>
        /// On failure the last-saved list is reloaded, which brings the tag back, and an error
        /// toast is shown.
        /// </summary>
        private async Task CompleteRemovingAsync(int id)
        {
            var response = await TagService.DeleteTagAsync(id);
            if (!response)
            {
                await DeviceExtensions.InvokeOnMainThreadAsync(LoadLastTagsSectionAsync);
                await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(new InformationToastViewModel(InformationToastType.Error)
                {
                    ButtonText = AppResources.Close,
                    Title = AppResources.GeneralErrorOccurredTitle,
                }, true, true);
            }
        }

        /// <summary>
        /// Looks up the tag in both sections by id and removes it through RemovedFromCollection.
        /// </summary>
        private void RemoveFromCollectionById(int id)
        {
            var lastSavedItem = LastSavedTags?.FirstOrDefault(tag => tag.Id == id);
            var favoriteItem = FavoriteTags?.FirstOrDefault(tag => tag.Id == id);
            RemovedFromCollection(id, lastSavedItem, favoriteItem);
        }

        /// <summary>
        /// Marks the id as deleted regardless of TagAction's toggle, then removes the given items;
        /// visibility is raised by hand because the collections are edited in place.
        /// </summary>
        private void RemovedFromCollection(int id, TagViewModel lastSavedItem, TagViewModel favoriteItem)
        {
            TagManager.MarkTagAsModified(typeof(HomeTabViewModel), id, MenuItem.Delete);
            if (lastSavedItem != null)
            {
                LastSavedTags.Remove(lastSavedItem);
                OnPropertyChanged(nameof(IsLastSavedTagsVisible));
            }

            if (favoriteItem != null)
            {
                FavoriteTags.Remove(favoriteItem);
                OnPropertyChanged(nameof(IsFavoriteTagsVisible));
            }
        }

        /// <summary>
        /// Same lookup, mark and removal as RemoveFromCollectionById, done inline.
        /// </summary>
        private void RemoveFromCollection(int id)
        {
            var lastSavedItem = LastSavedTags?.FirstOrDefault(tag => tag.Id == id);
            var favoriteItem = FavoriteTags?.FirstOrDefault(tag => tag.Id == id);
            TagManager.MarkTagAsModified(typeof(HomeTabViewModel), id, MenuItem.Delete);

            if (lastSavedItem != null)
            {
                LastSavedTags.Remove(lastSavedItem);
                OnPropertyChanged(nameof(IsLastSavedTagsVisible));
            }

            if (favoriteItem != null)
            {
                FavoriteTags.Remove(favoriteItem);
                OnPropertyChanged(nameof(IsFavoriteTagsVisible));
            }
        }

        /// <summary>
        /// Called after the item's favourite flag has been toggled. The first block handles an
        /// unfavourite: the tag leaves Favorites and the last-saved copy is set to not favourite,
        /// keeping both copies in step.
        /// </summary>
        private void HandleFavouriteAction(TagViewModel lastSavedItem, TagViewModel favoriteItem)
        {
            // Handling item in the section "Favorites"
            if ((favoriteItem != null && !favoriteItem.IsFavorite) || (lastSavedItem != null && !lastSavedItem.IsFavorite))
            {
                if (favoriteItem != null)
                {
                    FavoriteTags.Remove(favoriteItem);
                }

                if (lastSavedItem != null)
                {
                    lastSavedItem.IsFavorite = false;
                }
            }

            // Handling item in the section "Last saved"
            if (lastSavedItem != null && lastSavedItem.IsFavorite && this.FavoriteTags != null && this.FavoriteTags.All(f => f.Id != lastSavedItem.Id))
            {
                var index = 0;

                // Finds the first favourite created before this tag: with creation times 50, 30,
                // 10 and a tag at 40, index becomes 1 and the tag goes between 50 and 30. If none
                // is older or a CreatedAt is null, index stays 0 and the tag goes to the front.
                for (var i = 0; i < FavoriteTags.Count; i++)
                {
                    if (FavoriteTags[i].CreatedAt != null && lastSavedItem.CreatedAt != null && FavoriteTags[i].CreatedAt < lastSavedItem.CreatedAt)
                    {
                        index = i;
                        break;
                    }
                }

                if (index < 20)
                {
                    FavoriteTags.Insert(index, lastSavedItem);
                }

                // Keeps at most 20 favourites by dropping the last, oldest entry after an insert.
                if (this.FavoriteTags.Count > 20)
                {
                    this.FavoriteTags.RemoveAt(this.FavoriteTags.Count - 1);
                }
            }

            OnPropertyChanged(nameof(IsFavoriteTagsVisible));
        }

        /// <summary>
        /// Stores the last-saved count as SavedItemsCounter in the first settings record; it is
        /// called after pushes and after fetched loads.
        /// </summary>
        private async Task UpdateSettings(int count)
        {
            var settings = await this.SettingsRepository.FirstAsync();
            settings.SavedItemsCounter = count;
            await this.SettingsRepository.UpdateAsync(settings);
        }

        #endregion
    }
}
