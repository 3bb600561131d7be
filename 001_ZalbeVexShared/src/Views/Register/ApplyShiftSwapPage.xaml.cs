/*
 * Lets the signed-in employee request a shift swap with a colleague: the user picks one of their
 * own shift projects, a colleague on a matching project, a date of their own shift (start picker)
 * and a date of the colleague's shift (end picker). OnAppearing loads codes, employees and the
 * user's shift dates, and fills the pickers. The picker and date handlers then enable the next
 * controls and keep two validation flags that gate the Apply button. On Apply, shift ids are
 * looked up by date, the swap is checked by the register service, then added or saved and an
 * e-mail is triggered.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using Microsoft.Extensions.Configuration;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObjectState = Portal.Shared.Core.Enums.ObjectState;
namespace ZalbeVex.Shared.Views.Register
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplyShiftSwapPage : BasePage
    {
        /// <summary>
        /// The swap being built or edited; it is the page's binding context and is filled in step
        /// by step by the handlers and finally by ApplyShiftSwap.
        /// </summary>
        private ShiftSwap shiftswap;
        private IRegisterManager _registerManager;
        private IEmployeesManager _employeesManager;
        private ICodesManager _codesManager;
        /// <summary>
        /// Static, so every constructor call overwrites them for all instances; only the CCEMailId
        /// value of this section is read, when a swap is saved.
        /// </summary>
        private static IConfiguration _iConfiguration;
        private static IConfigurationSection _msSettings;
        private List<Code> codes;
        /// <summary>
        /// Dates on which the current user has a shift; the start date must be one of them.
        /// </summary>
        private List<DateTime> ShiftSwapDates;
        /// <summary>
        /// Dates on which the chosen colleague has a shift; the swap-to date must be one of them.
        /// Stays null until a colleague is chosen or the edit path loads it.
        /// </summary>
        private List<DateTime> ShiftSwapToDates;
        bool EditPage;
        bool startDateChanged;
        bool endDateChanged;
        /// <summary>
        /// Both flags must be true for ButtonApply to be enabled and for ApplyShiftSwap to save.
        /// </summary>
        bool startDateValidated;
        bool endDateValidated;
        List<BaseEmployee> allEmployees;
        public ApplyShiftSwapPage()
        {
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");
            InitializeComponent();
            // Bound before the date-changed commands are attached, so the new swap's empty dates do
            // not count as picked.
            shiftswap = new ShiftSwap();
            BindingContext = shiftswap;
            // Only dates from 1 January of the current year onward can be picked; a current date
            // anywhere in year Y gives 1 January of Y.
            startDatePicker.MinimumDate = new DateTime(App.CurrentDateTime.Year, 01, 01);
            startDatePicker.Date = App.CurrentDateTime;
            startDatePicker.DateChanged = new Command(async () =>
            {
                await OnStartDateSelected();
            });
            endDatePicker.MinimumDate = new DateTime(App.CurrentDateTime.Year, 01, 01);
            endDatePicker.Date = App.CurrentDateTime;
            endDatePicker.DateChanged = new Command(async () =>
            {
                await OnEndDateSelected();
            });
            // Clearing NullableDate makes the pickers show the empty text until the user picks,
            // although Date still holds a value.
            startDatePicker.NullableDate = null;
            startDatePicker.EmptyStateText = "";
            endDatePicker.NullableDate = null;
            endDatePicker.EmptyStateText = "";
            HideApplyNow();
        }
        /// <summary>
        /// Edit path. As in the new-request constructor, date-changed commands are attached
        /// here, so changing a date re-runs the shift check. Both dates start as validated,
        /// and the form as enabled, only when a swap is passed.
        /// </summary>
        public ApplyShiftSwapPage(ShiftSwap swap)
        {
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");
            InitializeComponent();
            // Unlike the new-request constructor, Date is not set to the current date here, so the
            // picker keeps the value the bound swap or the control supplies.
            startDatePicker.MinimumDate = new DateTime(App.CurrentDateTime.Year, 01, 01);
            endDatePicker.MinimumDate = new DateTime(App.CurrentDateTime.Year, 01, 01);
            startDatePicker.DateChanged = new Command(async () =>
            {
                await OnStartDateSelected();
            });
            endDatePicker.DateChanged = new Command(async () =>
            {
                await OnEndDateSelected();
            });
            startDatePicker.NullableDate = null;
            startDatePicker.EmptyStateText = "";
            endDatePicker.NullableDate = null;
            endDatePicker.EmptyStateText = "";
            HideApplyNow();
            shiftswap = swap;
            EditPage = true;
            if (swap != null)
            {
                startDateValidated = true;
                endDateValidated = true;
                EmployeePicker.IsEnabled = startDatePicker.IsEnabled = endDatePicker.IsEnabled = ButtonApply.IsEnabled = true;
            }
            BindingContext = shiftswap;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The loading below runs only when MarkPageBusy returns true, and MarkPageFree is
            // reached only on that path.
            if (MarkPageBusy())
            {
                List<string> listCategories = new List<string>() { "ApprovalStatus", "Project Assignation" };
                codes = await _codesManager.GetByCategories(listCategories, true);
                allEmployees = await _employeesManager.GetAllEmployees();
                var currentEmployee = allEmployees.Where(e => e.EmployeeId == App.UserId).FirstOrDefault();
                // Codes of the current user's projects flagged as shift projects; both pickers are
                // limited to these.
                var projectInShiftCode = currentEmployee.ProjectAssignation.Where(p => p.Projects.IsShift).Select(p => p.Projects.Code).ToList();
                // Each project is shown as "Title - Data", e.g. title "A" and data "B" give "A -
                // B"; ProjectSelectedIndexChanged rebuilds the same string to map the choice back
                // to a code.
                var projectType = codes.Where(c => c.Category == "Project Assignation" && projectInShiftCode.Contains(c.CodeId)).Select(x => x.Title + " - " + x.Data).ToList();
                ProjectPicker.ItemsSource = projectType;
                // Colleagues other than the user who are assigned to at least one of those shift
                // projects, shown as "First Last".
                var employee = allEmployees.Where(e => e.EmployeeId != App.UserId && e.ProjectAssignation.Any(p => projectInShiftCode.Contains(p.Projects.Code))).Select(s => s.FirstName + " " + s.LastName).ToList();
                EmployeePicker.ItemsSource = employee;
                // Loaded only once per page instance, so appearing again does not refetch the
                // user's dates.
                if (ShiftSwapDates == null)
                {
                    ShiftSwapDates = await _registerManager.GetShiftAndSwapDates(App.UserId);
                }
                if (EditPage)
                {
                    // The colleague's dates are loaded too, so a changed swap-to date is checked.
                    ShiftSwapToDates = await _registerManager.GetShiftAndSwapDates(shiftswap.ShiftSwapPerson);
                    // Preselects the stored project and colleague; the selection handlers act only
                    // while their picker has focus, so these assignments do not rerun their logic
                    // while the picker is unfocused.
                    ProjectPicker.SelectedItem = codes.Where(c => c.Category == "Project Assignation" && c.CodeId == shiftswap.ProjectCode).Select(x => x.Title + " - " + x.Data).FirstOrDefault();
                    EmployeePicker.SelectedItem = allEmployees.Where(e => e.EmployeeId == shiftswap.ShiftSwapPerson).Select(s => s.FirstName + " " + s.LastName).FirstOrDefault();
                }
                MarkPageFree();
            }
        }
        public void ProjectSelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a selection made while the picker has focus updates the swap and enables the
            // colleague and start-date pickers.
            if (ProjectPicker.IsFocused)
            {
                var picker = sender as Picker;
                if (picker == null || picker.SelectedItem == null)
                {
                    return;
                }
                string type = (string)picker.SelectedItem;
                // Maps the shown string back to a code id by rebuilding "Title - Data"; with no
                // match the default Guid is stored, and with duplicate strings the first code
                // wins.
                shiftswap.ProjectCode = codes.Where(c => c.Category == "Project Assignation" && (c.Title + " - " + c.Data) == type).Select(s => s.CodeId).FirstOrDefault();
                EmployeePicker.IsEnabled = true;
                startDatePicker.IsEnabled = true;
                if (startDateValidated && endDateValidated)
                    ButtonApply.IsEnabled = true;
                else
                    ButtonApply.IsEnabled = false;
            }
        }
        public async void EmployeeSelectedIndexChanged(object sender, EventArgs e)
        {
            if (EmployeePicker.IsFocused)
            {
                var picker = sender as Picker;
                if (picker == null || picker.SelectedItem == null)
                {
                    return;
                }
                string type = (string)picker.SelectedItem;
                // Looks the colleague up by full name; if two employees share a name, the first
                // one found is used.
                shiftswap.ShiftSwapPerson = allEmployees.Where(s => (s.FirstName + " " + s.LastName) == type).Select(x => x.EmployeeId).FirstOrDefault();
                // The colleague's shift dates are reloaded on every change of colleague. A swap-to
                // date picked earlier is checked again against them.
                ShiftSwapToDates = await _registerManager.GetShiftAndSwapDates(shiftswap.ShiftSwapPerson);
                // Rechecks the swap-to date against the newly loaded dates, so a date valid for
                // the previous colleague is cleared if this one has no shift then.
                ValidateDates(false);
                endDatePicker.IsEnabled = true;
                if (startDateValidated && endDateValidated)
                    ButtonApply.IsEnabled = true;
                else
                    ButtonApply.IsEnabled = false;
            }
        }
        async Task OnStartDateSelected()
        {
            // ValidateDates contains no await, so it finishes and sets the flags before they are
            // read on the next line.
            ValidateDates(true);
            if (startDateValidated && endDateValidated)
                ButtonApply.IsEnabled = true;
            else
                ButtonApply.IsEnabled = false;
        }
        async Task OnEndDateSelected()
        {
            ValidateDates(false);

            if (startDateValidated && endDateValidated)
                ButtonApply.IsEnabled = true;
            else
                ButtonApply.IsEnabled = false;
        }
        /// <summary>
        /// Checks one picker at a time: the start date against the user's shift dates, or the end
        /// date against the colleague's. The checked flag is set true first and turned false only
        /// when the picker holds a date, the list is loaded and the date is missing from it; an
        /// empty picker or an unloaded list leaves the flag true.
        /// </summary>
        async void ValidateDates(bool isStart)
        {
            DateTime startDate = startDatePicker.Date;
            DateTime endDate = endDatePicker.Date;

            if (isStart)
                startDateValidated = true;
            else
                endDateValidated = true;
            if (isStart)
            {
                if (startDatePicker.NullableDate != null)
                {
                    if (ShiftSwapDates != null)
                    {
                        // Contains uses exact DateTime equality, so a list value with a time part
                        // would not match a picked date.
                        if (!ShiftSwapDates.Contains(startDate))
                        {
                            startDateValidated = false;
                            // A rejected date is cleared from the picker and an error label is
                            // shown with the reason.
                            startDatePicker.NullableDate = null;
                            FromDateError.Text = "You Have No Shift on the Selected Date";
                            FromDateError.IsVisible = true;
                        }
                    }
                }
            }
            if (!isStart)
            {
                if (endDatePicker.NullableDate != null)
                {
                    if (ShiftSwapToDates != null)
                    {
                        if (!ShiftSwapToDates.Contains(endDate))
                        {
                            endDateValidated = false;
                            endDatePicker.NullableDate = null;
                            ToDateError.Text = "Selected Employee Don't have Shift on the Selected Date";
                            ToDateError.IsVisible = true;
                        }
                    }
                }
            }
        }
        public async void ButtonApplyLeave_Clicked(object sender, EventArgs e)
        {
            // A tap while an earlier one is still saving is ignored, so one swap is sent.
            if (IsBusy)
                return;
            // Marks the page busy so the IsBusy check above skips taps until MarkPageFree runs.
            MarkPageBusy();
            if (await ApplyShiftSwap())
            {
                await DisplayAlert("", "Applied ShiftSwap Successfully", "Ok");
                // On success the main page is replaced with the home page, which drops this page.
                Application.Current.MainPage = new MainPage(new HomePage());
            }
            MarkPageFree();
        }
        async Task<bool> ApplyShiftSwap()
        {
            bool success = true;
            int id = App.UserId;
            // Start picker date is the user's own shift date; end picker date is the colleague's
            // shift date to take.
            shiftswap.Date = startDatePicker.Date;
            shiftswap.SwapTo = endDatePicker.Date;
            shiftswap.EmployeeId = App.UserId;
            shiftswap.ReportingManager = App.ReportingManager;
            var employeeShift = await _registerManager.GetShiftById(App.UserId);
            var swapShift = await _registerManager.GetShiftById(shiftswap.ShiftSwapPerson);
            // Shift ids are found by matching the calendar day; if there is no shift that day the
            // id stays at its default value.
            shiftswap.ShiftId = employeeShift.Where(s => s.Date.Date == shiftswap.Date.Date).Select(x => x.ShiftId).FirstOrDefault();
            shiftswap.SwapId = swapShift.Where(s => s.Date.Date == shiftswap.SwapTo.Date).Select(x => x.ShiftId).FirstOrDefault();
            // The register service validates the swap first; saving happens only if it succeeds
            // and both local date flags are true.
            var modelStateResponse =  await _registerManager.ValidateShiftSwap(shiftswap);
            if (modelStateResponse.Success && startDateValidated && endDateValidated)
            {
                // The approval status is set to the code titled "Pending" from the codes loaded in
                // OnAppearing.
                Guid code = codes.Where(x => x.Title == "Pending").Select(x => x.CodeId).FirstOrDefault();
                // A nonzero ShiftSwapId means an existing swap, which is saved as modified;
                // otherwise a new swap is added with its created fields set.
                if (shiftswap.ShiftSwapId != 0)
                {
                    shiftswap.ObjectState = ObjectState.Modified;
                    shiftswap.Modified = App.CurrentDateTime;
                    shiftswap.Approved = code;
                    // Editing resets the approval to pending and clears the approver, so the
                    // changed request needs approval again.
                    shiftswap.ApprovedBy = 0;
                    shiftswap.ModifiedBy = id.ToString();
                    var shiftSwapResponse = await _registerManager.SaveShiftSwap(shiftswap);
                    if (!shiftSwapResponse.Success)
                    {
                        await DisplayAlert("Unable to Apply ShiftSwap", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                        success = false;
                    }
                    else
                    {
                        var ccEmail = _msSettings.GetValue<string>("CCEMailId");
                        // The e-mail call is not awaited; success is decided by the save response
                        // alone.
                        _registerManager.ShiftSwapEmailTrigger(shiftswap, ccEmail, true, false, true);
                    }
                }
                else
                {
                    shiftswap.ObjectState = ObjectState.Added;
                    shiftswap.Modified = App.CurrentDateTime;
                    shiftswap.ModifiedBy = id.ToString();
                    shiftswap.Created = App.CurrentDateTime;
                    shiftswap.Approved = code;
                    shiftswap.CreatedBy = id.ToString();
                    var shiftSwapResponse = await _registerManager.AddShiftSwap(shiftswap);
                    if (!shiftSwapResponse.Success)
                    {
                        await DisplayAlert("Unable to Apply ShiftSwap", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                        success = false;
                    }
                    else
                    {
                        var ccEmail = _msSettings.GetValue<string>("CCEMailId");
                        _registerManager.ShiftSwapEmailTrigger(shiftswap, ccEmail, true, false, true);
                    }
                }
            }
            else
            {
                // The service's own message is shown when its validation fails; the generic
                // message appears only when it passed but a date flag is false.
                if (!modelStateResponse.Success)
                {
                    await DisplayAlert("Unable to Apply ShiftSwap", modelStateResponse.Message, "Ok");
                }
                else if (!startDateValidated || !endDateValidated)
                {
                    await DisplayAlert("Unable to Apply ShiftSwap", "Please verify the Required Fields", "Ok");
                }
                success = false;
            }
            return success;
        }
    }
}
