using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Runs once per installed version: when the version stored in the shared preferences differs
    /// from the running one, the cached server responses (whose models may have changed) and the
    /// values of retired settings are dropped, the upgrade handlers for the versions passed over
    /// run in version order, and the running version is stored.
    /// </summary>
    public static class ApplicationUpgradeService
    {
        private static readonly System.Threading.SemaphoreSlim _semaphore = new System.Threading.SemaphoreSlim(1, 1);

        public static async Task RunApplicationUpgradeAsync()
        {
            await _semaphore.WaitAsync();
            try
            {
                var sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();
                var currentVersionString = DependencyService.Container.Resolve<IDeviceInfoService>().GetApplicationVersion();
                var previousVersionString = sharedPreferences.AppVersion;

                if (string.Equals(previousVersionString, currentVersionString, StringComparison.Ordinal))
                {
                    return;
                }

                // A first install has nothing stored from an older version to migrate.
                if (previousVersionString != null)
                {
                    ClearCachedResponses(sharedPreferences);
                    ClearRetiredSettings(sharedPreferences);
                    await RunUpgradeHandlersAsync(previousVersionString, currentVersionString);
                }

                sharedPreferences.AppVersion = currentVersionString;
            }
            catch (Exception exception)
            {
                AnalyticsService.TrackException(exception, nameof(RunApplicationUpgradeAsync));
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private static void ClearCachedResponses(ISharedPreferences sharedPreferences)
        {
            sharedPreferences.GroupedRetailersCache = null;
            sharedPreferences.SalesCache = null;
            sharedPreferences.FavoriteTagsCache = null;
            sharedPreferences.LastSavedTagsCache = null;
            sharedPreferences.RecentlyVisitedCache = null;
            sharedPreferences.RetailerCategoriesCache = null;
            sharedPreferences.RetailerGroupsCache = null;
            sharedPreferences.TormeTorSupportedStores = null;
        }

        private static void ClearRetiredSettings(ISharedPreferences sharedPreferences)
        {
            sharedPreferences.TormeTorRetailersCache = null;
            sharedPreferences.FirstChunkOfTagsResponse = null;
            sharedPreferences.LastSavingDateFromInAppBrowser = default(DateTime);
            sharedPreferences.LastShowedToolTipForInAppBrowser = default(DateTime);
        }

        /// <summary>
        /// Handlers whose version lies after the stored one and no later than the running one run
        /// oldest first; an unreadable stored version counts as older than every handler.
        /// </summary>
        private static async Task RunUpgradeHandlersAsync(string previousVersionString, string currentVersionString)
        {
            if (!Version.TryParse(currentVersionString, out var currentVersion))
            {
                return;
            }

            Version.TryParse(previousVersionString, out var previousVersion);

            var handlers = DependencyService.Container.Resolve<IEnumerable<IApplicationUpgradeHandler>>()
                ?? Enumerable.Empty<IApplicationUpgradeHandler>();

            foreach (var handler in handlers
                .Where(h => h.ForVersion != null
                    && (previousVersion == null || h.ForVersion > previousVersion)
                    && h.ForVersion <= currentVersion)
                .OrderBy(h => h.ForVersion))
            {
                await handler.OnApplicationUpgradedAsync();
            }
        }
    }
}
