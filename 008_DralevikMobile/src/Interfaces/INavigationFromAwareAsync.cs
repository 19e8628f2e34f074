/*
 * Async hook that receives navigation data when the app navigates away.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces
{
    public interface INavigationFromAwareAsync
    {
        Task OnNavigatingFromAsync(object navigationData);
    }
}
