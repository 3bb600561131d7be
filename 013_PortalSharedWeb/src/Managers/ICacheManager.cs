/*
 * Contract for a string-keyed cache of reference types, with plain lookup, removal, and sync and
 * async get-or-set forms that take a value-producing callback and an expiration offset.
 */
using System;
using System.Threading.Tasks;

namespace Portal.Shared.Web.Managers
{
    public interface ICacheManager
    {
        T Get<T>(string cacheKey) where T : class;
        T GetOrSet<T>(string cacheKey, Func<T> getItemCallback, TimeSpan expirationOffset) where T : class;
        Task<T> GetOrSetAsync<T>(string cacheKey, Func<Task<T>> getItemCallback, TimeSpan expirationOffset) where T : class;
        void Remove(string cacheKey);
    }
}
