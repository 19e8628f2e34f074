/*
 * App resume hook with a CanBeInvoked flag to check before calling OnResumeAsync.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Handlers
{
    public interface IAppResumeHandler
    {
        bool CanBeInvoked { get; }

        Task OnResumeAsync();
    }
}
