using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services.API;

namespace Dralevik.Mobile.Services.TormeTor
{
    /// <summary>
    /// The stores the in-app checkout can buy from. The list is kept in the shared preferences
    /// with its update time and read from the server again once it is a day old.
    /// </summary>
    public class TormeTorStoresService
    {
        private static readonly TimeSpan CacheLifetime = TimeSpan.FromDays(1);

        private readonly TormeTorAPIService _tormeTorAPIService;
        private readonly ISharedPreferences _sharedPreferences;

        public TormeTorStoresService(
            TormeTorAPIService tormeTorAPIService,
            ISharedPreferences sharedPreferences)
        {
            _tormeTorAPIService = tormeTorAPIService;
            _sharedPreferences = sharedPreferences;
        }

        /// <summary>
        /// The stored list while it is fresh; otherwise the server's. When the server cannot be
        /// read, the stored list is used however old it is, and null when there is none.
        /// </summary>
        public async Task<List<SupportedStoreModel>> GetSupportedStoresAsync()
        {
            var cachedStores = _sharedPreferences.TormeTorSupportedStores;
            if (cachedStores?.Stores != null && DateTime.Now - cachedStores.LastUpdate < CacheLifetime)
            {
                return cachedStores.Stores;
            }

            var response = await _tormeTorAPIService.GetTormeTorSupportedStoresAsync();
            if (response != null && response.Success && response.Data?.IsValid == true && response.Data.Entity != null)
            {
                var stores = response.Data.Entity
                    .Select(store => new SupportedStoreModel
                    {
                        RuleId = store.RuleId,
                        Name = store.Name,
                        Discount = store.Discount
                    })
                    .ToList();

                _sharedPreferences.TormeTorSupportedStores = new TormeTorSupportedStoresModel
                {
                    Stores = stores,
                    LastUpdate = DateTime.Now
                };

                return stores;
            }

            return cachedStores?.Stores;
        }
    }
}
