using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Platform;
using Xamarin.Essentials;

namespace Dralevik.Mobile.Services
{
    public class ClipboardService : IClipboardService
    {
        /// <summary>
        /// Null is copied as empty text.
        /// </summary>
        public Task CopyToClipboardAsync(string text)
        {
            return Clipboard.SetTextAsync(text ?? string.Empty);
        }
    }
}
