/*
 * Tests the settings repository over the SQLite database in the platform's folder. The first test
 * changes the single settings row, closes the pooled connections and reads through a new provider,
 * expecting the same row with the new values. The second expects invalidating the provider to
 * leave one default row in place of the changed one.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Dralevik.Mobile.Droid.Platform;
using Dralevik.Mobile.Storage;
using Dralevik.Mobile.Storage.Repositories;
using SQLite;
using Xunit;

namespace Dralevik.Mobile.Tests.App
{
    [Collection(AppStateCollection.Name)]
    public class StorageTests : IDisposable
    {
        private readonly AppTestEnvironment _environment = new AppTestEnvironment();

        [Fact]
        public async Task TheSettingsRowIsKeptAcrossANewConnection()
        {
            var fileSystemProvider = new FileSystemProvider();
            var settings = new SettingsRepository(new DatabaseConnectionProvider(fileSystemProvider));

            // On a new database FirstAsync already yields a row with ShowOnboarding true, so a
            // default row exists before anything is written.
            var row = await settings.FirstAsync();
            Assert.NotNull(row);
            Assert.True(row.ShowOnboarding);

            // The read value is converted to UTC before comparing, so the check holds whatever
            // kind the stored time comes back as.
            var updated = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            row.ShowOnboarding = false;
            row.OnboardingStepIndex = 3;
            row.RetailersUpdateDate = updated;
            row.SerializedUserFeatures = "{\"tormetor\":true}";
            await settings.UpdateAsync(row);

            // Resetting the pool closes the pooled connections, so the reopened repository reads
            // from the file rather than from a cached connection.
            SQLiteAsyncConnection.ResetPool();
            var reopened = new SettingsRepository(new DatabaseConnectionProvider(new FileSystemProvider()));

            var all = await reopened.GetAllAsync();
            // Exactly one row remains: the update changed the row in place and added none.
            var kept = Assert.Single(all);
            Assert.Equal(row.Id, kept.Id);
            Assert.False(kept.ShowOnboarding);
            Assert.Equal(3, kept.OnboardingStepIndex);
            Assert.Equal(updated, kept.RetailersUpdateDate.ToUniversalTime());
            Assert.Equal("{\"tormetor\":true}", kept.SerializedUserFeatures);

            // The database lives in the folder the platform gives, under the host's data folder.
            var folder = fileSystemProvider.GetApplicationFolderPath();
            Assert.StartsWith(_environment.DataFolder, folder);
            // At least one .db3 file sits directly in that folder.
            Assert.NotEmpty(Directory.GetFiles(folder, "*.db3"));
        }

        [Fact]
        public async Task InvalidateReplacesTheSettingsRowWithAFreshOne()
        {
            // The same provider is kept so that InvalidateAsync acts on the connection the
            // repository reads through.
            var provider = new DatabaseConnectionProvider(new FileSystemProvider());
            var settings = new SettingsRepository(provider);

            var row = await settings.FirstAsync();
            row.ShowOnboarding = false;
            row.IsGuest = true;
            await settings.UpdateAsync(row);

            await provider.InvalidateAsync();

            // After invalidation a single fresh row has ShowOnboarding true and IsGuest false
            // again.
            var fresh = Assert.Single(await settings.GetAllAsync());
            Assert.True(fresh.ShowOnboarding);
            Assert.False(fresh.IsGuest);
        }

        public void Dispose() => _environment.Dispose();
    }
}
