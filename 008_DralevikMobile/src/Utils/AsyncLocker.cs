/*
 * Serialises async sections with a single-slot semaphore. LockAsync returns the locker itself, so
 * a using block around the awaited call releases it on Dispose.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Utils
{
    public class AsyncLocker : IDisposable
    {
        private readonly SemaphoreSlim _locker = new SemaphoreSlim(1, 1);

        public async Task<AsyncLocker> LockAsync()
        {
            await _locker.WaitAsync();
            return this;
        }
        
        /// <summary>
        /// Call Dispose only once per successful LockAsync. An extra release exceeds the
        /// semaphore's maximum of 1 and throws SemaphoreFullException.
        /// </summary>
        public void Dispose()
        {
            _locker.Release();
        }
    }
}
