using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Interfaces
{
    /// <summary>
    /// The single settings row; FirstAsync returns it.
    /// </summary>
    public interface ISettingsRepository
        : IRepositoryAsync<Settings>
    {
    }
}
