/*
 * App start hook with a CanBeInvoked flag to check before calling OnStartAsync.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Handlers
{
    public interface IAppStartHandler
    {
        bool CanBeInvoked { get; }
        
        Task OnStartAsync();
    }
}
