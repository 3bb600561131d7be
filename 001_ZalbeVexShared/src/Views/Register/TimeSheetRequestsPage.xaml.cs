/*
 * Shows a paged list of timesheets that the current user can approve, with one row per timesheet,
 * and lets the user open a row or approve them all at once. The constructor receives the first
 * page already fetched, and OnAppearing turns it into rows through BuildData. Later pages come
 * from GetData when the last row scrolls into view, and applying or clearing the filter starts
 * over from page 1. BuildData joins each timesheet with the employee and code lists returned
 * alongside it to fill in names, status, project, image and month. The vm field holds the rows,
 * the page number and the next and previous flags shared by these paths.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.ViewModels.Register;
using Microcharts;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Domain.PagedList;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TimeSheetExtension = ZalbeVex.Shared.ViewModels.Register.TimeSheetExtension;

namespace ZalbeVex.Shared.Views.Register
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSheetRequestsPage : BasePage
    {
        IRegisterManager _registerManager;
        ICodesManager _codesManager;
        /// <summary>
        /// Holds the row collection that serves as the list's items source, the current page number
        /// and the paging flags; the filter actions replace it with a fresh instance.
        /// </summary>
        private TimeSheetDataViewModel vm;
        TimeSheetViewModel TsViewModel;
        /// <summary>
        /// Static, so it is shared by every instance of this page and overwritten by each
        /// constructor that takes a view model.
        /// </summary>
        private static IConfiguration _iConfiguration;


        private static IConfigurationSection _msSettings;
        private bool IsApproval;

        public TimeSheetRequestsPage()
        {
            InitializeComponent();
        }
        public TimeSheetRequestsPage(TimeSheetViewModel tsViewModel)
        {
            InitializeComponent();
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");
            vm = new TimeSheetDataViewModel();
            vm.PageNumber = 1;
            // Only the first page is passed in, so this flag decides whether scrolling may fetch
            // page 2.
            if (tsViewModel.TimeSheets.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }
            TsViewModel = tsViewModel;
            PageType = "TimeSheetApproval";
            DetailsListView.ItemSelected += OnDetailTapped;
            // Infinite scroll: when the row that appears matches the last loaded row by employee
            // name, month, year and project, the next page is requested. Rows are compared by
            // these fields rather than by reference, and IsBusy stops a second fetch while one is
            // still running.
            DetailsListView.ItemAppearing += async (sender, e) =>
            {
                if (IsBusy || vm.TimeSheet.Count == 0)
                {
                    return;
                }
                var currentItem = e.Item as TimeSheetExtension;
                var lastElement = vm.TimeSheet[(vm.TimeSheet.Count) - 1];
                if (currentItem.EmployeeName == lastElement.EmployeeName && currentItem.Month == lastElement.Month && currentItem.Year == lastElement.Year && currentItem.Project == lastElement.Project)
                {
                    await LoadMoreItems();
                }

            };

            HideApplyNow();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await EnableFilter();
            // This runs each time the page appears, including on return from the details page, so
            // the list is built from the first page passed in only when none is loaded yet.
            if (vm.TimeSheet != null)
            {
                BindingContext = vm;
                return;
            }
            var tsExtension = BuildData(TsViewModel, new ObservableCollection<TimeSheetExtension>());
            vm.TimeSheet = tsExtension;
            BindingContext = vm;
            DetailsListView.ItemsSource = tsExtension;

            if (tsExtension.Count > 0)
            {
                // The approve-all button is shown only when the first page has at least one row.
                TSApproveAllBtn.IsVisible = true;
            }


        }
        public override async Task ApplyFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ApplyFilterTapped(sender, args);
            MarkPageBusy();
            // A fresh view model has a null row collection, so GetData creates a new one and, with
            // isLoadMoreItems false, binds the list to it, which drops the rows of the previous
            // search.
            vm = new TimeSheetDataViewModel() { PageNumber = 1 };
            // Set before fetching so the request carries the search flag; ClearFilterTapped does
            // not set it.
            filter.Search = true;
            await GetData(false);
            MarkPageFree();
        }
        public override async Task ClearFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ClearFilterTapped(sender, args);
            MarkPageBusy();
            vm = new TimeSheetDataViewModel() { PageNumber = 1 };
            await GetData(false);
            MarkPageFree();
        }
        /// <summary>
        /// Appends one row per timesheet to the given list and returns that same list, so a caller
        /// can pass the collection already bound to the list. Each row wraps its single timesheet
        /// so the details tap can recover the date, project and employee.
        /// </summary>
        private ObservableCollection<TimeSheetExtension> BuildData(TimeSheetViewModel input, ObservableCollection<TimeSheetExtension> tsExtensionList)
        {
            foreach (var item in input.TimeSheets)
            {
                var extension = new TimeSheetExtension();
                string output = JsonConvert.SerializeObject(item);
                extension.TimeSheetData = new List<Portal.Microservices.Register.Core.Models.TimeSheets>();
                extension.TimeSheetData.Add(item);
                // employee and rManager are dereferenced without a null check, so each timesheet's
                // EmployeeId and ReportingManager must appear in BaseEmployees; a missing approver
                // instead yields an empty name.
                var employee = input.BaseEmployees.Where(e => e.EmployeeId == item.EmployeeId).FirstOrDefault();
                extension.EmployeeName = employee.FirstName + " " + employee.LastName;
                var rManager = input.BaseEmployees.Where(e => e.EmployeeId == item.ReportingManager).FirstOrDefault();
                extension.ReportingManagerName = rManager.FirstName + " " + rManager.LastName;
                var approver = input.BaseEmployees.Where(e => e.EmployeeId == item.ApprovedBy).FirstOrDefault();
                extension.ApproverName = approver != null ? approver.FirstName + " " + approver.LastName : "";
                extension.Status = input.Codes.Where(c => c.CodeId == item.Approved).Select(s => s.Title).FirstOrDefault();
                var profileImageCodeId = input.Codes.Where(c => c.Category == "ProfileImage").Select(s => s.CodeId).FirstOrDefault();
                var profileImageUrl = employee.EmployeesMedia.Where(x => x.TypeCodeId == profileImageCodeId && x.EmployeeId == employee.EmployeeId).Select(m => m.Url).FirstOrDefault();
                // An empty or missing media URL falls back to a bundled image picked by
                // App.Gender.
                extension.ProfileImage = profileImageUrl == null || profileImageUrl == "" ? App.Gender == "Male" ? "img_Male.jpg" : "img_FeMale.jpg" : profileImageUrl;

                extension.Project = input.Codes.Where(c => c.CodeId == item.ProjectCode).Select(s => s.Data).FirstOrDefault();
                // The month name follows the current culture, for example a date in March gives
                // "March" under an English culture; it is one of the keys the scroll handler
                // compares.
                extension.Month = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(item.Date.Month);
                extension.Year = item.Date.Year;
                tsExtensionList.Add(extension);
            }
            return tsExtensionList;
        }
        async Task LoadMoreItems()
        {
            if (!vm.HasNext)
            {
                return;
            }
            ShowListLoader();
            IsBusy = true;
            // The page number is raised before the fetch; with a page size of 10, moving from page
            // 2 to page 3 requests rows 21 to 30.
            vm.PageNumber = vm.PageNumber + 1;
            await GetData(true);
            IsBusy = false;
            HideListLoader();

        }
        async Task GetData(bool isLoadMoreItems)
        {
            var data = new TimeSheetViewModel();
            // The page size is fixed at 10, and the filter field carries any search terms.
            data = await _registerManager.TimeSheetApproval(filter, vm.PageNumber, 10, App.UserId);
            vm.TimeSheet = vm.TimeSheet == null ? new ObservableCollection<TimeSheetExtension>() : vm.TimeSheet;
            // Rows are appended into vm.TimeSheet itself. During load-more that
            // ObservableCollection is already the items source, so new rows appear without
            // rebinding.
            var tsExtension = BuildData(data, vm.TimeSheet);
            if (data.TimeSheets.HasPreviousPage)
            {
                vm.HasPrevious = true;
            }
            else
            {
                vm.HasPrevious = false;
            }

            if (data.TimeSheets.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }
            if (!isLoadMoreItems)
            {
                DetailsListView.ItemsSource = vm.TimeSheet;
            }

        }
        async void OnDetailTapped(object sender, SelectedItemChangedEventArgs e)
        {
            MarkPageBusy();
            var leave = e.SelectedItem as TimeSheetExtension;
            // Clearing SelectedItem at the end raises ItemSelected again with null, and that call
            // ends here.
            if (leave == null)
            {
                return;
            }
            var tsEvent = leave.TimeSheetData.FirstOrDefault();
            // Requests the events for the tapped timesheet's month, year, project and employee
            // across days 1 to 31.
            var data = await _registerManager.TimeSheetEvent(tsEvent.Date.Month, tsEvent.Date.Year, tsEvent.ProjectCode, 1, 31, tsEvent.EmployeeId, App.UserId);
            var approvePage = new TimeSheetApprovalsPage(data);
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(approvePage);
            // Deselecting lets the same row be tapped again after the user returns.
            DetailsListView.SelectedItem = null;
            MarkPageFree();
        }

        public async void OnApproveAllClicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            // One call that passes only the user id, independent of the loaded rows or the current
            // filter.
            var response = await _registerManager.ApproveAllTimeSheet(App.UserId);
            if (response.Success)
            {
                await DisplayAlert("Success!", "Timesheets Approved Successfully.", "Ok");

                // On success the page is closed rather than reloaded.
                await Navigation.PopAsync();
            }
            else
            {
                await DisplayAlert("Error!", "Unable to Approve Timesheets Changes.", "Ok");
            }
            MarkPageFree();
        }
    }
}
