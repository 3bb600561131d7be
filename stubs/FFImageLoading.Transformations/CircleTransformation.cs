// Stand-in for Xamarin.FFImageLoading.Transformations (not served here): names
// a circular crop; the pixel work is renderer-side in the real package.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public CircleTransformation()
        {
        }

        public string Key
        {
            get { return "CircleTransformation"; }
        }
    }
}
