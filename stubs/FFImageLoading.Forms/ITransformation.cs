// Stand-in for Xamarin.FFImageLoading (not served here): the transformation
// contract that CachedImage.Transformations holds.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        string Key { get; }
    }
}
