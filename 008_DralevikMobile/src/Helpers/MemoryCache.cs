/*
 * Stores items by key and keeps the first value added for each key. Callers check IsCashed before
 * calling Get, because Get throws KeyNotFoundException for a missing key.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Helpers
{
    public class MemoryCache<T>
    {
        private readonly Dictionary<object, T> _cache = new Dictionary<object, T>();

        public bool IsCashed(object key)
        {
            return _cache.ContainsKey(key);
        }

        public T Get(object key)
        {
            return _cache[key];
        }

        public void Add(object key, T item)
        {
            // Adding a key a second time is ignored rather than overwriting, so the first item
            // stays cached.
            if (IsCashed(key) == false)
            {
                _cache[key] = item;
            }
        }
    }
}
