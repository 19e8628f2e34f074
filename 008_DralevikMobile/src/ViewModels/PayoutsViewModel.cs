/*
 * Shows a paged list of payouts fetched from the wallet service. Initialization and refresh reload
 * page 1 into a new collection, while load-more fetches the next page and appends it. The page
 * index and the more-items flag are state shared by both paths, and a failed refresh restores both
 * to their earlier values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.ViewModels;

public class PayoutsViewModel : ExtendedBasePageViewModel
{
    private ObservableRangeCollection<PayoutViewModel> _payouts;
    /// <summary>
    /// Last page loaded. It is 0 until the first load, so the first load-more after a load asks for
    /// page 2.
    /// </summary>
    private int _currentPageIndex;
    
    private WalletService WalletService => DependencyService.Container.Resolve<WalletService>();
    
    private string _paypalEmail;
    public ObservableRangeCollection<PayoutViewModel> Payouts
    {
        get => _payouts;
        set => SetField(ref _payouts, value);
    }
    /// <summary>
    /// Starts true so that load-more may fetch before any page has reported itself as the last.
    /// </summary>
    private bool _hasMoreItems = true;

    public PayoutsViewModel(string paypalEmail)
    {
        _paypalEmail = paypalEmail;
        Title = AppResources.Payouts;
        CanGoBack = true;
    }
    
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        await LoadPayouts();
    }

    protected override async Task OnRefreshItemsCommand()
    {
        await LoadPayouts();
    }

    protected override async Task OnLoadMoreItemsCommand()
    {
        var currentIndex = _currentPageIndex + 1;

        if (_hasMoreItems)
        {
            var (success, payoutsModels) = await WalletService.GetPayoutsAsync(currentIndex);
            if (payoutsModels != null && payoutsModels.Any())
            {
                var items = payoutsModels.Select(p => new PayoutViewModel(p, _paypalEmail)).ToList();
                // A full page of 20 means another may follow. For example, 20 items keeps paging
                // open, while 13 items closes it.
                _hasMoreItems = items.Count == 20;
                _currentPageIndex = currentIndex;
                Payouts.AddRange(items);
            }
            else
            {
                // An empty page from a successful call ends paging. A failed call leaves paging
                // open, and because the index was not advanced, a later load-more retries the same
                // page.
                _hasMoreItems = success == false;
            }
        }
    }

    private async Task LoadPayouts()
    {
        // Paging state is saved so it can be put back if the page-1 fetch fails.
        var previousPageIndex = _currentPageIndex;
        var previousHasMoreItems = _hasMoreItems;
        IsRefreshing = true;
        _currentPageIndex = 1;
        _hasMoreItems = true;
        var (success, payoutModels) = await WalletService.GetPayoutsAsync(1);

        // On failure or null the existing list stays shown with its paging instead of being
        // cleared.
        if (success && payoutModels != null)
        {
            // Everything appended by earlier load-more calls is discarded by swapping in a new
            // collection built from page 1.
            Payouts = new ObservableRangeCollection<PayoutViewModel>(
                payoutModels.Select(p => new PayoutViewModel(p, _paypalEmail)));
        }
        else
        {
            _currentPageIndex = previousPageIndex;
            _hasMoreItems = previousHasMoreItems;
        }

        IsRefreshing = false;
    }
}
