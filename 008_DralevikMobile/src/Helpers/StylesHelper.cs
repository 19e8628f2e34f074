/*
 * Abstract base that reads, writes and copies values in a ResourceDictionary handed in by a
 * subclass.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace Dralevik.Mobile.Helpers
{
    public abstract class StylesHelper
    {
        private readonly ResourceDictionary _resources;

        protected StylesHelper(ResourceDictionary resources)
        {
            _resources = resources;
        }

        /// <summary>
        /// Adds the key or overwrites its current value.
        /// </summary>
        public void Set<T>(string targetResourceName, T value)
        {
          _resources[targetResourceName] = value;
        }
        /// <summary>
        /// Copies the value under sourceResourceName to targetResourceName, and throws if the
        /// source key is missing. A call with two strings and no explicit type argument binds to
        /// this overload, not to Set&lt;T&gt;.
        /// </summary>
        public void Set(string targetResourceName, string sourceResourceName)
        {
            if (!_resources.TryGetValue(sourceResourceName, out var value))
            {
                throw new InvalidOperationException($"key {sourceResourceName} not found in the memory resource dictionary");
            }
            _resources[targetResourceName] = value;
        }

        /// <summary>
        /// Returns default(T) both for a missing key and for a value of another type; for example,
        /// Get&lt;int&gt; on a missing key gives 0.
        /// </summary>
        public T Get<T>(string resourceKey)
        {
            var result = default(T);
            _resources.TryGetValue(resourceKey, out var resource);
            if (resource is T value)
            {
                result = value;
            }

            return result;
        }

        /// <summary>
        /// Returns the wrapped dictionary itself, so changes made through it show up in this
        /// helper.
        /// </summary>
        public ResourceDictionary GetAll()
        {
            return _resources;
        }
    }
}
