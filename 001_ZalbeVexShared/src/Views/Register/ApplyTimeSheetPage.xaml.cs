/*
 * Lets the signed-in user enter hours for each day of a week on one of their assigned projects,
 * then save them as a draft or submit them. OnAppearing fills the project picker, choosing a
 * project reveals the date picker, and choosing a date loads that week's days, each with its own
 * hours picker. Hours changes edit the shared timeSheets list, which ApplyTimeSheet sends together
 * with projectCode and WeekendDate. A week must be loaded before any hours change or save, because
 * the load rebuilds timeSheets and sets WeekendDate.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels.Register;
using Microsoft.Extensions.Configuration;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Employee = Portal.Microservices.Employees.Core.Models;

namespace ZalbeVex.Shared.Views.Register
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplyTimeSheetPage : BasePage
    {
        #region Variables

        private IRegisterManager _registerManager;

        private IEmployeesManager _employeesManager;

        private ICodesManager _codesManager;

        /// <summary>
        /// Static, so each new instance of this page overwrites the configuration fields for every
        /// instance.
        /// </summary>
        private static IConfiguration _iConfiguration;

        private static IConfigurationSection _msSettings;

        /// <summary>
        /// Filled by OnAppearing; ProjectSelectedIndexChanged reads it to map the picked text back
        /// to a CodeId, so it must be loaded first.
        /// </summary>
        private List<Code> codes;

        private Employee.BaseEmployee employees;

        private ObservableCollection<TimeSheetDisplayDataExtension> timeSheetDisplayDataExtensions;

        /// <summary>
        /// Rows to send: the enabled days from the last load plus the user's edits. Every load
        /// replaces the list, so unsaved edits are lost when the date changes.
        /// </summary>
        private List<TimeSheets> timeSheets;

        /// <summary>
        /// Guid.Empty when no code's text matches the picked item, since the lookup uses
        /// FirstOrDefault.
        /// </summary>
        private Guid projectCode;

        /// <summary>
        /// Date of the seventh row of the last loaded week, passed to the gateway on save and
        /// submit.
        /// </summary>
        private DateTime WeekendDate;

        /// <summary>
        /// Captured once at construction. Every edit stamps this same value, and the button check
        /// in TimePickerSelectedIndexChanged compares against it.
        /// </summary>
        private DateTime modifiedDate;

        #endregion Variables

        #region Constructor

        public ApplyTimeSheetPage()
        {
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");
            modifiedDate = App.CurrentDateTime;

            InitializeComponent();

            timeSheetDisplayDataExtensions = new ObservableCollection<TimeSheetDisplayDataExtension>();

            timeSheets = new List<TimeSheets>();

            // Tapping a row clears the selection at once, so no row stays highlighted while its
            // hours picker is used.
            TimeSheetItemsListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                {
                    return;
                }

                ((ListView)sender).SelectedItem = null;
            };

            HideApplyNow();
        }

        #endregion Constructor

        #region Overriden Method

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The codes and employee are fetched only when MarkPageBusy returns true.
            if (MarkPageBusy())
            {
                var categories = new List<string>() { "ApprovalStatus", "Project Assignation" };

                //Get the Desired Codes Data
                codes = await _codesManager.GetByCategories(categories, true);

                //Get the Employee Data
                employees = await _employeesManager.GetEmployeesById(App.UserId);

                var projectCodes = employees.ProjectAssignation.Select(p => p.Projects.Code).ToList();

                // Each item reads as "Title - Data", for example a title P1 with data Alpha gives
                // "P1 - Alpha". ProjectSelectedIndexChanged rebuilds the same text to find the
                // CodeId, so both formats must stay identical.
                var list = codes.Where(c => c.Category == "Project Assignation" && projectCodes.Contains(c.CodeId)).Select(x => x.Title + " - " + x.Data).ToList();

                ProjectPicker.ItemsSource = list;

                MarkPageFree();
            }
        }

        #endregion Overriden Method

        #region Events

        public async void ProjectSelectedIndexChanged(object sender, EventArgs e)
        {
            MarkPageBusy();

            // Get Selected Type Name
            var picker = sender as Picker;

            if (picker == null || picker.SelectedItem == null)
            {
                return;
            }

            var type = (string)picker.SelectedItem;

            // If two codes produce the same text, the first one wins.
            projectCode = codes.Where(c => c.Category == "Project Assignation" && c.Title + " - " + c.Data == type).Select(s => s.CodeId).FirstOrDefault();
            tsDateStack.IsVisible = true;

            BtnApplyTimeSheetStack.IsVisible = true;
            timeSheetDatePicker.MinimumDate = new DateTime(2018, 1, 1);
            timeSheetDatePicker.Date = App.CurrentDateTime;

            timeSheetDatePicker.NullableDate = null;
            MarkPageFree();
        }

        private async void OnStartDateSelected(object sender, EventArgs e)
        {
            // Hides the button stack while the new week is fetched.
            BtnApplyTimeSheetStack.IsVisible = false;

            if (MarkPageBusy())
            {
                await GetTimeSheetDates(timeSheetDatePicker.Date);
                MarkPageFree();
            }
        }

        private async Task GetTimeSheetDates(DateTime tsDate)
        {
            timeSheets = new List<TimeSheets>();

            timeSheetDisplayDataExtensions = new ObservableCollection<TimeSheetDisplayDataExtension>();
            // The gateway takes the date as month/day/year text, for example 5 March 2021 becomes
            // "03/05/2021".
            var weekPeriodInput = ConvertDate(tsDate);

            var timeSheetDisplayData = await _registerManager.GetTimeSheetDates(weekPeriodInput, projectCode, App.GeoLocation, App.UserId, 10);

            if (timeSheetDisplayData != null)
            {
                foreach (var item in timeSheetDisplayData)
                {
                    var timeSheetDisplayDataExtension = new TimeSheetDisplayDataExtension();
                    timeSheetDisplayDataExtension.Date = item.Date;
                    timeSheetDisplayDataExtension.Value = item.Value;
                    timeSheetDisplayDataExtension.isHalfDay = item.isHalfDay;
                    timeSheetDisplayDataExtension.Enable = item.Enable;
                    timeSheetDisplayDataExtension.TimesheetId = item.TimesheetId;

                    ObservableCollection<HoursCollection> hoursCollections = new ObservableCollection<HoursCollection>();

                    // The Clear entry sits at index 0, and its -0.25 sets it apart from any real
                    // hour value. TimePickerSelectedIndexChanged treats index 0 as clearing the
                    // day, so this entry must stay first.
                    var clear = new HoursCollection();
                    clear.HoursString = "Clear";
                    clear.Hours = Convert.ToDecimal(-0.25);
                    clear.TimesheetId = item.TimesheetId;
                    clear.Date = DateTime.Parse(item.Date);
                    decimal enteredHours = 0;
                    // An empty or non-numeric Value leaves EnteredHours at 0.
                    decimal.TryParse(item.Value, out enteredHours);
                    clear.EnteredHours = enteredHours;
                    clear.TimesheetId = item.TimesheetId;
                    hoursCollections.Add(clear);

                    // Steps of 0.25 from 0.25 to 24 give 96 entries, 97 with Clear. Decimal keeps
                    // every step exact, so 24 itself is included.
                    for (decimal i = Convert.ToDecimal(0.25); i <= 24; i += Convert.ToDecimal(0.25))
                    {
                        var hoursCollection = new HoursCollection();
                        hoursCollection.Hours = i;
                        hoursCollection.HoursString = i.ToString();
                        hoursCollection.TimesheetId = item.TimesheetId;
                        enteredHours = 0;
                        decimal.TryParse(item.Value, out enteredHours);
                        hoursCollection.EnteredHours = enteredHours;
                        hoursCollection.Date = DateTime.Parse(item.Date);
                        hoursCollections.Add(hoursCollection);
                    }

                    timeSheetDisplayDataExtension.HoursCollection = hoursCollections;
                    timeSheetDisplayDataExtension.Disable = !item.Enable;

                    timeSheetDisplayDataExtensions.Add(timeSheetDisplayDataExtension);
                    // Only enabled days seed timeSheets, so a disabled day is shown but has no row
                    // to send.
                    if (item.Enable)
                    {
                        var timeSheetsObject = new TimeSheets();
                        timeSheetsObject.TimeSheetId = item.TimesheetId;
                        var val = 0.0f;
                        // An unparsable Value sends 0 hours.
                        float.TryParse(item.Value, out val);
                        timeSheetsObject.Hours = val;
                        timeSheetsObject.Date = DateTime.Parse(item.Date);
                        timeSheetsObject.ProjectCode = projectCode;
                        timeSheets.Add(timeSheetsObject);
                    }
                }

                // Apply is enabled when any returned day already has a nonzero TimesheetId. When
                // none do, it is not turned off here.
                if (timeSheetDisplayData.Any(d => d.TimesheetId != 0))
                {
                    ButtonApplyTimeSheet.IsEnabled = true;
                }

                // Requires at least seven rows; index 6 is the seventh.
                WeekendDate = DateTime.Parse(timeSheetDisplayData[6].Date);
                TimeSheetItemsListView.ItemsSource = timeSheetDisplayDataExtensions;

                TimeEntryStack.IsVisible = true;
            }
            else
            {
                await DisplayAlert("Error", "Unable to Fetch the TimeSheet Data, Please Try Again", "Ok");
            }
        }

        public void TimePickerSelectedIndexChanged(object sender, EventArgs e)
        {
            // Get Selected Type Name
            var picker = sender as Picker;
            // Only changes made while the picker has focus are handled, so SelectedIndex changes
            // made by code or by binding are ignored.
            if (picker.IsFocused)
            {
                if (picker == null || picker.SelectedItem == null)
                {
                    return;
                }

                MarkPageBusy();
                var hoursCollection = (HoursCollection)picker.SelectedItem;

                // Rows are matched by date, one per day. The old row is removed first so it is
                // re-added at most once.
                var timeSheetsObjectPrevious = timeSheets.Where(t => t.Date == hoursCollection.Date).FirstOrDefault();

                if (timeSheetsObjectPrevious != null)
                    timeSheets.Remove(timeSheetsObjectPrevious);

                // On Clear, a row with TimeSheetId 0 was never stored and is simply dropped. A
                // stored row is kept with 0 hours and a fresh stamp, so the gateway receives the
                // change.
                if (picker.SelectedIndex == 0)
                {
                    if (timeSheetsObjectPrevious != null)
                    {
                        timeSheetsObjectPrevious.Hours = 0;
                        if (timeSheetsObjectPrevious.TimeSheetId != 0)
                        {
                            timeSheetsObjectPrevious.Modified = modifiedDate;
                            timeSheets.Add(timeSheetsObjectPrevious);
                        }
                    }
                    // If the handler runs again for this reset, SelectedItem is null and it
                    // returns at once.
                    picker.SelectedIndex = -1;
                }
                else
                {
                    // A day whose entry a Clear dropped is entered afresh, as its load made it.
                    if (timeSheetsObjectPrevious == null)
                        timeSheetsObjectPrevious = new TimeSheets { TimeSheetId = hoursCollection.TimesheetId, Date = hoursCollection.Date, ProjectCode = projectCode };
                    // The decimal goes through text to float, for example 7.25m becomes "7.25" and
                    // then 7.25f.
                    timeSheetsObjectPrevious.Hours = float.Parse(hoursCollection.Hours.ToString());
                    timeSheetsObjectPrevious.Modified = modifiedDate;
                    timeSheets.Add(timeSheetsObjectPrevious);
                }

                // Every row edited here carries modifiedDate, so the buttons stay enabled while
                // any edit is pending. Clearing the only edited, never-stored day turns them off.
                if (timeSheets.Any(x => x.Modified >= modifiedDate))
                {
                    ButtonSaveTimeSheet.IsEnabled = true;
                    ButtonApplyTimeSheet.IsEnabled = true;
                }
                else
                {
                    ButtonSaveTimeSheet.IsEnabled = false;
                    ButtonApplyTimeSheet.IsEnabled = false;
                }
                MarkPageFree();
            }
        }

        public async void ButtonSaveTimeSheet_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            if (await ApplyTimeSheet(false))
            {
                await DisplayAlert("", "TimeSheet Saved Successfully", "Ok");
                // Reloading rebuilds timeSheets from the gateway, so the saved rows lose their
                // edit stamps.
                await GetTimeSheetDates(timeSheetDatePicker.Date);
            }
            else
            {
                await DisplayAlert("", "Unable to Save TimeSheet, Please Try Again Later", "Ok");
            }

            MarkPageFree();
        }

        public async void ButtonApplyTimeSheet_Clicked(object sender, EventArgs e)
        {
            // The confirmation comes before the page is marked busy, so answering No changes
            // nothing.
            var res = await DisplayAlert("Submit", "Are you sure, you want to Submit?", "Yes", "No");

            if (res)
            {
                MarkPageBusy();
                if (await ApplyTimeSheet(true))
                {
                    await DisplayAlert("", "TimeSheet Submitted Successfully", "Ok");
                    // On success the root page is replaced, leaving this page.
                    Application.Current.MainPage = new MainPage(new HomePage());
                }
                else
                {
                    await DisplayAlert("", "Unable to Submit TimeSheet, Please Try Again Later", "Ok");
                }
                MarkPageFree();
            }
        }

        #endregion Events

        #region Private Method

        private async Task<bool> ApplyTimeSheet(bool submit)
        {
            // The result is true only when the gateway answers with the week's rows; an answer
            // without them, or a call that throws, counts as a failure.
            var success = true;
            var userId = App.UserId;
            var geoLocation = App.GeoLocation;
            // A missing PageSize key converts to 0.
            var pageSize = Convert.ToInt32(_iConfiguration["PageSize"]);
            // EmailTimeSheet is read as text and then converted; a missing key gives false.
            var sendMail = Convert.ToBoolean(_msSettings.GetValue<string>("EmailTimeSheet"));
            var cc = _msSettings.GetValue<string>("CCEMailId", "LeaveConfiguration");
            try
            {
                // Any non-null answer from the gateway counts as success.
                success = await _registerManager.ApplyTimeSheet(timeSheets, projectCode, submit, geoLocation, userId, pageSize, WeekendDate, sendMail, cc) != null;
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Converting from Date to String
        /// </summary>
        /// <param name="input">Date</param>
        /// <returns>Date in String</returns>
        private string ConvertDate(DateTime input)
        {
            DateTime dateTime = input;
            var day = dateTime.Day.ToString("00");
            var month = dateTime.Month.ToString("00");
            var year = dateTime.Year.ToString();

            // For example, 9 December 2020 gives "12/09/2020": month first, and day and month
            // padded to two digits.
            return month.ToString() + "/" + day.ToString() + "/" + year.ToString();
        }

        #endregion Private Method
    }
}
