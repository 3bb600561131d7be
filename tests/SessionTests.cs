/*
 * Covers sign-in, PIN set-up and PIN entry, sign-out, offline start and the home menu, through a
 * test host. Tests that start with no saved user clear PropertiesStore and then Launch. Tests that
 * need a saved user call SignedIn and dispose it, which leaves credentials for the next Launch to
 * find. Assertions read the static App state and App.CredentialsService, so those values come from
 * whichever host ran last.
 */
using System.Linq;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views;
using ZalbeVex.Shared.Views.Account;
using ZalbeVex.Shared.Views.Coupons;

namespace Portal.Tests
{
    public class SessionTests : AppTest
    {

        [Fact]
        public void SigningInWithThePasswordLoadsTheUserAndAsksForANewPin()
        {
            // The stored properties are cleared so that the launch finds no saved credentials and
            // opens the login page.
            PropertiesStore.Clear();
            using (var host = Launch())
            {
                Do(host, "enter Email ravi@example.com", "enter Password Ravi#1", "click LOGIN");

                Shows<SetPinNumberPage>(host);
                // The signed-in user's id, name, manager flag and shift flag are loaded before the
                // PIN is set.
                Assert.Equal((3, "Ravi Kumar", false, true), (App.UserId, App.UserName, App.IsManager, App.InShift));
                Assert.Equal("ravi@example.com", App.CredentialsService.UserName);
            }
        }

        [Theory]
        [InlineData("manager@example.com", "wrong")]
        [InlineData("nobody@example.com", "Manager#1")]
        [InlineData("karan@example.com", "Karan#1")]
        public void AWrongPasswordAnUnknownOrInactiveUserIsRefused(string email, string password)
        {
            PropertiesStore.Clear();
            using (var host = Launch())
            {
                // Each row fails differently: a wrong password, an unknown email, or a known
                // account given its own password that is still refused. None of them leaves
                // credentials stored.
                Do(host, "enter Email " + email, "enter Password " + password, "click LOGIN");

                Assert.Equal("Login Failure", Alert(host));
                Assert.IsType<LoginPage>(host.ShownPage);
                Assert.False(App.CredentialsService.DoCredentialsExist());
            }
        }

        [Theory]
        [InlineData("manager@example", "Manager#1", "EmailError")]
        [InlineData("manager@example.com", "", "PassError")]
        public void AMalformedEmailOrAnEmptyPasswordIsShownAtItsField(string email, string password, string error)
        {
            PropertiesStore.Clear();
            using (var host = Launch())
            {
                // A malformed email or an empty password is rejected at its own field's error
                // label, and no alert is raised.
                Do(host, "enter Email " + email, "enter Password " + password, "click LOGIN");

                Assert.True(host.ShownPage.FindByName<Label>(error).IsVisible);
                Assert.Empty(host.Alerts);
            }
        }

        [Fact]
        public void ThePinMustBeEnteredTwiceAlike()
        {
            PropertiesStore.Clear();
            using (var host = Launch())
            {
                Do(host, "enter Email manager@example.com", "enter Password Manager#1", "click LOGIN");
                Shows<SetPinNumberPage>(host);

                Do(host, "enter Pin 1234", "enter ConfirmPin 4321", "click Set Pin");
                Assert.Equal("Both Pins doesn't match", host.ShownPage.FindByName<Label>("PinError").Text);

                // Only the confirmation is retyped. The first Pin entry keeps 1234, so the second
                // try matches.
                Do(host, "enter ConfirmPin 1234", "click Set Pin");
                Shows<HomePage>(host);
                // The PIN is kept as a number.
                Assert.Equal(1234, App.CredentialsService.PinNumber);
            }
        }

        [Fact]
        public void ARestartAsksForThePinAndOnlyTheRightOneOpensHome()
        {
            // Disposing the signed-in host keeps its credentials, so this Launch shows the PIN
            // page for employee 2.
            SignedIn().Dispose();
            using (var host = Launch())
            {
                Shows<PinNumberLoginPage>(host);
                Assert.Equal("Meera Nair", App.UserName);

                Do(host, "enter PinEntry 9999");
                Assert.Equal("Incorrect Pin!", Alert(host));

                // The wrong-PIN alert must be answered before the right PIN can be entered.
                Do(host, "answer Ok", "enter PinEntry 1234");
                Shows<HomePage>(host);
            }
        }

        [Fact]
        public void APinOf0000IsAskedForAtTheNextStart()
        {
            // As a number this PIN is 0, the same value PinNumber has after Forgot Pin. This test
            // checks that the next start still asks for the PIN.
            SignedIn(pin: "0000").Dispose();
            using (var host = Launch())
            {
                Assert.IsType<PinNumberLoginPage>(host.ShownPage);
                Do(host, "enter PinEntry 0000");
                Shows<HomePage>(host);
            }
        }

        [Fact]
        public void ForgettingThePinGoesBackToTheLoginPage()
        {
            SignedIn().Dispose();
            using (var host = Launch())
            {
                Do(host, "tap Forgot Pin?");

                Shows<LoginPage>(host);
                // Forgot Pin resets PinNumber to 0.
                Assert.Equal(0, App.CredentialsService.PinNumber);
            }
            // A fresh launch opens the login page again, so the forgotten PIN is not restored.
            using (var host = Launch())
                Assert.IsType<LoginPage>(host.ShownPage);
        }

        [Fact]
        public void AnotherUserSigningInAfterAForgottenPinGetsTheirOwnHome()
        {
            SignedIn("ravi@example.com", "Ravi#1").Dispose();
            using (var host = Launch())
            {
                Do(host, "tap Forgot Pin?", "enter Email manager@example.com", "enter Password Manager#1", "click LOGIN");
                Shows<SetPinNumberPage>(host);
                Do(host, "enter Pin 1234", "enter ConfirmPin 1234", "click Set Pin");

                Shows<HomePage>(host);
                // After the other user signs in, App holds employee 2, who is a manager and not in
                // shift, and none of the earlier user's values.
                Assert.Equal((2, "Meera Nair", true, false), (App.UserId, App.UserName, App.IsManager, App.InShift));
            }
        }

        [Fact]
        public void OfflineAtStartTheAppGoesOnOnceTheNetworkIsBack()
        {
            SignedIn().Dispose();
            // The launch starts with the network reported as down, so no page past the offline
            // page is reached.
            using (var host = Launch(connected: false))
            {
                Assert.IsType<NoInternetPage>(host.ShownPage);

                ((Network)CrossConnectivity.Current).Change(true);

                Shows<PinNumberLoginPage>(host);
                Assert.Equal(2, App.UserId);
            }
        }

        [Fact]
        public void SigningOutForgetsTheUser()
        {
            using (var host = SignedIn())
            {
                Do(host, "menu Sign Out");
                Assert.Equal("Sign Out", Alert(host));
                // Sign Out asks first and forgets the credentials only after Yes.
                Do(host, "answer Yes");

                Shows<LoginPage>(host);
                Assert.False(App.CredentialsService.DoCredentialsExist());
            }
        }

        [Fact]
        public void TheHomeDashboardShowsTheUsersFigures()
        {
            using (var host = SignedIn())
            {
                HomePageViewModel vm = null;
                var pending = Store.Leaves.Count(l => l.EmployeeId == 2 && Store.CodeTitle(l.Approved) == "Pending");

                // The view model is captured inside the wait, so once the birthdays have loaded,
                // vm holds the model that was checked.
                Assert.True(host.RunUntil(() => (vm = host.ShownPage.BindingContext as HomePageViewModel)?.Birthdays?.Count > 0));
                // The pending count must equal the store's pending leaves of employee 2.
                Assert.Equal(pending, vm.LeaveRequestsPending);
                Assert.Contains(vm.Birthdays, b => b.Name.StartsWith("Priya"));
            }
        }

        [Fact]
        public void HomesShiftCardCountsToTheShiftTheRegisterPageShows()
        {
            using (var host = SignedIn("ravi@example.com", "Ravi#1"))
            {
                HomePageViewModel home = null;
                Assert.True(host.RunUntil(() => (home = host.ShownPage.BindingContext as HomePageViewModel)?.Birthdays != null));
                var label = host.ShownPage.FindByName<Label>("ShiftLabel").Text;

                Do(host, "menu Register");
                Assert.True(host.RunUntil(() => host.ShownPage is RegisterPage));
                var register = (RegisterPageViewModel)host.ShownPage.BindingContext;

                // Employee 3 must have a current or an upcoming shift; otherwise the label
                // comparison below tests nothing.
                Assert.True(register.CurrentShift || register.NextShiftAvailable);
                // The label reads "ends" while a shift is running and "next starts" otherwise, and
                // both pages show the same NextShift.
                Assert.Equal((register.CurrentShift ? "Your Shift Ends By" : "Your Next Shift Starts By", register.NextShift), (label, home.NextShift));
            }
        }

        [Theory]
        [InlineData("Register", typeof(RegisterPage), typeof(RegisterPageViewModel))]
        [InlineData("Leave Management", typeof(LeaveManagement), typeof(RegisterPageViewModel))]
        [InlineData("Approvals", typeof(Approvals), typeof(ApprovalsViewModel))]
        [InlineData("Coupon", typeof(FoodCoupon), typeof(CouponViewModel))]
        [InlineData("My Team", typeof(MyTeam), typeof(MyTeamViewModel))]
        [InlineData("My Profile", typeof(MyProfile), null)]
        public void EachMenuItemOpensItsPageWithItsData(string item, System.Type page, System.Type viewModel)
        {
            using (var host = SignedIn())
            {
                Do(host, "menu " + item);

                Assert.True(host.RunUntil(() => page.IsInstanceOfType(host.ShownPage)));
                // Pages listed without a view model type are only checked for their page type.
                if (viewModel != null)
                    Assert.IsType(viewModel, host.ShownPage.BindingContext);
            }
        }
    }
}
