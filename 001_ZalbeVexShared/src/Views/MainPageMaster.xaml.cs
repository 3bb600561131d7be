/*
 * Builds the side menu of a master-detail shell and turns menu taps into page changes. A private
 * view model fills an observable collection of menu entries, adding Approvals only when
 * App.IsManager is true at construction. The constructor binds that model, exposes the list
 * through the public ListView field and wires taps to ListView_ItemSelected. The tap handler
 * chooses its behaviour by the entry's Title text. It shows a loading page, creates the target
 * page by reflection, loads its binding context through HomePageHelper, then replaces
 * Application.Current.MainPage.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Views.Coupons;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPageMaster : BasePage
    {
        /// <summary>
        /// Public handle to the menu list, assigned from MenuItemsListView in the constructor so
        /// the owner can reach it.
        /// </summary>
        public ListView ListView;

        private class MainPageMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<MainPageMenuItem> MenuItems { get; set; }

            public MainPageMasterViewModel()
            {
                MenuItems = new ObservableCollection<MainPageMenuItem>();

                MenuItems.Add(new MainPageMenuItem { Id = 0, Title = "Home", Icon = "home_icon.jpg", TargetType = typeof(HomePage) });

                MenuItems.Add(new MainPageMenuItem { Id = 1, Title = "Register", Icon = "register.jpg", TargetType = typeof(RegisterPage) });

                MenuItems.Add(new MainPageMenuItem { Id = 2, Title = "Leave Management", Icon = "leave_Management.jpg", TargetType = typeof(LeaveManagement) });

                // The manager check runs once, while the menu is built; the collection is not
                // rebuilt here if App.IsManager changes later.
                if(App.IsManager)
                MenuItems.Add(new MainPageMenuItem{Id = 3, Title = "Approvals", Icon = "Approvals.png", TargetType = typeof(Approvals) });

                // Shares FoodCoupon with Coupon, but the tap handler swaps the master pane for
                // this entry instead of showing the created page.
                MenuItems.Add(new MainPageMenuItem{Id = 4, Title = "Finance", Icon = "Finance.jpg", TargetType = typeof(FoodCoupon) });

                MenuItems.Add(new MainPageMenuItem{Id = 5, Title = "Coupon", Icon = "coupon.jpg", TargetType = typeof(FoodCoupon) });

                MenuItems.Add(new MainPageMenuItem{Id = 6, Title = "My Team", Icon = "myteam.png", TargetType = typeof(MyTeam) });

                MenuItems.Add(new MainPageMenuItem{Id = 7, Title = "My Profile", Icon = "usericon.png", TargetType = typeof(MyProfile) });

                MenuItems.Add(new MainPageMenuItem{Id = 8, Title = "Sign Out", Icon = "logout.png", TargetType = typeof(LoginPage) });
                
            }

            #region INotifyPropertyChanged Implementation
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName fills propertyName with the calling member's name when no argument
            /// is given.
            /// </summary>
            void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged == null)
                    return;

                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        public MainPageMaster()
        {
            InitializeComponent();

            this.Title = "Master";
            this.BindingContext = new MainPageMasterViewModel();

            ListView = MenuItemsListView;
            // ItemTapped fires on every tap, including a tap on the entry that is already
            // selected.
            ListView.ItemTapped += ListView_ItemSelected;

            this.HideApplyNow();
        }

        async void MyProfile_Clicked(object sender, EventArgs e)
        {
            this.MarkPageBusy();
            Application.Current.MainPage = new MainPage(new MyProfile());
            this.MarkPageFree();
        }


        async void ListView_ItemSelected(object sender, ItemTappedEventArgs e)
        {
            this.MarkPageBusy();
            var item = e.Item as MainPageMenuItem;
            if (item == null)
                return;

            // Home shows the fixed portal title; every other entry keeps its menu title.
            string Title = item.Title == "Home" ? "EVRALIX PORTAL" : item.Title;
            // Entries that load data first show a LoadingPage inside a fresh MainPage. For
            // example, tapping "Register" shows LoadingPage("Register") while the helper call is
            // awaited.
            if (item.Title != "Sign Out" && item.Title != "Home" && item.Title != "My Profile")
                Application.Current.MainPage = new MainPage(new LoadingPage(Title));

            // TargetType must have a parameterless constructor, or this call throws.
            Page page = (Page)Activator.CreateInstance(item.TargetType);
            page.Title = Title;

            HomePageHelper helper = new HomePageHelper();

            if (item.Title == "Register")
                page.BindingContext = await helper.GetRegisterAsync();

            if (item.Title == "Leave Management")
                page.BindingContext = await helper.GetLmsAsync();

            if (item.Title == "Coupon")
            {
                var viewmodel = await helper.GetCouponsAsync();
                // The page is created a second time with the view model passed in, so FoodCoupon
                // needs a constructor that takes that type; the first instance is dropped.
                page = (Page)Activator.CreateInstance(item.TargetType, viewmodel);
                page.BindingContext = viewmodel;
            }

            if (item.Title == "Approvals")
                page.BindingContext = await helper.GetApprovalsAsync();

            if (item.Title == "My Team")
                page.BindingContext = await helper.GetMyTeamAsync();


            if (item.Title == "Finance")
            {
                // Clearing the selection lets the same entry be tapped again later.
                MenuItemsListView.SelectedItem = null;
                // The cast below holds because Finance is not excluded above, so MainPage was just
                // set to a new MainPage.
                var financemenu = new ZalbeVex.Shared.Views.Account.FinanceMenu();
                NavigationPage.SetHasBackButton(financemenu, true);
                ((MainPage)Application.Current.MainPage).Master = financemenu;
                ((MainPage)Application.Current.MainPage).IsPresented = true;

            }
            else if (item.Title == "Sign Out")
            {

                // Sign Out skips the loading page, so answering No leaves the current shell as it
                // was.
                var action = await DisplayAlert("Sign Out", "Are you sure, you want to Sign Out?", "Yes", "No");

                if (action)
                {
                    App.IsUserLoggedIn = false;
                    App.UserId = 0;
                    App.CredentialsService.DeleteCredentials();
                    // The login page is wrapped in a plain NavigationPage, so the menu is gone
                    // after sign-out.
                    Application.Current.MainPage = new NavigationPage(page);
                }

            }
            else
            {
                Application.Current.MainPage = new MainPage(page);
            }

            this.MarkPageFree();
        }
    }
}
