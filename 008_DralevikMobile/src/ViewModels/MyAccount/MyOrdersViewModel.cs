/*
 * Lists the user's purchases in pages of 20. The constructor starts a first load on the thread
 * pool, and IsLoading stays true until that load ends; its results are applied on the main thread.
 * Refresh reloads page 1 and replaces the collection. Load-more appends the page after
 * _currentPageIndex, but only while the last page came back full. GoToMyItemsCommand leaves this
 * page and switches to the My Items tab.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.MyAccount
{
    public class MyOrdersViewModel : ExtendedBasePageViewModel
    {
        /// <summary>
        /// True when the last loaded page held a full 20 orders; a shorter or empty page stops
        /// further load-more requests.
        /// </summary>
        private bool _hasMoreItems;
        private bool _hasOrders;
        private bool _isLoading;
        /// <summary>
        /// Index of the last page that brought orders; it stays 0 if the first load brings none.
        /// </summary>
        private int _currentPageIndex;
        private ICommand _goToMyItemsCommand;
        private ObservableRangeCollection<PurchaseResponseModel> _orders;
        /// <summary>
        /// Resolved from the container on each access rather than held in a field.
        /// </summary>
        private OrderManager OrderManager => DependencyService.Container.Resolve<OrderManager>();
        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();
        
        public ObservableRangeCollection<PurchaseResponseModel> Orders
        {
            get => _orders; 
            set => SetField(ref _orders, value);
        }

        public bool HasOrders
        {
            get => _hasOrders;
            set => SetField(ref _hasOrders, value);
        }

        public bool IsLoading
        {
            get => _isLoading; 
            set => SetField(ref _isLoading, value);
        }

        public ICommand GoToMyItemsCommand =>
            _goToMyItemsCommand ?? (_goToMyItemsCommand = new AsyncCommand(OnGoToMyItemsCommand));

        public MyOrdersViewModel()
        {
            CanGoBack = true;
            Title = AppResources.MyOrders;
            PageName = "my_orders";
            Orders = new ObservableRangeCollection<PurchaseResponseModel>();
            IsLoading = true;

            // Not awaited, so the constructor returns at once while InitAsync runs on a pool
            // thread; its results must therefore be applied on the main thread.
            Task.Run(InitAsync);
        }

        private async Task InitAsync()
        {
            var orders = await OrderManager.GetOrdersAsync(1, 20);

            // The collection and bound properties are changed on the main thread because this code
            // runs on a pool thread.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (orders.isSuccess)
                {
                    if (orders.orders?.Any() ?? false)
                    {
                        Orders.AddRange(orders.orders);
                        HasOrders = true;
                        _currentPageIndex = 1;
                    }
                    
                }

                // A first page of 20 orders means another page may exist, while 13 means this was
                // all. On a failed load the count is 0, so load-more stays off and HasOrders ends
                // false.
                _hasMoreItems = Orders.Count == 20;
                HasOrders = Orders.Any();
                IsLoading = false;
            });
        }

        protected override async Task OnRefreshItemsCommand()
        {
            await LoadOrders();
        }

        protected override async Task OnLoadMoreItemsCommand()
        {
            // The next page follows the last page that loaded.
            var pageToLoad = _currentPageIndex + 1;
            // Once a page comes back short or empty, load-more does nothing until a refresh brings
            // a full page 1.
            if (_hasMoreItems)
            {
                await LoadAndAddToCollection(pageToLoad);
            }
        }

        private async Task LoadOrders()
        {
            IsRefreshing = true;
            // Page 1 sets the page index only when it loads, so a failed refresh keeps the
            // paging of the list still shown.
            await LoadAndAddToCollection(1);
            IsRefreshing = false;
        }

        private async Task LoadAndAddToCollection(int pageIndex)
        {
            // Uses the same page size as InitAsync, so the full-page check below matches it.
            var orders = await OrderManager.GetOrdersAsync(pageIndex, 20);
            if (orders.isSuccess)
            {
                if (orders.orders?.Any() ?? false)
                {
                    // The index moves only when orders arrive, so page 2 with 20 orders makes the
                    // next load-more ask for page 3.
                    _hasMoreItems = orders.orders.Count == 20;
                    _currentPageIndex = pageIndex;
                    if (pageIndex == 1)
                    {
                        // Page 1 replaces the whole collection through the setter instead of
                        // clearing it, so a refresh swaps out the old orders in one change.
                        Orders = new ObservableRangeCollection<PurchaseResponseModel>(orders.orders);
                    }
                    else
                    {
                        Orders.AddRange(orders.orders);
                    }
                }
                else
                {
                    // An empty successful page ends paging but leaves the shown list and the page
                    // index as they are.
                    _hasMoreItems = false;
                }
                // An empty later page keeps HasOrders true while earlier orders are still
                // shown.
                HasOrders = (orders.orders?.Any() ?? false) || (pageIndex > 1 && Orders.Any());
            }
        }

        private async System.Threading.Tasks.Task OnGoToMyItemsCommand()
        {
            TrackClickEvent("go_to");
            // Pops this page without animation first, then selects the My Items tab.
            await NavigationService.PopAsync(false);
            TabbedPageHelper.SetSelectedTab(TabType.MyItems);
        }
    }
}
