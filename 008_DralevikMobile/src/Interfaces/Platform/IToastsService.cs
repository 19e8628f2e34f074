/*
 * Declares one asynchronous method that shows a toast with a message.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IToastsService
    {
        Task ShowToastAsync(string message);
    }
}
