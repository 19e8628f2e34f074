using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Repositories
{
    /// <summary>
    /// sqlite-net storage for one entity table. The connection is asked for on every call, so a
    /// connection dropped by InvalidateAsync is replaced transparently.
    /// </summary>
    public abstract class BaseRepository<T> : IRepositoryAsync<T>
        where T : class, IBaseEntity, new()
    {
        protected readonly IDatabaseConnectionProvider ConnectionProvider;

        protected BaseRepository(IDatabaseConnectionProvider connectionProvider)
        {
            ConnectionProvider = connectionProvider;
        }

        public virtual async Task CreateAsync(T entity)
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            await connection.InsertAsync(entity).ConfigureAwait(false);
        }

        public virtual async Task UpdateAsync(T entity)
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            await connection.UpdateAsync(entity).ConfigureAwait(false);
        }

        /// <summary>
        /// The row with the lowest Id, or null when the table is empty.
        /// </summary>
        public virtual async Task<T> FirstAsync()
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            return await connection.Table<T>().OrderBy(e => e.Id).FirstOrDefaultAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// sqlite-net turns the expression into SQL; captured values go in as parameters.
        /// </summary>
        public virtual async Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predExpr)
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            return await connection.Table<T>().Where(predExpr).FirstOrDefaultAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Rows in Id order, which for auto-increment tables is the order they were written.
        /// </summary>
        public virtual async Task<List<T>> GetAllAsync()
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            return await connection.Table<T>().OrderBy(e => e.Id).ToListAsync().ConfigureAwait(false);
        }

        public virtual async Task InsertAllAsync(IEnumerable<T> entities)
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            await connection.InsertAllAsync(entities).ConfigureAwait(false);
        }

        public virtual async Task UpdateAllAsync(IEnumerable<T> entities)
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            await connection.UpdateAllAsync(entities).ConfigureAwait(false);
        }

        public virtual async Task DeleteAllAsync()
        {
            var connection = await ConnectionProvider.GetConnectionAsync().ConfigureAwait(false);
            await connection.DeleteAllAsync<T>().ConfigureAwait(false);
        }
    }
}
