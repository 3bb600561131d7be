/*
 * Shows a one-entry finance menu list and, when an entry is tapped, swaps the app's root page to a
 * loading screen, builds the entry's target page by reflection and shows it. For the investment
 * declaration entry, the page's binding context is loaded asynchronously before it is shown. A
 * separate button handler puts a fresh master menu on the root page and opens it.
 */
using System;
using System.Collections.ObjectModel;
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Views.Finance;
using Portal.Presentation.Users.Business;
using Portal.Shared.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinanceMenu : BasePage
    {
        public ObservableCollection<MainPageMenuItem> MenuItems;
        public FinanceMenu()
        {
            InitializeComponent();

            // Only one entry exists; its TargetType is instantiated on tap.
            MenuItems = new ObservableCollection<MainPageMenuItem>(new[]
            {
                    new MainPageMenuItem{Id=0,Title="Investment Declaration",Icon="Finance.jpg",TargetType=typeof(InvestmentDeclaration) }
                });
            FiancenMenuItems.ItemsSource = MenuItems;
            FiancenMenuItems.ItemTapped += ListView_ItemSelected;
            HideApplyNow();

        }
        private async void ListView_ItemSelected(object sender, ItemTappedEventArgs e)
        {
            MarkPageBusy();
            var item = e.Item as MainPageMenuItem;
            if (item == null)
                return;

            // The loading page stays visible while the declaration data is awaited below.
            Application.Current.MainPage = new MainPage(new LoadingPage(item.Title));
            // TargetType needs a public parameterless constructor, or this call throws.
            Page myPage = (Page)Activator.CreateInstance(item.TargetType);
            myPage.Title = item.Title;
            var homepagehelper = new HomePageHelper();
            // The comparison must match the entry's Title text exactly, or the page is shown
            // without data.
            if (item.Title == "Investment Declaration")
            {
                myPage.BindingContext = await homepagehelper.GetDeclarationAsync();

            }
            Application.Current.MainPage = new MainPage(myPage);

            // Clears the tapped row's highlight.
            FiancenMenuItems.SelectedItem = null;
            MarkPageFree();
        }

        async void MainMenu_Clicked(object sender, EventArgs e)
        {
            // Both casts assume the root page is a MainPage and throw InvalidCastException
            // otherwise.
            var mainPage = new MainPageMaster();
            ((MainPage)Application.Current.MainPage).Master = mainPage;
            ((MainPage)Application.Current.MainPage).IsPresented = true;
        }
    }
}
