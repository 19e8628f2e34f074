/*
 * Backs the coupons tab. It loads popular and newest coupon lists, plus one coupon group for each
 * retailer the user has picked, either from the favourites strip or through search autocomplete.
 * The picks live in _selectedRetailers, newest first. They are mirrored by the groups in
 * SelectedStoresCoupons and by the IsSelected flags on favourite items. LoadData fetches
 * everything in parallel and rebuilds every group from _selectedRetailers. ShowRetailerCoupons and
 * RemoveSelectedRetailerCoupons add or drop single groups between loads. Redirection data can
 * select a retailer or open a see-all page for a sort type.
 */
using Autofac;

using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Dralevik.Mobile.ViewModels.Tabs
{
	public class CouponsTabViewModel : BaseHeaderedTabViewModel, ITabRedirectionAwareAsync
	{
		#region FIELDS

		/// <summary>
		/// Set by LoadData: true only when the matching response was non-null and held at least one
		/// coupon.
		/// </summary>
		private bool _hasPopularCoupons;
		private bool _hasNewestCoupons;

		/// <summary>
		/// Retailer last chosen through search autocomplete, whose name is placed in SearchText; at
		/// most one is tracked, and choosing another or clearing the search removes it from the
		/// selection.
		/// </summary>
		private RetailerEntity _autocompleteRetailer;

		/// <summary>
		/// Retailers whose coupon groups are shown, most recent pick at index 0; LoadData requests
		/// coupons for all of them in one call and builds the groups in this order.
		/// </summary>
		private readonly List<RetailerEntity> _selectedRetailers;

		private IList<ICouponStrategy> _popularCoupons;
		private IList<ICouponStrategy> _newestCoupons;
		
		private ICommand _addRetailerToFavouritesCommand;
		private ICommand _selectFavouriteRetailerCommand;
		private ICommand _removeRetailerCommand;
		private ICommand _seeAllCouponsCommand;
		private ICommand _goToRetailerCommand;

		/// <summary>
		/// Assigned in the constructor to the collection held by FavoriteStoresManager, so this is
		/// a reference to that collection rather than a separate copy.
		/// </summary>
		private ObservableRangeCollection<FavouriteRetailerViewModel> _favouriteRetailers;
		private ObservableCollection<Grouping<ICouponStrategy>> _selectedStoresCoupons;

		#endregion


		#region PROPERTIES 

		/// <summary>
		/// Both services are resolved from the container on every access, so the container must be
		/// configured before this view model is constructed.
		/// </summary>
		private ICouponsService CouponsService => Services.DependencyService.Container.Resolve<ICouponsService>();
		private RetailerService RetailerService => Services.DependencyService.Container.Resolve<RetailerService>();


		#region RELAY_COMMANDS

		/// <summary>
		/// Each command is created on first access and cached in its backing field.
		/// </summary>
		public ICommand AddRetailerToFavouritesCommand => _addRetailerToFavouritesCommand ??
			(_addRetailerToFavouritesCommand = new AsyncCommand(OnAddRetailerToFavouritesCommand));

		public ICommand SelectFavouriteRetailerCommand => _selectFavouriteRetailerCommand ??
			(_selectFavouriteRetailerCommand = new AsyncCommand<FavouriteRetailerViewModel>(OnSelectFavouriteRetailerCommand));

		public ICommand RemoveRetailerCommand => _removeRetailerCommand ??
			(_removeRetailerCommand = new Command<int>(OnRemoveRetailerCommand));

		public ICommand GoToRetailerCommand => _goToRetailerCommand ??
			(_goToRetailerCommand = new AsyncCommand<int>(OnGoToRetailerCommand));

		public ICommand SeeAllCouponsCommand => _seeAllCouponsCommand ?? 
			(_seeAllCouponsCommand = new Command<CouponSortType>(OnSeeAllCouponsCommand));

		#endregion


		public IList<ICouponStrategy> PopularCoupons
		{
			get => _popularCoupons;
			set => SetField(ref _popularCoupons, value);
		}

		public IList<ICouponStrategy> NewestCoupons
		{
			get => _newestCoupons;
			set => SetField(ref _newestCoupons, value);
		}

		public ObservableRangeCollection<FavouriteRetailerViewModel> FavouriteRetailers
		{
			get => _favouriteRetailers;
			set => SetField(ref _favouriteRetailers, value);
		}

		public ObservableCollection<Grouping<ICouponStrategy>> SelectedStoresCoupons
		{
			get => _selectedStoresCoupons;
			set => SetField(ref _selectedStoresCoupons, value);
		}

		public bool HasNewestCoupons
		{
			get => _hasNewestCoupons;
			set => SetField(ref _hasNewestCoupons, value);
		}

		public bool HasPopularCoupons
		{
			get => _hasPopularCoupons;
			set => SetField(ref _hasPopularCoupons, value);
		}

		public override string EmptySearchText { get; set; } = Resources.AppResources.UnfortunatelyCouponsNotFound;

		#endregion

		#region EVENTS

		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// SelectedStoresCoupons starts empty so ShowRetailerCoupons can insert groups before the
		/// first LoadData replaces the collection.
		/// </summary>
		public CouponsTabViewModel() : base(TabType.Coupons)
		{
			Title = Resources.AppResources.Coupons;

			PopularCoupons = new List<ICouponStrategy>();
			NewestCoupons = new List<ICouponStrategy>();

			FavouriteRetailers = RetailerService.FavoriteStoresManager.FavouriteRetailers;
			SelectedStoresCoupons = new ObservableRangeCollection<Grouping<ICouponStrategy>>();

			_selectedRetailers = new List<RetailerEntity>();
		}

		#endregion

		#region NAVIGATION 

		/// <summary>
		/// Declared async void, so the caller cannot await it or observe its exceptions. A retailer
		/// response is copied into an entity and selected as if picked from autocomplete. A sort
		/// type opens the see-all page. Any other data is ignored.
		/// </summary>
		public async void OnRedirectingTo(object data)
		{
			if (data is RetailerResponseModel retailerModel)
			{
				var entity = new RetailerEntity()
				{
					Id = retailerModel.Id,
					RegionalId = retailerModel.RegionalId,
					Name = retailerModel.Name,
					Domain = retailerModel.Domain,
					LogoImageUri = retailerModel.LogoImageUri,
					Stake = retailerModel.Stake
				};

				var retailerViewModel = new SimpleRetailerViewModel(entity);

				await OnSelectRetailerCommand(retailerViewModel);
			}
			else if (data is CouponSortType sortType)
			{
				// The enum's default value is treated as carrying no see-all request.
				if (sortType != default(CouponSortType))
				{
					OnSeeAllCouponsCommand(sortType);
				}
			}
		}

		#endregion

		#region METHODS 

		/// <summary>
		/// Typing does not filter anything here; retailers are added only when an autocomplete
		/// result is selected.
		/// </summary>
		protected override void OnSearchCommand(string searchText)
		{
			
		}

		/// <summary>
		/// Only when the autocomplete list is hidden and the search box is empty is the
		/// autocomplete retailer deselected, so clearing the text also drops its coupon group.
		/// </summary>
		protected override void OnClearAllSearchCommand()
		{
			if (!IsAutoCompleteShowing && string.IsNullOrEmpty(SearchText) && _autocompleteRetailer != null)
			{
				RemoveRetailer(_autocompleteRetailer.RegionalId);
			}
		}

		/// <summary>
		/// Example: non-favourite X is chosen while autocomplete retailer B is active. X is
		/// inserted at index 0, B is removed, X's coupons are fetched, and X becomes the
		/// autocomplete retailer with its name in SearchText. If an unselected favourite A is
		/// chosen instead, toggling it inserts A and fetches its coupons. The check at the All test
		/// then finds A and skips re-adding it. The final block drops B and clears the search text.
		/// </summary>
		protected override async Task OnSelectRetailerCommand(SimpleRetailerViewModel retailerViewModel)
		{
			await base.OnSelectRetailerCommand(retailerViewModel);

			var favouriteRetailer = FavouriteRetailers.FirstOrDefault(r => r.Model.RegionalId == retailerViewModel.Id);

			if (favouriteRetailer != null && !favouriteRetailer.IsSelected)
			{
				SearchText = string.Empty;
				await OnSelectFavouriteRetailerCommand(favouriteRetailer);
			}
			else if (favouriteRetailer != null)
			{
				SearchText = string.Empty;
			}

			if (_selectedRetailers.All(r => r.RegionalId != retailerViewModel.Id))
			{
				_selectedRetailers.Insert(0, retailerViewModel.Model);

				// When the chosen retailer already is the autocomplete retailer, neither branch
				// runs and no second fetch is made.
				if (_autocompleteRetailer != null && _autocompleteRetailer.RegionalId != retailerViewModel.Id)
				{
					RemoveRetailer(_autocompleteRetailer.RegionalId);

					await ShowRetailerCoupons(retailerViewModel.Id, retailerViewModel.Name);
				}
				else if (_autocompleteRetailer == null)
				{
					await ShowRetailerCoupons(retailerViewModel.Id, retailerViewModel.Name);
				}

				SearchText = retailerViewModel.Name;
				_autocompleteRetailer = retailerViewModel.Model;
			}

			// Reached when a favourite was chosen while a different search-picked retailer was
			// active; that retailer is dropped so the search box no longer shows it.
			if (_autocompleteRetailer != null && _autocompleteRetailer.RegionalId != retailerViewModel.Id && favouriteRetailer != null)
			{
				SearchText = string.Empty;
				RemoveRetailer(_autocompleteRetailer.RegionalId);
				_autocompleteRetailer = null;
			}
		}

		protected override async Task OnRefreshItemsCommand()
		{
			await LoadData(true);
		}

		protected override async Task InitializeAsync()
		{
			await LoadData();
		}

		/// <summary>
		/// Requests page 1 of 20 popular coupons, 20 newest coupons, and one combined request for
		/// all selected retailers. With no selection, the combined request is replaced by an
		/// already completed empty list. On refresh it also reloads favourites. Reading .Result
		/// below does not block because WhenAll has completed every task. If any task throws, the
		/// exception leaves WhenAll before any property below changes.
		/// </summary>
		private async Task LoadData(bool isRefreshing = false)
		{
			var tasks = new List<Task>();

			var popularCouponsTask = CouponsService.GetCouponsAsync(1, 20, CouponSortType.Popular, SortOrderType.Desc, null);
			var newestCouponsTask = CouponsService.GetCouponsAsync(1, 20, CouponSortType.Newest, SortOrderType.Desc, null);
			
			tasks.Add(popularCouponsTask);
			tasks.Add(newestCouponsTask);

			if(isRefreshing)
			{
				var reloadFavouriteStoresTask = RetailerService.FavoriteStoresManager.ReloadAsync();
				tasks.Add(reloadFavouriteStoresTask);
			}

			var retailersCouponsTask = _selectedRetailers.Any() ? 
				CouponsService.GetCouponsAsync(1, 20, CouponSortType.None, SortOrderType.Desc, _selectedRetailers.Select(r => r.RegionalId).ToArray()) : 
				Task.FromResult(new List<Models.ResponseModels.BaseModels.BaseCouponTextAdvertisementResponseModel>());

			tasks.Add(retailersCouponsTask);

			// Set only after all requests have been started, and only true for a pull-to-refresh.
			IsRefreshing = isRefreshing;

			await Task.WhenAll(tasks);

			IsRefreshing = false;

			var popularCoponsResponse = popularCouponsTask.Result;

			// When the response is empty, only the flag changes; PopularCoupons keeps its previous
			// list.
			if (popularCoponsResponse != null && popularCoponsResponse.Any())
			{
				PopularCoupons = BuildCouponViewModels(popularCoponsResponse);
				HasPopularCoupons = true;
			}
			else
			{
				HasPopularCoupons = false;
			}

			var newestCouponsResponse = newestCouponsTask.Result;

			if (newestCouponsResponse != null && newestCouponsResponse.Any())
			{
				NewestCoupons = BuildCouponViewModels(newestCouponsResponse);
				HasNewestCoupons = true;
			}
			else
			{
				HasNewestCoupons = false;
			}

			var retailersCouponsResponse = retailersCouponsTask.Result;

			// Coupons are grouped by RetailerId after a cast to CouponResponseModel, so every
			// returned item must be of that type or the cast throws.
			if (retailersCouponsResponse != null && _selectedRetailers.Any())
			{
				var selectedStoresCoupons = new List<Grouping<ICouponStrategy>>();
				
				var couponsDictionary = retailersCouponsResponse.GroupToDictionary(c => ((Models.ResponseModel.CouponResponseModel)c).RetailerId);

				foreach (var retailer in _selectedRetailers)
				{
					// Favourite items are re-marked as selected so their flags match the rebuilt
					// groups, for instance after the favourites reload.
					var favouriteRetailer = FavouriteRetailers.FirstOrDefault(r => r.Model.RegionalId == retailer.RegionalId);

					if(favouriteRetailer != null)
					{
						favouriteRetailer.IsSelected = true;
					}

					if (couponsDictionary.TryGetValue(retailer.RegionalId, out var coupons))
					{
						selectedStoresCoupons.Add(new Grouping<ICouponStrategy>(false, BuildCouponViewModels(coupons), retailer.RegionalId, retailer.Name));
					}
					else
					{
						// A retailer with no coupons still gets a group, holding one placeholder
						// CouponViewModel that carries only the retailer id and name.
						selectedStoresCoupons.Add(
							new Grouping<ICouponStrategy>(
								false, 
								new List<ICouponStrategy>()
								{
									new CouponViewModel()
									{
										RetailerId = retailer.RegionalId,
										RetailerName = retailer.Name
									}
								}, 
								retailer.RegionalId, 
								retailer.Name));
					}
				}

				SelectedStoresCoupons = new ObservableCollection<Grouping<ICouponStrategy>>(selectedStoresCoupons);
			}
			else
			{
				SelectedStoresCoupons = new ObservableCollection<Grouping<ICouponStrategy>>();
			}
		}

		/// <summary>
		/// The manager returns the favourite store ids as the first tuple item. Selected retailers
		/// missing from that list are deselected; if the list is null or empty, all selected
		/// retailers are. The click is tracked once before the call and again afterwards with the
		/// current favourites.
		/// </summary>
		private async Task OnAddRetailerToFavouritesCommand()
		{
			TrackClickEvent("plus", Resources.AppResources.Favorites);

			var (favoriteStores, _) = await RetailerService.FavoriteStoresManager.AddRetailerToFavouritesAsync();

			if (_selectedRetailers?.Any() == true)
			{
				var onlyNotFavoriteCustomStores = (favoriteStores?.Any() ?? false)
					? _selectedRetailers.Where(retailer => !favoriteStores.Any(id => id == retailer.RegionalId))
					: _selectedRetailers;

				if (onlyNotFavoriteCustomStores != null && onlyNotFavoriteCustomStores.Any())
				{
					// The ids are copied with ToList before the loop because RemoveRetailer
					// mutates _selectedRetailers, which the deferred Where query enumerates.
					var favoriteIds = onlyNotFavoriteCustomStores.Select(c => c.RegionalId).ToList();

					foreach (int storeId in favoriteIds)
					{
						RemoveRetailer(storeId);
					}
				}
			}

			var customParameters = new Dictionary<string, string>
			{
				{ "retailer_id", FavouriteRetailers.Any() ? string.Join(",", FavouriteRetailers.Select(c => c.ToString())) : "" }
			};

			TrackClickEvent("plus", Resources.AppResources.Favorites, customParameters);
		}

		/// <summary>
		/// Flips the favourite's selection. Deselecting removes its group and list entry. Selecting
		/// puts it first in _selectedRetailers and fetches its coupons.
		/// </summary>
		private async Task OnSelectFavouriteRetailerCommand(FavouriteRetailerViewModel retailerModel)
		{
			var customParameters = new Dictionary<string, string>
			{
				{ "retailer_id", retailerModel.Model.RegionalId.ToString() }
			};

			TrackClickEvent("retailer", customParameters);

			retailerModel.IsSelected = !retailerModel.IsSelected;

			if (!retailerModel.IsSelected)
			{
				RemoveSelectedRetailerCoupons(retailerModel.Model.RegionalId);
			}
			else
			{
				_selectedRetailers.Insert(0, retailerModel.Model);
				await ShowRetailerCoupons(retailerModel.Model.RegionalId, retailerModel.Model.Name);
			}
		}

		/// <summary>
		/// Fetches up to 20 coupons for one retailer and inserts its group at the top. The
		/// existing-group check runs after the await, so a group added meanwhile is not duplicated.
		/// An empty or null result gets the single placeholder coupon, as in LoadData.
		/// </summary>
		private async Task ShowRetailerCoupons(int retailerId, string retailerName)
		{
			var customParameters = new Dictionary<string, string>
			{
				{ "retailer_id", retailerId.ToString() }
			};

			TrackClickEvent("retailer", Resources.AppResources.Favorites, customParameters);

			var coupons = await CouponsService.GetCouponsAsync(1, 20, CouponSortType.None, SortOrderType.Desc, new int[] { retailerId });

			if (SelectedStoresCoupons.FirstOrDefault(c => c.Id == retailerId) == null)
			{
				if (coupons != null && coupons.Any())
				{
					SelectedStoresCoupons.Insert(0, new Grouping<ICouponStrategy>(false, BuildCouponViewModels(coupons), retailerId, retailerName));
				}
				else
				{
					SelectedStoresCoupons.Insert(0, new Grouping<ICouponStrategy>(false, new List<ICouponStrategy>() { new CouponViewModel() { RetailerId = retailerId, RetailerName = retailerName } }, retailerId, retailerName));
				}
			}
		}

		private void OnRemoveRetailerCommand(int retailerId)
		{
			var customParameters = new Dictionary<string, string>
			{
				{ "retailer_id", retailerId.ToString() }
			};

			TrackClickEvent("remove", "retailer", customParameters);

			RemoveRetailer(retailerId);
		}

		/// <summary>
		/// Clears the favourite's selected flag. If this retailer was the autocomplete pick, it
		/// also clears that pick and the search text. Then it drops the coupon group and list
		/// entry. An id that is not present changes nothing.
		/// </summary>
		private void RemoveRetailer(int retailerId)
		{
			var favouriteRetailer = FavouriteRetailers.FirstOrDefault(r => r.Model.RegionalId == retailerId);

			if (favouriteRetailer != null)
			{
				favouriteRetailer.IsSelected = false;
			}

			if (_autocompleteRetailer != null && _autocompleteRetailer.RegionalId == retailerId)
			{
				_autocompleteRetailer = null;
				SearchText = string.Empty;
			}

			RemoveSelectedRetailerCoupons(retailerId);
		}

		/// <summary>
		/// Only retailers currently in _selectedRetailers can be opened; other ids are ignored.
		/// </summary>
		private async Task OnGoToRetailerCommand(int retailerId)
		{
			var retailer = _selectedRetailers.FirstOrDefault(r => r.RegionalId == retailerId);

			if (retailer != null)
			{
				await RetailerRedirectService.OpenRetailer(retailer);
			}
		}

		/// <summary>
		/// Returns without navigating when the current tab already shows a see-all page with the
		/// same sort type. Otherwise it pushes a new page and then calls RemovePrevious(1).
		/// </summary>
		private void OnSeeAllCouponsCommand(CouponSortType type)
		{
			if (NavigationTabViewModel.CurrentTabViewModel is SeeAllCouponsViewModel currentViewModel &&
				currentViewModel.SortType == type)
			{
				return;
			}

			var viewModel = new SeeAllCouponsViewModel()
			{
				CanGoBack = true,
				SortType = type
			};

			NavigationTabViewModel.Push(viewModel);
			NavigationTabViewModel.RemovePrevious(1);
		}

		/// <summary>
		/// Maps each response through CouponHelpers.BuildCouponViewModel, keeping the response
		/// order.
		/// </summary>
		private List<ICouponStrategy> BuildCouponViewModels(IEnumerable<Models.ResponseModels.BaseModels.BaseCouponTextAdvertisementResponseModel> couponModels)
		{
			return couponModels.Select(CouponHelpers.BuildCouponViewModel).ToList();
		}

		/// <summary>
		/// Removes the first group and the first list entry with this id; either is left untouched
		/// if absent.
		/// </summary>
		private void RemoveSelectedRetailerCoupons(int retailerId)
		{
			var selectedRetailingStoreCoupons = SelectedStoresCoupons.FirstOrDefault(c => c.Id == retailerId);

			if (selectedRetailingStoreCoupons != null)
			{
				SelectedStoresCoupons.Remove(selectedRetailingStoreCoupons);
			}

			var selectedRetailerItem = _selectedRetailers.FirstOrDefault(r => r.RegionalId == retailerId);

			if (selectedRetailerItem != null)
			{
				_selectedRetailers.Remove(selectedRetailerItem);
			}
		}

		#endregion
	}

}
