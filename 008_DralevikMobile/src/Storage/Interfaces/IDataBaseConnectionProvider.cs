/*
 * Declares asynchronous retrieval of an SQLiteAsyncConnection and an asynchronous invalidate step.
 */
using System.Threading.Tasks;
using SQLite;

namespace Dralevik.Mobile.Storage.Interfaces
{
    public interface IDatabaseConnectionProvider
    {
        Task<SQLiteAsyncConnection> GetConnectionAsync();

        Task InvalidateAsync();
    }
}
