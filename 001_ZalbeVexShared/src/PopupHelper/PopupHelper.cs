using System;
using Xamarin.Forms;

namespace ZalbeVex.Shared.PopupHelper
{
    /// <summary>
    /// Page that can host a Popup over its content. BasePage derives from it, so every page does.
    /// </summary>
    public class PopupPage : ContentPage
    {
    }

    /// <summary>
    /// Panel laid over a page and shown or hidden through IsVisible. The dismiss flags say whether
    /// a tap outside the panel or on the page background closes it.
    /// </summary>
    public class Popup : ContentView
    {
        public static readonly BindableProperty IsLightDismissEnabledProperty =
            BindableProperty.Create(nameof(IsLightDismissEnabled), typeof(bool), typeof(Popup), false);

        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(Popup), false);

        public bool IsLightDismissEnabled
        {
            get { return (bool)GetValue(IsLightDismissEnabledProperty); }
            set { SetValue(IsLightDismissEnabledProperty, value); }
        }

        public bool CloseWhenBackgroundIsClicked
        {
            get { return (bool)GetValue(CloseWhenBackgroundIsClickedProperty); }
            set { SetValue(CloseWhenBackgroundIsClickedProperty, value); }
        }

        public void Hide()
        {
            IsVisible = false;
        }
    }

    /// <summary>
    /// Arguments of a tap on a Popup.
    /// </summary>
    public class PopupTappedEventArgs : EventArgs
    {
    }
}
