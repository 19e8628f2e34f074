using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Interfaces
{
    /// <summary>
    /// Store rules cached by host.
    /// </summary>
    public interface IRulesRepository
        : IRepositoryAsync<RuleEntity>
    {
    }
}
