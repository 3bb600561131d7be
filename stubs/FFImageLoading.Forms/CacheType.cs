// Stand-in for Xamarin.FFImageLoading (not served here): the cache kinds
// passed to CachedImage.InvalidateCache.
namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All
    }
}
