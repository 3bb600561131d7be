// Stand-in for Xamarin.FFImageLoading.Transformations (not served here): names
// a blur with a radius; the pixel work is renderer-side in the real package.
using System.Globalization;
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class BlurredTransformation : ITransformation
    {
        public BlurredTransformation()
        {
        }

        public double Radius { get; set; }

        public string Key
        {
            get { return "BlurredTransformation,radius=" + Radius.ToString(CultureInfo.InvariantCulture); }
        }
    }
}
