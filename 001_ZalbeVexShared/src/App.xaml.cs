/*
 * Picks the app's first page from network state and saved credentials, and keeps session details
 * in static properties that other pages read and write. The constructor wires the error and
 * connectivity handlers, loads user data for a saved employee, and then chooses the no-internet,
 * login or PIN page. When connectivity changes, LoadPage runs again on the UI thread and replaces
 * MainPage by a slightly different rule.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Views.Account;
using Plugin.Connectivity.Abstractions;
using Portal.Presentation.Users.Business.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace ZalbeVex.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        private readonly IUsersService _userService;
        public static string AppName
        {
            get
            {
                return "EVRALIX Portal";
            }
        }
        public static ICredentialsService CredentialsService { get; private set; }

        public static bool IsUserLoggedIn { get; set; }

        /// <summary>
        /// Read afresh on every access, so each caller gets the local time at that moment.
        /// </summary>
        public static DateTime CurrentDateTime => Convert.ToDateTime(DateTime.Now, new System.Globalization.CultureInfo("en-US"));

        public static string UserName { get; set; }
        public static int UserId { get; set; }

        public static string GeoLocation { get; set; }

        public static string ProfileImage { get; set; }

        public static string Gender { get; set; }

        public static int ReportingManager { get; set; }

        public static bool InShift { get; set; }

        public static bool IsManager { get; set; }
        
        public static string Designation { get; set; }
        
        public static string EmailId { get; set; }

        public static WebViewSource LoaderSource { get; set; }

        public static byte[] CroppedImage;
        HomePageHelper homePageHelper;
        public App()
        {
            InitializeComponent();
            // Any unhandled exception, here or in the unobserved-task handler below, replaces the
            // whole navigation stack with the no-internet page, passing true.
            AppDomain.CurrentDomain.UnhandledException +=
               (sender, args) =>
               {
                   MainPage = new NavigationPage(new Views.NoInternetPage(true));
               };

            TaskScheduler.UnobservedTaskException += (sender, args) =>
            {
                MainPage = new NavigationPage(new Views.NoInternetPage(true));
            };

            // CredentialsService must be assigned before the checks below, which read it directly.
            _userService = ServiceLocator.Resolve<IUsersService>();
            CredentialsService = new CredentialsService();
            homePageHelper = new HomePageHelper();

            // Subscribing before the first check lets any later network change reroute through
            // LoadPage.
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += onConnectivityChanged;
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                MainPage = new NavigationPage(new Views.NoInternetPage(false));
            else
            {
                // An EmployeeId of 0 counts as no saved user, even when credentials exist.
                if (CredentialsService.DoCredentialsExist() && CredentialsService.EmployeeId != 0)
                {
                    if (!IsUserLoggedIn)
                    {
                        UserId = CredentialsService.EmployeeId;
                        // Blocks the constructor until user data has loaded, so the page chosen
                        // next starts with it in place.
                        Task.Run(async () => await homePageHelper.LoadUserData(UserId)).Wait();
                    }

                    // A PinNumber of 0 means no PIN is set, so the user gets the full login page;
                    // any other value goes to the PIN page.
                    if (CredentialsService.PinNumber == 0)
                        MainPage = new NavigationPage(new Views.LoginPage());
                    else
                        MainPage = new NavigationPage(new Views.Account.PinNumberLoginPage());

                }
                else
                    MainPage = new NavigationPage(new Views.LoginPage());
            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            base.OnStart();
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
            Application.Current.SavePropertiesAsync();
        }

        private void onConnectivityChanged(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread, and MainPage has to be set on the main
            // thread.
            Device.BeginInvokeOnMainThread(async () => await LoadPage());

        }

        /// <summary>
        /// Unlike the constructor, this ignores PinNumber: a logged-in user, or any user with saved
        /// credentials, goes to the PIN page, and only the second case reloads user data first.
        /// </summary>
        async Task LoadPage()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                MainPage = new NavigationPage(new Views.NoInternetPage(false));
            }

            else
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                if (IsUserLoggedIn)
                {
                    MainPage = new NavigationPage(new Views.Account.PinNumberLoginPage());
                }
                else
                if (CredentialsService.DoCredentialsExist() && CredentialsService.EmployeeId != 0)
                {


                    UserId = CredentialsService.EmployeeId;
                    await homePageHelper.LoadUserData(UserId);
                    MainPage = new NavigationPage(new Views.Account.PinNumberLoginPage());

                }
                else
                {
                    // Only this login path sets a black bar text colour.
                    var loginpage = new NavigationPage(new Views.LoginPage())
                    { BarTextColor = Color.Black };
                    MainPage = loginpage;
                }
            }
        }
    }
}
