/*
 * Code-behind for a leave-management page that turns taps into server lookups and then opens a
 * detail page for the results. The parameterless constructor connects the holiday-calendar button,
 * while the overload that takes a view model only sets the binding context. The dashboard tap
 * handler first loads code lists and maps the tap's parameter to a leave-type code. It then
 * fetches the first page of records, copies them into a DashboardDetailViewModel and pushes a page
 * onto the Detail navigation stack of the app's MainPage. Each handler calls MarkPageBusy before
 * its awaits and MarkPageFree after them.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Portal.Shared.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeaveManagement : BasePage
    {
        /// <summary>
        /// Both managers are resolved from the service locator when the page is built, and all the
        /// handlers share them.
        /// </summary>
        IRegisterManager _registerManager = ServiceLocator.Resolve<IRegisterManager>();
        ICodesManager _codesManager = ServiceLocator.Resolve<ICodesManager>();

        public LeaveManagement()
        {
            InitializeComponent();
            // Only this constructor attaches the click handler, so a page built with the
            // view-model overload gets no holiday-calendar action from this code.
            HolidayCalendar.Clicked += async (sender, e) =>
            {
                MarkPageBusy();
                // Holiday dates are requested for the current user, the year of
                // App.CurrentDateTime and App.GeoLocation.
                var vm = new LMS.HolidayCalendar(await _registerManager.GetHolidayDates(App.UserId, App.CurrentDateTime.Year, App.GeoLocation));
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(vm);
                MarkPageFree();

            };
        }

        public LeaveManagement(RegisterPageViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }

        async void OnDashboarDetailsTapped(object sender, EventArgs e)
        {
            MarkPageBusy();
            List<string> categoryNames = new List<string>() { "Leave Type", "ApprovalStatus" };
            List<Code> codes = await _codesManager.GetByCategories(categoryNames, true);
            // Code titles must match exactly, and the first matching code is taken.
            Guid earnedLeave = codes.Where(c => c.Title == "Earned Leave").Select(s => s.CodeId).FirstOrDefault();
            Guid onDuty = codes.Where(c => c.Title == "On Duty").Select(s => s.CodeId).FirstOrDefault();
            Guid wfh = codes.Where(c => c.Title == "Work From Home").Select(s => s.CodeId).FirstOrDefault();
            Guid compOff = codes.Where(c => c.Title == "Compensatory Off").Select(s => s.CodeId).FirstOrDefault();
            Guid lop = codes.Where(c => c.Title == "Loss Of Pay").Select(s => s.CodeId).FirstOrDefault();
            var filter = new Portal.Gateways.Users.Core.Models.FiltersModel();
            // The gesture's parameter is the short key set in markup, and the cast assumes the
            // event arguments are TappedEventArgs.
            var leaveType = ((TappedEventArgs)e).Parameter.ToString();
            Guid filterBy = new Guid();
            // The short key picks the code to filter on; for example "WFH" selects the Work From
            // Home id, and "ADJ" reuses the Loss Of Pay id.
            if (leaveType == "EL")
                filterBy = earnedLeave;
            else if (leaveType == "WFH")
                filterBy = wfh;
            else if (leaveType == "OD")
                filterBy = onDuty;
            else if (leaveType == "CompOff")
                filterBy = compOff;
            else if (leaveType == "LOP")
                filterBy = lop;
            else if (leaveType == "ADJ")
                filterBy = lop;
            var vm = new DashboardDetailViewModel();
            vm.LeaveType = leaveType;
            var result = new Portal.Gateways.Users.Core.Models.LeaveViewModel();
            // The check compares against "Adjustments", not "ADJ", so every key, "ADJ" included,
            // reaches DashboardDetails.
            if (leaveType != "Adjustments")
            {
                // The first page is requested with 20 items for "EL" and 10 for the other types.
                result = await _registerManager.DashboardDetails(filter, 1,
                   (leaveType == "EL" ? 20 : 10), App.UserId, filterBy, false);
                vm.Codes = result.Codes;
            }
            if (leaveType == "EL")
            {
                vm.Title = "Earned Leave";
                vm.IsEarnedLeave = true;
                vm.EarnedLeaves = new ObservableCollection<Portal.Microservices.Register.Core.Models.EarnedLeave>();
                // Items are copied into an ObservableCollection, and HasNextPage sets HasNext so
                // the detail page knows whether more pages exist.
                result.EarnedLeaves.ToList().ForEach(a => vm.EarnedLeaves.Add(a));
                if (result.EarnedLeaves.HasNextPage)
                    vm.HasNext = true;
                else
                    vm.HasNext = false;
            }

            else if (leaveType == "WFH" || leaveType == "OD" || leaveType == "LOP")
            {
                vm.Title = leaveType == "WFH" ? "Work From Home" : leaveType == "OD" ? "On Duty" : "Loss Of Pay";
                vm.Leaves = new ObservableCollection<Portal.Microservices.Register.Core.Models.Leaves>();
                result.Leaves.ToList().ForEach(a => vm.Leaves.Add(a));
                if (result.Leaves.HasNextPage)
                    vm.HasNext = true;
                else
                    vm.HasNext = false;
                vm.IsLeaveType = true;

            }
            else if (leaveType == "CompOff")
            {
                vm.Title = "Compensatory Off";
                vm.CompOffs = new ObservableCollection<Portal.Microservices.Register.Core.Models.CompOff>();
                result.CompOffs.ToList().ForEach(a => vm.CompOffs.Add(a));
                if (result.CompOffs.HasNextPage)
                    vm.HasNext = true;
                else
                    vm.HasNext = false;
            }
            else if (leaveType == "ADJ")
            {
                vm.Title = "Adjustments";
                vm.IsAdjustments = true;
                // Adjustments are fetched separately as page 1 with 20 items, and their Codes
                // replace any set earlier from DashboardDetails.
                var dashboardResult = await _registerManager.Adjustments(filter, App.UserId, 1, 20);
                vm.Adjustments = new ObservableCollection<Portal.Microservices.Register.Core.Models.Adjustment>();
                dashboardResult.Adjustments.ToList().ForEach(a => vm.Adjustments.Add(a));
                if (dashboardResult.Adjustments.HasNextPage)
                    vm.HasNext = true;
                else
                    vm.HasNext = false;
                vm.Codes = dashboardResult.Codes;
            }
            // This line overrides the earlier branches, setting IsLeaveType to true for every key
            // except "CompOff", so "EL" and "ADJ" also get true.
            vm.IsLeaveType = leaveType != "CompOff";
            vm.PageNumber = 1;
            // "EL" and "ADJ" open EarnedLeavePage, and all other keys open LeaveDetailsPage.
            if (vm.LeaveType == "EL" || leaveType == "ADJ")
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new EarnedLeavePage(vm));
            else
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new LeaveDetailsPage(vm));
            // If any awaited call throws, this line is not reached and the page stays marked busy.
            MarkPageFree();
        }

        public async void OnPendingLeaveTapped(object sender, EventArgs e)
        {
            MarkPageBusy();
            var _helper = new HomePageHelper();
            // Pending leave requests come from HomePageHelper and are shown through the
            // LeaveDetailsPage constructor that takes that list.
            var pendingLeaves = await _helper.GetLeaveRequestsAsync();
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new LeaveDetailsPage(pendingLeaves));
            MarkPageFree();
        }
    }
}
