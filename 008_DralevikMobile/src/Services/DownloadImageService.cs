/*
 * Downloads an image over HTTP on every request and wraps the bytes as an ImageSource; nothing is
 * cached, so the cache queries report no cached image and an empty path. Empty or non-absolute
 * URLs, cancellation and download errors all yield null rather than an exception.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Log;
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{    
    public class DownloadImageService : IImageCacheService
    {
        public async Task<ImageSource> GetImageAsync(string imageUrl, CancellationToken token)
        {
            ImageSource imageSource = null;

            if (!string.IsNullOrEmpty(imageUrl))
            {
                imageSource = await DownloadImageAsync(imageUrl, token);      
            }

            return imageSource;
        }

        public bool IsImageCached(string imageUrl)
        {
            return false;
        }

        private async Task<ImageSource> DownloadImageAsync(string imageUrl, CancellationToken token)
        {
            ImageSource imageSource = null;
            if (Uri.TryCreate(imageUrl, UriKind.Absolute, out var imageUri))
            {
                // The token is checked once before the download starts and is not passed to the
                // HTTP call, so cancellation cannot stop a download already under way.
                await Task.Run(async () =>
                {
                    if (!token.IsCancellationRequested)
                    {
                        try
                        {
                            var client = new HttpClient();
                            var data = await client.GetByteArrayAsync(imageUri);

                            if (data != null)
                            {
                                // The factory opens a new MemoryStream over the same bytes each
                                // time the source is read.
                                imageSource = ImageSource.FromStream(() => new MemoryStream(data));
                            }
                        }
                        catch (Exception e)
                        {
                            // Errors are logged and swallowed, leaving the caller with null.
                            Logger.LogError($"DownloadImageAsync - {imageUrl}: {e.Message}");
                        }
                    }

                    return;
                });
            }

            return imageSource;
        }        

        public string GetImagePath(string imageUrl)
        {
            return string.Empty;
        }

    }
}
