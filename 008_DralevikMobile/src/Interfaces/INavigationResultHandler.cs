/*
 * Receives a TaskCompletionSource for a navigation result and can later release it.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces
{
    public interface INavigationResultHandler
    {
        void SetCompletionSource(TaskCompletionSource<object> completionSource);

        void Release();
    }
}
