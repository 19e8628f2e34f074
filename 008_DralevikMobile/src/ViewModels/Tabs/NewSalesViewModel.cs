/*
 * Keeps a paged list of new-sale cards, seeded from a caller-supplied list and extended with pages
 * of 20 fetched from the advertisement API. Every fetch goes through LoadData, which reads and
 * updates the shared paging state: the last loaded page index, whether more pages exist, and a
 * stack of page numbers being fetched so that the same page is not requested twice at once.
 * InitializeAsync tops up the seed list, LoadMoreCommand appends the next page, and refresh starts
 * again from page one. The remaining commands log a click event and then hand off to redirect,
 * navigation or popup services.
 */
#region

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
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using static System.String;

#endregion

namespace Dralevik.Mobile.ViewModels.Tabs
{
    public class NewSalesViewModel : BaseHeaderedTabViewModel
    {
        private ISharedPreferences SharedPreferences =>
            DependencyService.Container.Resolve<ISharedPreferences>();

        private AdvertisementAPIService AdvertisementAPIService =>
            DependencyService.Container.Resolve<AdvertisementAPIService>();

        private RetailerService RetailerService => DependencyService.Container.Resolve<RetailerService>();

        private ICommand _openNewSaleInBrowserCommand;
        /// <summary>
        /// The command is built on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand OpenNewSaleCommand =>
            _openNewSaleInBrowserCommand ?? (_openNewSaleInBrowserCommand =
                new AsyncCommand<NewSaleViewModel>(OnOpenNewSaleCommand));

        private ICommand _cashbackClickedCommand;
        /// <summary>
        /// The command cannot run while a refresh is in progress, which keeps a page append from
        /// racing a full reload.
        /// </summary>
        public ICommand LoadMoreCommand => _loadMoreCommand ?? (_loadMoreCommand =
                                               new AsyncCommand(OnLoadMoreCommand, () => !IsRefreshing));

        private ICommand _loadMoreCommand;
        public ICommand CashbackClickedCommand =>
            _cashbackClickedCommand ?? (_cashbackClickedCommand =
                new AsyncCommand<CashbackRetailerCommandParameter>(OnCashbackClickedCommand));

        private ObservableRangeCollection<NewSaleViewModel> _newSales;
        public ObservableRangeCollection<NewSaleViewModel> NewSales
        {
            get => _newSales;
            set => SetField(ref _newSales, value);
        }

        /// <summary>
        /// This list is kept so that InitializeAsync can find the last seed item and avoid adding
        /// duplicates; a null argument becomes an empty list.
        /// </summary>
        private readonly IList<NewSaleViewModel> _preLoadedData;

        public NewSalesViewModel(IList<NewSaleViewModel> defaultCollection) : base(TabType.NewSales)
        {
            CanGoBack = true;
            Title = AppResources.StealsDeals;

            _preLoadedData = defaultCollection ?? new List<NewSaleViewModel>();
            NewSales = new ObservableRangeCollection<NewSaleViewModel>(_preLoadedData);
        }

        #region Events Implementation

        /// <summary>
        /// With _currentPageIndex at 0, LoadData fetches page 1 here.
        /// </summary>
        protected override async Task InitializeAsync()
        {


            // Fewer than 10 seed items is taken to mean the list is already complete. Paging is
            // then marked as finished and the index is set to 1, so later loads return null.
            if (_preLoadedData.Count >= 10)
            {
                // For example, with 10 seed items whose last AdPackageId is at position 9 of the
                // fetched page of 20, the skip becomes 10 and the other 10 items are appended. If
                // that id is not found, the default skip of 10 is used.
                var skippedItemsCount = 10;

                var newData = await LoadData();
                // The result is lazy, so Count() and ToList() each build fresh view models.
                // Nothing is added unless the page holds more items than the seed.
                if (newData != null && newData.Count() > _preLoadedData.Count)
                {
                    var list = newData.ToList();
                    var lastPreLoadedItem = _preLoadedData.LastOrDefault();
                    if (lastPreLoadedItem != null)
                    {
                        var index = list.FirstOrDefault(s => s.AdPackageId == lastPreLoadedItem.AdPackageId);
                        if (index != null)
                        {
                            skippedItemsCount = list.IndexOf(index) + 1;
                        }
                    }

                    NewSales.AddRange(list.Skip(skippedItemsCount), NotifyCollectionChangedAction.Add);
                }
            }
            else
            {
                _hasMoreItems = false;
                _currentPageIndex = 1;
            }
        }

        /// <summary>
        /// Zero means no page has been loaded yet; LoadData always requests _currentPageIndex + 1.
        /// </summary>
        private int _currentPageIndex;
        private bool _hasMoreItems = true;
        /// <summary>
        /// This holds the page numbers whose fetch is in progress; LoadData returns null for a page
        /// that is already listed.
        /// </summary>
        private readonly ConcurrentStack<int> _loadingPages = new ConcurrentStack<int>();

        protected override async Task OnRefreshItemsCommand()
        {
            // The old paging state is saved here so it can be restored if the reload returns
            // nothing.
            var previousPageIndex = _currentPageIndex;
            var previousHasMoreItems = _hasMoreItems;
            IsRefreshing = true;
            // Clearing the end-of-list flag and the index makes LoadData request page 1 again.
            _hasMoreItems = true;
            _currentPageIndex = 0;

            var data = await LoadData();
            if (data != null)
            {
                // A new collection replaces the old one through the setter, so bindings see the
                // change. If the load fails or is skipped, the old items and their paging stay.
                NewSales = new ObservableRangeCollection<NewSaleViewModel>(data);
            }
            else
            {
                _currentPageIndex = previousPageIndex;
                _hasMoreItems = previousHasMoreItems;
            }

            IsRefreshing = false;
        }

        protected override async Task OnSelectRetailerCommand(SimpleRetailerViewModel retailerViewModel)
        {
            await base.OnSelectRetailerCommand(retailerViewModel);

            // The base handling runs before the retailer is opened.
            await RetailerRedirectService.OpenRetailer(retailerViewModel.Model);
        }

        private async Task OnOpenNewSaleCommand(NewSaleViewModel newSale)
        {
            TrackClickEvent("ad_package_card", AppResources.StealsDeals, new Dictionary<string, string>
            {
                {"package_id", newSale.AdPackageId.ToString()}
            });

            // The redirect gets the sale's URL along with the user id, package id, name and
            // cashback value.
            await AdvertisementHelper.HandleRedirectAsync(newSale.Url, SharedPreferences.UserId, newSale.AdPackageId,
                newSale.Name,
                newSale.CashbackValue);
        }

        private async Task OnCashbackClickedCommand(CashbackRetailerCommandParameter commandParameter)
        {
            var eventName = commandParameter.CashbackType.ToEventName();

            var retailerGroups = await RetailerService.GetRetailerGroupsAsync();
            var retailerGroupName = RetailerService.GetNameByRetailerGroup(retailerGroups,
                commandParameter.RetailerGroup);

            TrackClickEvent(eventName, retailerGroupName, new Dictionary<string, string>
            {
                {"package_id", commandParameter.Model.RegionalId.ToString()}
            });

            // Only Default and Plus lead anywhere. Any other cashback type is only logged as a
            // click.
            switch (commandParameter.CashbackType)
            {
                case CashbackType.Default:
                    await NavigationService.NavigateToAsync<HowItWorksViewModel>(new HowItWorksViewModel(), true);
                    break;
                case CashbackType.Plus:
                    await DralevikPreLaunchService.ShowPopup();
                    break;
            }
        }

        private async Task OnLoadMoreCommand()
        {
            var response = await LoadData();
            if (response != null)
            {
                // A null response (end of list, a duplicate request or a failed call) leaves the
                // list unchanged.
                NewSales.AddRange(response, NotifyCollectionChangedAction.Add);
            }
        }

        #endregion


        /// <summary>
        /// This returns null when the next page is already being fetched, when paging has ended, or
        /// when the call fails; otherwise it returns the page mapped to view models.
        /// </summary>
        private async Task<IEnumerable<NewSaleViewModel>> LoadData()
        {
            var newPageIndex = _currentPageIndex + 1;
            if (_loadingPages.Contains(newPageIndex))
            {
                return null;
            }

            _loadingPages.Push(newPageIndex);
            if (_hasMoreItems)
            {
                var response = await AdvertisementAPIService.GetNewSalesAsync(newPageIndex, 20);
                if (response?.Data?.Data != null && response.Data.IsSuccess)
                {
                    // A full page of 20 implies there may be more. A shorter page ends paging, so
                    // later calls return null without calling the API.
                    _hasMoreItems = response.Data.Data.Count == 20;
                    _currentPageIndex = newPageIndex;

                    _loadingPages.TryPop(out newPageIndex);

                    return response.Data.Data.Select(s => new NewSaleViewModel(s));
                }


                // If the response has data that reports failure, paging stays open and the page
                // can be tried again. A missing response or missing data ends paging.
                _hasMoreItems = response?.Data != null && !response.Data.IsSuccess;
            }

            // The pushed page number is popped on the no-data path as well, so a later call can
            // request it again.
            _loadingPages.TryPop(out newPageIndex);
            return null;
        }
    }
}
