/*
 * Backs the Stores tab. It loads retailer categories, groups and grouped retailers, and exposes
 * one list and one display name per retailer group (featured, cashback, trending, loving, new),
 * plus favourites and a get-started video section. On first initialization it applies cached data
 * from shared preferences and waits for the fresh loads only when the cache is incomplete; a
 * refresh always waits. Commands either push child view models onto NavigationTabViewModel or open
 * a retailer through RetailerRedirectService. A redirection to the cashback tab reuses a cashback
 * view model already on the stack or builds a new one.
 */
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Dralevik.Mobile.ViewModels.Tabs.Retailers;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Tabs
{
	public class StoresViewModel : BaseCacheTabViewModel, ITabRedirectionAwareAsync
	{
		public override string EmptySearchText { get; set; }

		/// <summary>
		/// Resolved from the container on every access rather than stored in a field.
		/// </summary>
		private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();

		/// <summary>
		/// Each command below is created on first access and the same instance is returned
		/// afterwards.
		/// </summary>
		ICommand _addRetailerToFavouritesCommand;
		public ICommand AddRetailerToFavouritesCommand =>
			_addRetailerToFavouritesCommand ?? (_addRetailerToFavouritesCommand = new AsyncCommand(OnAddRetailerToFavouritesCommand));

		ICommand _selectFavoriteRetailerCommand;
		public ICommand SelectFavoriteRetailerCommand =>
			_selectFavoriteRetailerCommand ?? (_selectFavoriteRetailerCommand = new AsyncCommand<FavouriteRetailerViewModel>(OnSelectFavoriteRetailerCommand));

		ICommand _openRetailerCommand;
		public ICommand OpenRetailerCommand =>
			_openRetailerCommand ?? (_openRetailerCommand = new AsyncCommand<RetailerCommandParameter>(OnOpenRetailerCommand));

		ICommand _cashbackClickedCommand;
		public ICommand CashbackClickedCommand =>
			_cashbackClickedCommand ?? (_cashbackClickedCommand = new AsyncCommand<CashbackRetailerCommandParameter>(OnCashbackClickedCommand));

		ICommand _seeAllRetailersCommand;
		public ICommand SeeAllRetailersCommand =>
			_seeAllRetailersCommand ?? (_seeAllRetailersCommand = new Command<RetailerGroup>(OnSeeAllRetailersCommand));

		ICommand _openGetStartedCommand;
		public ICommand OpenGetStartedCommand =>
			_openGetStartedCommand ?? (_openGetStartedCommand = new Command(OnOpenGetStartedCommand));

		IList<GetStartedVideoModel> _getStartedVideos;
		bool _isGetStartedVideosVisible;
		public bool IsGetStartedVideosVisible
		{
			get => _isGetStartedVideosVisible;
			private set => SetField(ref _isGetStartedVideosVisible, value);
		}

		public IList<GetStartedVideoModel> GetStartedVideos
		{
			get => _getStartedVideos;
			private set => SetField(ref _getStartedVideos, value);
		}

		ObservableRangeCollection<FavouriteRetailerViewModel> _favouriteRetailers;
		public ObservableRangeCollection<FavouriteRetailerViewModel> FavouriteRetailers
		{
			get => _favouriteRetailers;
			set => SetField(ref _favouriteRetailers, value);
		}

		/// <summary>
		/// Null and empty lists both give false, so a section hides until it has at least one
		/// retailer.
		/// </summary>
		public bool IsFeaturedRetailersVisible => FeaturedRetailers?.Any() == true;

		IList<FeaturedRetailerViewModel> _featuredRetailers;
		public IList<FeaturedRetailerViewModel> FeaturedRetailers
		{
			get => _featuredRetailers;
			set
			{
				// Visibility is re-announced only when SetField reports that the value changed;
				// the same pattern is used for every section list below.
				if (SetField(ref _featuredRetailers, value))
				{
					OnPropertyChanged(nameof(IsFeaturedRetailersVisible));
				}
			}
		}

		public bool IsCashbackRetailersVisible => CashbackRetailers?.Any() == true;

		IList<CashbackRetailerViewModel> _cashbackRetailers;
		public IList<CashbackRetailerViewModel> CashbackRetailers
		{
			get => _cashbackRetailers;
			set
			{
				if (SetField(ref _cashbackRetailers, value))
				{
					OnPropertyChanged(nameof(IsCashbackRetailersVisible));
				}
			}
		}

		public bool IsTrendingRetailersVisible => TrendingRetailers?.Any() == true;

		IList<RetailerWithCategoryViewModel> _trendingRetailers;
		public IList<RetailerWithCategoryViewModel> TrendingRetailers
		{
			get => _trendingRetailers;
			set
			{
				if (SetField(ref _trendingRetailers, value))
				{
					OnPropertyChanged(nameof(IsTrendingRetailersVisible));
				}
			}
		}

		public bool IsLovingRetailersVisible => LovingRetailers?.Any() == true;

		IList<BaseRetailerViewModel> _lovingRetailers;
		public IList<BaseRetailerViewModel> LovingRetailers
		{
			get => _lovingRetailers;
			set
			{
				if (SetField(ref _lovingRetailers, value))
				{
					OnPropertyChanged(nameof(IsLovingRetailersVisible));
				}
			}
		}

		public bool IsNewRetailersVisible => NewRetailers?.Any() == true;

		IList<BaseRetailerViewModel> _newRetailers;
		public IList<BaseRetailerViewModel> NewRetailers
		{
			get => _newRetailers;
			set
			{
				if (SetField(ref _newRetailers, value))
				{
					OnPropertyChanged(nameof(IsNewRetailersVisible));
				}
			}
		}

		string _featuredName;
		public string FeaturedName
		{
			get => _featuredName;
			set => SetField(ref _featuredName, value);
		}

		string _cashbackName;
		public string CashbackName
		{
			get => _cashbackName;
			set => SetField(ref _cashbackName, value);
		}

		string _trendingName;
		public string TrendingName
		{
			get => _trendingName;
			set => SetField(ref _trendingName, value);
		}

		string _weAreLovingName;
		public string WeAreLovingName
		{
			get => _weAreLovingName;
			set => SetField(ref _weAreLovingName, value);
		}

		string _newRetailersName;
		public string NewRetailersName
		{
			get => _newRetailersName;
			set => SetField(ref _newRetailersName, value);
		}

		/// <summary>
		/// FavouriteRetailers takes the collection exposed by FavoriteStoresManager rather than a
		/// list built here, so reloads and additions made through the manager are what this tab
		/// shows.
		/// </summary>
		public StoresViewModel() : base(TabType.Stores)
		{
			Title = AppResources.Stores;
			GetStartedVideos = GetStartedTabViewModel.GetVideos();
			FavouriteRetailers = RetailerService.FavoriteStoresManager.FavouriteRetailers;
		}

		/// <summary>
		/// Reacts only to RedirectionData that targets the Cashback tab; any other data is ignored.
		/// </summary>
		public async void OnRedirectingTo(object data)
		{
			if (data is RedirectionData retailerData && retailerData.Tab == TabType.Cashback)
			{
				// LastOrDefault picks the most recently pushed cashback entry, which is reused
				// only if it is a CashbackTabViewModel.
				if (NavigationTabViewModel.ViewModelStack.LastOrDefault(vm => vm.Type == TabType.Cashback) is CashbackTabViewModel cashbackViewModelFromStack)
				{
					// Pops until a CashbackTabViewModel is on top, so the existing cashback view
					// becomes current again.
					while (!(NavigationTabViewModel.CurrentTabViewModel is CashbackTabViewModel))
					{
						NavigationTabViewModel.Pop();
					}

					// Categories are applied only for a non-empty List<int>; an empty list or
					// another type leaves the current filter as it is.
					if (retailerData.Data is List<int> categoryIds && categoryIds.Any())
					{
						await cashbackViewModelFromStack.SetCategoriesIds(categoryIds);
					}
				}
				else
				{
					// The title uses the server group name, with AppResources.Cashback as the
					// fallback, and categories are set before the push so the view opens already
					// filtered.
					var groups = await RetailerService.GetRetailerGroupsAsync();
					var cashbackViewModel = new CashbackTabViewModel
					{
						CanGoBack = true,
						Title = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Cashback, AppResources.Cashback)
					};

					if (retailerData.Data is List<int> categoryIds && categoryIds.Any())
					{
						await cashbackViewModel.SetCategoriesIds(categoryIds);
					}

					NavigationTabViewModel.Push(cashbackViewModel);
				}
			}
		}

		/// <summary>
		/// First load takes the cache-first path.
		/// </summary>
		protected async override Task InitializeAsync()
		{
			await base.InitializeAsync();
			await LoadData(true);
		}
		/// <summary>
		/// Pull-to-refresh skips the cache, so it waits for every load and also reloads favourites.
		/// </summary>
		protected override async Task OnRefreshItemsCommand()
		{
			await LoadData();
		}

		/// <summary>
		/// Rechecks only while the section is shown, so once it is hidden it does not reappear
		/// here.
		/// </summary>
		public async override void OnAppearing()
		{
			base.OnAppearing();

			if (_isGetStartedVideosVisible)
			{
				await UpdateGetStartedSectionVisibility();
			}
		}

		/// <summary>
		/// Reads the profile without reload first and forces a reload only when the count is 0 or
		/// the section is visible. A null profile makes the first test false, so it reloads only if
		/// the section is shown. The section stays visible unless the count is above 0. Example: a
		/// cached count of 0 triggers a reload; if the reload returns 2, the section hides.
		/// </summary>
		private async Task UpdateGetStartedSectionVisibility()
		{
			var userProfile = await UserProfileManager.GetUserProfileAsync();
			if (userProfile?.TotalTagsEverCount == 0 ||
				IsGetStartedVideosVisible)
			{
				userProfile = await UserProfileManager.GetUserProfileAsync(forceReload: true);
				IsGetStartedVideosVisible = !(userProfile?.TotalTagsEverCount > 0);
			}
		}

		/// <summary>
		/// Search text is cleared after the base handling and before the retailer opens.
		/// </summary>
		protected async override Task OnSelectRetailerCommand(SimpleRetailerViewModel retailerViewModel)
		{
			await base.OnSelectRetailerCommand(retailerViewModel);
			SearchText = string.Empty;

			await OpenInAppOrRetailersInfoPage(retailerViewModel.Model);
		}

		private async Task LoadData(bool useCache = false)
		{
			// IsRefreshing becomes true only for a non-cache load, and the check below relies on
			// that value.
			await DeviceExtensions.InvokeOnMainThreadAsync(() => IsRefreshing = !useCache);

			var tasks = new List<Task>();
			if (IsRefreshing)
			{
				var favoriteStoresTask = RetailerService.FavoriteStoresManager.ReloadAsync();
				tasks.Add(favoriteStoresTask);
			}

			// Runs on the thread pool; categories and groups start together before either is
			// awaited, and both are needed by the section build.
			var computationTask = Task.Run(async () =>
			{
				var loadCategoriesTask = LoadRetailerCategoriesAsync();
				var loadGroupsTask = LoadRetailerGroupsAsync();

				var categories = await loadCategoriesTask;
				var groups = await loadGroupsTask;
				await LoadRetailersSectionsAsync(groups, categories);
			});
			tasks.Add(computationTask);

			// With useCache false the cache is not read at all. When the cache applies, the
			// started tasks are not awaited and keep running while cached sections are shown.
			bool isCached = useCache && TryToApplyCache();
			if (!isCached)
			{
				await Task.WhenAll(tasks);
			}

			// Runs on both paths, so IsRefreshing is always reset and the get-started check always
			// happens after a load.
			await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
			{
				await UpdateGetStartedSectionVisibility();
				IsRefreshing = false;
			});
		}

		/// <summary>
		/// The cache is used only when all three cached values are present; if any one is null,
		/// nothing is applied and false is returned.
		/// </summary>
		bool TryToApplyCache()
		{
			var categories = SharedPreferences.RetailerCategoriesCache;
			var groups = SharedPreferences.RetailerGroupsCache;
			var retailers = SharedPreferences.GroupedRetailersCache;

			if (categories != null && groups != null && retailers != null)
			{
				SetRetailersSections(retailers, groups, categories);

				return true;
			}

			return false;
		}

		protected override void SetRetailersSections(
			Dictionary<RetailerGroup, List<RetailerResponseModel>> retailers,
			List<RetailerGroupResponseModel> groups,
			List<RetailerCategoryResponseModel> categories)
		{
			// Marshalled to the main thread when needed, because the computation above may call
			// this from a background thread.
			DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
			{
				// Each section updates only when its group key exists; a missing group keeps its
				// previous list and name.
				if (retailers.ContainsKey(RetailerGroup.Featured))
				{
					FeaturedName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Featured, AppResources.Featured);
					// Each item carries its group in a RetailerCommandParameter, so commands and
					// tracking know which section it came from.
					FeaturedRetailers = retailers[RetailerGroup.Featured]
						.SelectRetailers(r => new FeaturedRetailerViewModel(new RetailerCommandParameter(RetailerGroup.Featured, r))
						{
							Category = RetailerService.GetMainCategoryName(r, categories)
						});
				}

				if (retailers.ContainsKey(RetailerGroup.Cashback))
				{
					CashbackName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Cashback, AppResources.Cashback);
					CashbackRetailers = retailers[RetailerGroup.Cashback]
						.SelectRetailers(r => new CashbackRetailerViewModel(new RetailerCommandParameter(RetailerGroup.Cashback, r)));
				}

				if (retailers.ContainsKey(RetailerGroup.Trending))
				{
					TrendingName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.Trending, AppResources.Trending);
					// Trending, loving and new lists are materialized with ToList, while featured
					// and cashback keep whatever SelectRetailers returns.
					TrendingRetailers = retailers[RetailerGroup.Trending]
						.SelectRetailers(r => new RetailerWithCategoryViewModel(new RetailerCommandParameter(RetailerGroup.Trending, r))
						{
							Category = RetailerService.GetMainCategoryName(r, categories)
						})
						.ToList();
				}

				if (retailers.ContainsKey(RetailerGroup.WeAreLoving))
				{
					WeAreLovingName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.WeAreLoving, AppResources.WeAreLoving);
					LovingRetailers = retailers[RetailerGroup.WeAreLoving]
						.SelectRetailers(r => new BaseRetailerViewModel(new RetailerCommandParameter(RetailerGroup.WeAreLoving, r)))
						.ToList();
				}

				if (retailers.ContainsKey(RetailerGroup.NewRetailers))
				{
					NewRetailersName = RetailerService.GetNameByRetailerGroup(groups, RetailerGroup.NewRetailers, AppResources.New);
					NewRetailers = retailers[RetailerGroup.NewRetailers]
						.SelectRetailers(r => new BaseRetailerViewModel(new RetailerCommandParameter(RetailerGroup.NewRetailers, r)))
						.ToList();
				}
			});
		}

		async Task OnAddRetailerToFavouritesCommand()
		{
			// Tracks the click twice: once before the add, and once after it with the resulting
			// favourites.
			TrackClickEvent("plus", AppResources.Favorites);
			await RetailerService.FavoriteStoresManager.AddRetailerToFavouritesAsync();
			var retailers = new Dictionary<string, string>
			{
				{ "retailer_id", FavouriteRetailers.Any() ? string.Join(",", FavouriteRetailers.Select(c=>$"{c}")) : ""}
			};
			TrackClickEvent("plus", AppResources.Favorites, retailers);
		}

		Task OnSelectFavoriteRetailerCommand(FavouriteRetailerViewModel retailerViewModel)
			=> OpenInAppOrRetailersInfoPage(retailerViewModel.Model);

		void OnOpenGetStartedCommand()
		   => NavigationTabViewModel.Push(new GetStartedTabViewModel());

		async Task OnCashbackClickedCommand(CashbackRetailerCommandParameter commandParameter)
		{
			// The event name comes from the cashback type, while the group name is looked up
			// without a fallback.
			string eventName = commandParameter.CashbackType.ToEventName();

			var groups = await RetailerService.GetRetailerGroupsAsync();
			string groupName = RetailerService.GetNameByRetailerGroup(groups, commandParameter.RetailerGroup);

			var retailers = new Dictionary<string, string>
			{
				{ "retailer_id", $"{commandParameter.Model.RegionalId}" }
			};
			TrackClickEvent(eventName, groupName, retailers);

			// Default opens How It Works and Plus shows the pre-launch popup; any other type is
			// only tracked.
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

		private void OnSeeAllRetailersCommand(RetailerGroup retailersGroup)
		{
			switch (retailersGroup)
			{
				case RetailerGroup.Cashback:
					// Pushes a fresh cashback tab with no category filter, titled by the current
					// section name.
					NavigationTabViewModel.Push(
						new CashbackTabViewModel
						{
							CanGoBack = true,
							Title = CashbackName
						});
					break;
				case RetailerGroup.Trending:
					NavigationTabViewModel.Push(
						new RetailersWithCategoryViewModel(retailersGroup, _trendingRetailers)
						{
							Title = TrendingName
						});
					break;
				case RetailerGroup.WeAreLoving:
					NavigationTabViewModel.Push(
						new SimpleRetailersViewModel(retailersGroup, LovingRetailers)
						{
							Title = WeAreLovingName
						});
					break;
				case RetailerGroup.NewRetailers:
					NavigationTabViewModel.Push(
						new SimpleRetailersViewModel(retailersGroup, NewRetailers)
						{
							Title = NewRetailersName
						});
					break;
				case RetailerGroup.Featured:
					NavigationTabViewModel.Push(
						new FeaturedRetailersViewModel(retailersGroup, FeaturedRetailers)
						{
							Title = FeaturedName
						});
					break;
				default:
					// An unexpected group is reported as an exception and no navigation happens.
					AnalyticsService.TrackException($"Not found key for see all: {retailersGroup}", nameof(OnSeeAllRetailersCommand));
					break;
			}
		}

		/// <summary>
		/// Both the favourite and the search selection paths open retailers through this one call.
		/// </summary>
		private async Task OpenInAppOrRetailersInfoPage(RetailerEntity retailerEntity)
		{
			await RetailerRedirectService.OpenRetailer(retailerEntity);
		}
	}
}
