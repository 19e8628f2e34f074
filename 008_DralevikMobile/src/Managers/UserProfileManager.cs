/*
 * Keeps the signed-in user's profile in a memory field, backed by a copy in shared preferences,
 * and fetches it from IUserProfileService when needed. Cache checks and reloads are serialized by
 * a one-slot semaphore, and updates refresh both copies. InvalidateLogoutLogic wipes the profile
 * together with the cached app data, the authorization data, the database connection and the
 * lifecycle subscriptions.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Managers
{
    public class UserProfileManager : IUserProfileManager
    {
        private readonly IUserProfileService _userProfileService;
        private readonly IDatabaseConnectionProvider _connectionProvider;
        private readonly IAuthorizationService _authorizationService;
        private readonly ILifecycleHandler _lifecycleHandler;
        private readonly ISharedPreferences _sharedPreferences;
        /// <summary>
        /// Checked before shared preferences; it is null until the first successful load or update,
        /// and is reset to null on logout.
        /// </summary>
        private UserProfileModel _userProfileMemoryCache;
        /// <summary>
        /// Holds one permit, so only one caller at a time can check the cache and reload from the
        /// service.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        public UserProfileManager(
            IUserProfileService userProfileService,
            IDatabaseConnectionProvider connectionProvider,
            IAuthorizationService authorizationService,
            ILifecycleHandler lifecycleHandler,
            ISharedPreferences sharedPreferences)
        {
            _userProfileService = userProfileService;
            _connectionProvider = connectionProvider;
            _authorizationService = authorizationService;
            _lifecycleHandler = lifecycleHandler;
            _sharedPreferences = sharedPreferences;
        }

        public async Task<UserProfileModel> UpdateUserProfileAsync(UserProfileModel userProfileModel)
        {
            var updatedModel = await _userProfileService.UpdateUserProfileAsync(userProfileModel);
            // A null response leaves both caches untouched and is returned as is.
            if (updatedModel != null)
            {
                _userProfileMemoryCache = updatedModel;
                // The shared-preferences write runs on the thread pool but is awaited, so it has
                // finished before the method returns.
                await Task.Run(() => _sharedPreferences.UserProfile = updatedModel);
            }

            return updatedModel;
        }

        /// <summary>
        /// Get user profile
        /// </summary>
        /// <param name="forceReload">Force reload even if model already in cache</param>
        /// <param name="useCache">Take profile data from cache</param>
        public async Task<UserProfileModel> GetUserProfileAsync(bool forceReload = false, bool useCache = false)
        {
            if (useCache)
            {
                // Skips the semaphore and the memory cache and returns whatever shared preferences
                // hold, which is null after logout.
                return _sharedPreferences.UserProfile;
            }

            var result = _userProfileMemoryCache;
            await _semaphoreSlim.WaitAsync();

            try
            {
                // Loads from the service only when nothing is cached or a reload is forced;
                // otherwise the cached profile read before waiting is returned.
                if (_userProfileMemoryCache == null || forceReload)
                {
                    await Task.Run(async () =>
                    {
                        var response = await _userProfileService.GetUserProfileAsync();
                        if (response != null)
                        {
                            _userProfileMemoryCache = response;
                            _sharedPreferences.UserProfile = response;
                        }

                        // If the service returns null, the previous memory copy is returned, or
                        // else the shared-preferences copy.
                        result = _userProfileMemoryCache ?? _sharedPreferences.UserProfile;
                    });
                }
            }
            finally
            {
                // The release is in a finally block, so an exception from the service still
                // frees the semaphore for later reloads.
                _semaphoreSlim.Release();
            }

            return result;
        }

        public Task<BaseResponseWrapper> ResetPasswordAsync(string email)
        {
            return _userProfileService.ResetPasswordAsync(email);
        }

        public async Task InvalidateLogoutLogic(bool isNeedToClearAuthorizationData = true)
        {
            // Clears both profile copies and every cached list, and resets the two popup-closed
            // dates to MinValue, so no closed date is kept.
            _userProfileMemoryCache = null;
            _sharedPreferences.UserProfile = null;
            _sharedPreferences.HasCreditCard = false;
            _sharedPreferences.HasAddress = false;
            _sharedPreferences.Cards = null;
            _sharedPreferences.Addresses = null;
            _sharedPreferences.LastBlackFridayPopupClosedDate = DateTime.MinValue;
            _sharedPreferences.GroupedRetailersCache = null;
            _sharedPreferences.SalesCache = null;
            _sharedPreferences.FavoriteTagsCache = null;
            _sharedPreferences.LastSavedTagsCache = null;
            _sharedPreferences.TormeTorRetailersCache = null;
            _sharedPreferences.RecentlyVisitedCache = null;
            _sharedPreferences.RetailerCategoriesCache = null;
            _sharedPreferences.RetailerGroupsCache = null;
            _sharedPreferences.LastNewYearPopupClosedDate = DateTime.MinValue;

            if (isNeedToClearAuthorizationData)
            {
                // Skipped when the caller passes false, which keeps the authorization data while
                // everything else is cleared.
                _authorizationService.ClearCurrentUserData();
            }

            // Runs after the caches are cleared; the lifecycle calls that follow remove every
            // pause, start and resume subscription.
            await _connectionProvider.InvalidateAsync();
            _lifecycleHandler.UnsubscribeAllOnAppPause();
            _lifecycleHandler.UnsubscribeAllOnAppStart();
            _lifecycleHandler.UnsubscribeAllOnAppResume();
        }
    }
}
