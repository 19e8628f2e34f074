/*
 * Declares one asynchronous method that launches a web view for a URL.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface ISafariWebViewService
    {
        Task LaunchSafariWebViewAsync(string url);
    }
}
