/*
 * Declares one asynchronous share call that takes a title, message and URL.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Services
{
    public interface ISocialSharingService
    {
        Task ShareAsync(
            string title,
            string message,
            string url);
    }
}
