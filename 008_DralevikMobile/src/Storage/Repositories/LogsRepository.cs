/*
 * Table access for stored log entries, using the shared BaseRepository operations without changes.
 */
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Repositories
{
    public class LogsRepository : BaseRepository<LogEntity>, ILogsRepository
    {
        public LogsRepository(IDatabaseConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }
    }
}
