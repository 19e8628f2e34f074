using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Log;
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Keeps downloaded images as files in a folder under the application folder, named by a hash
    /// of their url, with the bytes also held in the memory cache. Initialize sets up the folder;
    /// ClearAllCache removes both copies.
    /// </summary>
    public class ImageCacheService : IImageCacheService
    {
        private const string CACHE_FOLDER_NAME = "ImageCache";

        private static readonly HttpClient HttpClient = new HttpClient();

        private readonly object _syncObject = new object();

        private string _cacheFolderPath;

        private IFileSystemProvider FileSystemProvider => DependencyService.Container.Resolve<IFileSystemProvider>();
        private IImageMemoryCacheService MemoryCacheService => DependencyService.Container.Resolve<IImageMemoryCacheService>();

        /// <summary>
        /// Creates the cache folder if it is missing. Called once at app start; the other members
        /// call it themselves when it has not run.
        /// </summary>
        public void Initialize()
        {
            lock (_syncObject)
            {
                if (_cacheFolderPath == null)
                {
                    var folderPath = Path.Combine(FileSystemProvider.GetApplicationFolderPath(), CACHE_FOLDER_NAME);
                    Directory.CreateDirectory(folderPath);
                    _cacheFolderPath = folderPath;
                }
            }
        }

        /// <summary>
        /// Deletes every cached file and empties the memory cache; used at logout.
        /// </summary>
        public void ClearAllCache()
        {
            Initialize();

            lock (_syncObject)
            {
                foreach (var filePath in Directory.GetFiles(_cacheFolderPath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (IOException e)
                    {
                        Logger.LogError($"ImageCacheService.ClearAllCache - {filePath}: {e.Message}");
                    }
                }
            }

            MemoryCacheService.ClearCache();
        }

        /// <summary>
        /// Memory first, then the file, then a download that is stored in both. Null for an empty
        /// or relative url, a cancelled load, or a failed download.
        /// </summary>
        public async Task<ImageSource> GetImageAsync(string imageUrl, CancellationToken token)
        {
            if (string.IsNullOrEmpty(imageUrl) || !Uri.TryCreate(imageUrl, UriKind.Absolute, out var imageUri))
            {
                return null;
            }

            var imagePath = GetImagePath(imageUrl);
            var imageBytes = MemoryCacheService.GetImageBytes(imagePath);

            try
            {
                if (imageBytes == null && File.Exists(imagePath))
                {
                    imageBytes = await ReadFileAsync(imagePath, token);
                    MemoryCacheService.SetImageBytes(imagePath, imageBytes);
                }

                if (imageBytes == null)
                {
                    token.ThrowIfCancellationRequested();
                    using (var response = await HttpClient.GetAsync(imageUri, token))
                    {
                        response.EnsureSuccessStatusCode();
                        imageBytes = await response.Content.ReadAsByteArrayAsync();
                    }

                    await WriteFileAsync(imagePath, imageBytes, token);
                    MemoryCacheService.SetImageBytes(imagePath, imageBytes);
                }
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            catch (Exception e)
            {
                Logger.LogError($"ImageCacheService.GetImageAsync - {imageUrl}: {e.Message}");
                return null;
            }

            var data = imageBytes;
            return ImageSource.FromStream(() => new MemoryStream(data));
        }

        public bool IsImageCached(string imageUrl)
        {
            return !string.IsNullOrEmpty(imageUrl) && File.Exists(GetImagePath(imageUrl));
        }

        /// <summary>
        /// The file the image of this url is or would be cached in.
        /// </summary>
        public string GetImagePath(string imageUrl)
        {
            Initialize();

            using (var sha256 = SHA256.Create())
            {
                var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(imageUrl ?? string.Empty));
                var fileName = BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
                return Path.Combine(_cacheFolderPath, fileName);
            }
        }

        private static async Task<byte[]> ReadFileAsync(string path, CancellationToken token)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
            using (var memoryStream = new MemoryStream())
            {
                await stream.CopyToAsync(memoryStream, 4096, token);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Written to a temporary file first and then moved, so a reader never sees half an image.
        /// </summary>
        private static async Task WriteFileAsync(string path, byte[] bytes, CancellationToken token)
        {
            var temporaryPath = path + "." + Guid.NewGuid().ToString("N") + ".tmp";
            using (var stream = new FileStream(temporaryPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 4096, true))
            {
                await stream.WriteAsync(bytes, 0, bytes.Length, token);
            }

            try
            {
                File.Move(temporaryPath, path);
            }
            catch (IOException)
            {
                // Another load of the same url stored it first.
                File.Delete(temporaryPath);
            }
        }
    }
}
