/*
 * Keeps a list of retailers in memory and in a local store, and passes other retailer queries
 * through to the retailer API. LoadAvailableRetailersAsync reads the saved last-update date and
 * the country code from the health check. If the country changed, it wipes the local copy, then
 * asks the API for the changes since that date. The changes are merged with the stored rows,
 * sorted and cached, and the merge is written back with a new date. Group and category lists are
 * cached in memory, and InvalidateAsync clears all three caches so the next load starts over.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModel;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Models.ResponseModels.Configuration;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Services.Data
{
    public class RetailerService
    {
        /// <summary>
        /// Injected collaborators: the API services serve every remote call, the repositories hold
        /// the stored retailers and the update date, and shared preferences keep the country the
        /// stored retailers belong to.
        /// </summary>
        private readonly RetailerAPIService _retailersApiService;
        private readonly ConfigurationAPIService _configurationApiService;
        private readonly ISettingsRepository _settingsRepository;
        private readonly IRetailersRepository _retailersRepository;
        private readonly ISharedPreferences _sharedPreferences;

        /// <summary>
        /// A null cache means nothing is loaded; the group and category caches are also refetched
        /// when they are empty.
        /// </summary>
        private List<RetailerCategoryResponseModel> _retailerCategoriesCache;
        private List<RetailerGroupResponseModel> _retailerGroupsCache;
        private List<RetailerEntity> _retailerEntitiesCache;

        /// <summary>
        /// While loading, callers get a new empty list instead of null, so they can enumerate
        /// without a null check.
        /// </summary>
        public List<RetailerEntity> AvailableRetailers => _retailerEntitiesCache ?? new List<RetailerEntity>();
        /// <summary>
        /// True until the first LoadAvailableRetailersAsync finishes, and again after
        /// InvalidateAsync.
        /// </summary>
        public bool IsRetailersLoading => _retailerEntitiesCache == null;
        public event EventHandler RetailersLoaded;

        public FavoriteStoresManager FavoriteStoresManager { get; }

        public RetailerService(
            RetailerAPIService retailersApiService,
            ConfigurationAPIService configurationApiService,
            ISettingsRepository settingsRepository,
            IRetailersRepository retailersRepository,
            ISharedPreferences sharedPreferences)
        {
            _retailersApiService = retailersApiService;
            _configurationApiService = configurationApiService;
            _settingsRepository = settingsRepository;
            _retailersRepository = retailersRepository;
            _sharedPreferences = sharedPreferences;

            // The manager takes this service, and its InitAsync is only started at the end of
            // LoadAvailableRetailersAsync, after the retailer cache is filled.
            FavoriteStoresManager = new FavoriteStoresManager(this);
        }

        public async Task<BaseResponseModelWithMeta<List<RetailerResponseModel>, TotalCountMetaModel>> GetRetailersAsync(int page, int perPage, RetailerGroup retailersGroup = RetailerGroup.Unknown, RetailerSortType sortType = RetailerSortType.Priority, SortOrderType sortOrder = SortOrderType.Asc, string searchText = null, List<int> categoriesIds = null)
        {
            // The API takes the category filter as one comma-separated string: ids [3, 7] become
            // "3,7", and a null or empty list sends an empty string.
            var categoriesString = string.Empty;
            if (categoriesIds != null && categoriesIds.Any())
            {
                categoriesString = string.Join(",", categoriesIds);
            }
            var loadTask = await _retailersApiService.GetRetailersAsync(page, perPage, retailersGroup, sortType, sortOrder, searchText, categoriesString);
            return loadTask.Data;
        }

        public async Task<BaseResponseModel<Dictionary<RetailerGroup, List<RetailerResponseModel>>>> GetPreviewRetailersAsync(int perGroupItemsCount, List<RetailerGroup> groups, RetailerSortType sortType = RetailerSortType.Priority, SortOrderType sortOrder = SortOrderType.Asc)
        {
            var groupsString = string.Empty;
            if (groups != null && groups.Any())
            {
                // Each group is sent as its member value through GetMemberValue, not as the enum's
                // number, joined with commas.
                groupsString = string.Join(",", groups.Select(g => g.GetMemberValue()));
            }
            var loadTask = await _retailersApiService.GetPreviewRetailersAsync(perGroupItemsCount, groupsString, sortType, sortOrder);
            return loadTask.Data;
        }

        public async Task<List<RetailerEntity>> GetFavouriteRetailersAsync()
        {
            // The favourites reply holds regional ids, not entity ids, so the match below is on
            // RegionalId.
            var loadTask = await _retailersApiService.GetFavouriteRetailersAsync(999);
            // Returns null on any failure. If the retailer cache has not loaded yet,
            // AvailableRetailers is empty and the result is an empty list.
            if (loadTask.Data != null && loadTask.Success && loadTask.Data.IsSuccess && AvailableRetailers != null)
            {
                var favouriteIds = loadTask.Data.Data;
                var retailers = AvailableRetailers.Where(r => favouriteIds.Contains(r.RegionalId));
                return retailers.ToList();
            }
            return null;
        }

        public async Task<BaseResponseModel<ExtendedRetailerResponseModel>> GetRetailerWithRelatedRetailersAsync(int storeId, int shopOfferCount = 10, float minimalRate = 0)
        {
            var loadTask = await _retailersApiService.GetRetailerWithRelatedRetailersAsync(storeId, shopOfferCount, minimalRate);
            return loadTask.Data;
        }

        public async Task<List<RetailerGroupResponseModel>> GetRetailerGroupsAsync()
        {
            // If a fetch fails, the cache stays null and null is returned, so the next call tries
            // the API again.
            if (_retailerGroupsCache == null || !_retailerGroupsCache.Any())
            {
                var loadTask = await _retailersApiService.GetRetailerGroupsAsync();
                _retailerGroupsCache = loadTask.Data?.Data;
            }
            return _retailerGroupsCache;
        }

        public async Task<List<RetailerCategoryResponseModel>> GetRetailerCategoriesAsync()
        {
            if (_retailerCategoriesCache == null || !_retailerCategoriesCache.Any())
            {
                var loadTask = await _retailersApiService.GetRetailerCategoriesAsync();
                _retailerCategoriesCache = loadTask.Data?.Data;
            }
            return _retailerCategoriesCache;
        }

        public async Task<bool> AddToFavouriteRetailersAsync(List<int> selectedIds)
        {
            var loadTask = await _retailersApiService.AddToFavouriteRetailersAsync(new IdsRequestModel() { Ids = selectedIds });
            // True only when the transport worked, a body came back, the body reports success, and
            // its boolean payload is true.
            return loadTask.Success && loadTask.Data != null && loadTask.Data.IsSuccess && loadTask.Data.Data;
        }

        public async Task<bool> RemoveFromFavouriteRetailersAsync(List<int> selectedIds)
        {
            var loadTask = await _retailersApiService.RemoveFromFavouriteRetailersAsync(new IdsRequestModel() { Ids = selectedIds });
            return loadTask.Success && loadTask.Data != null && loadTask.Data.IsSuccess && loadTask.Data.Data;
        }

        public async Task<BaseResponseModelWithMeta<List<RetailerResponseModel>, TotalCountMetaModel>> GetRecentlyVisitedRetailersAsync(int page, int perPage)
        {
            var loadTask = await _retailersApiService.GetRecenltyVisitedRetailersAsync(page, perPage);
            return loadTask.Data;
        }

        public async Task<BaseResponseModelWithMeta<List<RetailerResponseModel>, TotalCountMetaModel>> GetTormeTorStoresAsync(int page, int perPage)
        {
            var loadTask = await _retailersApiService.GetTormeTorStoresAsync(page, perPage);
            return loadTask.Data;
        }

        public string GetMainCategoryName(RetailerResponseModel retailerModel, List<RetailerCategoryResponseModel> categoryModels)
        {
            if (categoryModels != null && categoryModels.Any() && retailerModel.CategoryIds != null && retailerModel.CategoryIds.Any())
            {
                // Only the first of the retailer's category ids counts as the main one; if no
                // category in the list matches it, the result is null.
                var categoryId = retailerModel.CategoryIds.First();
                return categoryModels.FirstOrDefault(c => c.Id == categoryId)?.Name;
            }
            return null;
        }

        public string GetNameByRetailerGroup(List<RetailerGroupResponseModel> groups, RetailerGroup group, string defaultName = null)
        {
            var name = defaultName;
            // Three groups always use fixed localized texts. Any other group takes the
            // server-supplied name of its first matching entry, and falls back to defaultName when
            // no entry matches.
            switch (group)
            {
                case RetailerGroup.RecentlyVisited:
                    name = AppResources.RecentlyVisited;
                    break;
                case RetailerGroup.NewSales:
                    name = AppResources.StealsDeals;
                    break;
                case RetailerGroup.LastSaved:
                    name = AppResources.LastSaved;
                    break;
                default:
                    if (groups != null && groups.Any(g => g.Group == group))
                    {
                        name = groups.First(g => g.Group == group).Name;
                    }
                    break;
            }
            return name;
        }

        public async Task LoadAvailableRetailersAsync()
        {
            // The whole load runs only while the cache is null; once it is filled, calls return at
            // once until InvalidateAsync resets it.
            if (_retailerEntitiesCache == null)
            {
                // With no settings row, the difference request asks for changes since
                // DateTime.MinValue, so the full list is loaded.
                var previousTimestamp = DateTime.MinValue;
                var settings = await _settingsRepository.FirstAsync();
                if (settings != null)
                {
                    previousTimestamp = settings.RetailersUpdateDate;
                }

                var currentCountryCode = await GetCurrentCountryCodeAsync();
                // If the health check fails, the country code is null and the stored retailers are
                // kept. A different country wipes them and resets the timestamp, so the full list
                // for the new country is fetched.
                if (currentCountryCode != null && IsDifferentUserLocation(currentCountryCode))
                {
                    previousTimestamp = DateTime.MinValue;
                    await ClearRetailersLocalCacheAsync(settings);
                }
                // Taken before the request starts; this is the value later saved as the next
                // update date.
                var currentTimestamp = DateTime.Now;

                var localRetailersTask = _retailersRepository.GetAllAsync();
                var loadedRetailerModelsTask = LoadRetailersAsync(previousTimestamp);
                // Reading the local rows and the network request run at the same time; awaiting
                // the finished tasks afterwards only gets their results.
                await Task.WhenAll(new Task[] { localRetailersTask, loadedRetailerModelsTask });
                var localRetailers = await localRetailersTask;
                var loadedRetailerModels = await loadedRetailerModelsTask;

                List<RetailerEntity> retailerEntities;
                // An empty difference, whether from a failure or from nothing having changed,
                // leaves the local rows as the whole list. Neither the update date nor the stored
                // country code changes then.
                if (loadedRetailerModels.Any())
                {
                    var retailerComparer = new RetailerEqualityComparer();
                    var loadedRetailers = loadedRetailerModels.Select(r => new RetailerEntity()
                    {
                        Id = r.Id,
                        RegionalId = r.RegionalId,
                        Name = r.Name,
                        Domain = r.Domain,
                        LogoImageUri = r.LogoImageUri,
                        Stake = r.Stake,
                        PlusStake = r.PlusStake,
                        IsStorePageAvailable = r.IsStorePageAvailable,
                    }).Distinct(retailerComparer).ToList();
                    // Union yields the loaded entities first, so for a shared Id the fresh copy
                    // wins. Example: loaded {1, 2} with local {2, 3} gives 1, loaded 2, 3.
                    retailerEntities = loadedRetailers.Union(localRetailers, retailerComparer).ToList();

                    // Because of ConfigureAwait(false), the cache assignment and the
                    // RetailersLoaded event below may run on a thread-pool thread rather than the
                    // caller's context.
                    await Task.Run(
                        async () =>
                        {
                            await StoreRetailersAsync(localRetailers, loadedRetailers, currentTimestamp);
                            // The country is recorded only after the rows are stored, so a failed
                            // store leaves the country check set to clear them again.
                            _sharedPreferences.CountryCodeForLocalRetailers = currentCountryCode;
                        }).ConfigureAwait(false);
                }
                else
                {
                    retailerEntities = localRetailers;
                }

                retailerEntities.Sort(new RetailerComparer());
                _retailerEntitiesCache = retailerEntities;
                // The event fires after the cache is assigned, so handlers already see the filled
                // AvailableRetailers.
                RetailersLoaded?.Invoke(this, EventArgs.Empty);

                #pragma warning disable CS4014
                Task.Run(FavoriteStoresManager.InitAsync);
                #pragma warning restore CS4014
            }
        }

        public async Task InvalidateAsync()
        {
            _retailerCategoriesCache = null;
            _retailerGroupsCache = null;
            _retailerEntitiesCache = null;

            FavoriteStoresManager.InvalidateAsync();
        }

        private async Task ClearRetailersLocalCacheAsync(Settings settings)
        {
            if (settings != null)
            {
                // Resetting the date together with deleting the rows keeps a later load from
                // asking for only a difference against an empty store.
                settings.RetailersUpdateDate = DateTime.MinValue;
                await _settingsRepository.UpdateAsync(settings);
            }

            var retailersRepository = DependencyService.Container.Resolve<IRetailersRepository>();
            await retailersRepository.DeleteAllAsync();
        }

        private bool IsDifferentUserLocation(string currentCountryCode)
        {
            var previousCountryCode = _sharedPreferences.CountryCodeForLocalRetailers;
            // A missing stored code counts as different from any non-null current code, which
            // triggers a clear.
            return previousCountryCode != currentCountryCode;
        }

        private async Task<string> GetCurrentCountryCodeAsync()
        {
            var dataResponse = await _configurationApiService.GetHealthCheckAsync();
            return dataResponse.Success ? dataResponse.Data?.CountryCode : null;
        }

        private async Task<List<BaseRetailerModel>> LoadRetailersAsync(DateTime timestamp)
        {
            var result = new List<BaseRetailerModel>();

            var loadTask = await _retailersApiService.GetRetailersDifferenceAsync(timestamp);
            // Any failure gives an empty list, never null, which LoadAvailableRetailersAsync
            // depends on when it calls Any.
            if (loadTask?.Data?.Data != null && loadTask.Success && loadTask.Data.IsSuccess)
            {
                result = loadTask.Data.Data;
            }

            return result;
        }

        private async Task StoreRetailersAsync(
            List<RetailerEntity> localRetailers,
            List<RetailerEntity> loadedRetailers,
            DateTime dateTime)
        {
            var retailerComparer = new RetailerEqualityComparer();

            // UPDATE matching retailers
            var retailersForUpdating = loadedRetailers
                .Intersect(localRetailers, retailerComparer)
                .ToList();

            // INSERT new retailers
            var retailersForInserting = loadedRetailers
                .Except(retailersForUpdating, retailerComparer)
                .ToList();

            if (retailersForUpdating.Any())
            {
                await _retailersRepository.UpdateAllAsync(retailersForUpdating);
            }

            if (retailersForInserting.Any())
            {
                await _retailersRepository.InsertAllAsync(retailersForInserting);
            }

            // STORE update date in settings
            var settings = await _settingsRepository.FirstAsync();
            if (settings != null)
            {
                settings.RetailersUpdateDate = dateTime;
                await _settingsRepository.UpdateAsync(settings);
            }
        }

        private class RetailerComparer : IComparer<RetailerEntity>
        {
            public int Compare(RetailerEntity r1, RetailerEntity r2)
            {
                // A null on either side compares as equal to anything, so it does not move during
                // sorting.
                if (r1 == null || r2 == null) return 0;
                // Ordinal ignoring case: "apple" and "Apple" compare as equal, and ordering
                // follows character codes rather than culture rules.
                return string.Compare(r1.Name, r2.Name, StringComparison.OrdinalIgnoreCase);
            }
        }

        private class RetailerEqualityComparer : IEqualityComparer<RetailerEntity>
        { 
            public bool Equals(RetailerEntity r1, RetailerEntity r2)
            {
                if (r1 == null || r2 == null)
                    return false;
                // Identity is the Id alone, so two entities with the same Id but different names
                // or stakes count as one in Distinct, Union, Intersect and Except.
                return r1.Id == r2.Id;
            }

            public int GetHashCode(RetailerEntity r)
            {
                // The Id is used as the hash, which matches Equals: equal Ids always give equal
                // hashes.
                return r.Id;
            }
        }
    }
}
