/*
 * Shows the user's click-journey entries page by page, filtered by a chosen time period.
 * LoadClicks fetches page 1 for the current filter and replaces Clicks. The inherited load-more
 * command appends later pages, and the period popup changes the filter, updates the label and
 * reloads. _currentPageIndex, _hasMoreItems and _loadGeneration are shared by both load paths. The
 * generation counter lets a page request discard a response that arrives after a reload has begun.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.ResponseModels.Wallet;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels
{
    public class ClicksJourneyViewModel : ExtendedBasePageViewModel
    {
        /// <summary>
        /// Starts as the All label to match the All default of _selectedFilter, so both must be
        /// changed together.
        /// </summary>
        private string _selectedTextFilter = AppResources.All;
        private bool _hasMoreItems = true;
        /// <summary>
        /// Holds the last page that loaded successfully; load-more asks for the page after it.
        /// </summary>
        private int _currentPageIndex = 1;
        /// <summary>
        /// LoadClicks increments this, and OnLoadMoreItemsCommand compares it before and after its
        /// await to tell whether a reload happened in between.
        /// </summary>
        private int _loadGeneration;
        private CashbacksFilter _selectedFilter = CashbacksFilter.All;
        private ICommand _selectPeriodsCommand;
        private ObservableRangeCollection<ClickJourneyViewModel> _clicks;

        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();

        public ICommand SelectPeriodsCommand => _selectPeriodsCommand ??= new AsyncCommand(OnSelectPeriodsCommand);
        
        /// <summary>
        /// Runs after the period popup closes, whether the user picked a new period, picked the
        /// same one or cancelled.
        /// </summary>
        public Action PopupClosedAction;

        public string SelectedTextFilter
        {
            get => _selectedTextFilter;
            set => SetField(ref _selectedTextFilter, value);
        }
        
        public ObservableRangeCollection<ClickJourneyViewModel> Clicks
        {
            get => _clicks;
            set => SetField(ref _clicks, value);
        }

        public ClicksJourneyViewModel()
        {
            Title = AppResources.ClicksJourney;
            CanGoBack = true;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            await LoadClicks();
        }

        /// <summary>
        /// Maps the current filter to its localized label; a filter value not listed here leaves
        /// the label as it was.
        /// </summary>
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

        /// <summary>
        /// Resets paging state before fetching page 1. On failure or a null result the existing
        /// Clicks collection is kept as it is, with its paging, so the previous filter's items can
        /// stay on screen.
        /// </summary>
        private async Task LoadClicks()
        {
            var previousPageIndex = _currentPageIndex;
            var previousHasMoreItems = _hasMoreItems;
            IsRefreshing = true;
            // Bumped before the await, so any page request already in flight sees a different
            // generation and drops its result.
            _loadGeneration++;
            _currentPageIndex = 1;
            _hasMoreItems = true;
            // Always asks for page 1; the filter goes to the service as its description string.
            var (success, clicks) = await WalletService.GetClicksAsync(_selectedFilter.GetDescription(), 1);
            if (success && clicks != null)
            {
                // Builds a new collection instead of clearing the old one, so the list is swapped
                // in a single property change.
                Clicks = new ObservableRangeCollection<ClickJourneyViewModel>(
                    clicks.Select(c => new ClickJourneyViewModel(c)));
            }
            else
            {
                _currentPageIndex = previousPageIndex;
                _hasMoreItems = previousHasMoreItems;
            }
            IsRefreshing = false;
        }

        /// <summary>
        /// Example: after a reload the index is 1, so this asks for page 2. If 20 items come back,
        /// the index becomes 2 and more pages are still expected. If 7 come back, loading stops.
        /// </summary>
        protected override async Task OnLoadMoreItemsCommand()
        {
            var newPageIndex = _currentPageIndex + 1;
            if (_hasMoreItems)
            {
                var generation = _loadGeneration;
                var (success, clicks) = await WalletService.GetClicksAsync(_selectedFilter.GetDescription(), newPageIndex);
                // A reload started during the await, so this page belongs to the old filter or old
                // paging and is ignored.
                if (generation != _loadGeneration)
                    return;
                if (clicks != null && clicks.Any())
                {
                    var clickViewModels = clicks.Select(c => new ClickJourneyViewModel(c)).ToList();
                    // A page that is exactly 20 items long is taken to mean another page may
                    // follow.
                    _hasMoreItems = clickViewModels.Count == 20;
                    _currentPageIndex = newPageIndex;
                    Clicks.AddRange(clickViewModels);
                }
                else
                {
                    // An empty or null result from a successful call marks the end. After a failed
                    // call more pages are still expected, so a later request retries the same
                    // page, because the index was not advanced.
                    _hasMoreItems = !success;
                }
            }
        }

        private async Task OnSelectPeriodsCommand()
        {
            TrackClickEvent("periods");
            var vm = new TransactionPeriodsPickerViewModel(_selectedFilter);
            
            var popupResult = await DialogService.ShowPopup<PopupResult, TransactionPeriodsPickerViewModel>(vm, true);
            // Reloads only when the user confirms and the period actually differs, so cancelling
            // or picking the same period keeps the current list.
            if (popupResult == PopupResult.Ok && vm.Selected != _selectedFilter)
            {
                // Assigned before the label update and the reload, because both read
                // _selectedFilter.
                _selectedFilter = vm.Selected;
                UpdateFilterTextByFilterType();
                await LoadClicks();
            }
            
            PopupClosedAction?.Invoke();
        }

        protected override async Task OnRefreshItemsCommand()
        {
            // Pull-to-refresh restarts from page 1 with the current filter.
            await LoadClicks();
        }
    }
}
