// Stand-in for Xam.Plugin.Media (not served here): the media interface,
// the option types and the picked/taken file the app uses.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// Declares the media interface, the photo size and camera choices, the option bags and
    /// MediaFile, whose GetStream opens the file at Path afresh through File.OpenRead on every
    /// call.
    /// </summary>
    public interface IMedia
    {
        bool IsCameraAvailable { get; }

        bool IsTakePhotoSupported { get; }

        bool IsPickPhotoSupported { get; }

        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);

        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }

    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full,
        Custom,
        MaxWidthHeight
    }

    public enum CameraDevice
    {
        Rear,
        Front
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }

        public bool SaveToAlbum { get; set; }

        public int CompressionQuality { get; set; }

        public int CustomPhotoSize { get; set; }

        public PhotoSize PhotoSize { get; set; }

        public int MaxWidthHeight { get; set; }

        public CameraDevice DefaultCamera { get; set; }

        public bool AllowCropping { get; set; }
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }

        public void Dispose()
        {
            // Nothing to release: each GetStream() caller owns its stream.
        }
    }
}
