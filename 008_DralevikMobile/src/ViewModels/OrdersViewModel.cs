/*
 * Shows a paged list of the user's orders, twenty per page, starting from a first page the caller
 * passes in. The refresh and load-more commands both go through LoadAndAddToCollection, which asks
 * OrderManager for one page and then either replaces the list (page 1) or appends to it.
 * _hasMoreItems and _currentPageIndex hold the shared paging state, and they change only after a
 * successful call.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels
{
    public class OrdersViewModel : ExtendedBasePageViewModel
    {
        private ObservableRangeCollection<PurchaseResponseModel> _orders;
        public ObservableRangeCollection<PurchaseResponseModel> Orders
        {
            get => _orders;
            set => SetField(ref _orders, value);
        }

        private bool _hasMoreItems;
        private int _currentPageIndex;

        private OrderManager OrderManager => DependencyService.Container.Resolve<OrderManager>();

        public OrdersViewModel(ICollection<PurchaseResponseModel> collection)
        {
            CanGoBack = true;
            Title = AppResources.AllOrders;
            Orders = new ObservableRangeCollection<PurchaseResponseModel>(collection);
            // The passed collection counts as page 1. A full page of 20 means more may exist,
            // while 13 items, for example, means the list is complete.
            _hasMoreItems = Orders.Count == 20;
            _currentPageIndex = 1;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        protected override async Task OnRefreshItemsCommand()
        {
            await LoadOrders();
        }

        protected override async Task OnLoadMoreItemsCommand()
        {
            int pageIndex = _currentPageIndex + 1;
            
            // Example: after page 1 held 20 orders, this asks for page 2. If that returns 7, they
            // are appended and _hasMoreItems becomes false, so later calls do nothing.
            if (_hasMoreItems) await LoadAndAddToCollection(pageIndex);
        }

        private async Task LoadOrders()
        {
            IsRefreshing = true;
            // Refresh restarts at page 1, which replaces the whole collection rather than
            // appending. The page index moves to 1 only when it loads, so a failed refresh keeps
            // the paging of the list still shown.
            await LoadAndAddToCollection(1);

            IsRefreshing = false;
        }

        private async Task LoadAndAddToCollection(int pageIndex)
        {
            var (success, orders) = await OrderManager.GetOrdersAsync(pageIndex, 20);

            if (success)
            {
                if (orders != null && orders.Any())
                {
                    _hasMoreItems = orders.Count == 20;
                    // The page index moves only after a non-empty successful load, so a failed
                    // load-more asks for the same page next time.
                    _currentPageIndex = pageIndex;

                    if (pageIndex == 1)
                        Orders = new ObservableRangeCollection<PurchaseResponseModel>(orders);
                    else
                        Orders.AddRange(orders, NotifyCollectionChangedAction.Add);
                }
                else
                {
                    // An empty or null page stops further paging but leaves the list and page
                    // index as they are. An unsuccessful call changes nothing.
                    _hasMoreItems = false;
                }
            }
        }
    }
}
