// Stand-in for Xam.Plugin.Media (not served here): there is no camera on this
// machine; the "gallery" is the photo file named by MEDIA_PICK_PHOTO.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        private static readonly object sync = new object();
        private static IMedia current;

        // A host or test may hand in its own implementation.
        public static IMedia Current
        {
            get
            {
                lock (sync)
                {
                    if (current == null)
                    {
                        current = new MediaImplementation();
                    }
                    return current;
                }
            }
            set
            {
                lock (sync)
                {
                    current = value;
                }
            }
        }
    }

    public class MediaImplementation : IMedia
    {
        public const string PickPhotoVariable = "MEDIA_PICK_PHOTO";

        public virtual bool IsCameraAvailable
        {
            get { return false; }
        }

        public virtual bool IsTakePhotoSupported
        {
            get { return false; }
        }

        public virtual bool IsPickPhotoSupported
        {
            get { return true; }
        }

        public virtual Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            return Task.FromResult<MediaFile>(null);
        }

        public virtual Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            string path = Environment.GetEnvironmentVariable(PickPhotoVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                // Same as the user cancelling the picker.
                return Task.FromResult<MediaFile>(null);
            }
            return Task.FromResult(new MediaFile(path));
        }
    }
}
