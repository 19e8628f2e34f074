/*
 * Lists coupons in pages of 20, sorted by SortType and optionally limited to one retailer chosen
 * from the search autocomplete. Every full reload goes through LoadDataWithThrottlingAsync: the
 * initial load, pull-to-refresh, and choosing or clearing a retailer. That method cancels any
 * earlier reload, so only the newest result is written to Coupons. Load-more then appends further
 * pages using the shared _currentPageIndex and _hasMoreItems. IsLoading, IsRefreshing, HasItems
 * and IsEmptySearchAnimationVisible together drive IsStoreHasNoCoupons, so each of their setters
 * re-raises its change notification.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    public class SeeAllCouponsViewModel : BaseHeaderedTabViewModel
    {
        #region Const
        private const int PageSize = 20;
        #endregion
        #region Private variables
        private ICommand _loadMoreItemsCommand;
        private int _currentPageIndex;
        private bool _hasMoreItems;

        private bool _hasItems;
        private bool _isRefreshedByUser;
        private bool _isLoading;
        private SimpleRetailerViewModel _selectedAutocompleteRetailer;
        /// <summary>
        /// Belongs to the newest reload; it is replaced on each call so that an earlier background
        /// load sees its own token cancelled.
        /// </summary>
        private CancellationTokenSource _couponCancellationTokenSource;
        private CouponSortType _sortType;
        private ObservableRangeCollection<ICouponStrategy> _coupons;
        #endregion
        #region Properties
        private ICouponsService CouponsService => DependencyService.Container.Resolve<ICouponsService>();

        public bool IsLoading
        {
            // Also reports true during a full reload, so the view can rely on one busy flag.
            get => IsRefreshing || _isLoading;
            private set
            {
                SetField(ref _isLoading, value);
                OnPropertyChanged(nameof(IsStoreHasNoCoupons));
            }
        }

        public override bool IsRefreshing
        {
            get => base.IsRefreshing;
            set
            {
                base.IsRefreshing = value;
                OnPropertyChanged(nameof(IsLoading));
                OnPropertyChanged(nameof(IsStoreHasNoCoupons));
            }
        }

        public override bool IsEmptySearchAnimationVisible
        {
            get => base.IsEmptySearchAnimationVisible;
            set
            {
                base.IsEmptySearchAnimationVisible = value;
                OnPropertyChanged(nameof(IsStoreHasNoCoupons));
            }
        }
        /// <summary>
        /// True only when nothing is loading, the list is empty and the empty-search animation is
        /// hidden, which is the case for the no-coupons message.
        /// </summary>
        public bool IsStoreHasNoCoupons => !IsEmptySearchAnimationVisible && !HasItems && !IsLoading && !IsRefreshing;
        /// <summary>
        /// Disabled during a full reload, so a load-more page is not appended to a list that is
        /// about to be replaced.
        /// </summary>
        public override ICommand LoadMoreItemsCommand => _loadMoreItemsCommand ?? (_loadMoreItemsCommand = new AsyncCommand(OnLoadMoreItemsCommand, () => !IsRefreshing));
        public CouponSortType SortType
        {
            get => _sortType;
            set
            {
                // SetField's result skips the title and page-name updates when the same sort type
                // is set again.
                if (SetField(ref _sortType, value))
                {
                    Title = GetTitleByCouponSortType(value);
                    PageNameAttribute = value.GetMemberValue();
                }
            }
        }
        public bool HasItems
        {
            get => _hasItems;
            set
            {
                SetField(ref _hasItems, value);
                OnPropertyChanged(nameof(IsStoreHasNoCoupons));
            }
        }
        public ObservableRangeCollection<ICouponStrategy> Coupons
        {
            get => _coupons;
            set => SetField(ref _coupons, value);
        }
        public bool IsRefreshedByUser
        {
            get => _isRefreshedByUser;
            set => SetField(ref _isRefreshedByUser, value);
        }
        #endregion
        #region Constructor
        public SeeAllCouponsViewModel() : base(TabType.CouponsByCategory)
        {
            Title = AppResources.Coupons;
            _couponCancellationTokenSource = new CancellationTokenSource();
        }
        #endregion
        #region Override methods
        protected override async Task OnSelectRetailerCommand(SimpleRetailerViewModel retailerViewModel)
        {
            await base.OnSelectRetailerCommand(retailerViewModel);

            // Reloads only when the chosen retailer differs by Id from the current filter;
            // reselecting the same one keeps the list as it is.
            if (_selectedAutocompleteRetailer == null || _selectedAutocompleteRetailer.Id != retailerViewModel.Id)
            {
                SearchText = retailerViewModel.Name;
                _selectedAutocompleteRetailer = retailerViewModel;
                await LoadDataWithThrottlingAsync();
            }
        }

        protected override async void OnClearAllSearchCommand()
        {
            // Drops the retailer filter and reloads only once the autocomplete is closed and the
            // search box is empty.
            if (!IsAutoCompleteShowing && string.IsNullOrEmpty(SearchText))
            {
                _selectedAutocompleteRetailer = null;
                await LoadDataWithThrottlingAsync();
            }
        }

        protected override async Task InitializeAsync()
        {
            await LoadDataWithThrottlingAsync();
        }

        protected override async Task OnRefreshItemsCommand()
        {
            // Skipped until IsInitialized is set, so a refresh before the first load issues no
            // request of its own.
            if (IsInitialized)
            {
                // True only while a user-started reload is awaited.
                IsRefreshedByUser = true;
                await LoadDataWithThrottlingAsync();
                IsRefreshedByUser = false;
            }
        }

        protected override async Task OnLoadMoreItemsCommand()
        {
            // The next page is committed to _currentPageIndex only after a non-empty response.
            var pageIndex = _currentPageIndex + 1;
            if (_hasMoreItems)
            {
                IsLoading = true;

                // The retailer filter is sent as a one-element Id array, or as null for all
                // retailers.
                var couponsResponse = await CouponsService.GetCouponsAsync(pageIndex, PageSize, SortType, SortOrderType.Desc, _selectedAutocompleteRetailer != null ? new[] { _selectedAutocompleteRetailer.Id } : null, true);

                IsLoading = false;

                if (couponsResponse != null && couponsResponse.Any())
                {
                    // For example, 20 coupons keeps paging on, and fewer ends it.
                    _hasMoreItems = couponsResponse.Count == PageSize;
                    _currentPageIndex = pageIndex;

                    Coupons.AddRange(couponsResponse.Select(CouponHelpers.BuildCouponViewModel), NotifyCollectionChangedAction.Add);
                }
                else
                {
                    // A null response keeps paging on so the next load-more retries the same page,
                    // while an empty list ends paging.
                    _hasMoreItems = couponsResponse == null;
                }
            }
        }
        #endregion

        #region Private methods
        private Task LoadDataWithThrottlingAsync()
        {
            // Cancelling the previous source makes an older reload that is still running stop
            // before it writes Coupons.
            _couponCancellationTokenSource?.Cancel();

            _couponCancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = _couponCancellationTokenSource.Token;

            IsRefreshing = true;
            _hasMoreItems = true;
            // Page 1 is loaded here, so the next load-more asks for page 2.
            _currentPageIndex = 1;

            // Passing the token lets Task.Run skip the work if it is cancelled before starting.
            // The closure reads _currentPageIndex and _selectedAutocompleteRetailer when it runs,
            // not when it was queued.
            return Task.Run(async () =>
            {
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    var couponsResponse = await CouponsService.GetCouponsAsync(_currentPageIndex, PageSize, SortType, SortOrderType.Desc, _selectedAutocompleteRetailer != null ? new[] { _selectedAutocompleteRetailer.Id } : null, true);

                    // Second check after the await: if a newer reload started meanwhile, this
                    // result is dropped.
                    cancellationToken.ThrowIfCancellationRequested();

                    if (couponsResponse != null && couponsResponse.Any())
                    {
                        Coupons = new ObservableRangeCollection<ICouponStrategy>(couponsResponse.Select(CouponHelpers.BuildCouponViewModel));
                        _hasMoreItems = couponsResponse.Count == PageSize;
                    }
                    else
                    {
                        // An empty or null first page still gives an empty collection, so HasItems
                        // becomes false; _hasMoreItems stays true, so a later load-more asks for
                        // page 2.
                        Coupons = new ObservableRangeCollection<ICouponStrategy>();
                    }
                    // Reached only by a reload that was not superseded; a cancelled one leaves
                    // IsRefreshing to the newer call.
                    IsRefreshing = false;
                    HasItems = Coupons?.Any() ?? false;
                }
                catch (OperationCanceledException)
                { }
            }, cancellationToken);
        }

        private string GetTitleByCouponSortType(CouponSortType sortType)
        {
            // Default title for every sort type other than the two handled below.
            var title = AppResources.Coupons;

            switch (sortType)
            {
                case CouponSortType.Popular:
                    title = AppResources.Popular;
                    break;
                case CouponSortType.Newest:
                    title = AppResources.CouponsAndDeals;
                    break;
            }
            return title;
        }
        #endregion
    }
}
