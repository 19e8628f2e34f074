/*
 * Loads cashback retailers from RetailerService ten at a time and lets the user filter them by
 * category and change their sort order. Category selection, sort changes, user refresh, external
 * category ids and initialization all reload through LoadDataWithThrottlingAsync. That method
 * cancels any load still in flight, resets paging and fetches page 1 on a background task.
 * OnLoadMoreItemsCommand then appends later pages. Both paths share _currentPageIndex,
 * _hasMoreItems, _selectedCategoryIds and SelectedSort, and each maps the sort the same way before
 * calling GetRetailersAsync.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Tabs {
        public class CashbackTabViewModel : BaseHeaderedTabViewModel {
        /// <summary>
        /// Page size for every retailer request. A page that returns exactly this many items is
        /// taken to mean more pages may follow.
        /// </summary>
        private const int PAGINATION_COUNT = 10;

        private ObservableRangeCollection<CashbackRetailerViewModel> _cashbackRetailers;

        private ICommand _openRetailerCommand;
        private ICommand _cashbackClickedCommand;
        private ICommand _sortCommand;

        /// <summary>
        /// Belongs to the most recent load. Cancelling it makes an older load throw away its
        /// response when it finishes.
        /// </summary>
        private CancellationTokenSource _retailerCancellationTokenSource;
        private List<int> _selectedCategoryIds = new List<int>();

        /// <summary>
        /// Pages are 1-based: a reload fetches page 1, and the first load-more fetches page 2.
        /// </summary>
        private int _currentPageIndex = 1;
        private bool _hasMoreItems;

        private SortOrderType _selectedSort = SortOrderType.CashbackPicksNone;
        /// <summary>
        /// Starts as true so the empty-result animation stays hidden until a load has actually
        /// produced an empty list.
        /// </summary>
        private bool _hasItems = true;
        private bool _isRefreshedByUser;

        public ICommand OpenRetailerCommand => _openRetailerCommand ?? (
                                                   _openRetailerCommand = new AsyncCommand<RetailerCommandParameter>(OnOpenRetailerCommand));

        public ICommand CashbackClickedCommand => _cashbackClickedCommand ?? (_cashbackClickedCommand =
                                                      new AsyncCommand<CashbackRetailerCommandParameter>(
                                                          OnCashbackClickedCommand));

        public ICommand SortCommand => _sortCommand ?? (
                                           _sortCommand = new Command<SortOrderType>(OnSortCommand));

        /// <summary>
        /// A new command is built on every read. It can run only while no reload is in progress, so
        /// paging never mixes with a page-1 reset.
        /// </summary>
        public override ICommand LoadMoreItemsCommand => new AsyncCommand(OnLoadMoreItemsCommand,
                                                                          () => !IsRefreshing);

        public ObservableRangeCollection<CashbackRetailerViewModel> CashbackRetailers {
            get => _cashbackRetailers;
            set => SetField(ref _cashbackRetailers, value);
        }

        public SortOrderType SelectedSort {
            get => _selectedSort;
            set => SetField(ref _selectedSort, value);
        }

        public bool HasItems {
            get => _hasItems;
            set {
                // SetField returns true only when the value changes, so the animation source is
                // re-announced only on a switch to "no items".
                if (SetField(ref _hasItems, value) && !value) {
                    OnPropertyChanged(nameof(ItemsResultAnimation));
                }
            }
        }

        public bool IsRefreshedByUser {
            get => _isRefreshedByUser;
            set => SetField(ref _isRefreshedByUser, value);
        }

        public override bool IsRefreshing {
            get => base.IsRefreshing;
            set => base.IsRefreshing = value;
        }

        // Animations
        public string ItemsResultAnimation => AnimationSourceProvider.EmptySearchAnimationSource;
        public override string EmptySearchText { get; set; }

        // Services
        private RetailerService RetailerService => DependencyService.Container.Resolve<RetailerService>();


        public CashbackTabViewModel() : base(TabType.Cashback) {
        }

        // Methods
        public async Task SetCategoriesIds(List<int> categoriesIds) {
            // A null or empty list is ignored and does not clear an existing selection. The
            // caller's list is kept by reference.
            if (categoriesIds != null && categoriesIds.Any()) {
                _selectedCategoryIds = categoriesIds;

                // Before initialization the ids are only stored. InitializeAsync reads them later
                // to pre-select the matching categories.
                if (IsInitialized) {
                    foreach (var category in Categories) {
                        category.IsSelected = categoriesIds.Contains(category.Id);
                    }

                    await LoadDataWithThrottlingAsync();
                }
            }
        }

        protected override async Task InitializeAsync() {
            var categoriesResponse =
                await RetailerService.GetRetailerCategoriesAsync();

            // The retailer load starts before the category list is built, so the first page uses
            // the stored category ids.
            await LoadDataWithThrottlingAsync();

            // If no category response arrives, the category bar stays hidden and Categories is not
            // set.
            if (categoriesResponse != null) {
                IsCategoryVisible = true;

                var notAllCategories = categoriesResponse
                                       .Where(x => x.HasRetailers);

                // A leading "All" entry with id -1 is selected only when no category ids are
                // stored. Only categories that have retailers follow it.
                var allCategories = new List<CategoryItemViewModel> {
                    new CategoryItemViewModel(-1, "All", true) {
                        IsSelected = !_selectedCategoryIds.Any()
                    }
                };
                allCategories.AddRange(notAllCategories.Select(c => new CategoryItemViewModel(c) {
                    IsSelected = _selectedCategoryIds.Contains(c.Id)
                }));

                Categories = new ObservableCollection<CategoryItemViewModel>(allCategories);
            }
        }

        protected override void OnSearchCommand(string searchText) { }

        protected override async void OnSelectCategoryCommand() {
            // Entries flagged as default are excluded, so selecting only "All" yields an empty id
            // list, which means no filter.
            var selectedCategoryIds = Categories.Where(c => c.IsSelected && !c.IsDefault)
                                                .Select(c => c.Id)
                                                .ToList();
            // The comparison depends on order: [3,5] against a stored [5,3] counts as a change and
            // triggers a reload.
            var isSame = selectedCategoryIds
                .SequenceEqual(_selectedCategoryIds);

            if (!isSame) {
                _selectedCategoryIds = selectedCategoryIds;

                await LoadDataWithThrottlingAsync();
            }
        }

        protected override async Task OnRefreshItemsCommand() {
            if (IsInitialized) {
                // The flag stays true until the awaited reload completes, which lets a
                // user-started refresh be told apart from other reloads.
                IsRefreshedByUser = true;

                await LoadDataWithThrottlingAsync();

                IsRefreshedByUser = false;
            }
        }

        protected override async Task OnLoadMoreItemsCommand() {
            var pageIndex = _currentPageIndex + 1;
            // Nothing is fetched once a short page has been seen, or after a null response.
            if (_hasMoreItems) {
                // "CashbackPicksNone" maps to total popularity in ascending order. Any other
                // choice sorts by commission, using the chosen value as the direction. This
                // mapping matches the one in LoadDataWithThrottlingAsync.
                var orderByType = SelectedSort == SortOrderType.CashbackPicksNone ? SortOrderType.Asc : SelectedSort;
                var sortByType = SelectedSort == SortOrderType.CashbackPicksNone
                    ? RetailerSortType.TotalPopularity
                    : RetailerSortType.Commission;
                var groupType = RetailerGroup.Cashback;
                var cashbackRetailersResponse =
                    await RetailerService.GetRetailersAsync(pageIndex, PAGINATION_COUNT, groupType, sortByType,
                                                            orderByType,
                                                            categoriesIds: _selectedCategoryIds);

                if (cashbackRetailersResponse != null && cashbackRetailersResponse.IsSuccess) {
                    // Example: page 2 returns 10 items, so _hasMoreItems stays true and the next
                    // call asks for page 3. If page 3 returns 4 items, paging stops.
                    _hasMoreItems = cashbackRetailersResponse.Data.Count == PAGINATION_COUNT;
                    _currentPageIndex = pageIndex;

                    // Items are appended to the existing collection, so the list is not replaced
                    // during paging.
                    CashbackRetailers.AddRange(
                        cashbackRetailersResponse.Data.Select(r =>
                                                                  new CashbackRetailerViewModel(
                                                                      new
                                                                          RetailerCommandParameter(
                                                                              RetailerGroup
                                                                                  .Cashback,
                                                                              r))).ToList(),
                        NotifyCollectionChangedAction.Add);
                } else {
                    // The page index is not advanced here. A non-null failed response keeps paging
                    // enabled so the same page can be retried, while a null response stops it.
                    _hasMoreItems = cashbackRetailersResponse != null && !cashbackRetailersResponse.IsSuccess;
                }
            }
        }

        protected override async Task OnSelectRetailerCommand(SimpleRetailerViewModel retailerViewModel) {
            await base.OnSelectRetailerCommand(retailerViewModel);
            // The search text is cleared after the base handling and before the retailer is
            // opened.
            SearchText = string.Empty;

            await OpenInAppOrRetailersInfoPage(retailerViewModel.Model);
        }

        private async void OnSortCommand(SortOrderType type) {
            var sortTrackParameters = new Dictionary<string,string> {
                {"text", type.GetDescription()}
            };
            
            // The click is tracked on every tap, even when the chosen sort is already active. A
            // reload happens only when the sort actually changes.
            TrackClickEvent("sort_by", sortTrackParameters);
            
            if (SelectedSort != type) {
                SelectedSort = type;

                await LoadDataWithThrottlingAsync();
            }
        }

        private Task LoadDataWithThrottlingAsync() {
            // Any load still running is cancelled before the new one starts, so only the latest
            // request updates the list.
            _retailerCancellationTokenSource?.Cancel();
            _retailerCancellationTokenSource = new CancellationTokenSource();
            var token = _retailerCancellationTokenSource.Token;

            // These resets happen synchronously, before the background task starts. The refreshing
            // flag also disables the load-more command until this load ends.
            IsRefreshing = true;
            _hasMoreItems = true;
            _currentPageIndex = 1;

            return Task.Run(async () => {
                try {
                    // Checking the token both before and after the fetch means a load that was
                    // superseded while waiting leaves IsRefreshing and the list for the newer load
                    // to set.
                    token.ThrowIfCancellationRequested();

                    var orderByType = SelectedSort == SortOrderType.CashbackPicksNone
                        ? SortOrderType.Asc
                        : SelectedSort;
                    
                    var sortByType = SelectedSort == SortOrderType.CashbackPicksNone
                        ? RetailerSortType.TotalPopularity
                        : RetailerSortType.Commission;
                    
                    var groupType = RetailerGroup.Cashback;

                    var cashbackRetailersResponse =
                        await RetailerService.GetRetailersAsync(_currentPageIndex, PAGINATION_COUNT, groupType, sortByType,
                                                                orderByType,
                                                                categoriesIds: _selectedCategoryIds);

                    token.ThrowIfCancellationRequested();

                    IsRefreshing = false;

                    if (cashbackRetailersResponse != null && cashbackRetailersResponse.IsSuccess) {
                        // On success the whole collection is replaced with a new instance holding
                        // only page 1.
                        CashbackRetailers = new ObservableRangeCollection<CashbackRetailerViewModel>(
                            cashbackRetailersResponse.Data.Select(
                                        r => new CashbackRetailerViewModel(
                                            new RetailerCommandParameter(
                                                RetailerGroup.Cashback,
                                                r)))
                                    .ToList());

                        // On failure, _hasMoreItems keeps the true value set during the reset.
                        _hasMoreItems = cashbackRetailersResponse.Data.Count == PAGINATION_COUNT;
                    }

                    // After a failed fetch this reflects the previously loaded list. Before any
                    // successful load the collection is null, which gives false.
                    HasItems = CashbackRetailers?.Any() ?? false;
                } catch (OperationCanceledException) {
                    // ignored
                }
            }, token);
        }

        private async Task OpenInAppOrRetailersInfoPage(Storage.Models.RetailerEntity retailerEntity) {
            // Opening is handed entirely to RetailerRedirectService.
            await RetailerRedirectService.OpenRetailer(retailerEntity);
        }
    }
}
