/*
 * Stores retailer rows through the repository over the platform's database connection and checks
 * two rules. A repeated insert replaces a row with the same server id. A host lookup matches a
 * stored domain, a subdomain of it or a stored www form, ignoring case.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Droid.Platform;
using Dralevik.Mobile.Storage;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.Storage.Repositories;
using Xunit;

namespace Dralevik.Mobile.Tests.App
{
    [Collection(AppStateCollection.Name)]
    public class RetailersRepositoryTests : IDisposable
    {
        private readonly AppTestEnvironment _environment = new AppTestEnvironment();
        /// <summary>
        /// Field initializers run in order, so the environment is set up before the repository
        /// opens its connection.
        /// </summary>
        private readonly RetailersRepository _retailers = new RetailersRepository(new DatabaseConnectionProvider(new FileSystemProvider()));

        [Fact]
        public async Task ASecondSyncReplacesStoredRetailersByTheirServerId()
        {
            await _retailers.InsertAllAsync(new[] { Retailer(1, "Zara", "zara.example"), Retailer(2, "H&M", "hm.example") });
            // Id 2 is in both batches: the second name replaces the first, id 1 stays, and ids 1,
            // 2, 3 result.
            await _retailers.InsertAllAsync(new[] { Retailer(2, "H&M Home", "hm.example"), Retailer(3, "Mango", "mango.example") });

            var all = await _retailers.GetAllAsync();
            Assert.Equal(new[] { 1, 2, 3 }, all.ConvertAll(r => r.Id));
            Assert.Equal("H&M Home", all[1].Name);
        }

        [Fact]
        public async Task AHostMatchesARetailerStoredUnderItsDomainOrAParentDomain()
        {
            await _retailers.InsertAllAsync(new[] { Retailer(1, "Example", "example.com"), Retailer(2, "Zara", "www.zara.example") });

            Assert.True(await _retailers.HasRetailerPredictAsync("example.com"));
            // Upper case in the host still matches.
            Assert.True(await _retailers.HasRetailerPredictAsync("WWW.Example.com"));
            // shop.eu.example.com matches through its parent example.com.
            Assert.True(await _retailers.HasRetailerPredictAsync("shop.eu.example.com"));
            Assert.True(await _retailers.HasRetailerPredictAsync("zara.example"));
            // notexample.com shares only a suffix that does not start at a dot, so it does not
            // match example.com.
            Assert.False(await _retailers.HasRetailerPredictAsync("notexample.com"));
            // A lone top-level label, a stored domain in the middle of a host and an empty host
            // match nothing.
            Assert.False(await _retailers.HasRetailerPredictAsync("com"));
            Assert.False(await _retailers.HasRetailerPredictAsync("example.com.evil.example"));
            Assert.False(await _retailers.HasRetailerPredictAsync(""));
        }

        private static RetailerEntity Retailer(int id, string name, string domain) =>
            new RetailerEntity { Id = id, RegionalId = id + 100, Name = name, Domain = domain, Stake = 2.5 };

        public void Dispose() => _environment.Dispose();
    }
}
