/*
 * Base for retailer list tabs. Each tab starts from a preloaded collection and then pages more
 * retailers from RetailerService, 20 per page, sorted by priority. InitializeAsync fetches page 1
 * only when at least 10 items were preloaded and appends the items that come after the last
 * preloaded one. Load-more appends the next page, and refresh replaces the list starting from page
 * 1. LoadData keeps CurrentPageIndex, HasMoreItems and LoadingPages in step, and LoadingPages
 * stops a second request for a page that is already loading. Each item is built by reflection from
 * T.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Tabs.Retailers
{
    public abstract class RetailerStoresTabViewModel<T> : BaseHeaderedTabViewModel where T : BaseRetailerViewModel
    {
        private ObservableRangeCollection<T> _retailers;
        private ICommand _loadMoreCommand;
        private ICommand _openRetailerCommand;
        private ICommand _cashbackClickedCommand;
        private readonly IList<T> _preLoadedData;
        /// <summary>
        /// Holds page numbers whose request is in progress; while a page is here, LoadData returns
        /// null for it.
        /// </summary>
        protected readonly ConcurrentStack<int> LoadingPages = new ConcurrentStack<int>();
        /// <summary>
        /// Set false by a short page, by a null response, or when the preload covers everything.
        /// </summary>
        protected bool HasMoreItems = true;
        /// <summary>
        /// The last page that loaded successfully. At 0 the next request asks for page 1.
        /// </summary>
        protected int CurrentPageIndex;

        public RetailerGroup RetailersGroup { get; }

        protected RetailerService RetailerService => DependencyService.Container.Resolve<RetailerService>();

        /// <summary>
        /// Load-more cannot run while a refresh is in progress.
        /// </summary>
        public ICommand LoadMoreCommand => _loadMoreCommand ?? (_loadMoreCommand = new AsyncCommand(OnLoadMoreCommand, () => !IsRefreshing));

        public ICommand OpenRetailerCommand => _openRetailerCommand ?? (_openRetailerCommand = new AsyncCommand<RetailerCommandParameter>(OnOpenRetailerCommand));

        public ICommand CashbackClickedCommand => _cashbackClickedCommand ?? (_cashbackClickedCommand = new AsyncCommand<CashbackRetailerCommandParameter>(OnCashbackClickedCommand));

        public ObservableRangeCollection<T> Retailers
        {
            get => _retailers;
            set
            {
                SetField(ref _retailers, value);

                // The empty-search animation shows only when search text is set and the new
                // collection is empty. Any other assignment hides it.
                if (!string.IsNullOrEmpty(SearchText) && !_retailers.Any())
                {
                    IsEmptySearchAnimationVisible = true;
                    SearchResultAnimation = AnimationSourceProvider.EmptySearchAnimationSource;
                }
                else
                {
                    IsEmptySearchAnimationVisible = false;
                }
            }
        }

        public RetailerStoresTabViewModel(RetailerGroup retailersGroup, IList<T> defaultCollection, TabType type) : base(type)
        {
            EmptySearchText = AppResources.MainStoresTabNoStoresFoundText;
            RetailersGroup = retailersGroup;
            PageNameAttribute = retailersGroup.GetDescription();
            CanGoBack = true;

            _preLoadedData = defaultCollection;
            Retailers = new ObservableRangeCollection<T>(defaultCollection);
        }

        protected override async Task OnSelectRetailerCommand(SimpleRetailerViewModel retailerEntity)
        {
            await base.OnSelectRetailerCommand(retailerEntity);

            await RetailerRedirectService.OpenRetailer(retailerEntity.Model);
        }

        protected override async Task InitializeAsync()
        {
            // For example, with 12 preloaded items, page 1 brings 20 items. If the last preloaded
            // retailer is found at index 11, 12 items are skipped and 8 are appended. If it is not
            // found, the first 10 items are skipped.
            if (_preLoadedData.Count >= 10)
            {
                var skippedItemsCount = 10;
                var updatedData = await LoadData();

                // Nothing is appended unless the fetched page holds more items than were
                // preloaded. CurrentPageIndex still moves to 1 once the load succeeds.
                if (updatedData != null && updatedData.Count() > _preLoadedData.Count)
                {
                    var data = updatedData.ToList();
                    var lastPreLoadedItem = _preLoadedData.LastOrDefault();

                    if (lastPreLoadedItem != null)
                    {
                        var lastPreLoadedRetailer =
                            data.FirstOrDefault(r => r.Model.RegionalId == lastPreLoadedItem.Model.RegionalId);

                        if (lastPreLoadedRetailer != null)
                        {
                            var indexOfLastPreloadedRetailer = data.IndexOf(lastPreLoadedRetailer);

                            skippedItemsCount = indexOfLastPreloadedRetailer + 1;
                        }
                    }

                    Retailers.AddRange(data.Skip(skippedItemsCount), NotifyCollectionChangedAction.Add);
                }
            }
            else
            {
                // A preload of fewer than 10 items is treated as the whole list. Paging stops, and
                // page 1 counts as loaded.
                HasMoreItems = false;
                CurrentPageIndex = 1;
            }
        }

        protected override async Task OnRefreshItemsCommand()
        {
            IsRefreshing = true;
            HasMoreItems = true;
            // The old index is kept so that a failed or blocked refresh leaves paging where it
            // was.
            var previousPageIndex = CurrentPageIndex;
            // The index is reset to 0 so that LoadData requests page 1.
            CurrentPageIndex = 0;

            var data = await LoadData();

            if (data != null)
            {
                // The collection is replaced rather than cleared, so the Retailers setter
                // re-evaluates the empty-search animation.
                Retailers = new ObservableRangeCollection<T>(data);
            }
            else
            {
                CurrentPageIndex = previousPageIndex;
            }

            IsRefreshing = false;
        }

        private async Task OnLoadMoreCommand()
        {
            var data = await LoadData();

            // A null result means the page was already loading, paging has ended, or the request
            // failed, so nothing is added.
            if (data != null)
                Retailers.AddRange(data, NotifyCollectionChangedAction.Add);
        }

        protected virtual async Task<IEnumerable<T>> LoadData()
        {
            // The request always targets the page after the last successful one.
            var pageIndex = CurrentPageIndex + 1;

            if (LoadingPages.Contains(pageIndex))
                return null;

            LoadingPages.Push(pageIndex);

            if (HasMoreItems)
            {
                var response = await RetailerService.GetRetailersAsync(pageIndex, 20,
                    RetailersGroup, RetailerSortType.Priority, SortOrderType.Asc);

                if (response != null && response.IsSuccess)
                {
                    // Only a full page of 20 leaves paging open; a page of 17, for example, ends
                    // it.
                    HasMoreItems = response.Data.Count == 20;
                    CurrentPageIndex = pageIndex;
                    // Clears the in-progress mark by popping the top of the stack. The popped
                    // value lands in pageIndex, which is not used afterward.
                    LoadingPages.TryPop(out pageIndex);

                    return response.Data.Select(r =>
                        GetRetailerViewModel(new RetailerCommandParameter(RetailersGroup, r))).ToList();
                }

                // An unsuccessful response sets HasMoreItems to true, so a later call retries. A
                // null response sets it to false.
                HasMoreItems = !response?.IsSuccess ?? false;
            }

            // Also reached when HasMoreItems is already false, in which case no request is sent.
            LoadingPages.TryPop(out pageIndex);

            return null;
        }

        protected T GetRetailerViewModel(RetailerCommandParameter commandParameter)
        {
            // T must have a public constructor that takes a RetailerCommandParameter, or Activator
            // throws at run time.
            return (T)Activator.CreateInstance(typeof(T), commandParameter);
        }
    }
}
