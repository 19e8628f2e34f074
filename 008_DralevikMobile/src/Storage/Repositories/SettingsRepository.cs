using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Repositories
{
    /// <summary>
    /// The connection provider keeps one settings row in the table, which FirstAsync returns.
    /// </summary>
    public class SettingsRepository : BaseRepository<Settings>, ISettingsRepository
    {
        public SettingsRepository(IDatabaseConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }
    }
}
