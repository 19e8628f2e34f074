/*
 * Shows a paged list of wallet transactions filtered by time period. A full load requests page 1
 * and replaces the collection. Load-more appends following pages until a short or empty page
 * arrives. A popup picks the period; a new choice updates the label and triggers a full reload. A
 * generation counter, bumped by every full load, lets a load-more that completes after a newer
 * full load throw its results away instead of appending them to the replaced list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.ResponseModel.Wallet;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels
{
    public class TransactionsViewModel : ExtendedBasePageViewModel
    {
        private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();
        private string _selectedTextFilter = AppResources.All;
        private bool _hasMoreItems = true;
        private int _currentPageIndex = 1;
        /// <summary>
        /// Incremented at the start of each full load. Load-more captures it before awaiting the
        /// service and returns early if it changed meanwhile.
        /// </summary>
        private int _loadGeneration;
        private CashbacksFilter _selectedFilter = CashbacksFilter.All;
        /// <summary>
        /// Invoked whenever the period popup closes, whether it was cancelled, confirmed or left on
        /// the same period.
        /// </summary>
        public Action PopupClosedAction;
        private ICommand _selectPeriodsCommand;
        private ObservableRangeCollection<TransactionViewModel> _transactions;

        #region Properties

        public ICommand SelectPeriodsCommand => _selectPeriodsCommand ?? (_selectPeriodsCommand = new AsyncCommand(OnSelectPeriodsCommand));

        public ObservableRangeCollection<TransactionViewModel> Transactions
        {
            get => _transactions;
            set => SetField(ref _transactions, value);
        }

        public string SelectedTextFilter
        {
            get => _selectedTextFilter;
            set => SetField(ref _selectedTextFilter, value);
        }
        #endregion
        public TransactionsViewModel()
        {
            Title = AppResources.Transactions;
            CanGoBack = true;
        }
        #region Initialize
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            await LoadTransactions();
        }

        private async Task OnSelectPeriodsCommand()
        {
            TrackClickEvent("periods");
            TransactionPeriodsPickerViewModel vm = new TransactionPeriodsPickerViewModel(_selectedFilter);
            var result = await DialogService.ShowPopup<PopupResult, TransactionPeriodsPickerViewModel>(vm, true, true);
            // Reloads only on Ok with a period different from the current one, so cancelling or
            // reselecting the same period leaves the list and label untouched.
            if (result == PopupResult.Ok && vm.Selected != _selectedFilter)
            {
                _selectedFilter = vm.Selected;
                UpdateFilterTextByFilterType();
                await LoadTransactions();
                TrackClickEvent("periods", new Dictionary<string, string> { { "text", _selectedFilter.GetDescription() } });
            }
            PopupClosedAction?.Invoke();
        }

        private void UpdateFilterTextByFilterType()
        {
            switch (_selectedFilter)
            {
                case CashbacksFilter.LastWeek:
                    SelectedTextFilter = AppResources.LastWeekFilter;
                    break;

                case CashbacksFilter.LastMonth:
                    SelectedTextFilter = AppResources.LastMonthFilter;
                    break;

                case CashbacksFilter.LastThreeMonths:
                    SelectedTextFilter = AppResources.LastThreeMonthsFilter;
                    break;

                case CashbacksFilter.All:
                    SelectedTextFilter = AppResources.All;
                    break;
            }
        }

        protected override async Task OnRefreshItemsCommand()
        {
            await LoadTransactions();
        }

        private async Task LoadTransactions()
        {
            // Paging state is captured before being reset so a failed full load can restore it and
            // keep the old list consistent with its paging.
            var previousPageIndex = _currentPageIndex;
            var previousHasMoreItems = _hasMoreItems;
            IsRefreshing = true;
            _loadGeneration++;
            _currentPageIndex = 1;
            _hasMoreItems = true;
            // Always requests page 1. On success the index stays at 1, so the next load-more asks
            // for page 2.
            var (isSuccess, transactions) = await WalletService.GetTransactionsAsync(_selectedFilter.GetDescription(), 1);
            // On failure the previous list stays on screen with its paging rather than being
            // cleared.
            if (isSuccess && transactions != null)
            {
                // The collection is replaced rather than cleared, so bindings receive a new
                // instance through SetField.
                Transactions = new ObservableRangeCollection<TransactionViewModel>(transactions.Select(c => new TransactionViewModel(c)));
            }
            else
            {
                _currentPageIndex = previousPageIndex;
                _hasMoreItems = previousHasMoreItems;
            }
            IsRefreshing = false;
        }

        protected override async Task OnLoadMoreItemsCommand()
        {
            var pageIndex = _currentPageIndex + 1;
            if (_hasMoreItems)
            {
                var generation = _loadGeneration;
                var (isSuccess, transactions) = await WalletService.GetTransactionsAsync(_selectedFilter.GetDescription(), pageIndex);
                if (generation != _loadGeneration)
                    return;
                if (transactions != null && transactions.Any())
                {
                    var transactionsViewModelList = transactions.Select(c => new TransactionViewModel(c)).ToList();
                    // A page of exactly 20 items means another page may follow: 20 items keeps
                    // paging on, while 13 items turns it off.
                    _hasMoreItems = transactionsViewModelList.Count == 20;
                    // The index advances only when items were received, so an empty or failed
                    // response leaves it in place for a retry.
                    _currentPageIndex = pageIndex;
                    Transactions.AddRange(transactionsViewModelList);
                }
                else
                {
                    // An empty or null page ends paging only when the call succeeded. After a
                    // failure the flag stays true, so a later load-more retries the same page
                    // number.
                    _hasMoreItems = !isSuccess;
                }
            }
        }
        #endregion
    }
}
