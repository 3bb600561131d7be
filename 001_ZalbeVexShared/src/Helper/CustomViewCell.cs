using Xamarin.Forms;

namespace ZalbeVex.Shared.Helper
{
    /// <summary>
    /// ViewCell with the background colour a row takes when selected. A platform renderer reads
    /// SelectedBackgroundColor; the cell itself only holds the value.
    /// </summary>
    public class CustomViewCell : ViewCell
    {
        public static readonly BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(CustomViewCell), Color.Default);

        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}
