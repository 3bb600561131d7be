/*
 * Collects and submits a leave or comp-off request for the signed-in user, depending on the type
 * string given to the constructor. The constructor resolves the managers and configuration, binds
 * a new or existing model, and sets up the date pickers. OnAppearing then loads the code lists,
 * shift dates and holiday dates that the checks rely on. Picker handlers and date-change commands
 * call ValidateDates, which sets one flag each for start and end and shows error labels.
 * enableApply turns both flags plus a non-empty reason into the Apply button's state. Apply calls
 * ApplyLeave or ApplyCompOff, which fill the model, have the register manager validate it, then
 * add or save it depending on whether it already has an id.
 */
namespace ZalbeVex.Shared.Views.LMS
{
    using ZalbeVex.Shared.Helper;
    using ZalbeVex.Shared.Managers;
    using Microsoft.Extensions.Configuration;
    using Portal.Gateways.Users.Core.Models;
    using Portal.Microservices.Register.Core.Models;
    using Portal.Shared.Core.Models;
    using Portal.Shared.Core.Responses;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplyLeavePage : BasePage
    {
        /// <summary>
        /// Set only when the type is "Leave", either new or the edited model passed in; it stays
        /// null on a comp-off page.
        /// </summary>
        private Leaves leave;
        /// <summary>
        /// Set only when the type is "CompOff"; it stays null on a leave page.
        /// </summary>
        private CompOff compoff;
        private IRegisterManager _registerManager;
        private ICodesManager _codesManager;
        /// <summary>
        /// Static, so every instance shares it and each typed constructor overwrites it; the Apply
        /// methods read the "CCEMailId" value from the section below.
        /// </summary>
        private static IConfiguration _iConfiguration;
        private static IConfigurationSection _msSettings;
        /// <summary>
        /// "Leave" or "CompOff". With any other value no model is set, ValidateDates runs no
        /// checks, and Apply sends nothing.
        /// </summary>
        private string applyType;
        /// <summary>
        /// All codes for the four categories requested in OnAppearing; null until that load
        /// finishes. Picker titles are mapped back to ids through this list.
        /// </summary>
        private List<Code> codes;
        /// <summary>
        /// Matched with exact DateTime equality against the picker's date, so a time part on either
        /// side makes a date not match. Loaded only for shift users; otherwise it stays empty.
        /// </summary>
        private List<DateTime> ShiftSwapDates = new List<DateTime>();
        /// <summary>
        /// Holidays for the current year and App.GeoLocation. Their time part is dropped when
        /// compared, and entries typed "Regional Holiday" fill the RH picker.
        /// </summary>
        private List<HolidayData> HolidayDates = new List<HolidayData>();
        private bool startDateChanged = false;
        private bool endDateChanged = false;
        /// <summary>
        /// True when that date passed ValidateDates for the current type. enableApply and both
        /// Apply methods require both flags. An edit starts with both true, and choosing a regional
        /// holiday sets both true.
        /// </summary>
        private bool startDateValidated = false;
        private bool endDateValidated = false;

        /// <summary>
        /// Sets up only the XAML view; the managers, type and models stay unset.
        /// </summary>
        public ApplyLeavePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The type decides which model is bound and which controls show. A null model creates a
        /// new one for App.UserId. An existing model marks both dates validated and enables Apply
        /// at once, and OnAppearing checks its dates again.
        /// </summary>
        public ApplyLeavePage(string type, Leaves leaveModel, CompOff compOffModel)
        {
            applyType = type;
            this._registerManager = ServiceLocator.Resolve<IRegisterManager>();
            this._codesManager = ServiceLocator.Resolve<ICodesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");
            // The named controls used below exist only after InitializeComponent, so it has to run
            // before any of them is touched.
            InitializeComponent();
            HideApplyNow();
            startDatePicker.Date = App.CurrentDateTime;
            // Each change of the start date runs OnStartDateSelected through an async command,
            // which also moves the end picker's minimum to the new start.
            startDatePicker.DateChanged = new Command((async () =>
            {
                await OnStartDateSelected();
            }));
            // The end picker cannot go earlier than the start; OnStartDateSelected keeps this in
            // step on every start change.
            endDatePicker.MinimumDate = startDatePicker.Date;
            endDatePicker.Date = App.CurrentDateTime;
            endDatePicker.DateChanged = new Command((async () =>
            {
                await OnEndDateSelected();
            }));
            // Both pickers show blank while their Date still holds today's date, so a new request
            // starts with no visible dates.
            startDatePicker.NullableDate = null;
            startDatePicker.EmptyStateText = "";
            endDatePicker.NullableDate = null;
            endDatePicker.EmptyStateText = "";
            // On a comp-off page leave stays null, and the leave-type and duration controls are
            // hidden because a comp-off uses only dates and a reason.
            if (type == "CompOff")
            {
                this.Title = "Apply CompOff";
                if (compOffModel == null)
                {
                    compoff = new CompOff();
                    compoff.EmployeeId = App.UserId;
                }
                else
                {
                    startDateValidated = true;
                    endDateValidated = true;
                    startDatePicker.IsEnabled = true;
                    endDatePicker.IsEnabled = true;
                    ButtonApply.IsEnabled = true;
                    compoff = compOffModel;
                    ReasonText.Text = compoff.Reason;
                }
                BindingContext = compoff;
                LeaveTypePicker.IsVisible = false;
                DurationPicker.IsVisible = false;
                leaveTypeLabel.IsVisible = false;
                durationLabel.IsVisible = false;
                // For a comp-off the date pickers are enabled here. For a new leave they are
                // enabled only by the leave-type and duration handlers once a duration is chosen.
                startDatePicker.IsEnabled = true;
                endDatePicker.IsEnabled = true;

            }
            // Only one branch can run, since the type cannot equal both strings. An edited leave
            // also enables DurationPicker so its duration can be changed.
            if (type == "Leave")
            {
                this.Title = "Apply Leave";
                if (leaveModel == null)
                {
                    leave = new Leaves();
                    leave.EmployeeId = App.UserId;
                }
                else
                {
                    startDateValidated = true;
                    endDateValidated = true;
                    DurationPicker.IsEnabled = true;
                    startDatePicker.IsEnabled = true;
                    endDatePicker.IsEnabled = true;
                    ButtonApply.IsEnabled = true;
                    leave = leaveModel;
                    ReasonText.Text = leave.Reason;
                }
                BindingContext = leave;
            }
        }

        /// <summary>
        /// The load runs only when MarkPageBusy returns true, and MarkPageFree releases the page at
        /// the end.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (MarkPageBusy())
            {
                // One call loads all four code lists. "Pending" is later looked up by title
                // across everything loaded here, and the work location by its "Country" title.
                List<string> strCat = new List<string>(new[] { "ApprovalStatus", "Duration", "Leave Type", "Country" });
                codes = await _codesManager.GetByCategories(strCat, true);
                // Both pickers list titles, and handlers map a chosen title back to its id. If two
                // codes in a category share a title, the first id wins.
                LeaveTypePicker.ItemsSource = codes.Where(c => c.Category == "Leave Type").Select(s => s.Title).ToList();
                DurationPicker.ItemsSource = codes.Where(c => c.Category == "Duration").Select(s => s.Title).ToList();
                if (leave != null)
                {
                    // For any leave page the stored ids choose the titles shown. An id with no
                    // matching code selects null.
                    LeaveTypePicker.SelectedItem = codes.Where(c => c.CodeId == leave.LeaveType).Select(s => s.Title).FirstOrDefault();
                    DurationPicker.SelectedItem = codes.Where(c => c.CodeId == leave.Duration).Select(s => s.Title).FirstOrDefault();
                }
                // Only shift users need their shift and swap dates; ValidateDates consults them
                // only when App.InShift is true.
                if (App.InShift)
                {
                    ShiftSwapDates = await _registerManager.GetShiftAndSwapDates(App.UserId);
                }
                HolidayDates = await _registerManager.GetHolidayDates(App.UserId, App.CurrentDateTime.Year, App.GeoLocation);
                // For a new request, each time the page appears the dates go back to today and show
                // blank, so a date picked before leaving the page is not kept. An edit keeps and shows
                // its dates, checked again now that the shift and holiday dates are loaded (the
                // binding checked them before).
                if (leave?.LeavesId == 0 || compoff?.CompOffId == 0)
                {
                    // Only one model is non-null. On a comp-off page leave?.LeavesId is null,
                    // which never equals 0, so the comp-off id decides; on a leave page it is the
                    // other way round.
                    startDatePicker.Date = App.CurrentDateTime;
                    startDatePicker.NullableDate = null;
                    startDatePicker.EmptyStateText = "";
                    endDatePicker.MinimumDate = startDatePicker.Date;
                    endDatePicker.NullableDate = null;
                    endDatePicker.EmptyStateText = "";
                }
                else
                {
                    startDatePicker.NullableDate = startDatePicker.Date;
                    endDatePicker.NullableDate = endDatePicker.Date;
                    // Either call may blank a picker, show its error and clear its flag if the
                    // stored date now fails the rules. enableApply then sets the button from the
                    // result.
                    ValidateDates(true);
                    ValidateDates(false);
                    enableApply();
                }
                MarkPageFree();
            }
        }

        /// <summary>
        /// Reacts only while the picker has focus, so a selection set from code while it is
        /// unfocused, as in OnAppearing, changes neither the model nor the layout.
        /// </summary>
        public async void LeaveSelectedIndexChanged(object sender, EventArgs e)
        {
            if (LeaveTypePicker.IsFocused)
            {
                bool startDate = true;
                var picker = sender as Picker;
                if (picker == null || picker.SelectedItem == null)
                {
                    return;
                }
                var type = (string)picker.SelectedItem;
                // A title with no matching code gives Guid.Empty, which ApplyLeave rejects as a
                // missing required field.
                leave.LeaveType = codes.Where(c => c.Category == "Leave Type" && c.Title == type).Select(s => s.CodeId).FirstOrDefault();
                // A regional holiday replaces the two date pickers with a picker of regional
                // holiday dates. That picker is enabled here only if a duration is already chosen;
                // otherwise DurationSelectedIndexChanged enables it.
                if (type == "Regional Holiday")
                {
                    startDateStack.IsVisible = false;
                    endDateStack.IsVisible = false;
                    rhDateStack.IsVisible = true;
                    if (DurationPicker != null && DurationPicker.SelectedItem != null)
                    {
                        RHDatePicker.IsEnabled = true;
                    }
                    // Entries use the "dd-MMM-yyyy" pattern, which RHDateSelectedIndexChanged and
                    // ApplyLeave use to parse them back.
                    List<string> rhHolidays = HolidayDates.Where(x => x.Type == "Regional Holiday").Select(s => s.Date.ToString("dd-MMM-yyyy")).ToList();
                    // With no regional holidays in the list, the RH stack is hidden as well, so no
                    // date input is shown. startDate turns false so this path does not enable
                    // DurationPicker.
                    if (rhHolidays.Count < 1)
                    {
                        await DisplayAlert("Alert!", "There are no RH defined for the Current Year", "Ok");
                        rhDateStack.IsVisible = false;
                        startDate = false;
                    }
                    RHDatePicker.ItemsSource = rhHolidays;
                }
                else
                {
                    // Any other type restores the two date pickers. If a duration is already
                    // chosen, both dates reset to today and the pickers are enabled.
                    startDateStack.IsVisible = true;
                    endDateStack.IsVisible = true;
                    rhDateStack.IsVisible = false;
                    if (DurationPicker != null && DurationPicker.SelectedItem != null)
                    {
                        startDatePicker.IsEnabled = true;
                        endDatePicker.IsEnabled = true;
                        startDatePicker.Date = DateTime.Now.Date;
                        endDatePicker.MinimumDate = startDatePicker.Date;
                        endDatePicker.Date = DateTime.Now.Date;
                    }
                }
                // DurationPicker is enabled after any type choice except a regional holiday with
                // no dates to offer.
                if (startDate)
                {
                    DurationPicker.IsEnabled = true;
                }
                enableApply();
            }
        }

        /// <summary>
        /// Runs only while the picker has focus. It stores the chosen duration's id, or Guid.Empty
        /// if no title matches, and enables the date input used by the current leave type.
        /// </summary>
        public async void DurationSelectedIndexChanged(object sender, EventArgs e)
        {
            if (DurationPicker.IsFocused)
            {
                var picker = sender as Picker;
                if (picker == null || picker.SelectedItem == null)
                {
                    return;
                }
                var type = (string)picker.SelectedItem;
                leave.Duration = codes.Where(c => c.Category == "Duration" && c.Title == type).Select(s => s.CodeId).FirstOrDefault();
                if ((string)LeaveTypePicker.SelectedItem == "Regional Holiday")
                {
                    RHDatePicker.IsEnabled = true;
                }
                else
                {
                    startDatePicker.IsEnabled = true;
                    endDatePicker.IsEnabled = true;
                }
                enableApply();
            }
        }

        /// <summary>
        /// The listed dates come from HolidayDates, so the chosen day goes into both pickers and
        /// both flags are set true without ValidateDates. From and To become the same single day.
        /// </summary>
        public void RHDateSelectedIndexChanged(object sender, EventArgs e)
        {
            if (RHDatePicker.IsFocused)
            {
                var picker = sender as Picker;
                if (picker == null || picker.SelectedItem == null)
                {
                    return;
                }
                DateTime pickDate = DateTime.ParseExact(picker.SelectedItem.ToString(), "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                startDatePicker.Date = pickDate;
                endDatePicker.Date = pickDate;
                startDateValidated = true;
                endDateValidated = true;
                enableApply();
            }
        }

        private async System.Threading.Tasks.Task OnStartDateSelected()
        {
            // Holidays are loaded for the current year only. A date outside it shows the error,
            // and the start no longer counts as validated, so Apply is disabled.
            if (startDatePicker.Date.Year != App.CurrentDateTime.Year)
            {
                FromDateError.Text = "Date Range Should be within the current Year";
                FromDateError.IsVisible = true;
                startDateValidated = false;
                enableApply();
            }
            else
            {
                // Raising MinimumDate can move the end picker's date, so an end date that was
                // still blank is blanked again after the change.
                bool endDateEmpty = endDatePicker.NullableDate == null;
                endDatePicker.MinimumDate = startDatePicker.Date;
                if (endDateEmpty)
                {
                    endDatePicker.NullableDate = null;
                }
                // Only the start is checked here; the end date is checked when it changes itself.
                ValidateDates(true);
                enableApply();
            }
        }

        /// <summary>
        /// Checks only the end date against the rules and refreshes the button.
        /// </summary>
        private async System.Threading.Tasks.Task OnEndDateSelected()
        {
            ValidateDates(false);
            enableApply();
        }

        /// <summary>
        /// Apply needs both flags and a non-null, non-empty reason; a reason of only spaces counts
        /// as filled. This method only hides the error labels of validated dates; ValidateDates and
        /// OnStartDateSelected are what show them.
        /// </summary>
        private void enableApply()
        {
            if (startDateValidated && endDateValidated && ReasonText.Text != "" && ReasonText.Text != null)
            {
                ButtonApply.IsEnabled = true;
            }
            else
            {
                ButtonApply.IsEnabled = false;
            }
            if(startDateValidated)
            {
                FromDateError.IsVisible = false;
            }
            if(endDateValidated)
            {
                ToDateError.IsVisible = false;
            }
        }

        /// <summary>
        /// Each edit of the reason rechecks whether Apply can be enabled.
        /// </summary>
        private void onReasonTextChanged(object sender, EventArgs e)
        {
            enableApply();
        }

        /// <summary>
        /// Checks one side, chosen by isStart. The flag is set true first and cleared by any rule
        /// that fails; a failure also blanks that picker and shows its error. A leave must fall on
        /// a shift date for shift users, and on a day that is neither a weekend nor a holiday for
        /// everyone else. A comp-off is the reverse. For example, a non-shift comp-off passes on a
        /// Saturday or on a holiday weekday, and fails on a plain weekday.
        /// </summary>
        private void ValidateDates(bool isStart)
        {
            // Both values come from Date rather than NullableDate, so a picker shown blank is
            // checked with the date it still holds.
            DateTime startDate = startDatePicker.Date;
            DateTime endDate = endDatePicker.Date;
            if (isStart)
            {
                startDateValidated = true;
            }
            else
            {
                endDateValidated = true;
            }
            if (applyType == "Leave")
            {
                if (App.InShift)
                {
                    if (isStart && !ShiftSwapDates.Contains(startDate))
                    {
                        startDateValidated = false;
                        startDatePicker.NullableDate = null;
                        FromDateError.Text = "From Date Should be in your Shift Dates";
                        FromDateError.IsVisible = true;
                    }
                    if (!isStart && !ShiftSwapDates.Contains(endDate))
                    {
                        endDateValidated = false;
                        endDatePicker.NullableDate = null;
                        ToDateError.Text = "End Date Should be in your Shift Dates";
                        ToDateError.IsVisible = true;
                    }
                }
                else
                {
                    // The weekend and holiday checks are independent. A date that is both gets the
                    // holiday message, because that check runs later and overwrites the label
                    // text.
                    if (isStart)
                    {
                        if (startDate.DayOfWeek == DayOfWeek.Saturday || startDate.DayOfWeek == DayOfWeek.Sunday)
                        {
                            startDateValidated = false;
                            startDatePicker.NullableDate = null;
                            FromDateError.Text = "From Date Selected is a Week End";
                            FromDateError.IsVisible = true;
                        }
                    }
                    if (!isStart)
                    {
                        if (endDate.DayOfWeek == DayOfWeek.Saturday || endDate.DayOfWeek == DayOfWeek.Sunday)
                        {
                            endDateValidated = false;
                            endDatePicker.NullableDate = null;
                            ToDateError.Text = "To Date Selected is a Week End";
                            ToDateError.IsVisible = true;
                        }
                    }
                    // The holiday's time part is dropped, but the picker date is compared as it
                    // is.
                    if (isStart && HolidayDates.Any(h => h.Date.Date == startDate))
                    {
                        startDateValidated = false;
                        startDatePicker.NullableDate = null;
                        FromDateError.Text = "From Date Selected is a Holiday";
                        FromDateError.IsVisible = true;
                    }
                    if (!isStart && HolidayDates.Any(h => h.Date.Date == endDate))
                    {
                        endDateValidated = false;
                        endDatePicker.NullableDate = null;
                        ToDateError.Text = "To Date Selected is a Holiday";
                        ToDateError.IsVisible = true;
                    }
                }
            }
            else if (applyType == "CompOff")
            {
                // For a shift user a comp-off must fall outside the loaded shift and swap dates.
                if (App.InShift)
                {
                    if (isStart && ShiftSwapDates.Contains(startDate))
                    {
                        startDateValidated = false;
                        startDatePicker.NullableDate = null;
                        FromDateError.Text = "From Date Should not be in your Shift Dates";
                        FromDateError.IsVisible = true;
                    }
                    if (!isStart && ShiftSwapDates.Contains(endDate))
                    {
                        endDateValidated = false;
                        endDatePicker.NullableDate = null;
                        ToDateError.Text = "End Date Should not be in your Shift Dates";
                        ToDateError.IsVisible = true;
                    }
                }
                else
                {
                    // Fails only when the date is neither a Saturday or Sunday nor in
                    // HolidayDates; either one is enough to pass.
                    if (isStart && !(startDate.DayOfWeek == DayOfWeek.Saturday || startDate.DayOfWeek == DayOfWeek.Sunday) && !HolidayDates.Any(h => h.Date.Date == startDate))
                    {
                        startDateValidated = false;
                        startDatePicker.NullableDate = null;
                        FromDateError.Text = "From Date Selected is a Week Day, Please Select a WeekOff/Holiday for CompOff";
                        FromDateError.IsVisible = true;
                    }
                    if (!isStart && !(endDate.DayOfWeek == DayOfWeek.Saturday || endDate.DayOfWeek == DayOfWeek.Sunday) && !HolidayDates.Any(h => h.Date.Date == endDate))
                    {
                        endDateValidated = false;
                        endDatePicker.NullableDate = null;
                        ToDateError.Text = "To Date Selected is a Week Day, Please Select a WeekOff/Holiday for CompOff";
                        ToDateError.IsVisible = true;
                    }
                }
            }
        }

        public async void ButtonApplyLeave_Clicked(object sender, EventArgs e)
        {
            // A tap while an earlier one is still applying is ignored, so one request is sent.
            if (IsBusy)
                return;
            // Runs ApplyLeave or ApplyCompOff depending on the page type; any other type leaves
            // success false. On success an alert is shown, then the main page is replaced by a new
            // MainPage around HomePage, which leaves this page. MarkPageFree runs on both
            // outcomes.
            MarkPageBusy();
            bool success = false;
            if (applyType == "Leave")
            {
                success = await ApplyLeave();
            }
            else if (applyType == "CompOff")
            {
                success = await ApplyCompOff();
            }
            if (success)
            {
                await DisplayAlert("", "Applied " + applyType + " Successfully", "Ok");
                Application.Current.MainPage = new MainPage(new HomePage());
            }
            MarkPageFree();
        }

        /// <summary>
        /// Returns true only after a successful add or save; any failure shows an alert and returns
        /// false. The model is filled first, then its day count is fetched, then the register
        /// manager validates it, and only then is it added or saved.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> ApplyLeave()
        {
            bool success = true;
            SingleCommandResponse response;
            // A leave needs a type, a duration and both dates validated.
            if (leave.LeaveType != Guid.Empty && leave.Duration != Guid.Empty && startDateValidated && endDateValidated)
            {
                // For a regional holiday picked on this form, the date is read from RHDatePicker
                // rather than the date pickers. From and To are the same single day. An edited
                // regional holiday whose date was not picked again keeps the dates it shows.
                if ((string)LeaveTypePicker.SelectedItem == "Regional Holiday" && RHDatePicker.SelectedItem != null)
                {
                    leave.FromDate = DateTime.ParseExact(RHDatePicker.SelectedItem.ToString(), "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    leave.ToDate = DateTime.ParseExact(RHDatePicker.SelectedItem.ToString(), "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    leave.FromDate = startDatePicker.Date;
                    leave.ToDate = endDatePicker.Date;
                }
                leave.Reason = ReasonText.Text;
                leave.ReportingManager = App.ReportingManager;
                // The Country code whose title equals App.GeoLocation; Guid.Empty if none matches.
                leave.WorkLocation = codes.Where(x => x.Category == "Country" && x.Title == App.GeoLocation).Select(s => s.CodeId).FirstOrDefault();

                // True only when the chosen type's id belongs to a "Leave Type" code titled "Loss
                // Of Pay".
                bool isLossOfPay = codes.Where(x => x.Category == "Leave Type" && x.Title == "Loss Of Pay").Any(x => x.CodeId == leave.LeaveType);
                // Days is set before ValidateLeave, so validation sees the count for the chosen
                // range, duration and location.
                leave.Days = await _registerManager.GetLeaveCount(leave.EmployeeId, leave.FromDate, leave.ToDate, App.GeoLocation, isLossOfPay, leave.Duration);
                Guid pendingCodeId = codes.Where(x => x.Title == "Pending").Select(x => x.CodeId).FirstOrDefault();
                var status = await _registerManager.ValidateLeave(leave, App.GeoLocation);
                if (status.Success)
                {
                    // A non-zero id means an edit. The request goes back to the pending id with
                    // ApprovedBy 0 and is saved; Created and CreatedBy are left as they were.
                    if (leave.LeavesId != default(int))
                    {
                        leave.Modified = App.CurrentDateTime;
                        leave.ModifiedBy = App.UserId.ToString();
                        leave.Approved = pendingCodeId;
                        leave.ApprovedBy = 0;
                        response = await _registerManager.SaveLeave(leave);
                        if (!response.Success)
                        {
                            await DisplayAlert("Unable to Apply Leave", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                            success = false;
                        }
                        else
                        {
                            var ccMaildIds = _msSettings.GetValue<string>("CCEMailId");
                            // Mail is triggered only after the save succeeds, with the CC list
                            // from the configuration section. Edits and new requests pass
                            // different flags.
                            _registerManager.LeaveEmailTrigger(leave, ccMaildIds, true, false, false);
                        }
                    }
                    else
                    {
                        // A new request gets matching created and modified stamps and starts as
                        // pending.
                        leave.Created = App.CurrentDateTime;
                        leave.CreatedBy = App.UserId.ToString();
                        leave.Modified = App.CurrentDateTime;
                        leave.ModifiedBy = App.UserId.ToString();
                        leave.Approved = pendingCodeId;
                        response = await _registerManager.AddLeave(leave);
                        if (!response.Success)
                        {
                            await DisplayAlert("Unable to Apply Leave", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                            success = false;
                        }
                        else
                        {
                            var ccMaildIds = _msSettings.GetValue<string>("CCEMailId");
                            _registerManager.LeaveEmailTrigger(leave, ccMaildIds, false, false, true);
                        }
                    }
                }
                else
                {
                    await DisplayAlert("Unable to Apply Leave", status.Message, "Ok");
                    success = false;
                }
            }
            else
            {
                await DisplayAlert("Unable to Apply Leave", "Please verify the Required Fields", "Ok");
                success = false;
            }
            return success;
        }

        /// <summary>
        /// A comp-off needs only both dates validated. Each failure shows an alert and returns
        /// false, and true is returned only after a successful add or save.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> ApplyCompOff()
        {
            bool success = true;
            if (startDateValidated && endDateValidated)
            {
                compoff.FromDate = startDatePicker.Date;
                compoff.ToDate = endDatePicker.Date;
                compoff.Reason = ReasonText.Text;
                compoff.ReportingManager = App.ReportingManager;
                // The Country code titled App.GeoLocation, or Guid.Empty when none matches, as in
                // ApplyLeave.
                compoff.WorkLocation = codes.Where(x => x.Category == "Country" && x.Title == App.GeoLocation).Select(s => s.CodeId).FirstOrDefault();
                var status = await _registerManager.ValidateComp(compoff);
                if (status.Success)
                {
                    var ccMaildIds = _msSettings.GetValue<string>("CCEMailId");
                    var response = new SingleCommandResponse();
                    // Pending is fetched fresh from the "ApprovalStatus" category alone, unlike
                    // ApplyLeave, which searches all codes loaded in OnAppearing.
                    Guid pendingCodeId = (await _codesManager.GetByCategory("ApprovalStatus")).Where(x => x.Title == "Pending").Select(x => x.CodeId).FirstOrDefault();
                    // Modified and Approved are set for both edits and new requests, so either
                    // path saves as pending.
                    compoff.Modified = App.CurrentDateTime;
                    compoff.ModifiedBy = App.UserId.ToString();
                    compoff.Approved = pendingCodeId;

                    // A non-zero id means an edit. ApprovedBy goes back to 0, and ObjectState
                    // marks the entity as modified for the save.
                    if (compoff.CompOffId != default(int))
                    {
                        compoff.ApprovedBy = 0;
                        compoff.ObjectState = Portal.Shared.Core.Enums.ObjectState.Modified;
                        response = await _registerManager.SaveCompOff(compoff);
                        if (!response.Success)
                        {
                            await DisplayAlert("Unable to Apply CompOff", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                            success = false;
                        }
                        else
                        {
                            _registerManager.CompEmailTrigger(compoff, ccMaildIds, true, false, true);
                        }
                    }
                    else
                    {
                        compoff.Created = App.CurrentDateTime;
                        compoff.CreatedBy = App.UserId.ToString();
                        // A new comp-off is stamped as created now by the current user and marked
                        // as added before AddCompOff.
                        compoff.ObjectState = Portal.Shared.Core.Enums.ObjectState.Added;

                        response = await _registerManager.AddCompOff(compoff);
                        if (!response.Success)
                        {
                            await DisplayAlert("Unable to Apply CompOff", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                            success = false;
                        }
                        else
                        {
                            _registerManager.CompEmailTrigger(compoff, ccMaildIds, false, false, true);
                        }
                    }
                }
                else
                {
                    await DisplayAlert("Unable to Apply CompOff", status.Message, "Ok");
                    success = false;
                }
            }
            else
            {
                await DisplayAlert("Unable to Apply CompOff", "Please verify the Dates", "Ok");
                success = false;
            }
            return success;
        }
    }
}
