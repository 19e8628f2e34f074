/*
 * Checks the start-up upgrade step against fresh app state. The test first stores a version older
 * than the one the device info service reports, together with cached tag and retailer-category
 * responses. It then runs the upgrade and expects the running version stored and both caches
 * cleared. xUnit builds a new instance for each test, so each test gets its own AppTestEnvironment
 * from the field initializer, and Dispose tears it down. The collection attribute keeps the test
 * from running beside other tests that share process-wide state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Services;
using Xunit;
using AppDependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Tests.App
{
    [Collection(AppStateCollection.Name)]
    public class ApplicationUpgradeTests : IDisposable
    {
        private readonly AppTestEnvironment _environment = new AppTestEnvironment();

        [Fact]
        public async Task ANewVersionDropsTheCachedResponsesOnceAndStoresItself()
        {
            var preferences = AppDependencyService.Container.Resolve<ISharedPreferences>();
            var running = AppDependencyService.Container.Resolve<IDeviceInfoService>().GetApplicationVersion();
            Assert.False(string.IsNullOrEmpty(running));

            // "0.0.1" only has to differ from the running version, so that the upgrade path is
            // taken.
            preferences.AppVersion = "0.0.1";
            preferences.FirstChunkOfTagsResponse = "{\"tags\":[]}";
            preferences.RetailerCategoriesCache = new List<RetailerCategoryResponseModel> { new RetailerCategoryResponseModel() };

            await ApplicationUpgradeService.RunApplicationUpgradeAsync();

            Assert.Equal(running, preferences.AppVersion);
            Assert.Null(preferences.FirstChunkOfTagsResponse);
            Assert.Null(preferences.RetailerCategoriesCache);

            // The same version again keeps what was cached since.
            preferences.RetailerCategoriesCache = new List<RetailerCategoryResponseModel> { new RetailerCategoryResponseModel() };
            await ApplicationUpgradeService.RunApplicationUpgradeAsync();
            Assert.Single(preferences.RetailerCategoriesCache);
        }

        public void Dispose() => _environment.Dispose();
    }
}
