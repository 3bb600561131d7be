/*
 * Shows and edits an employee's personal details, with four code pickers for gender, marital
 * status, nationality and blood group. Each picker lists the entries of the view model's Codes
 * collection for one category and preselects the entry whose CodeId matches the employee. Edit
 * switches the page into edit mode. Save validates the fields, writes the picked CodeIds onto the
 * employee, builds a change log against the stored record, saves, and then reloads the employee.
 * Cancel reloads the employee and reselects the pickers.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.ViewModels;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using Plugin.Media;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.Managers;
using Portal.Shared.Core.Responses;
using ZalbeVex.Shared.Helper.CustomControls;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalInfoPage : BasePage
    {

        /// <summary>
        /// Set only by the constructor that takes a view model; the parameterless constructor
        /// leaves it unassigned.
        /// </summary>
        private PersonViewModel vm;
        private IEmployeesManager _employeesManager;
        private IChangeLogHelper _changeLogHelper;
        public PersonalInfoPage()
        {
            InitializeComponent();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
        }
        public PersonalInfoPage(PersonViewModel viewModel)
        {
            vm = viewModel;
            InitializeComponent();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
            HideApplyNow();
        }
        /// <summary>
        /// Binds each picker to the codes of its category and selects the employee's current value.
        /// If no code matches, FirstOrDefault gives null and IndexOf(null) gives -1, so the picker
        /// shows no selection. For example, with Genders [A (CodeId 1), B (CodeId 2)] and employee
        /// Gender 2, the index is 1.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            var Genders = vm.Codes.Where(c => c.Category == "Gender").ToList();
            var MaritalStatus = vm.Codes.Where(c => c.Category == "Marital Status").ToList();
            var Nationalities = vm.Codes.Where(c => c.Category == "Nationality").ToList();
            var BloodGroups = vm.Codes.Where(c => c.Category == "Blood Group").ToList();
            GenderPicker.ItemsSource = Genders;
            GenderPicker.SelectedIndex = Genders.IndexOf(Genders.Where(c => c.CodeId == vm.BaseEmployee.Gender).FirstOrDefault());
            MaritalStatusPicker.ItemsSource = MaritalStatus;
            MaritalStatusPicker.SelectedIndex = MaritalStatus.IndexOf(MaritalStatus.Where(c => c.CodeId == vm.BaseEmployee.MaritalStatus).FirstOrDefault());
            NationalityPicker.ItemsSource = Nationalities;
            NationalityPicker.SelectedIndex = Nationalities.IndexOf(Nationalities.Where(c => c.CodeId == vm.BaseEmployee.Nationality).FirstOrDefault());
            BloodGroupPicker.ItemsSource = BloodGroups;
            BloodGroupPicker.SelectedIndex = BloodGroups.IndexOf(BloodGroups.Where(c => c.CodeId == vm.BaseEmployee.BloodGroup).FirstOrDefault());
        }
        /// <summary>
        /// Switches the page into edit mode by hiding the Edit button, setting vm.IsEdit and
        /// showing the save/cancel stack. Cancel_Clicked and a successful save undo these same
        /// three steps.
        /// </summary>
        private async void Edit_Clicked(object sender, EventArgs e)
        {
            EditButton.IsVisible = false;
            vm.IsEdit = true;
            SaveStack.IsVisible = true;
        }
        private async void Save_Clicked(object sender, EventArgs e)
        {
            // Validation runs before MarkPageBusy, so an invalid form only flags its fields and
            // never takes the busy state.
            var isValid = await IsValid();
            if (isValid)
            {
                // MarkPageBusy returns false while the device is offline, so this tap does nothing
                // then.
                if (MarkPageBusy())
                {
                    try
                    {
                        var employeeId = App.UserId;
                        var currentManager = App.ReportingManager;
                        var employee = vm.BaseEmployee;
                        employee.Modified = App.CurrentDateTime;
                        employee.ModifiedBy = employeeId.ToString();

                        // IsValid has already rejected empty pickers, but the as-cast yields null
                        // for an item that is not a Code. The CodeId access would then throw, and
                        // the catch below shows the error alert.
                        Code gender = GenderPicker.SelectedItem as Code;
                        employee.Gender = gender.CodeId;
                        Code maritalStatus = MaritalStatusPicker.SelectedItem as Code;
                        employee.MaritalStatus = maritalStatus.CodeId;
                        Code nationality = NationalityPicker.SelectedItem as Code;
                        employee.Nationality = nationality.CodeId;
                        Code bloodGroup = BloodGroupPicker.SelectedItem as Code;
                        employee.BloodGroup = bloodGroup.CodeId;

                        // The stored record is loaded before SaveEmployees, so the change log
                        // compares the saved values with the edited ones. Loading it after the
                        // save could return the edits themselves.
                        var previousEmployee = await _employeesManager.GetEmployeesById(employee.EmployeeId);
                    var changeLog =  await _changeLogHelper.GetChanges(previousEmployee, employee);
                        var result = await _employeesManager.SaveEmployees(employee);
                        if (result.Success)
                        {
                            // Reached only when the save reports Success. The change log is sent
                            // under the "Profile" label. The employee is then reloaded from the
                            // manager and the page returns to view mode.
                            _employeesManager.EmailUpdates(Convert.ToInt32(employeeId), changeLog, "Profile", true);
                            var empVm = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm.BaseEmployee = empVm.Employee;
                            EditButton.IsVisible = true;
                            vm.IsEdit = false;
                            SaveStack.IsVisible = false;
                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                        else
                        {
                        await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                    }
                    }
                    catch (Exception)
                    {
                        await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                    }
                    finally
                    {
                    // Runs after success, after a reported failure and after an exception,
                    // releasing the busy state taken by MarkPageBusy.
                    MarkPageFree();
                    }
                }
            }
            
        }
        /// <summary>
        /// Discards unsaved edits by reloading the employee, then reselects each picker with the
        /// same lookup as OnAppearing. The pickers' ItemsSource is left as OnAppearing set it. This
        /// path does not take the page busy state.
        /// </summary>
        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            var empVm = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
            vm.BaseEmployee = empVm.Employee;
            var Genders = vm.Codes.Where(c => c.Category == "Gender").ToList();
            var MaritalStatus = vm.Codes.Where(c => c.Category == "Marital Status").ToList();
            var Nationalities = vm.Codes.Where(c => c.Category == "Nationality").ToList();
            var BloodGroups = vm.Codes.Where(c => c.Category == "Blood Group").ToList();
            GenderPicker.SelectedIndex = Genders.IndexOf(Genders.Where(c => c.CodeId == vm.BaseEmployee.Gender).FirstOrDefault());
            MaritalStatusPicker.SelectedIndex = MaritalStatus.IndexOf(MaritalStatus.Where(c => c.CodeId == vm.BaseEmployee.MaritalStatus).FirstOrDefault());
            NationalityPicker.SelectedIndex = Nationalities.IndexOf(Nationalities.Where(c => c.CodeId == vm.BaseEmployee.Nationality).FirstOrDefault());
            BloodGroupPicker.SelectedIndex = BloodGroups.IndexOf(BloodGroups.Where(c => c.CodeId == vm.BaseEmployee.BloodGroup).FirstOrDefault());
            EditButton.IsVisible = true;
            vm.IsEdit = false;
            SaveStack.IsVisible = false;
        }
        /// <summary>
        /// Checks every field instead of stopping at the first failure, so all invalid fields get
        /// an error border in one pass. The shakes are awaited in turn, so the fields shake one
        /// after another. A name is invalid only when its text is null or exactly empty, so a name
        /// of spaces passes.
        /// </summary>
        private async Task<bool> IsValid()
        {
            var valid = true;
            if (fNameEntry.Text == null || fNameEntry.Text == "")
            {
                fNameEntry.IsBorderErrorVisible = true;
                await ShakeView(fNameEntry);
                valid = false;
            }
            if (lNameEntry.Text == null || lNameEntry.Text == "")
            {
                lNameEntry.IsBorderErrorVisible = true;
                await ShakeView(lNameEntry);
                valid = false;
            }
            // A picker has no selected item when OnAppearing or Cancel found no matching code and
            // set its index to -1.
            if(GenderPicker.SelectedItem == null)
            {
                GenderPicker.IsBorderErrorVisible = true;
                await ShakeView(GenderPicker);
                valid = false;
            }
            if (MaritalStatusPicker.SelectedItem == null)
            {
                MaritalStatusPicker.IsBorderErrorVisible = true;
                await ShakeView(MaritalStatusPicker);
                valid = false;
            }
            if (NationalityPicker.SelectedItem == null)
            {
                NationalityPicker.IsBorderErrorVisible = true;
                await ShakeView(NationalityPicker);
                valid = false;
            }
            if (BloodGroupPicker.SelectedItem == null)
            {
                BloodGroupPicker.IsBorderErrorVisible = true;
                await ShakeView(BloodGroupPicker);
                valid = false;
            }
            return valid;
        }
    }
}
