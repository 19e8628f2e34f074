/*
 * Runs the My Items tab for a user with nothing saved yet: a fixed set of get-started videos plus
 * rows of trending and cashback retailers. On initialization it subscribes to tag-saved silent
 * pushes and loads retailer categories, groups and grouped retailers. It shows the three
 * shared-preference caches at once when all of them exist, and otherwise waits on the network; the
 * refresh command always waits on the network. SetRetailersSections turns the grouped retailers
 * into row view models on the main thread. The first push carrying a saved tag unsubscribes and
 * replaces the navigation root with a MyItemsViewModel that shares the same CongratsRule.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers.Onboarding;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Models.ResponseModel.Tags;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.ViewModels.Tabs.Retailers;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    /// <summary>
    /// My Items tab of a user with no saved items: the how-to videos and stores to start from. The
    /// first saved item replaces it with the items list.
    /// </summary>
    public class MyItemsEmptyStateTabViewModel : BaseCacheTabViewModel, ISilentPushNotificationSubscriber
    {
        #region Fields

        private readonly CongratsRule _congratsRule;
        private IList<GetStartedVideoModel> _videoModels;
        private IList<RetailerWithCategoryViewModel> _trendingRetailers;
        private IList<CashbackRetailerViewModel> _cashbackRetailers;
        private string _trendingName;
        private string _cashbackName;
        /// <summary>
        /// Set by the first saved-item push, so that later pushes arriving before the root swap are
        /// ignored.
        /// </summary>
        private bool _isItemSaved;

        private ICommand _seeAllRetailersCommand;
        private ICommand _openRetailerCommand;
        private ICommand _cashbackClickedCommand;

        #endregion

        #region Services

        /// <summary>
        /// Resolved from the container on each access rather than held in a field.
        /// </summary>
        private ISilentPushNotificationsBroadcaster SilentPushNotificationsBroadcaster => DependencyService.Container.Resolve<ISilentPushNotificationsBroadcaster>();

        private ISettingsRepository SettingsRepository => DependencyService.Container.Resolve<ISettingsRepository>();

        #endregion

        #region Properties

        public IList<GetStartedVideoModel> VideoModels
        {
            get => _videoModels;
            set => SetField(ref _videoModels, value);
        }

        /// <summary>
        /// False for null as well as for an empty list; the TrendingRetailers setter raises its
        /// change, because nothing else would.
        /// </summary>
        public bool IsTrendingRetailersVisible => TrendingRetailers?.Any() == true;

        public IList<RetailerWithCategoryViewModel> TrendingRetailers
        {
            get => _trendingRetailers;
            set
            {
                // SetField reports whether the value changed, so the visibility flag is raised
                // again only on a real change.
                if (SetField(ref _trendingRetailers, value))
                {
                    OnPropertyChanged(nameof(IsTrendingRetailersVisible));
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

        public string TrendingName
        {
            get => _trendingName;
            set => SetField(ref _trendingName, value);
        }

        public string CashbackName
        {
            get => _cashbackName;
            set => SetField(ref _cashbackName, value);
        }

        /// <summary>
        /// Commands are created lazily on first binding and then reused.
        /// </summary>
        public ICommand SeeAllRetailersCommand => _seeAllRetailersCommand ??= new Command<RetailerGroup>(OnSeeAllRetailersCommand);

        public ICommand OpenRetailerCommand => _openRetailerCommand ??= new AsyncCommand<RetailerCommandParameter>(OnOpenRetailerCommand);

        public ICommand CashbackClickedCommand => _cashbackClickedCommand ??= new AsyncCommand<CashbackRetailerCommandParameter>(OnCashbackClickedCommand);

        #endregion

        #region Constructors

        public MyItemsEmptyStateTabViewModel(CongratsRule congratsRule) : base(TabType.MyItems)
        {
            _congratsRule = congratsRule;
            // The video list is the one the get-started tab uses and does not depend on any loaded
            // data.
            VideoModels = GetStartedTabViewModel.GetVideos();
        }

        #endregion

        #region Lifecycle

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            SilentPushNotificationsBroadcaster.Subscribe(this, NotificationType.TagSaved);
            // true lets cached sections show without a refresh spinner.
            await LoadDataAsync(true);
        }

        protected override async Task OnRefreshItemsCommand()
        {
            // A refresh skips the cache, so the spinner stays until the network result is in.
            await LoadDataAsync(false);
        }

        public override void OnPopped()
        {
            base.OnPopped();
            // Pairs with the subscribe in InitializeAsync, so a popped tab no longer receives
            // pushes.
            SilentPushNotificationsBroadcaster.Unsubscribe(this, NotificationType.TagSaved);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The cached sections are shown at once when all parts are cached; the network result
        /// replaces them when it arrives.
        /// </summary>
        private async Task LoadDataAsync(bool useCache)
        {
            // The spinner shows only when the cache is bypassed; the cached path shows data
            // without one.
            await DeviceExtensions.InvokeOnMainThreadAsync(() => IsRefreshing = !useCache);

            // Started before the cache check, so the network load runs in both paths; with a full
            // cache it goes on in the background and is never awaited. Categories and groups are
            // requested together, and both are needed before the sections can be loaded.
            var fetchTask = Task.Run(async () =>
            {
                var categoriesTask = LoadRetailerCategoriesAsync();
                var groupsTask = LoadRetailerGroupsAsync();
                var categories = await categoriesTask;
                var groups = await groupsTask;
                await LoadRetailersSectionsAsync(groups, categories);
            });

            var categoriesCache = SharedPreferences.RetailerCategoriesCache;
            var groupsCache = SharedPreferences.RetailerGroupsCache;
            var retailersCache = SharedPreferences.GroupedRetailersCache;
            // All three caches are required: the sections need the groups for their names and the
            // categories for the trending labels.
            if (useCache && categoriesCache != null && groupsCache != null && retailersCache != null)
            {
                SetRetailersSections(retailersCache, groupsCache, categoriesCache);
            }
            else
            {
                await fetchTask;
            }

            // On the cached path this clears the flag while fetchTask may still be running.
            await DeviceExtensions.InvokeOnMainThreadAsync(() => IsRefreshing = false);
        }

        protected override void SetRetailersSections(Dictionary<RetailerGroup, List<RetailerResponseModel>> retailers,
            List<RetailerGroupResponseModel> groups, List<RetailerCategoryResponseModel> categories)
        {
            // Can be reached from the background fetch, so the property changes are marshalled to
            // the main thread.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                // A group missing from the dictionary leaves its previous row and name as they
                // were.
                if (retailers.ContainsKey(RetailerGroup.Trending))
                {
                    // Takes the group name sent by the server and falls back to the local resource
                    // text.
                    TrendingName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Trending, AppResources.Trending);
                    TrendingRetailers = retailers[RetailerGroup.Trending].SelectRetailers(r => new RetailerWithCategoryViewModel(
                        new RetailerCommandParameter(RetailerGroup.Trending, r))
                    {
                        Category = RetailerService.GetMainCategoryName(r, categories)
                    }).ToList();
                }

                if (retailers.ContainsKey(RetailerGroup.Cashback))
                {
                    CashbackName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Cashback, AppResources.Cashback);
                    CashbackRetailers = retailers[RetailerGroup.Cashback].SelectRetailers(r => new CashbackRetailerViewModel(
                        new RetailerCommandParameter(RetailerGroup.Cashback, r)));
                }
            });
        }

        /// <summary>
        /// Cashback opens its own tab, while trending reuses the view models already built instead
        /// of loading again; any other group only logs an exception.
        /// </summary>
        private void OnSeeAllRetailersCommand(RetailerGroup retailerGroup)
        {
            switch (retailerGroup)
            {
                case RetailerGroup.Cashback:
                    NavigationTabViewModel?.Push(new CashbackTabViewModel
                    {
                        CanGoBack = true,
                        Title = CashbackName
                    });
                    break;

                case RetailerGroup.Trending:
                    NavigationTabViewModel?.Push(new RetailersWithCategoryViewModel(retailerGroup, TrendingRetailers)
                    {
                        Title = TrendingName
                    });
                    break;

                default:
                    AnalyticsService.TrackException($"Not found key for see all: {retailerGroup}", nameof(OnSeeAllRetailersCommand));
                    break;
            }
        }

        /// <summary>
        /// The first saved item swaps this tab for the items list, which loads it, and the
        /// congratulation follows once it is due.
        /// </summary>
        public void HandleNotification(IPushModel data)
        {
            // Only a saved tag matters, and only the first one.
            if (_isItemSaved || !(data is ExtendedTagResponseModel))
            {
                return;
            }

            // Set before the main-thread hop, so a second push arriving in the meantime already
            // returns here.
            _isItemSaved = true;
            DeviceExtensions.InvokeOnMainThreadIfRequired(async () =>
            {
                SilentPushNotificationsBroadcaster.Unsubscribe(this, NotificationType.TagSaved);
                NavigationTabViewModel?.SetRoot(new MyItemsViewModel(_congratsRule));

                var settings = await SettingsRepository.FirstAsync();
                // Raised only from 0 to 1, so a larger stored count is kept.
                if (settings != null && settings.SavedItemsCounter < 1)
                {
                    settings.SavedItemsCounter = 1;
                    await SettingsRepository.UpdateAsync(settings);
                }

                // The rule's own check decides whether the congratulation is due.
                if (_congratsRule != null && await _congratsRule.IsValidAsync())
                {
                    await _congratsRule.InvokeAsync();
                }
            });
        }

        #endregion
    }
}
