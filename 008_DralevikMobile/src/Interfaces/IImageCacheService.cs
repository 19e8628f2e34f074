/*
 * Gets an image by URL with cancellation, checks whether a URL is cached and maps a URL to its
 * image path.
 */
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces
{
    public interface IImageCacheService
    {
        Task<ImageSource> GetImageAsync(string imageUrl, CancellationToken token);

        bool IsImageCached(string imageUrl);

        string GetImagePath(string imageUrl);
    }
}
