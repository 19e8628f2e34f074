/*
 * Declares one asynchronous method that opens a URL given as a string.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IInbuiltBrowserLauncher
    {
        Task OpenUriAsync(string url);
    }
}
