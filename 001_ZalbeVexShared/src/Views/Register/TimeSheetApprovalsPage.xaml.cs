/*
 * A Xamarin.Forms page that shows one employee's timesheet entries and sends an approve or reject
 * decision for a single entry or for all of them. The constructor resolves the register, codes and
 * configuration services, and OnAppearing turns the passed view model into a display model through
 * BuildData and binds it. Each button handler marks the page busy, awaits ApproveTimeSheet and
 * then frees the page. ApproveTimeSheet posts the decision, shows an alert, fetches the entries
 * again and rebuilds the bound model, replacing both TsViewModel and TimeSheetExtension.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels.Register;
using Microsoft.Extensions.Configuration;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TimeSheetExtension = ZalbeVex.Shared.ViewModels.Register.TimeSheetExtension;

namespace ZalbeVex.Shared.Views.Register
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSheetApprovalsPage : BasePage
    {
        #region Member Varriables

        private IRegisterManager _registerManager;

        private ICodesManager _codesManager;
        private TimeSheetViewModel TsViewModel;

        /// <summary>
        /// The display model built by BuildData; ApproveTimeSheet reads its EmployeeId and entry
        /// ids, so it must be built before any button is used.
        /// </summary>
        private TimeSheetExtension TimeSheetExtension;

        /// <summary>
        /// Static, so every page instance shares these, and each call to the second constructor
        /// overwrites them.
        /// </summary>
        private static IConfiguration _iConfiguration;
        private static IConfigurationSection _msSettings;

        private bool IsApproval;

        #endregion Member Varriables

        #region Page Events

        /// <summary>
        /// Sets up only the XAML controls; the services and view model are assigned by the other
        /// constructor.
        /// </summary>
        public TimeSheetApprovalsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Type: Page Load
        /// Load timesheet details in list view
        /// </summary>
        /// <param name="tsViewModel"></param>
        public TimeSheetApprovalsPage(TimeSheetViewModel tsViewModel)
        {
            InitializeComponent();
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            // This section supplies the CC address and email template values read in
            // ApproveTimeSheet.
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");
            TsViewModel = tsViewModel;
            // Clearing the selection after a tap stops the row staying highlighted and lets the
            // same row be tapped again.
            DetailsListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null) return;
                ((ListView)sender).SelectedItem = null;
            };
            HideApplyNow();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // OnAppearing runs each time the page is shown, so the codes and display model are
            // rebuilt on every return to it.
            TimeSheetExtension = await BuildData(TsViewModel);
            BindingContext = TimeSheetExtension;
            DetailsListView.ItemsSource = TimeSheetExtension.TimeSheetData;
        }

        private async Task<TimeSheetExtension> BuildData(TimeSheetViewModel input)
        {
            var codesCat = new List<string> { "ApprovalStatus", "ProfileImage", "Project Assignation" };
            var codesList = await _codesManager.GetByCategories(codesCat, true);
            // All header fields below come from the first entry, so the entries are taken to share
            // one employee, month and project.
            var ts = new TimeSheetExtension { TimeSheetData = input.TimeSheets.ToList() };
            var t = input.TimeSheets.FirstOrDefault();
            ts.EmployeeId = t.EmployeeId;
            var employee = input.BaseEmployees.Where(e => e.EmployeeId == t.EmployeeId).FirstOrDefault();
            ts.EmployeeName = employee.FirstName + " " + employee.LastName;
            // The status is the title of the code whose CodeId equals the first entry's Approved
            // value, or null when none matches.
            ts.Status = codesList.Where(c => c.CodeId == t.Approved).Select(s => s.Title).FirstOrDefault();
            var profileImageCodeId = codesList.Where(c => c.Category == "ProfileImage").Select(s => s.CodeId).FirstOrDefault();
            var profileImageUrl = employee.EmployeesMedia.Where(x => x.TypeCodeId == profileImageCodeId && x.EmployeeId == employee.EmployeeId).Select(m => m.Url).FirstOrDefault();
            // A missing or empty image URL falls back to a bundled image picked by App.Gender.
            ts.ProfileImage = (profileImageUrl == null || profileImageUrl == "") ? ((App.Gender == "Male") ? "img_Male.jpg" : "img_FeMale.jpg") : profileImageUrl;
            ts.Project = codesList.Where(c => c.CodeId == t.ProjectCode).Select(s => s.Data).FirstOrDefault();
            // Month name in the current culture, e.g. an entry dated in March gives "March" under
            // an English culture.
            ts.Month = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(t.Date.Month);
            ts.Year = t.Date.Year;
            // Total of all entries' hours, e.g. 8, 7.5 and 4 give 19.5.
            ts.TotalHours = (decimal)ts.TimeSheetData.Sum(h => h.Hours);
            ts.Codes = codesList;
            return ts;
        }

        #endregion Page Events

        #region Button Events

        private async void OnSingleApprove_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            var timeSheetId = 0;
            // Without a tap parameter the id stays 0, which ApproveTimeSheet treats as every entry
            // on the page.
            if (((TappedEventArgs)e).Parameter != null)
                timeSheetId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
            await ApproveTimeSheet(true, timeSheetId);
            MarkPageFree();
        }

        private async void OnSingleDeny_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            var timeSheetId = 0;
            if (((TappedEventArgs)e).Parameter != null)
                timeSheetId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
            await ApproveTimeSheet(false, timeSheetId);
            MarkPageFree();
        }

        private async void OnApprove_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            // Passing 0 applies the decision to every displayed entry.
            await ApproveTimeSheet(true, 0);
            MarkPageFree();
        }

        private async void OnDeny_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            await ApproveTimeSheet(false, 0);
            MarkPageFree();
        }

        /// <summary>
        /// A nonzero id sends a one-item list, e.g. 42 gives [42]; 0 sends the ids of all entries
        /// in TimeSheetExtension.
        /// </summary>
        private async Task ApproveTimeSheet(bool approve, int timeSheetId = 0)
        {
            string CCMailId = _msSettings.GetValue<string>("CCEMailId");
            string EmailTemplate = _msSettings.GetValue<string>("EmailTimeSheet");
            List<int> TimesheetIds = new List<int>();
            if (timeSheetId != 0)
            {
                TimesheetIds.Add(timeSheetId);
            }
            else
            {
                TimesheetIds = TimeSheetExtension.TimeSheetData.Select(s => s.TimeSheetId).ToList();
            }
            // The request carries the employee of the shown entries, the current user as approver,
            // the CC address and the chosen ids.
            await _registerManager.ApproveTimeSheet(0, approve, TimeSheetExtension.EmployeeId, App.UserId, true, CCMailId, TimesheetIds);
            var result = approve ? "Approved" : "Rejected";
            await DisplayAlert("Success", "TimeSheet " + result + " Successfully", "Ok");
            // Taken from the entries before the update, so the refetch keeps the same month, year,
            // project and employee.
            var timeSheet = TsViewModel.TimeSheets.FirstOrDefault();
            // Fetches the entries again, of the first entry's month, year and project, to show
            // their new statuses.
            TsViewModel = await _registerManager.TimeSheetEvent(timeSheet.Date.Month, timeSheet.Date.Year, timeSheet.ProjectCode, 1, TsViewModel.TimeSheets.Count, timeSheet.EmployeeId, App.UserId);
            //Reload page after clicking on approvals
            TimeSheetExtension = await BuildData(TsViewModel);
            // Rebinding both the page and the list shows the refetched statuses without leaving
            // the page.
            BindingContext = TimeSheetExtension;
            DetailsListView.ItemsSource = TimeSheetExtension.TimeSheetData;
        }

        #endregion Button Events
    }
}
