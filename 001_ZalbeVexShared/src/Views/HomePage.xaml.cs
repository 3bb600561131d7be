/*
 * Builds a dashboard when the page appears. It loads status codes, leave counts, this month's
 * attendance ratio, a donut chart of pending approvals for managers, a countdown to the current or
 * next shift for shift workers, and this month's birthdays at the user's location. The view model
 * is bound only once all of that has loaded. The tap handlers run between MarkPageBusy and
 * MarkPageFree. They either push a page onto the Detail navigation of the current MainPage, or
 * replace Application.Current.MainPage with a new MainPage wrapping the target. The vm field is
 * shared between OnAppearing and OnPendingApprovalsTapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microcharts;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views.Coupons;

using Portal.Gateways.Users.Core.Models;
using CouponViewModel = ZalbeVex.Shared.ViewModels.CouponViewModel;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : BasePage
    {

        private HomePageHelper helper;
        /// <summary>
        /// Filled in by OnAppearing and assigned to BindingContext at its end.
        /// OnPendingApprovalsTapped reads its pending counts, so those are whatever the last
        /// manager load stored.
        /// </summary>
        private HomePageViewModel vm;
        private IRegisterManager _registerManager;
        private ICodesManager _codesManager;
        private IEmployeesManager _employeesManager;

        public HomePage()
        {
            InitializeComponent ();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            helper = new HomePageHelper();
            vm = new HomePageViewModel();

            // Clearing SelectedItem after a tap leaves no row selected, so the same birthday can
            // be tapped again.
            BirthdayItemsListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;


                var birthday = (ListView)sender;
                birthday.SelectedItem = null;
            };
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Drops the cached copy of the profile image from every cache type on each appearance,
            // so the next load fetches it again.
            await FFImageLoading.Forms.CachedImage.InvalidateCache(App.ProfileImage, FFImageLoading.Cache.CacheType.All,true);

            // The whole load, including setting BindingContext, runs only when MarkPageBusy
            // returns true.
            if (MarkPageBusy())
            {
                // Codes from every category are fetched once and reused below for leave status,
                // country and profile image lookups.
                var allCategories = await _codesManager.GetAllCategories();
                var codes = await _codesManager.GetByCategories(allCategories.Select(p => p.Name).ToList(), true);
                // FirstOrDefault yields the id type's default when no code has this Title. The
                // counts below then match leaves whose Approved field holds that default.
                var pendingCodeId = codes.Where(c => c.Title == "Pending").Select(s => s.CodeId).FirstOrDefault();
                var approvedCodeId = codes.Where(c => c.Title == "Approved").Select(s => s.CodeId).FirstOrDefault();
                var leaves = await _registerManager.GetLeaveById(App.UserId);
                vm.LeaveRequestsApproved = leaves.Where(l => l.Approved == approvedCodeId).Count();
                vm.LeaveRequestsPending = leaves.Where(l => l.Approved == pendingCodeId).Count();
                var entries = new List<Microcharts.Entry>();
                var shifts = new List<Portal.Microservices.Register.Core.Models.Shift>();
                // The attendance month comes from DateTime.Now, while the working-day count below
                // uses App.CurrentDateTime.
                var attendance = (await _registerManager.GetAttendanceById(App.UserId)).Where(x => x.Date.Month == DateTime.Now.Month && x.Date.Year == DateTime.Now.Year).ToList();
                var present = attendance.Where(a => a.Present == true).Count();
                var days = 0;
                var count = 0;
                // Outside shifts, working days are the days in the month minus weekends and local
                // holidays. Example: a 30-day month with 8 weekend days and 1 holiday in
                // App.GeoLocation gives 30 - 9 = 21.
                if(!App.InShift)
                {
                    days = DateTime.DaysInMonth(App.CurrentDateTime.Year, App.CurrentDateTime.Month);
                    var date = App.CurrentDateTime;
                    // The last day of the month, so daysInCurrentMonth equals the DaysInMonth
                    // value already held in days.
                    var d = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                    int daysInCurrentMonth = d.Day;
                    var currentDate = App.CurrentDateTime;
 
                    for (int i = 0; i < daysInCurrentMonth; i++)
                    {
                        DateTime currentLoopDate = new DateTime(currentDate.Year, currentDate.Month, i + 1);
                        if (currentLoopDate.DayOfWeek == DayOfWeek.Sunday || currentLoopDate.DayOfWeek == DayOfWeek.Saturday)
                        {
                            count++;
                        }

                    }

                    // Only holidays dated in the current month and year are counted.
                    var holiday = (await _registerManager.GetAllHoliday(App.GeoLocation, App.GeoLocation)).Where(x => x.Date.Month == App.CurrentDateTime.Month && x.Date.Year == App.CurrentDateTime.Year).Count();
                    count += holiday;
                    days -= count;
                }
                else
                {
                    // The fetched shifts are also kept for the countdown section, which runs only
                    // in this same InShift case.
                    shifts = await _registerManager.GetShiftById(App.UserId);
                    days = shifts.Where(x => x.Date.Month == App.CurrentDateTime.Month && x.Date.Year == App.CurrentDateTime.Year).Count();
                    // A month with no shifts is treated as 20 days, so the ratio below never
                    // divides by zero in this branch.
                    days = days == 0 ? 20 : days;
                }
                // Example: 15 present days of 21 gives 0.714, shown as "71% Attendance In"
                // followed by the abbreviated month and the year.
                var progress = (double)present / (double)days;
                AttendanceRing.AnimatedProgress = (double)progress;
                AttendanceText.Text = Math.Round(progress * 100d) + "% Attendance In "+ App.CurrentDateTime.ToString("MMM, yyyy");

                // Only managers fetch pending approvals. The four counts go onto vm and become the
                // slices of the donut chart.
                if (App.IsManager)
                {
                    var list = await _registerManager.GetPendingApprovals(App.UserId);
                    vm.PendingLeaves = list.LeaveRequests;
                    vm.PendingCompOffs = list.CompOffRequests;
                    vm.PendingShiftSwaps = list.ShiftSwapRequests;
                    vm.PendingTimeSheets = list.TimeSheetsRequests;

                    entries = new List<Microcharts.Entry>{
                            new Microcharts.Entry((float)vm.PendingLeaves){
                                Color = SKColor.Parse("#0095DA"),
                                Label = "Leaves",
                                ValueLabel = vm.PendingLeaves.ToString()
                            },
                            new Microcharts.Entry((float)vm.PendingTimeSheets){
                                Color = SKColor.Parse("#858585"),
                                Label = "TimeSheets",
                                ValueLabel = vm.PendingTimeSheets.ToString()
                            },
                            new Microcharts.Entry((float)vm.PendingCompOffs){
                                Color = SKColor.Parse("#FF7A56"),
                                Label = "CompOffs",
                                ValueLabel = vm.PendingCompOffs.ToString()
                            },
                            new Microcharts.Entry((float)vm.PendingShiftSwaps){
                                Color = SKColor.Parse("#22BF89"),
                                Label = "Shift Swaps",
                                ValueLabel = vm.PendingShiftSwaps.ToString()
                            }
                        };
                    ApprovalsChart.Chart = new DonutChart { Entries = entries };
                    // Set after the chart is assigned, so it applies to this new DonutChart
                    // instance.
                    ApprovalsChart.Chart.LabelTextSize = 23;
                }
                if (App.InShift)
                {
                    // Start and end are times of day on the shift's date; an end not after the
                    // start falls on the next day. A shift is current while now lies between them.
                    Func<Portal.Microservices.Register.Core.Models.Shift, DateTime> start = s => s.Date.Date + s.StartTime.TimeOfDay;
                    // Example: a shift dated the 5th from 22:00 to 06:00 runs from the 5th at
                    // 22:00 to the 6th at 06:00.
                    Func<Portal.Microservices.Register.Core.Models.Shift, DateTime> end = s => s.Date.Date + s.EndTime.TimeOfDay + (s.EndTime.TimeOfDay <= s.StartTime.TimeOfDay ? TimeSpan.FromDays(1) : TimeSpan.Zero);
                    var nextShift = shifts.Where(s => start(s) <= App.CurrentDateTime && App.CurrentDateTime < end(s)).FirstOrDefault();
                    var show = false;

                    // While a shift is in progress, the countdown targets its end; otherwise it
                    // targets the earliest upcoming start.
                    if(nextShift != null)
                    {
                        NextShiftStack.IsVisible = true;
                        ShiftLabel.Text = "Your Shift Ends By";
                        vm.NextShift = end(nextShift);
                        show = true;
                    }
                    else
                    {
                        // Upcoming shifts are those starting after now, the earliest first.
                        var next = shifts.Where(s => start(s) > App.CurrentDateTime).OrderBy(start).ToList();
                        if(next.Count > 0)
                        {
                            NextShiftStack.IsVisible = true;
                            ShiftLabel.Text = "Your Next Shift Starts By";
                            vm.NextShift = next.Select(start).FirstOrDefault();
                            show = true;
                        }
                    }
                    if (show)
                    {
                        // Ticks every second and recomputes the difference from
                        // App.CurrentDateTime. Returning false stops the timer and true keeps it
                        // running. The stop test reads only the Seconds component of the
                        // difference. Each appearance that reaches this point starts its own
                        // timer.
                        Device.StartTimer(new TimeSpan(0, 0, 1), () =>
                        {
                            var diff = vm.NextShift.Subtract(App.CurrentDateTime);

                            if (diff.Seconds < 0)
                            {
                                return false;
                            }
                            // The label update is posted to the main thread.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                NextShiftTimeLabel.Text = $"{diff.Days}d {diff.Hours}h {diff.Minutes}m {diff.Seconds}s";

                            });
                            return true;
                        });
                    }
                    else
                        NoShiftStack.IsVisible = true;
                }


                // Employees are first filtered by the DateTime.Now month. The next step filters
                // again by the App.CurrentDateTime month, the user's location and active status,
                // ordered by day of birth.
                var employees = (await _employeesManager.GetAllEmployees()).Where(u => u.DateOfBirth.Month == DateTime.Now.Month).OrderBy(x => x.DateOfBirth.Day).ToList();
                // The location id is the Country code whose Title equals App.GeoLocation. The
                // default id is used when none matches.
                var locationId = codes.Where(c => c.Category == "Country" && c.Title == App.GeoLocation).Select(s => s.CodeId).FirstOrDefault();
                var users = employees.Where(a => a.DateOfBirth.Month == App.CurrentDateTime.Month && a.EmployeesOrganization.CurrentWorkingLocation == locationId && a.EmployeesOrganization.Active).OrderBy(o => o.DateOfBirth.Day).ToList();
                var birthdays = new List<Birthday>();
                // Takes the first code in the ProfileImage category. Each user's media is matched
                // against it to find their picture URL.
                var profileImageCodeId = codes.Where(c => c.Category == "ProfileImage").Select(s => s.CodeId).FirstOrDefault();
                var src = "";
                foreach (var user in users)
                {
                    var birthday = new Birthday();
                    birthday.Date = user.DateOfBirth;
                    birthday.Name = user.FirstName + " " + user.LastName;
                    src =  user.EmployeesMedia.Where(x => x.TypeCodeId == profileImageCodeId).Select(m => m.Url).FirstOrDefault();
                    // A null or empty URL falls back to a bundled placeholder, chosen from
                    // App.Gender.
                    birthday.ProfileImage = src == null || src == "" ? App.Gender == "Male" ? "img_Male.jpg" : "img_FeMale.jpg" : src;
                    birthdays.Add(birthday);
                }

                vm.Birthdays = birthdays;
                BirthdayItemsListView.ItemsSource = vm.Birthdays;
                // Each row gets 100 units of height, so 3 birthdays request 300.
                BirthdayItemsListView.HeightRequest =  vm.Birthdays.Count * 100;
                if(vm.Birthdays.Count > 0)
                {
                    BirthdayItemsListView.IsVisible = true;
                }
                else
                {
                    BirthdayItemsListView.IsVisible = false;
                }

                MarkPageFree();
                // Binding happens only after MarkPageFree, so bindings first see the fully loaded
                // values.
                BindingContext = vm;
            }
        }

        /// <summary>
        /// Pushing onto the Detail navigation keeps this page on the stack to return to. This needs
        /// Application.Current.MainPage to be a MainPage, or the cast throws.
        /// </summary>
        async void OnLeaveRequestsTapped(object sender, EventArgs e)
        {
            MarkPageBusy();
            var leaveRequests = await helper.GetLeaveRequestsAsync();

            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new LeaveDetailsPage(leaveRequests));

            MarkPageFree();
        }

        async void OnPendingApprovalsTapped(object sender, EventArgs e)
        {
            MarkPageBusy();
            // This local vm hides the field. The counts come from this.vm, as stored by the last
            // OnAppearing for a manager; otherwise they keep their initial values.
            var vm = new ApprovalsViewModel();
            vm.PendingLeaves = this.vm.PendingLeaves;
            vm.PendingCompOffs = this.vm.PendingCompOffs;
            vm.PendingShiftSwaps = this.vm.PendingShiftSwaps;
            vm.PendingTimeSheets = this.vm.PendingTimeSheets;
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new Approvals(vm));
            MarkPageFree();
        }

        /// <summary>
        /// Replaces the application's root page with a new MainPage, rather than pushing onto the
        /// current navigation stack.
        /// </summary>
        async void Register_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            RegisterPageViewModel vm = await helper.GetRegisterAsync();

            Application.Current.MainPage = new MainPage(new RegisterPage(vm));
            MarkPageFree();
        }

        /// <summary>
        /// Same root replacement as Register_Clicked, using the LMS view model from the helper.
        /// </summary>
        async void LMS_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            RegisterPageViewModel vm = await helper.GetLmsAsync();

            Application.Current.MainPage = new MainPage(new LeaveManagement(vm));
            MarkPageFree();
        }

        /// <summary>
        /// Requests page 1 with a page size of 10 and an empty filter. The results are copied into
        /// an ObservableCollection for the list.
        /// </summary>
        async void OnShiftTapped(object sender, EventArgs e)
        {
            MarkPageBusy();
            var model = new FiltersModel();
            var vm = new RegisterPageViewModel();
            var what = await _registerManager.Shift(model, 1, 10, App.UserId);
            vm.Shifts = new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Register.Core.Models.Shift>();
            what.Shifts.ToList().ForEach(a =>
            {
                vm.Shifts.Add(a);
            });
            // HasNext mirrors the page's HasNextPage, and PageNumber records that page 1 is
            // loaded.
            if (what.Shifts.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }
            vm.PageNumber = 1;
            // Codes returned with the shift page are passed on to ShiftPage.
            vm.Codes = what.Codes;
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new ShiftPage(vm));

            MarkPageFree();
        }

        async void Coupon_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            // Coupons are loaded through the helper before the root is replaced with the coupon
            // page.
            CouponViewModel cvm = await helper.GetCouponsAsync();

            Application.Current.MainPage = new MainPage(new FoodCoupon(cvm));
            MarkPageFree();
        }

        public async void Approvals_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            // Unlike OnPendingApprovalsTapped, this loads approvals fresh through the helper and
            // replaces the root page instead of pushing.
            ApprovalsViewModel vm = await helper.GetApprovalsAsync();

            Application.Current.MainPage = new MainPage(new Approvals(vm));
            MarkPageFree();
        }

        async void MyTeam_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            // Team data is loaded through the helper, then the root is replaced with the team
            // page.
            MyTeamViewModel vm = await helper.GetMyTeamAsync();

            Application.Current.MainPage = new MainPage(new MyTeam(vm));

            MarkPageFree();
        }

        async void MyProfile_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            // Nothing is awaited here, so the busy and free calls run back to back around the root
            // replacement.
            Application.Current.MainPage = new MainPage(new MyProfile());
            MarkPageFree();
        }

        async void OnAttendanceTapped(object sender, EventArgs e)
        {
            MarkPageBusy();
            var model = new FiltersModel();
            var vm = new RegisterPageViewModel();
            // Mirrors OnShiftTapped: page 1 of 10 with an empty filter. HasNext comes from the
            // list's HasNextPage, and no codes are passed on.
            var what = await _registerManager.Attendance(model, 1, 10, App.UserId);
            vm.Attendances = new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Register.Core.Models.Attendance>();
            what.attendanceList.ToList().ForEach(a =>
            {
                vm.Attendances.Add(a);
            });
            if (what.attendanceList.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }
            vm.PageNumber = 1;

            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new AttendancePage(vm));
            MarkPageFree();
        }
    }
}
