/*
 * Keeps a bindable list of the user's favourite retailers in step with RetailerService. InitAsync
 * and ReloadAsync fetch the favourites and rebuild the list. AddRetailerToFavouritesAsync opens a
 * bottom sheet seeded with the current regional ids and diffs the selection against the list. It
 * then removes, adds, refetches and rebuilds. Each rebuild raises FavouriteRetailersLoaded with
 * the new view models and then replaces the collection on the main thread. InvalidateAsync empties
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.ViewModels.Popups;

namespace Dralevik.Mobile.Managers
{
    public class FavoriteStoresManager
    {
        public event EventHandler<List<FavouriteRetailerViewModel>> FavouriteRetailersLoaded;
        /// <summary>
        /// It is raised with true before the save and false after the refetch. Having any
        /// subscriber suppresses the please-wait dialog used otherwise.
        /// </summary>
        public event EventHandler<bool> AddRetailersLoading;

        private readonly RetailerService _retailerService;

        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        public ObservableRangeCollection<FavouriteRetailerViewModel> FavouriteRetailers { get; }

        public FavoriteStoresManager(RetailerService retailerService)
        {
            _retailerService = retailerService;

            FavouriteRetailers = new ObservableRangeCollection<FavouriteRetailerViewModel>();
        }

        public async Task InitAsync()
        {
            var favouriteRetailers = await _retailerService.GetFavouriteRetailersAsync();
            InitFavouriteRetailers(favouriteRetailers);
        }

        public async Task ReloadAsync()
        {
            var retailerEntities = await _retailerService.GetFavouriteRetailersAsync();
            InitFavouriteRetailers(retailerEntities);
        }

        public async Task<Tuple<List<int>, PopupResult>> AddRetailerToFavouritesAsync()
        {
            // These regional ids are returned unchanged when the popup result is not Ok or the
            // selection matches the current list.
            var favoriteRetailersIds = FavouriteRetailers.Select(fr => fr.Model.RegionalId).ToList();

            var apbsViewModel = new AddRetailersBottomSheetViewModel(favoriteRetailersIds);
            var popupResult = await DialogService.ShowPopup<PopupResult, AddRetailersBottomSheetViewModel>(apbsViewModel, true, true);
            if (popupResult == PopupResult.Ok)
            {
                var alreadyRetailersIds = FavouriteRetailers.Select(fr => fr.Model.RegionalId).ToList();
                // Example: current {1,2,3} and selected {2,3,4} give kept {2,3}, remove {1} and
                // add {4}.
                var alreadyChoseRetailer = alreadyRetailersIds.Intersect(apbsViewModel.SelectedRetailers).ToList();
                var removeRetailers = alreadyRetailersIds.Except(alreadyChoseRetailer).ToList();
                var needToAdd = apbsViewModel.SelectedRetailers.Except(alreadyChoseRetailer).ToList();

                // When the selection equals the current set, no service call, refetch or loading
                // indication happens.
                if (removeRetailers.Any() || needToAdd.Any())
                {
                    if (AddRetailersLoading == null)
                    {
                        DialogService.ShowPleaseWaitView(false);
                    }
                    else
                    {
                        AddRetailersLoading?.Invoke(this, true);
                    }

                    if (removeRetailers.Any())
                    {
                        await _retailerService.RemoveFromFavouriteRetailersAsync(removeRetailers);
                    }

                    if (needToAdd.Any())
                    {
                        await _retailerService.AddToFavouriteRetailersAsync(needToAdd);
                    }

                    // The list is refetched after both writes, so it is rebuilt from the service's
                    // state rather than from the local diff.
                    var favoriteRetailers = await _retailerService.GetFavouriteRetailersAsync();
                    if (AddRetailersLoading == null)
                    {
                        DialogService.ClosePleaseWaitView();
                    }
                    else
                    {
                        AddRetailersLoading?.Invoke(this, false);
                    }

                    InitFavouriteRetailers(favoriteRetailers);
                    // After a change, the returned list holds the refetched entities' Id values
                    // rather than the RegionalId values gathered above. It is null when the fetch
                    // returned null.
                    favoriteRetailersIds = favoriteRetailers?.Select(c => c.Id).ToList();
                }
            }

            return new Tuple<List<int>, PopupResult>(favoriteRetailersIds, popupResult);
        }

        public async Task InvalidateAsync()
        {
            // Subscribers get an empty list before the bound collection is cleared.
            FavouriteRetailersLoaded?.Invoke(this, new List<FavouriteRetailerViewModel>());
            await DeviceExtensions.InvokeOnMainThreadAsync(() => FavouriteRetailers.Clear());
        }

        private void InitFavouriteRetailers(List<RetailerEntity> favouriteRetailers)
        {
            // A null fetch result leaves both the collection and the subscribers untouched.
            if (favouriteRetailers != null)
            {
                var favouriteStores = favouriteRetailers.Select(r => new FavouriteRetailerViewModel(r)).ToList();
                FavouriteRetailersLoaded?.Invoke(this, favouriteStores);

                // This is not awaited, so the method returns before the collection is replaced.
                // Event subscribers see the new list first.
                Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                {
                    FavouriteRetailers.Clear();
                    FavouriteRetailers.AddRange(favouriteStores, NotifyCollectionChangedAction.Add);
                });
            }
        }
    }
}
