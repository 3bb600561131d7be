/*
 * Runs the sign-in screen. The constructor resolves its services, binds a new login view model and
 * wires the login button. On click, the email and password are first checked locally. If the
 * device is online, the user is then looked up by email and its employee record must exist and
 * belong to an active organization before the password is checked. A successful sign-in stores
 * credentials, loads data for a newly signed-in user and swaps the main page for the PIN setup
 * page.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Newtonsoft.Json;
using Portal.Microservices.Employees.Core.Models;
using Portal.Presentation.Users.Business.Services;
using Plugin.Connectivity;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LoginPageViewModel = Portal.Gateways.Users.Core.Models.AccountViewModels.LoginViewModel;
using ZalbeVex.Shared.Views.Account;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : BasePage
    {


        private IAccountsManager _accountsManager;
        private IUsersService _userService;
        private IEmployeesManager _employeesManager;
        private ICodesService _codesService;
        /// <summary>
        /// Serves as the BindingContext and is where the click handler reads Email and Password.
        /// </summary>
        LoginPageViewModel vm;


        public LoginPage()
        {
            InitializeComponent();
            _accountsManager = ServiceLocator.Resolve<IAccountsManager>();
            _userService = ServiceLocator.Resolve<IUsersService>();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _codesService = ServiceLocator.Resolve<ICodesService>();
            vm = new LoginPageViewModel();
            NavigationPage.SetHasNavigationBar(this, false);
            
            BindingContext = vm;
            BackgroundColor = Color.FromHex("#ffffff");
            HideApplyNow();

            ButtonLogin.Clicked += async (sender, e) =>
            {
                if (vm.Email == "" || vm.Email == null || !(Regex.IsMatch(vm.Email, @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$")))
                {
                    EmailError.IsVisible = true;
                }
                else if (vm.Password == "" || vm.Password == null)
                {
                    // Only one error label shows at a time, so the email error is cleared once the
                    // email passes.
                    EmailError.IsVisible = false;
                    PassError.IsVisible = true;
                }

                else
                {
                    EmailError.IsVisible = false;
                    PassError.IsVisible = false;
                    // Paired with MarkPageFree in the finally block, so the page is released even
                    // when a lookup throws.
                    MarkPageBusy();
                    try
                    {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        bool SignInResult = false;
                        Portal.Microservices.Accounts.Core.Models.User user = await _userService.GetByEmailAsync(vm.Email);
                        // SignInResult stays false unless a user is found and its employee exists
                        // and is active. Inactive accounts therefore get the same "Invalid
                        // Email/Password" alert as a wrong password.
                        BaseEmployee employee = new BaseEmployee();
                        if (user != null)
                        {
                            employee = await _employeesManager.GetEmployeesById(user.EmployeeId);
                            if (employee != null && employee.EmployeesOrganization.Active)
                            {
                                SignInResult = await _accountsManager.CheckUserWithUserIdPassword(user.UserName, vm.Password);
                            }
                        }

                        if (SignInResult == true)
                        {
                            // Stored credentials are rewritten only when none exist or they belong
                            // to another email. Signing in again with the same email keeps the
                            // stored password.
                            if (!App.CredentialsService.DoCredentialsExist() || App.CredentialsService.UserName != vm.Email)
                            {
                                App.CredentialsService.DeleteCredentials();
                                App.CredentialsService.SaveCredentials(vm.Email, vm.Password, user.EmployeeId);
                            }
                            // The signed-in user's data is loaded unless that user is already
                            // loaded (a repeat sign-in of the same user).
                            if (App.UserId != user.EmployeeId)
                            {
                                HomePageHelper homeHelper = new HomePageHelper();
                                await homeHelper.LoadUserData(user.EmployeeId, employee);
                            }
                            // Replacing MainPage drops the login page from navigation, so Back
                            // cannot return to it.
                            Application.Current.MainPage = new NavigationPage(new SetPinNumberPage());
                        }
                        else
                        {
                            await DisplayAlert("Login Failure", "Invalid Email/Password", "Ok");
                        }
                    }
                    else
                    {
                        // Offline, no lookup is attempted and the app moves straight to the
                        // no-internet page.
                        Application.Current.MainPage = new NavigationPage(new NoInternetPage(false));
                    }
                    }
                    catch (Exception ex)
                    {
                        // Any exception's raw message is shown to the user.
                        await DisplayAlert("Login Failure", ex.Message, "Ok");
                    }
                    finally
                    {
                    MarkPageFree();
                    }
                }
            };
        }
    }
}
