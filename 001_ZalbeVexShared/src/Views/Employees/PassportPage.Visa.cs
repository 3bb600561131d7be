/*
 * Adds, edits and deletes an employee's visas on the passport page, and validates the passport and
 * visa form fields. A save first runs IsValidVisa and then copies the picker selections into the
 * shared employeesVisa. It builds a change log and calls AddVisa when VisaId is 0, or SaveVisa
 * otherwise. After a successful add, edit or delete, the page emails the change, reloads the
 * employee's details and rebinds the pickers, vm, BindingContext and PassportListView from them.
 * Each of these actions runs between MarkPageBusy and MarkPageFree.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Newtonsoft.Json;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Helpers;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    public partial class PassportPage : BasePage
    {
        async void SaveVisa_Clicked(object sender, EventArgs e)
        {
            // IsValidVisa runs all five checks before returning, so every missing field is marked
            // and shaken at once, not only the first.
            if (await IsValidVisa())
            {
                // The save work runs only when MarkPageBusy returns true, and it ends with
                // MarkPageFree after either result.
                if (MarkPageBusy())
                {
                    int employeeId = App.UserId;
                    var i = App.ReportingManager;
                    // IsValidVisa has already required a selection in each picker, so the chosen
                    // Code and passport values can be copied onto employeesVisa.
                    var type = TypePicker.SelectedItem as Code;
                    employeesVisa.VisaType = type.CodeId;
                    var country = CountryPicker.SelectedItem as Code;
                    employeesVisa.Country = country.CodeId;
                    var passportId = PassportPicker.SelectedItem as EmployeesPassport;
                    employeesVisa.PassportId = passportId.PassportId;
                    // Takes the stored copy of this visa from a fresh server read by flattening
                    // every passport's visas and matching VisaId. Only the edit branch uses it.
                    var prevVisa = (await _employeesManager.GetEmployeesById(App.UserId)).EmployeesPassport.SelectMany(p => p.EmployeesVisa).ToList().Where(a => a.VisaId == employeesVisa.VisaId).FirstOrDefault();
                    List<ChangeLog> changeLog;
                    // A VisaId of 0 marks a visa that has never been stored, so it is added; any
                    // other id is updated.
                    if (employeesVisa.VisaId == 0)
                    {
                        // Diffing against a blank EmployeesVisa lists every filled field as a
                        // change. Because it runs before the audit fields below are set, those
                        // fields stay out of the log.
                        changeLog = await _changeLogHelper.GetChanges(new EmployeesVisa(), employeesVisa);
                        employeesVisa.EmployeeId = App.UserId;
                        employeesVisa.Created = App.CurrentDateTime;
                        employeesVisa.CreatedBy = employeeId.ToString();
                        employeesVisa.Modified = App.CurrentDateTime;
                        employeesVisa.ModifiedBy = employeeId.ToString();
                        var res = await _employeesManager.AddVisa(employeesVisa);
                        if (res.Success)
                        {
                            // The last argument is false here and true on the edit path, which is
                            // the only difference between the two EmailUpdates calls.
                            _employeesManager.EmailUpdates(employeeId, changeLog, "Visa", false);
                            // Hides the edit form and shows the data view and add button again, as
                            // Cancel does.
                            DataStack.IsVisible = true;
                            EditVisaStack.IsVisible = false;
                            AddPassportVisaButton.IsVisible = true;
                            // Reloads the employee from the server so the list and pickers show
                            // the stored visa, including any id assigned on insert.
                            EmployeesViewModel empDet = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = empDet.Employee;
                            vm.Codes = empDet.Codes;

                            // The reloaded codes are split by Category: "Country" codes feed
                            // CountryPicker and "Visa" codes feed TypePicker.
                            var countries = vm.Codes.Where(c => c.Category == "Country").ToList();
                            CountryPicker.ItemsSource = countries;

                            List<Code> visas = vm.Codes.Where(c => c.Category == "Visa").ToList();
                            TypePicker.ItemsSource = visas;

                            // The passport picker is refilled from the reloaded employee, so it
                            // offers the same passports the list shows.
                            PassportPicker.ItemsSource = vm.BaseEmployee.EmployeesPassport.ToList();

                            this.BindingContext = vm;

                            // The list source is rebuilt from the reloaded employee, not from the
                            // edited object.
                            PassportListView.ItemsSource = GetGroupedAssignation(vm.BaseEmployee);

                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                        else
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                    }
                    else
                    {
                        // Diffing the stored copy against the edited visa logs only the fields
                        // that really changed. It runs before Modified and ModifiedBy are stamped,
                        // so those stamps do not show up as changes.
                        changeLog = await _changeLogHelper.GetChanges(prevVisa, employeesVisa);
                        employeesVisa.Modified = App.CurrentDateTime;
                        employeesVisa.ModifiedBy = employeeId.ToString();
                        // On update only Modified and ModifiedBy are set; Created and CreatedBy
                        // keep the values already on the object.
                        var res = await _employeesManager.SaveVisa(employeesVisa);
                        if (res.Success)
                        {
                            _employeesManager.EmailUpdates(employeeId, changeLog, "Visa", true);
                            DataStack.IsVisible = true;
                            EditVisaStack.IsVisible = false;
                            AddPassportVisaButton.IsVisible = true;
                            // As on the add path, the reloaded data replaces vm, so later lookups
                            // see the saved visa.
                            EmployeesViewModel personDetails = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            PersonViewModel viewModel = new PersonViewModel();
                            viewModel.BaseEmployee = personDetails.Employee;
                            viewModel.Codes = personDetails.Codes;

                            var countries = viewModel.Codes.Where(c => c.Category == "Country").ToList();
                            CountryPicker.ItemsSource = countries;

                            List<Code> visas = viewModel.Codes.Where(c => c.Category == "Visa").ToList();
                            TypePicker.ItemsSource = visas;

                            PassportPicker.ItemsSource = viewModel.BaseEmployee.EmployeesPassport.ToList();

                            // Sets vm and BindingContext together, so the bound view and later
                            // lookups through vm use the same reloaded data.
                            this.BindingContext = vm = viewModel;

                            PassportListView.ItemsSource = GetGroupedAssignation(viewModel.BaseEmployee);

                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                        else
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                    }
                    // Runs after success and failure alike, so the busy state is released
                    // whichever alert was shown.
                    MarkPageFree();
                }
            }
        }

        /// <summary>
        /// Leaves the edit form by restoring the same visibility a successful save sets. Nothing is
        /// sent to the server.
        /// </summary>
        async void CancelVisa_Clicked(object sender, EventArgs e)
        {
            DataStack.IsVisible = true;
            EditVisaStack.IsVisible = false;
            AddPassportVisaButton.IsVisible = true;
        }

        async void DeleteVisa_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Delete", "Are you sure, you want to Delete?", "Yes", "No"))
            {
                if (MarkPageBusy())
                {
                    int employeeId = App.UserId;
                    int visaId = 0;
                    // The tap gesture's parameter carries the visa id. A null parameter, or one
                    // that converts to 0, leaves visaId at 0, so nothing is deleted but the page
                    // is still freed.
                    if (((TappedEventArgs)e).Parameter != null)
                    {
                        visaId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                    }
                    if (visaId != 0)
                    {
                        // Unlike the save path, the visa being deleted is found in the current vm
                        // rather than in a fresh server read.
                        var prevVisa = vm.BaseEmployee.EmployeesPassport.SelectMany(p => p.EmployeesVisa).ToList().Where(a => a.VisaId == visaId).FirstOrDefault();
                        // Diffing the old visa against a blank one lists each field that the
                        // delete removes.
                        var changeLog = await _changeLogHelper.GetChanges(prevVisa, new EmployeesVisa());
                        var result = await _employeesManager.DeleteVisa(visaId);
                        if (result.Success)
                        {
                            // Emailing happens only after DeleteVisa reports success, so a failed
                            // delete sends no notice.
                            _employeesManager.EmailDeletes(employeeId, changeLog, "Visa");
                            DataStack.IsVisible = true;
                            EditVisaStack.IsVisible = false;
                            AddPassportVisaButton.IsVisible = true;
                            // After a delete, the pickers, vm, BindingContext and list are
                            // reloaded, so later edits and deletes look records up in fresh data.
                            EmployeesViewModel personDetails = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            PersonViewModel viewModel = new PersonViewModel();
                            viewModel.BaseEmployee = personDetails.Employee;
                            viewModel.Codes = personDetails.Codes;

                            var countries = viewModel.Codes.Where(c => c.Category == "Country").ToList();
                            CountryPicker.ItemsSource = countries;

                            List<Code> visas = viewModel.Codes.Where(c => c.Category == "Visa").ToList();
                            TypePicker.ItemsSource = visas;

                            PassportPicker.ItemsSource = viewModel.BaseEmployee.EmployeesPassport.ToList();

                            this.BindingContext = vm = viewModel;
                            PassportListView.ItemsSource = GetGroupedAssignation(viewModel.BaseEmployee);
                            await DisplayAlert("Success", "Deleted the Record Successfully", "Ok");
                        }
                        else
                        {
                            await DisplayAlert("Error!", "Unable to Delete the Details. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                    }
                    // Reached whether or not a delete was attempted, releasing the busy state
                    // taken above.
                    MarkPageFree();
                }
            }
        }

        #region methods
        /// <summary>
        /// Checks the passport number text and both passport dates, one after another. Each failing
        /// field gets an error border and an awaited shake. For example, an empty number plus a
        /// missing To date gives two shakes in sequence, and the method returns false.
        /// </summary>
        private async Task<bool> IsValidPassport()
        {
            bool valid = true;
            // Both null and the empty string count as missing. Whitespace-only text passes.
            if (passportEntry.Text == null || passportEntry.Text == "")
            {
                passportEntry.IsBorderErrorVisible = true;
                await ShakeView(passportEntry);
                valid = false;
            }
            // The date pickers use NullableDate, so an unset date is caught as having no value,
            // not as a default date.
            if (!FromDatePicker.NullableDate.HasValue)
            {
                FromDatePicker.IsBorderErrorVisible = true;
                await ShakeView(FromDatePicker);
                valid = false;
            }
            if (!ToDatePicker.NullableDate.HasValue)
            {
                ToDatePicker.IsBorderErrorVisible = true;
                await ShakeView(ToDatePicker);
                valid = false;
            }            
            return valid;
        }
        /// <summary>
        /// Checks the passport, country and type pickers and both visa dates, in that order. Every
        /// failing control is flagged before the single result is returned, so the user sees all
        /// problems from one tap.
        /// </summary>
        private async Task<bool> IsValidVisa()
        {
            bool valid = true;
            if (PassportPicker.SelectedItem == null)
            {
                PassportPicker.IsBorderErrorVisible = true;
                await ShakeView(PassportPicker);
                valid = false;
            }

            if (CountryPicker.SelectedItem == null)
            {
                CountryPicker.IsBorderErrorVisible = true;
                await ShakeView(CountryPicker);
                valid = false;
            }
            if (TypePicker.SelectedItem == null)
            {
                TypePicker.IsBorderErrorVisible = true;
                await ShakeView(TypePicker);
                valid = false;
            }
            // The visa dates are checked only for presence. A From date later than the To date
            // still passes.
            if (!VisaFromDatePicker.NullableDate.HasValue)
            {
                VisaFromDatePicker.IsBorderErrorVisible = true;
                await ShakeView(VisaFromDatePicker);
                valid = false;
            }
            if (!VisaToDatePicker.NullableDate.HasValue)
            {
                VisaToDatePicker.IsBorderErrorVisible = true;
                await ShakeView(VisaToDatePicker);
                valid = false;
            }           
            return valid;
        }
        #endregion
    }
}
