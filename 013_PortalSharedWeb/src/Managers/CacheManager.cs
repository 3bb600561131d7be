/*
 * Wraps an injected IMemoryCache with typed lookups: Get returns null on a miss, while
 * GetOrSetAsync and GetOrSet run the caller's callback on a miss, store its result under the key
 * and return it.
 */
namespace Portal.Shared.Web.Managers
{
    using System;
    using Microsoft.Extensions.Caching.Memory;
    using System.Threading.Tasks;

    public class CacheManager : ICacheManager
    {
        private IMemoryCache _cache;

        public CacheManager(IMemoryCache memoryCache)
        {
            _cache = memoryCache;
        }

        public T Get<T>(string cacheKey) where T : class
        {
            T cacheEntry;

            // Check we don't have it already
            if (!_cache.TryGetValue(cacheKey, out cacheEntry))
            {
                // A miss yields null, which the class constraint on T permits.
                return null;
            }

            return cacheEntry;
        }

        public async Task<T> GetOrSetAsync<T>(string cacheKey, Func<Task<T>> getItemCallback,
            TimeSpan expirationOffset) where T: class
        {
            T cacheEntry;

            // Check we don't have it already
            if (!_cache.TryGetValue(cacheKey, out cacheEntry))
            {
                // The result is stored with sliding expiration, so each read within
                // expirationOffset pushes the entry's expiry further out.
                cacheEntry = await getItemCallback();
                // Save data in cache.
                _cache.Set(cacheKey, cacheEntry, new MemoryCacheEntryOptions().SetSlidingExpiration(expirationOffset));
            }

            return cacheEntry;
        }

        /// <summary>
        /// Static, so this one lock is shared by every CacheManager instance.
        /// </summary>
        internal static readonly object Locker = new object();

        public T GetOrSet<T>(string cacheKey, Func<T> getItemCallback, TimeSpan expirationOffset) where T : class
        {
            T cacheEntry;

            if (!_cache.TryGetValue(cacheKey, out cacheEntry))
            {
                // Callbacks from callers that missed run one at a time under the lock; the cache
                // is not rechecked inside it, so each such caller runs its own callback and sets
                // the entry.
                lock (Locker)
                {
                    cacheEntry = getItemCallback();
                    // Absolute expiration: the entry is dropped expirationOffset after being set,
                    // however often it is read.
                    _cache.Set(cacheKey, cacheEntry, new MemoryCacheEntryOptions().SetAbsoluteExpiration(expirationOffset));
                }
            }
            return cacheEntry;
        }

        public void Remove(string cacheKey)
        {
            _cache.Remove(cacheKey);
        }
    }
}
