/*
 * Keeps image bytes in an in-process MemoryCache keyed by image name and keeps a running total of
 * the byte lengths stored in it. Each store first checks that total. Once the total has passed
 * MAX_CACHE_SIZE, the store swaps in a fresh cache and resets the total to zero before adding the
 * new image.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Dralevik.Mobile.Interfaces;
using System.Threading;

namespace Dralevik.Mobile.Services
{
    public class ImageMemoryCacheService : IImageMemoryCacheService
    {
        private const long MAX_CACHE_SIZE = 200_000_000; // 200 mb

        private MemoryCache _cache;
        private long _currentCacheSize;

        public ImageMemoryCacheService()
        {
            CreateMemoryCache();
        }

        public byte[] GetImageBytes(string imageName)
        {
            byte[] imageBytes = null;

            if (!string.IsNullOrEmpty(imageName)
                && _cache != null
                && _cache.TryGetValue(imageName, out byte[] cachedData))
            {
                imageBytes = cachedData;
            }

            return imageBytes;
        }

        public void SetImageBytes(string imageName, byte[] bytes)
        {
            // The limit is checked before the add, so the total can go past it by up to one image.
            // At 199,999,999 bytes, a 5,000,000-byte image is still added, giving 204,999,999, and
            // the next store clears the cache.
            if (Interlocked.Read(ref _currentCacheSize) > MAX_CACHE_SIZE)
            {
                ClearCache();
            }

            if (!string.IsNullOrEmpty(imageName)
                    && bytes != null
                    && _cache != null)
            {
                _cache.Set(imageName, bytes);

                Interlocked.Add(ref _currentCacheSize, bytes.Length);
            }
        }

        public void ClearCache()
        {
            // The new cache is installed before the old one is disposed, so _cache refers to the
            // new instance by the time disposal happens.
            var oldCache = _cache;

            AnalyticsService.Instance.LogEvent($"{nameof(ImageMemoryCacheService)}.{nameof(ClearCache)}");

            CreateMemoryCache();

            oldCache.Dispose();
        }

        private void CreateMemoryCache()
        {
            _cache = new MemoryCache(new MemoryCacheOptions());
            // Interlocked.Exchange keeps the reset consistent with the Interlocked reads and adds
            // in SetImageBytes.
            Interlocked.Exchange(ref _currentCacheSize, 0);
        }
    }
}
