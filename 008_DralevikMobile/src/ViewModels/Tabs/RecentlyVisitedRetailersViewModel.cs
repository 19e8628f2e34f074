/*
 * Shows a paged list of recently visited retailers that starts from items handed in by the caller
 * and fills in the rest from RetailerService. The constructor seeds the list with the preloaded
 * items, and InitializeAsync then fetches the first page and appends only the entries past the
 * last preloaded one. Initialization, refresh and load-more share the paging state in
 * _currentPageIndex and _hasMoreItems. Every fetch goes through LoadData, which advances the page
 * only on a successful response. Refresh replaces the whole collection, while load-more appends to
 * it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    public class RecentlyVisitedRetailersViewModel : BaseHeaderedTabViewModel
    {
        #region Const
        /// <summary>
        /// Server page size; a page of exactly this many items is taken as a sign that another page
        /// may follow.
        /// </summary>
        private const int PageSize = 20;
        /// <summary>
        /// Fewer preloaded items than this means the preloaded set is already the whole list, so
        /// InitializeAsync turns paging off.
        /// </summary>
        private const int PreLoadedItemsCount = 10;
        #endregion
        #region Private variables
        private ObservableRangeCollection<RecentlyVisitedRetailerViewModel> _retailers;
        private ICommand _loadMoreCommand;
        private ICommand _openRetailerCommand;
        private ICommand _cashbackClickedCommand;
        private readonly IList<RecentlyVisitedRetailerViewModel> _preLoadedData;
        private int _currentPageIndex;
        /// <summary>
        /// Starts true so the first LoadData call reaches the service.
        /// </summary>
        private bool _hasMoreItems = true;
        #endregion
        #region Properties
        public RetailerService RetailerService => DependencyService.Container.Resolve<RetailerService>();
        public ICommand LoadMoreCommand => _loadMoreCommand ?? (_loadMoreCommand = new AsyncCommand(OnLoadMoreCommand, () => !IsRefreshing));
        public ICommand OpenRetailerCommand => _openRetailerCommand ?? (_openRetailerCommand = new AsyncCommand<RetailerCommandParameter>(OnOpenRetailerCommand));
        public ICommand CashbackClickedCommand => _cashbackClickedCommand ?? (_cashbackClickedCommand = new AsyncCommand<CashbackRetailerCommandParameter>(OnCashbackClickedCommand));
        public ObservableRangeCollection<RecentlyVisitedRetailerViewModel> Retailers
        {
            get => _retailers;
            set
            {
                SetField(ref _retailers, value);

                // Runs on every assignment, so a refresh that replaces the list also switches the
                // empty-state animation on or off.
                if (!_retailers.Any())
                {
                    IsEmptySearchAnimationVisible = true;
                    SearchResultAnimation = Helpers.AnimationSourceProvider.EmptySearchAnimationSource;
                }
                else
                {
                    IsEmptySearchAnimationVisible = false;
                }
            }
        }
        #endregion

        #region Constructor
        public RecentlyVisitedRetailersViewModel(IList<RecentlyVisitedRetailerViewModel> defaultCollection) : base(TabType.RecentlyVisitedRetailers)
        {
            CanGoBack = true;

            // LoadData sets the same flag on fetched items, so preloaded and fetched rows look
            // alike.
            foreach (var retailer in defaultCollection)
            {
                retailer.IsUnderlined = true;
            }

            _preLoadedData = defaultCollection;
            Retailers = new ObservableRangeCollection<RecentlyVisitedRetailerViewModel>(defaultCollection);
        }
        #endregion

        #region Override methods
        protected override async Task InitializeAsync()
        {
            // Page 1 overlaps the preloaded items, so only entries beyond them are appended.
            if (_preLoadedData.Count >= PreLoadedItemsCount)
            {
                // Fallback skip used when the last preloaded item is not found in the fetched
                // page.
                var skippedItemsCount = PreLoadedItemsCount;
                var response = await LoadData();
                if (response != null && response.Count() > _preLoadedData.Count)
                {
                    var responseContent = response.ToList();
                    var lastPreLoadedItem = _preLoadedData.LastOrDefault();
                    if (lastPreLoadedItem != null)
                    {
                        // Matched by RegionalId. For example, if the last preloaded item sits at
                        // index 12 of a 20-item page, 13 items are skipped and 7 appended.
                        var lastElementFromPrevNode = responseContent.FirstOrDefault(r => r.Model.RegionalId == lastPreLoadedItem.Model.RegionalId);
                        if (lastElementFromPrevNode != null)
                        {
                            var index = responseContent.IndexOf(lastElementFromPrevNode);
                            skippedItemsCount = index + 1;
                        }
                    }
                    Retailers.AddRange(responseContent.Skip(skippedItemsCount), NotifyCollectionChangedAction.Add);
                }
            }
            else
            {
                // With paging off, every later LoadData call returns null, so load-more does
                // nothing.
                _hasMoreItems = false;
                _currentPageIndex = 1;
            }
        }

        protected override async Task OnRefreshItemsCommand()
        {
            // Saved so that a failed refresh leaves load-more paging where it was.
            var previousPageIndex = _currentPageIndex;
            var previousHasMoreItems = _hasMoreItems;
            IsRefreshing = true;
            _hasMoreItems = true;
            // Reset to 0 so that LoadData requests page 1.
            _currentPageIndex = 0;
            var response = await LoadData();
            if (response != null)
            {
                Retailers = new ObservableRangeCollection<RecentlyVisitedRetailerViewModel>(response);
            }
            else
            {
                _currentPageIndex = previousPageIndex;
                _hasMoreItems = previousHasMoreItems;
            }
            IsRefreshing = false;
        }

        private async Task OnLoadMoreCommand()
        {
            var response = await LoadData();
            if (response != null)
            {
                // Appends the next page; the command cannot run while IsRefreshing is true.
                Retailers.AddRange(response, NotifyCollectionChangedAction.Add);
            }
        }

        private async Task<IEnumerable<RecentlyVisitedRetailerViewModel>> LoadData()
        {
            // The next page is requested but only recorded as current once the service call
            // succeeds.
            var pageIndex = _currentPageIndex + 1;

            if (_hasMoreItems)
            {
                var response = await RetailerService.GetRecentlyVisitedRetailersAsync(pageIndex, PageSize);

                if (response != null && response.IsSuccess)
                {
                    // For example, 20 items keeps paging on, and 15 turns it off.
                    _hasMoreItems = response.Data.Count == PageSize;
                    _currentPageIndex = pageIndex;

                    // The result is a lazy projection, so each enumeration builds new view models;
                    // InitializeAsync materializes it with ToList before searching it.
                    return response.Data.Select(r =>
                        new RecentlyVisitedRetailerViewModel(new RetailerCommandParameter(RetailerGroup.RecentlyVisited, r)){IsUnderlined = true});
                }

                // A null response stops further loads, while an unsuccessful one keeps paging on
                // so the same page can be retried.
                _hasMoreItems = response != null && !response.IsSuccess;
            }
            return null;
        }
        #endregion
    }
}
