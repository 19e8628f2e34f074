/*
 * Declares asynchronous data operations over entities constrained to IBaseEntity. These are single
 * create and update, first and predicate-filtered lookups, listing all, bulk insert and update,
 * and delete-all.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Interfaces
{
    public interface IRepositoryAsync<T>
        where T : IBaseEntity
    {
        Task CreateAsync(T entity);

        Task UpdateAsync(T entity);

        Task<T> FirstAsync();

        Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predExpr);

        Task<List<T>> GetAllAsync();

        Task InsertAllAsync(IEnumerable<T> entities);

        Task UpdateAllAsync(IEnumerable<T> entities);

        Task DeleteAllAsync();
    }
}
