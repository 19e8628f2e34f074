using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Repositories
{
    public class RetailersRepository : BaseRepository<RetailerEntity>, IRetailersRepository
    {
        private const string WWW_PREFIX = "www.";

        public RetailersRepository(IDatabaseConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        /// <summary>
        /// Retailer ids come from the server, so a retailer that is already stored is replaced
        /// rather than failing the whole batch on its key.
        /// </summary>
        public override async Task InsertAllAsync(IEnumerable<RetailerEntity> entities)
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            await connection.InsertAllAsync(entities, "OR REPLACE").ConfigureAwait(false);
        }

        /// <summary>
        /// True when a stored retailer's domain is the given host or one of its parent domains,
        /// with or without "www.": "shop.example.com" matches a retailer stored as "example.com".
        /// </summary>
        public async Task<bool> HasRetailerPredictAsync(string retailerDomain)
        {
            var candidates = GetCandidateDomains(retailerDomain);
            if (!candidates.Any())
            {
                return false;
            }

            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            // Contains becomes an IN list of parameters.
            var count = await connection.Table<RetailerEntity>()
                .Where(r => candidates.Contains(r.Domain))
                .CountAsync().ConfigureAwait(false);

            return count > 0;
        }

        private static List<string> GetCandidateDomains(string retailerDomain)
        {
            var candidates = new List<string>();
            var host = retailerDomain?.Trim().TrimEnd('.').ToLowerInvariant();
            if (string.IsNullOrEmpty(host))
            {
                return candidates;
            }

            if (host.StartsWith(WWW_PREFIX, StringComparison.Ordinal))
            {
                host = host.Substring(WWW_PREFIX.Length);
            }

            var labels = host.Split('.');
            // Stops before the last label, so a bare top-level domain never matches.
            for (var i = 0; i < labels.Length - 1; i++)
            {
                var domain = string.Join(".", labels.Skip(i));
                candidates.Add(domain);
                candidates.Add(WWW_PREFIX + domain);
            }

            if (labels.Length == 1)
            {
                candidates.Add(host);
            }

            return candidates;
        }
    }
}
