/*
 * Drives the side menu of the portal: it builds one flat static list of menu entries, gives them
 * localized titles, and enables or hides each one from the user's feature flags and user type. It
 * then passes each parent entry to `MenuTree.SetMenuTree`. Navigation through `GoHome`, `GoToMenu`
 * and the sub-menu buttons first checks the network and calls `OpenPage`, or `RevertMenu` when
 * offline. The constructor order matters because every other method reads the static `Menus` list
 * that `CreateMenuTree` fills. The two animation handlers rotate arrows and grow or shrink
 * sub-menu grids.
 */
using ZalbeVex.Shared.Domain.Models;
using ZalbeVex.Shared.Helper.CustomControls;
using ZalbeVex.Shared.Helper.FontAwesome;
using ZalbeVex.Shared.Identity.Business;
using ZalbeVex.Shared.Notification.Business;
using ZalbeVex.Shared.Platform.Business;
using ZalbeVex.Shared.ViewModels.Employees;
using ZalbeVex.Shared.ViewModels.Navigation;
using Portal.Shared.Core.Interfaces;
using Portal.Shared.Web.IOC;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    public partial class MainMasterPage : BasePage
    {
        /// <summary>
        /// Used only for `GetItem&lt;T&gt;()` lookups of account, info and preference data.
        /// </summary>
        private readonly BaseViewModel _viewModel;
        /// <summary>
        /// Limits `GoHome` to one self-retry per outer call; it is true only while that retry runs.
        /// </summary>
        private bool _retryingGoHome;
        /// <summary>
        /// Static, so it is shared by every instance; each constructor call replaces it and
        /// `RootMenu`.
        /// </summary>
        private static IList<MenuItem> Menus { get; set; }
        /// <summary>
        /// Always the first entry of `Menus`, which is the `Main` item; `GoHome` opens it.
        /// </summary>
        public static MenuItem RootMenu { get; set; }

        public MainMasterPage()
        {
            // Must run first, because the named controls such as `DataImage` and `MenuPageTitle`
            // are used below.
            InitializeComponent();

            _viewModel = new BaseViewModel();

            // `Menus` and `RootMenu` must exist before any of the following calls query them.
            CreateMenuTree();
            ApplyMultiLanguage();
            // An empty type never equals "Visitor", so nothing is hidden yet; `UpdateUserData`
            // below calls `UpdateMenus` again with the stored user type.
            UpdateMenus("");

            UpdateUserData();
            // Runs after the `Hide` and `Enabled` flags are settled, so the parent entries see the
            // children's final state.
            UpdateMenuStates();

            BackgroundColor = Color.FromHex("#f1f1f1");
            Title = "EVRALIX Portal";

            // The scroll content height is the root top and bottom padding, plus the header height
            // and its margins, plus the menu stack height, plus 1. For example, padding 10+10,
            // header 100, margins 5+5 and menu 300 give 431.
            MainScrollView.Content.HeightRequest = 1 + Root.Padding.Top + Root.Padding.Bottom + HeaderStack.HeightRequest + HeaderStack.Margin.Top + HeaderStack.Margin.Bottom + MenuStack.HeightRequest;
            UpdateTemporaryPassword();
        }

        public void GoHome()
        {
            try
            {
                // Offline, no navigation happens and `RevertMenu` is called instead.
                if (DependencyService.Get<INetworkService>().IsConnected)
                {
                    // Navigates only when the detail is not a `NavigationPage`, or when its
                    // current page is not a `RootPage`. Tapping home while the root page is
                    // already showing does nothing.
                    if (!(MainMasterDetail.Detail is NavigationPage) ||
                        (MainMasterDetail.Detail is NavigationPage p && p.CurrentPage.GetType() != typeof(RootPage)))
                    {
                        // The continuation runs once `OpenPage`'s task finishes, possibly off the
                        // UI thread, so the title refresh is marshalled to the main thread.
                        OpenPage(RootMenu).ContinueWith((result) => Device.BeginInvokeOnMainThread(ApplyMultiLanguage));

                        // Closes the master pane right away, without waiting for the page to open.
                        MainMasterDetail.IsPresented = false;
                    }
                }
                else
                {
                    RevertMenu();
                }
            }
            catch (Exception)
            {
                // Any exception makes the method call itself again, once; a failure during
                // that second attempt is not retried.
                if (!_retryingGoHome)
                {
                    _retryingGoHome = true;
                    try
                    {
                        // The nested call has its own try/catch and sees the flag set, so its
                        // failure is swallowed there and nothing escapes.
                        GoHome();
                    }
                    finally
                    {
                        // Resetting the flag in `finally` lets the next outer `GoHome` call retry
                        // again.
                        _retryingGoHome = false;
                    }
                }
            }
        }

        /// <summary>
        /// The result is the same as setting the reset-password entry's `Enabled` to
        /// `Account.MustChangePassword`; nothing happens when that entry is absent.
        /// </summary>
        private void UpdateTemporaryPassword()
        {
            var ResetMenu = Menus.Where(x => x.Key == MenuItemKey.ResetPassword).FirstOrDefault();
            var Account = _viewModel.GetItem<AccountsViewModel>();
            if (Account.MustChangePassword)
            {
                if (ResetMenu != null)
                {
                    ResetMenu.Enabled = true;
                }
            }
            else
            {
                if (ResetMenu != null)
                {
                    ResetMenu.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Each feature entry gets `Enabled` from its matching `Info` flag and `Hide` from the
        /// visitor test. Entries whose key is not found are skipped. Main, Clocking, Leaves,
        /// PublicHolidays, Loans, Attendances, Profile, Information, OpenSpace, AssetCustody and
        /// ResetPassword are not touched here.
        /// </summary>
        private void UpdateMenus(string type)
        {
            var Info = _viewModel.GetItem<InfoViewModel>();

            // Falls back to the bundled "avatar.png" when the user image is null or empty.
            DataImage.Source = string.IsNullOrEmpty(Info.UserImage) ? "avatar.png" : Info.UserImage;

            // The comparison ignores case, so "visitor" or "VISITOR" also hide the entries, while
            // "" or null do not.
            bool IsVisitor = string.Compare(type, "Visitor", StringComparison.OrdinalIgnoreCase) == 0;


            var LeavesRequestMenu = Menus.Where(x => x.Key == MenuItemKey.LeaveRequest).FirstOrDefault();
            var LeavesBalanceMenu = Menus.Where(x => x.Key == MenuItemKey.LeaveBalance).FirstOrDefault();
            var LeavesHistoryMenu = Menus.Where(x => x.Key == MenuItemKey.LeaveHistory).FirstOrDefault();
            if (LeavesRequestMenu != null)
            {
                LeavesRequestMenu.Enabled = Info.Leaves;
                LeavesRequestMenu.Hide = IsVisitor;
            }
            if (LeavesBalanceMenu != null)
            {
                LeavesBalanceMenu.Enabled = Info.Leaves;
                LeavesBalanceMenu.Hide = IsVisitor;
            }
            if (LeavesHistoryMenu != null)
            {
                LeavesHistoryMenu.Enabled = Info.Leaves;
                LeavesHistoryMenu.Hide = IsVisitor;
            }

            var LoansHistoryMenu = Menus.Where(x => x.Key == MenuItemKey.LoanHistory).FirstOrDefault();
            var ProposeLoanMenu = Menus.Where(x => x.Key == MenuItemKey.ProposeLoan).FirstOrDefault();
            if (LoansHistoryMenu != null)
            {
                LoansHistoryMenu.Enabled = Info.Loans;
                LoansHistoryMenu.Hide = IsVisitor;
            }
            if (ProposeLoanMenu != null)
            {
                // Propose-loan has its own flag, separate from `Info.Loans`, which the loan
                // history entry uses.
                ProposeLoanMenu.Enabled = Info.ProposeLoan;
                ProposeLoanMenu.Hide = IsVisitor;
            }

            var SocialInsuranceMenu = Menus.Where(x => x.Key == MenuItemKey.SocialInsurance).FirstOrDefault();
            if (SocialInsuranceMenu != null)
            {
                SocialInsuranceMenu.Enabled = Info.SocialInsurance;
                SocialInsuranceMenu.Hide = IsVisitor;
            }

            var PayrollsMenu = Menus.Where(x => x.Key == MenuItemKey.Payrolls).FirstOrDefault();
            if (PayrollsMenu != null)
            {
                PayrollsMenu.Enabled = Info.Payroll;
                PayrollsMenu.Hide = IsVisitor;
            }


            var CustomerStatementMenu = Menus.Where(x => x.Key == MenuItemKey.CustomerStatement).FirstOrDefault();
            if (CustomerStatementMenu != null)
            {
                CustomerStatementMenu.Enabled = Info.CustomerStatement;
                CustomerStatementMenu.Hide = IsVisitor;
            }

            var AbsenceMenu = Menus.Where(x => x.Key == MenuItemKey.Absences).FirstOrDefault();
            if (AbsenceMenu != null)
            {
                AbsenceMenu.Enabled = Info.Absence;
                AbsenceMenu.Hide = IsVisitor;
            }

            var PassportMenu = Menus.Where(x => x.Key == MenuItemKey.Passport).FirstOrDefault();
            if (PassportMenu != null)
            {
                PassportMenu.Enabled = Info.Passport;
                PassportMenu.Hide = IsVisitor;
            }

            var ContractMenu = Menus.Where(x => x.Key == MenuItemKey.Contract).FirstOrDefault();
            if (ContractMenu != null)
            {
                ContractMenu.Enabled = Info.Contract;
                ContractMenu.Hide = IsVisitor;
            }

            var CourseMenu = Menus.Where(x => x.Key == MenuItemKey.Courses).FirstOrDefault();
            if (CourseMenu != null)
            {
                // The courses entry is driven by `HumanResourcesDevelopment`, not by a flag named
                // after courses.
                CourseMenu.Enabled = Info.HumanResourcesDevelopment;
                CourseMenu.Hide = IsVisitor;
            }

            var EvaluatesMenu = Menus.Where(x => x.Key == MenuItemKey.Evaluates).FirstOrDefault();
            if (EvaluatesMenu != null)
            {
                EvaluatesMenu.Enabled = Info.Evaluates;
                EvaluatesMenu.Hide = IsVisitor;
            }

            var ApprovebleEvalsMenu = Menus.Where(x => x.Key == MenuItemKey.ApprovableEvals).FirstOrDefault();
            if (ApprovebleEvalsMenu != null)
            {
                // All three evaluation entries share the single `Info.Evaluates` flag.
                ApprovebleEvalsMenu.Enabled = Info.Evaluates;
                ApprovebleEvalsMenu.Hide = IsVisitor;
            }

            var ApprovedEvalsMenu = Menus.Where(x => x.Key == MenuItemKey.ApproveEvals).FirstOrDefault();
            if (ApprovedEvalsMenu != null)
            {
                ApprovedEvalsMenu.Enabled = Info.Evaluates;
                ApprovedEvalsMenu.Hide = IsVisitor;
            }

            var PasswordMenu = Menus.Where(x => x.Key == MenuItemKey.ChangePassword).FirstOrDefault();
            if (PasswordMenu != null)
            {
                PasswordMenu.Enabled = Info.ChangePassword;
                PasswordMenu.Hide = IsVisitor;
            }

            var FoodCouponMenu = Menus.Where(x => x.Key == MenuItemKey.FoodCouponReport).FirstOrDefault();
            if (FoodCouponMenu != null)
            {
                FoodCouponMenu.Enabled = Info.FoodCoupon;
                FoodCouponMenu.Hide = IsVisitor;
            }
        }

        /// <summary>
        /// Every title except Main starts empty and is filled in by `ApplyLanguage`; the list is
        /// flat and sets no `SubMenus`. The top-level feature entries use `MasterBehavior.Popover`.
        /// </summary>
        private void CreateMenuTree()
        {
            Menus = new List<MenuItem>()
            {
                new MenuItem("EVRALIX Portal", MenuItemKey.Main),
                new MenuItem("", MenuItemKey.Clocking, MasterBehavior.Popover) { Icon = FontAwesomeIcons.Clock },
                new MenuItem("", MenuItemKey.Leaves, MasterBehavior.Popover) { Icon = FontAwesomeIcons.ChartBar },
                new MenuItem("", MenuItemKey.LeaveRequest) { Icon = FontAwesomeIcons.Calendar },
                new MenuItem("", MenuItemKey.LeaveBalance) { Icon = FontAwesomeIcons.Calendar },
                new MenuItem("", MenuItemKey.LeaveHistory) { Icon = FontAwesomeIcons.Calendar },
                new MenuItem("", MenuItemKey.PublicHolidays) { Icon = FontAwesomeIcons.Calendar },
                new MenuItem("", MenuItemKey.Loans, MasterBehavior.Popover) { Icon = FontAwesomeIcons.HandHoldingUsd },
                new MenuItem("", MenuItemKey.ProposeLoan) { Icon = FontAwesomeIcons.HandHoldingUsd },
                new MenuItem("", MenuItemKey.LoanHistory) { Icon = FontAwesomeIcons.HandHoldingUsd },
                new MenuItem("", MenuItemKey.SocialInsurance, MasterBehavior.Popover) { Icon = FontAwesomeIcons.Umbrella },
                new MenuItem("", MenuItemKey.Payrolls, MasterBehavior.Popover) { Icon = FontAwesomeIcons.DollarSign },
                new MenuItem("", MenuItemKey.Attendances, MasterBehavior.Popover) { Icon = FontAwesomeIcons.Clock },
                new MenuItem("", MenuItemKey.CustomerStatement, MasterBehavior.Popover) { Icon = FontAwesomeIcons.FilePdf },
                new MenuItem("", MenuItemKey.Absences, MasterBehavior.Popover) { Icon = FontAwesomeIcons.UserTimes },
                new MenuItem("", MenuItemKey.Passport, MasterBehavior.Popover) { Icon = FontAwesomeIcons.IdCard },
                new MenuItem("", MenuItemKey.Contract, MasterBehavior.Popover) { Icon = FontAwesomeIcons.FilePdf },
                new MenuItem("", MenuItemKey.Courses, MasterBehavior.Popover) { Icon = FontAwesomeIcons.ChartBar },
                new MenuItem("", MenuItemKey.Evaluates, MasterBehavior.Popover) { Icon = FontAwesomeIcons.Star },
                new MenuItem("", MenuItemKey.ApprovableEvals) { Icon = FontAwesomeIcons.Star },
                new MenuItem("", MenuItemKey.ApproveEvals) { Icon = FontAwesomeIcons.Star },
                new MenuItem("", MenuItemKey.Profile) { Icon = FontAwesomeIcons.User },
                new MenuItem("", MenuItemKey.Information) { Icon = FontAwesomeIcons.AddressCard },
                new MenuItem("", MenuItemKey.ChangePassword) { Icon = FontAwesomeIcons.Key },
                new MenuItem("", MenuItemKey.FoodCouponReport) { Icon = FontAwesomeIcons.UtensilSpoon },
                new MenuItem("", MenuItemKey.OpenSpace) { Icon = FontAwesomeIcons.Bullseye },
                new MenuItem("", MenuItemKey.AssetCustody) { Icon = FontAwesomeIcons.Laptop },
                new MenuItem("", MenuItemKey.ResetPassword){ Icon = FontAwesomeIcons.Key },
            };

            // Depends on the `Main` entry staying first in the list above.
            RootMenu = Menus[0];
        }

        private void UpdateMenuStates()
        {
            var ClockingMenu = Menus.Where(x => x.Key == MenuItemKey.Clocking).FirstOrDefault();
            // Clocking is the only entry passed with the extra `true` argument.
            MenuTree.SetMenuTree(ClockingMenu, true);

            var LeavesMenu = Menus.Where(x => x.Key == MenuItemKey.Leaves).FirstOrDefault();
            // For Leaves, Loans and Evaluates, a `true` result from the first call makes the same
            // parent pass through `SetMenuTree` a second time.
            bool LeaveChildHide = MenuTree.SetMenuTree(LeavesMenu);
            if (LeaveChildHide)
            {
                LeavesMenu.Hide = LeavesMenu.Hide;
                MenuTree.SetMenuTree(LeavesMenu);
            }

            var LoansMenu = Menus.Where(x => x.Key == MenuItemKey.Loans).FirstOrDefault();
            bool LoanChildHide = MenuTree.SetMenuTree(LoansMenu);
            if (LoanChildHide)
            {
                LoansMenu.Hide = LoansMenu.Hide;
                MenuTree.SetMenuTree(LoansMenu);
            }

            var SocialInsuranceMenu = Menus.Where(x => x.Key == MenuItemKey.SocialInsurance).FirstOrDefault();
            MenuTree.SetMenuTree(SocialInsuranceMenu);

            var PayrollsMenu = Menus.Where(x => x.Key == MenuItemKey.Payrolls).FirstOrDefault();
            MenuTree.SetMenuTree(PayrollsMenu);

            var AttendancesMenu = Menus.Where(x => x.Key == MenuItemKey.Attendances).FirstOrDefault();
            MenuTree.SetMenuTree(AttendancesMenu);

            var CustomerStatementMenu = Menus.Where(x => x.Key == MenuItemKey.CustomerStatement).FirstOrDefault();
            MenuTree.SetMenuTree(CustomerStatementMenu);

            var AbsencesMenu = Menus.Where(x => x.Key == MenuItemKey.Absences).FirstOrDefault();
            MenuTree.SetMenuTree(AbsencesMenu);

            var PassportMenu = Menus.Where(x => x.Key == MenuItemKey.Passport).FirstOrDefault();
            MenuTree.SetMenuTree(PassportMenu);

            var ContractsMenu = Menus.Where(x => x.Key == MenuItemKey.Contract).FirstOrDefault();
            MenuTree.SetMenuTree(ContractsMenu);

            var CoursesMenu = Menus.Where(x => x.Key == MenuItemKey.Courses).FirstOrDefault();
            MenuTree.SetMenuTree(CoursesMenu);

            var EvaluatesMenu = Menus.Where(x => x.Key == MenuItemKey.Evaluates).FirstOrDefault();
            bool EvaluatesChildHide = MenuTree.SetMenuTree(EvaluatesMenu);
            if (EvaluatesChildHide)
            {
                EvaluatesMenu.Hide = EvaluatesMenu.Hide;
                MenuTree.SetMenuTree(EvaluatesMenu);
            }

            var ApprovableEvalsMenu = Menus.Where(x => x.Key == MenuItemKey.ApprovableEvals).FirstOrDefault();
            MenuTree.SetMenuTree(ApprovableEvalsMenu);

            var ApprovedEvalsMenu = Menus.Where(x => x.Key == MenuItemKey.ApproveEvals).FirstOrDefault();
            MenuTree.SetMenuTree(ApprovedEvalsMenu);

            var InformationMenu = Menus.Where(x => x.Key == MenuItemKey.Information).FirstOrDefault();
            MenuTree.SetMenuTree(InformationMenu);

            var ChangePasswordMenu = Menus.Where(x => x.Key == MenuItemKey.ChangePassword).FirstOrDefault();
            MenuTree.SetMenuTree(ChangePasswordMenu);

            var FoodCouponMenu = Menus.Where(x => x.Key == MenuItemKey.FoodCouponReport).FirstOrDefault();
            MenuTree.SetMenuTree(FoodCouponMenu);

            var OpenSpaceMenu = Menus.Where(x => x.Key == MenuItemKey.OpenSpace).FirstOrDefault();
            MenuTree.SetMenuTree(OpenSpaceMenu);

            var AssetCustody = Menus.Where(x => x.Key == MenuItemKey.AssetCustody).FirstOrDefault();
            MenuTree.SetMenuTree(AssetCustody);
        }

        public void GoToMenu(MenuItemKey Key)
        {
            if (DependencyService.Get<INetworkService>().IsConnected)
            {
                // `First()` throws when no entry has the key, and nothing here catches it; the
                // other lookups in this class use `FirstOrDefault()` with null checks.
                var Menu = Menus.Where(x => x.Key == Key).First();
                // The returned task is not awaited, so the pane closes before the page has opened.
                OpenPage(Menu);
                MainMasterDetail.IsPresented = false;
            }
            else
            {
                RevertMenu();
            }
        }

        /// <summary>
        /// The sender is expected to be a `Button` whose `BindingContext` is a `MenuItem`. Any
        /// other sender, or any failure, ends in the empty catch and nothing opens.
        /// </summary>
        private void OpenSubMenus(object sender, EventArgs e)
        {
            try
            {
                if (DependencyService.Get<INetworkService>().IsConnected)
                {
                    var menu = (sender as Button).BindingContext as MenuItem;
                    OpenPage(menu);

                    MainMasterDetail.IsPresented = false;
                }
                else
                {
                    RevertMenu();
                }
            }
            catch (Exception)
            {
            }
        }

        #region Animations
        /// <summary>
        /// Expects the sender's content to be a `StackLayout` whose child 0 is the arrow button and
        /// whose child 2 is a `Grid`; that grid's child 2 is a `ContentView` holding the label. A
        /// rotation of exactly 0 counts as collapsed: over 250 ms the arrow turns 0→90 and the
        /// label slides 0→45, and the reverse happens otherwise. A tap mid-animation sees a
        /// rotation between 0 and 90 and takes the collapse branch.
        /// </summary>
        async void OpenAnimateMenu(object sender, EventArgs e)
        {
            var arrowDown = "\uf078";
            var arrowUp = "\uf077";

            ContentView ClickedSubMenu = (ContentView)sender;
            var rotation = ClickedSubMenu.Content as StackLayout;
            var MenuButton = (rotation.Children[0] as Button);
            Label LabelMenu = ((rotation.Children[2] as Grid).Children[2] as ContentView).Content as Label;
            if (MenuButton.Rotation == 0)
            {
                Animation menuRotationAnimation = new Animation(v => MenuButton.Rotation = v, 0, 90);
                menuRotationAnimation.Commit(this, "menuRotationAnimation", length: 250);
                Animation menuTranslationAnimation = new Animation(v => LabelMenu.TranslationX = v, 0, 45);
                menuTranslationAnimation.Commit(this, "menuTranslationAnimation", length: 250);
                MenuButton.Text = arrowDown;
            }
            else
            {
                Animation menuRotationAnimation = new Animation(v => MenuButton.Rotation = v, 90, 0);
                menuRotationAnimation.Commit(this, "menuRotationAnimation", length: 250);
                Animation menuTranslationAnimation = new Animation(v => LabelMenu.TranslationX = v, 45, 0);
                menuTranslationAnimation.Commit(this, "menuTranslationAnimation", length: 250);
                MenuButton.Text = arrowUp;
            }
        }

        /// <summary>
        /// The grid that holds the sender's parent stack grows from 0 to 40 per child of that
        /// stack. For example, 3 children animate the height 0→120. Any height other than exactly
        /// 0, including one caught mid-animation, collapses the grid back to 0.
        /// </summary>
        async void OpenAnimateSubMenu(object sender, EventArgs e)
        {
            ContentView ClickedSubMenu = (ContentView)sender;
            var sMenu = ((ContentView)sender).Content as Label;
            var rotationingStack = ClickedSubMenu.Parent as StackLayout;
            var expandingStack = ClickedSubMenu.Parent.Parent as Grid;

            //Menu Expanding & Collapsing Animation
            if (expandingStack.HeightRequest == 0)
            {
                Animation menuExpandAnimation = new Animation(v => expandingStack.HeightRequest = v, 0, 40 * rotationingStack.Children.Count);
                menuExpandAnimation.Commit(this, "MenuExpandAnimation", easing: Easing.SinInOut);
            }
            else
            {
                Animation menuExpandAnimation = new Animation(v => expandingStack.HeightRequest = v, 40 * rotationingStack.Children.Count, 0);
                menuExpandAnimation.Commit(this, "MenuExpandAnimation", easing: Easing.SinInOut);
            }
        }
        #endregion

        /// <summary>
        /// Also runs after `GoHome` opens the root page, so the menu titles are refreshed after
        /// navigating home.
        /// </summary>
        public void ApplyMultiLanguage()
        {
            MenuPageTitle.Text = LanguageService.GetString("ZalbeVex");
            ApplyLanguage(Menus);
        }

        /// <summary>
        /// Every key created by `CreateMenuTree` has a case, and keys without one keep their title.
        /// Some resource keys differ from the enum names, for example LeaveBalance uses "Balance"
        /// and Payrolls uses "Payroll". The recursion covers any `SubMenus` attached to entries.
        /// </summary>
        void ApplyLanguage(IList<MenuItem> Menu)
        {
            foreach (var item in Menu)
            {
                switch (item.Key)
                {
                    case MenuItemKey.Main: item.Title = LanguageService.GetString("ZalbeVex"); break;
                    case MenuItemKey.Clocking: item.Title = LanguageService.GetString("Clocking"); break;
                    case MenuItemKey.Leaves: item.Title = LanguageService.GetString("Leaves"); break;
                    case MenuItemKey.LeaveRequest: item.Title = LanguageService.GetString("LeaveRequest"); break;
                    case MenuItemKey.LeaveBalance: item.Title = LanguageService.GetString("Balance"); break;
                    case MenuItemKey.LeaveHistory: item.Title = LanguageService.GetString("LeaveHistory"); break;
                    case MenuItemKey.OpenSpace: item.Title = LanguageService.GetString("OpenSpace"); break;


                    case MenuItemKey.PublicHolidays: item.Title = LanguageService.GetString("PublicHolidays"); break;
                    case MenuItemKey.Loans: item.Title = LanguageService.GetString("Loans"); break;
                    case MenuItemKey.ProposeLoan: item.Title = LanguageService.GetString("ProposeLoan"); break;
                    case MenuItemKey.LoanHistory: item.Title = LanguageService.GetString("LoanHistory"); break;
                    case MenuItemKey.SocialInsurance: item.Title = LanguageService.GetString("SocialInsurance"); break;
                    case MenuItemKey.Payrolls: item.Title = LanguageService.GetString("Payroll"); break;
                    case MenuItemKey.Attendances: item.Title = LanguageService.GetString("Attendances"); break;
                    case MenuItemKey.CustomerStatement: item.Title = LanguageService.GetString("CustomerStatement"); break;
                    case MenuItemKey.Absences: item.Title = LanguageService.GetString("Absences"); break;
                    case MenuItemKey.Passport: item.Title = LanguageService.GetString("Passport"); break;
                    case MenuItemKey.Contract: item.Title = LanguageService.GetString("Contract"); break;
                    case MenuItemKey.Courses: item.Title = LanguageService.GetString("Courses"); break;
                    case MenuItemKey.Evaluates: item.Title = LanguageService.GetString("Evaluates"); break;
                    case MenuItemKey.ApprovableEvals: item.Title = LanguageService.GetString("ApprovableEvals"); break;
                    case MenuItemKey.ApproveEvals: item.Title = LanguageService.GetString("ApproveEvals"); break;
                    case MenuItemKey.Profile: item.Title = LanguageService.GetString("Profile"); break;
                    case MenuItemKey.Information: item.Title = LanguageService.GetString("Information"); break;
                    case MenuItemKey.ChangePassword: item.Title = LanguageService.GetString("ChangePassword"); break;
                    case MenuItemKey.FoodCouponReport: item.Title = LanguageService.GetString("FoodCouponReport"); break;
                    case MenuItemKey.AssetCustody: item.Title = LanguageService.GetString("AssetCustody"); break;
                    case MenuItemKey.ResetPassword: item.Title = LanguageService.GetString("ResetPassword"); break;
                }

                if (item.SubMenus != null)
                    ApplyLanguage(item.SubMenus);
            }
        }

        /// <summary>
        /// Reads the current info and preferences from the view model and passes them to the
        /// overload below.
        /// </summary>
        public void UpdateUserData()
        {
            var Info = _viewModel.GetItem<InfoViewModel>();
            var Prefs = _viewModel.GetItem<PrefsViewModel>();

            UpdateUserData(Info, Prefs);
        }
        /// <summary>
        /// Re-applies the visitor and feature rules for `Prefs.Type` before refreshing the header.
        /// The ID and group lines are built as the localized caption, ": " and the value, for
        /// example the "EmployeeID" caption followed by ": 1024".
        /// </summary>
        public void UpdateUserData(InfoViewModel Info, PrefsViewModel Prefs)
        {
            UpdateMenus(Prefs.Type);

            DataImage.Source = string.IsNullOrEmpty(Info.UserImage) ? "avatar.png" : Info.UserImage;
            DataFullName.Text = Info.FullName;
            DataEmployeeId.Text = $"{LanguageService.GetString("EmployeeID")}: {Info.EmployeeNumber}";
            DataGroup.Text = $"{LanguageService.GetString("PaymentGrouping")}: {Info.EmployeeGrouping}";
        }
    }

}
