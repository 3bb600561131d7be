/*
 * Previews a MediaFile and, on Crop, cuts the largest centred square from it with SkiaSharp on a
 * worker thread. It stores the JPEG bytes in App.CroppedImage, pops the modal page and then runs
 * the callback, in that order. While a crop runs, both buttons are disabled. A null result or any
 * exception ends in an alert, and the buttons are enabled again so the user can retry or cancel.
 */
using System;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SkiaSharp;
using Xamarin.Forms;

namespace ZalbeVex.Shared.Views
{
    /// <summary>
    /// Shows a picked photo; Crop stores it as a centred square JPEG in App.CroppedImage, closes
    /// the modal page and calls back. Cancel closes without calling back.
    /// </summary>
    public class ImageCropPage : ContentPage
    {
        /// <summary>
        /// GetStream is called separately by the preview and by CropToSquare; CropToSquare disposes
        /// the stream it opens.
        /// </summary>
        private readonly MediaFile _file;
        /// <summary>
        /// May be null; it is invoked only after a successful crop and pop.
        /// </summary>
        private readonly Action _onCropped;
        private readonly Button _cropButton;
        private readonly Button _cancelButton;

        public ImageCropPage(MediaFile file, Action onCropped)
        {
            _file = file;
            _onCropped = onCropped;
            Title = "Crop Photo";
            BackgroundColor = Color.Black;

            var image = new Image
            {
                Source = ImageSource.FromStream(() => file.GetStream()),
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            _cancelButton = new Button { Text = "Cancel", BackgroundColor = Color.Tomato, HorizontalOptions = LayoutOptions.FillAndExpand };
            _cropButton = new Button { Text = "Crop", HorizontalOptions = LayoutOptions.FillAndExpand };
            // Cancel leaves App.CroppedImage untouched and never invokes the callback.
            _cancelButton.Clicked += async (sender, e) => await Navigation.PopModalAsync();
            _cropButton.Clicked += Crop_Clicked;

            Content = new StackLayout
            {
                Padding = new Thickness(10, 30, 10, 10),
                Children =
                {
                    image,
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _cancelButton, _cropButton } }
                }
            };
        }

        private async void Crop_Clicked(object sender, EventArgs e)
        {
            // Disabling both buttons stops a second crop, or a pop from Cancel, while the crop is
            // still running.
            _cropButton.IsEnabled = false;
            _cancelButton.IsEnabled = false;
            byte[] cropped = null;
            try
            {
                // Decoding runs off the UI thread; any exception it throws is swallowed, leaving
                // cropped null.
                cropped = await Task.Run(() => CropToSquare(_file));
            }
            catch (Exception)
            {
            }

            if (cropped == null)
            {
                await DisplayAlert("Crop Photo", "The photo could not be read.", "OK");
                _cropButton.IsEnabled = true;
                _cancelButton.IsEnabled = true;
                return;
            }

            // Set before the pop, so the callback, which runs after the page has left, can read
            // the new bytes.
            App.CroppedImage = cropped;
            await Navigation.PopModalAsync();
            _onCropped?.Invoke();
        }

        /// <summary>
        /// Cuts the largest centred square out of the photo and encodes it as JPEG; null when the
        /// file is not a readable image.
        /// </summary>
        private static byte[] CropToSquare(MediaFile file)
        {
            // The stream, the decoded bitmap and the target bitmap are all disposed when the
            // method returns, including the early null returns.
            using (var stream = file.GetStream())
            using (var bitmap = SKBitmap.Decode(stream))
            using (var square = new SKBitmap())
            {
                if (bitmap == null)
                {
                    return null;
                }

                // For a 4000x3000 photo, side is 3000 and the area starts at (500, 0), so the
                // sides are trimmed equally; integer division drops a spare odd pixel.
                int side = Math.Min(bitmap.Width, bitmap.Height);
                var area = SKRectI.Create((bitmap.Width - side) / 2, (bitmap.Height - side) / 2, side, side);
                if (!bitmap.ExtractSubset(square, area))
                {
                    return null;
                }

                // Quality 90 on a 0 to 100 scale; a null encode result gives null through
                // data?.ToArray().
                using (var data = square.Encode(SKEncodedImageFormat.Jpeg, 90))
                {
                    return data?.ToArray();
                }
            }
        }
    }
}
