using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Interfaces
{
    /// <summary>
    /// Stored log entries, oldest first.
    /// </summary>
    public interface ILogsRepository
        : IRepositoryAsync<LogEntity>
    {
    }
}
