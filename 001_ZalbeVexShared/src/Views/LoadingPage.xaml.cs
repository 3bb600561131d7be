/*
 * A XAML-compiled page that loads its markup and shows the caller's text as its title.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : ContentPage
    {
        public LoadingPage(string pageTitle)
        {
            InitializeComponent();

            Title = pageTitle;
        }
    }
}
