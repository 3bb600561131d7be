/*
 * Builds the app's root menu-and-content page. The given page is wrapped in a styled navigation
 * page as the detail, next to a fixed menu page. A toolbar home icon replaces the whole root with
 * a new instance around a new HomePage. A users service is resolved through the service locator
 * when the page is built. When the menu closes, the page puts its own menu page back as the
 * master.
 */
using ZalbeVex.Shared.Helper;
using Portal.Presentation.Users.Business.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        MainPageMaster masterPage;
        private IUsersService _userService;

        public static ICredentialsService CredentialsService { get; private set; }
        Action homeAction = () =>
        {
            Application.Current.MainPage = new MainPage(new HomePage());
        };

        public MainPage(Page DetailPage)
        {
            InitializeComponent();

            _userService = ServiceLocator.Resolve<IUsersService>();

            masterPage = new MainPageMaster();
            Master = masterPage;
            Master.Title = "Menu";
            // Wrapping the caller's page gives it a navigation bar, so pages pushed later get the
            // dark bar, white text and a "Back" back-button title.
            var page = new NavigationPage(DetailPage);

            page.BarBackgroundColor = Color.FromHex("#123e57");
            page.BarTextColor = Color.White;
            NavigationPage.SetBackButtonTitle(page, "Back");
            Detail = page;

            if (Device.RuntimePlatform == "iOS")
            {
                // Tapping the icon drops this page and its navigation stack, then installs a new
                // MainPage holding a new HomePage as the application root.
                Detail.ToolbarItems.Add(new ToolbarItem(null, "home_logo.png", () =>
                {
                    Application.Current.MainPage = new MainPage(new HomePage());
                }, ToolbarItemOrder.Primary, 0));
            }
            else
            {
                Detail.ToolbarItems.Add(new ToolbarItem(null, "home_logo.png", () =>
                {
                    Application.Current.MainPage = new MainPage(new HomePage());
                }
                , ToolbarItemOrder.Primary, 0));
            }
            this.IsPresentedChanged += OnPresentedChanged;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void OnPresentedChanged(object sender, EventArgs e)
        {
            if (!IsPresented && Application.Current.MainPage == this)
            {
                // The menu is only reset while this instance is still the app's root page.
                var currentMasterPage = (MainPage)Application.Current.MainPage;
                // The same menu page created in the constructor is reassigned, and the cast cannot
                // fail because the condition above matched the root against this instance.
                currentMasterPage.Master = masterPage;
            }
        }
    }
}
