/*
 * Declares a store review prompt and store navigation with an optional app URL.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Services
{
    public interface IStoreReviewService
    {
        Task ShowStoreReviewControllerAsync();

        Task NavigateToStoreAsync(string appUrl = null);
    }
}
