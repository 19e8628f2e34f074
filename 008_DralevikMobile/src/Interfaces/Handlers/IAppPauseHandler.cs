/*
 * App pause hook with a CanBeInvoked flag to check before calling OnPauseAsync.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Handlers
{
    public interface IAppPauseHandler
    {
        bool CanBeInvoked { get; }
        
        Task OnPauseAsync();
    }
}
