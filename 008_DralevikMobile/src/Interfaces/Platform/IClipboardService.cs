/*
 * Declares one asynchronous method that takes text for the clipboard.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IClipboardService
    {
        Task CopyToClipboardAsync(string text);
    }
}
