using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;
using SQLite;

namespace Dralevik.Mobile.Storage
{
    /// <summary>
    /// Opens one shared connection to the database file in the application folder, creates the
    /// tables and the settings row on first use, and resets the settings row on invalidation.
    /// </summary>
    public class DatabaseConnectionProvider : IDatabaseConnectionProvider
    {
        private const string DATABASE_FILE_NAME = "dralevik.db3";

        private const SQLiteOpenFlags OPEN_FLAGS =
            SQLiteOpenFlags.ReadWrite |
            SQLiteOpenFlags.Create |
            SQLiteOpenFlags.FullMutex;

        private readonly IFileSystemProvider _fileSystemProvider;
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        private SQLiteAsyncConnection _connection;

        public DatabaseConnectionProvider(IFileSystemProvider fileSystemProvider)
        {
            _fileSystemProvider = fileSystemProvider;
        }

        private string DatabasePath => Path.Combine(_fileSystemProvider.GetApplicationFolderPath(), DATABASE_FILE_NAME);

        public async Task<SQLiteAsyncConnection> GetConnectionAsync()
        {
            var connection = _connection;
            if (connection != null)
            {
                return connection;
            }

            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                // Another caller may have opened it while this one waited.
                if (_connection == null)
                {
                    _connection = await OpenAsync().ConfigureAwait(false);
                }

                return _connection;
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Called at logout: the settings row of the signed-out user is deleted and the
        /// connection closed. The next GetConnectionAsync opens a new one with a fresh settings
        /// row; retailers, rules and logs are kept.
        /// </summary>
        public async Task InvalidateAsync()
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                var connection = _connection ?? await OpenAsync().ConfigureAwait(false);
                _connection = null;

                await connection.DeleteAllAsync<Settings>().ConfigureAwait(false);
                await connection.CloseAsync().ConfigureAwait(false);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async Task<SQLiteAsyncConnection> OpenAsync()
        {
            Directory.CreateDirectory(_fileSystemProvider.GetApplicationFolderPath());

            var connection = new SQLiteAsyncConnection(DatabasePath, OPEN_FLAGS);
            await connection.CreateTablesAsync(
                CreateFlags.None,
                typeof(Settings),
                typeof(RetailerEntity),
                typeof(RuleEntity),
                typeof(LogEntity)).ConfigureAwait(false);

            if (await connection.Table<Settings>().CountAsync().ConfigureAwait(false) == 0)
            {
                await connection.InsertAsync(new Settings
                {
                    ShowOnboarding = true
                }).ConfigureAwait(false);
            }

            return connection;
        }
    }
}
