/*
 * Shows either an error panel or an offline panel, chosen by the constructor flag. When a retry
 * tap finds the device connected, it replaces the app's main page: home for a logged-in user, home
 * after loading data when stored credentials exist, otherwise login.
 */
using ZalbeVex.Shared.Helper;
using Plugin.Connectivity;
using Portal.Presentation.Users.Business.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetPage : ContentPage
    {
        private readonly IUsersService _userService;
        /// <summary>
        /// Static, so it is shared by all instances and each construction overwrites it.
        /// </summary>
        public static bool DisplayErrorPage = false;
        public static ICredentialsService CredentialsService { get; private set; }

        public NoInternetPage(bool isError = false)
        {
            _userService = ServiceLocator.Resolve<IUsersService>();

            InitializeComponent();
            DisplayErrorPage = isError;

            if (DisplayErrorPage)
            {
                ErrorStack.IsVisible = true;
                Title = "Error";
            }
            else
            {
                OfflineStack.IsVisible = true;
                Title = "Device Offline";
            }

        }

        public async void Retry_Clicked(object sender, EventArgs e)
        {
            // While offline the tap does nothing and this page stays shown.
            if (CrossConnectivity.Current.IsConnected)
            {
                // A new credentials service is created on every connected retry and kept in the
                // static property.
                CredentialsService = new CredentialsService();

                HomePageHelper homeHelper = new HomePageHelper();
                if (App.IsUserLoggedIn)
                {
                    App.Current.MainPage = new MainPage(new HomePage());
                }
                else if (CredentialsService.DoCredentialsExist())
                {
                    // The stored user name serves as the email lookup; the resulting employee id
                    // becomes the app-wide user id before that user's data loads.
                    App.UserId = (await _userService.GetByEmailAsync(CredentialsService.UserName)).EmployeeId;
                    await homeHelper.LoadUserData(App.UserId);

                    App.Current.MainPage = new MainPage(new HomePage());
                }
                else
                {
                    App.Current.MainPage = new NavigationPage(new LoginPage());
                }


            }
        }
    }
}
