/*
 * A Xamarin.Forms page shows an employee's identity attributes and lets the user add, edit or
 * delete them by switching between the read-only DataStack and the EditStack form. Edit and Add
 * put the record being worked on into employeesAttribute and bind the form to it, so one of them
 * must run before Save or IsValid reads that field. Save validates, diffs the record into a change
 * log, sends an add or save request and then emails the changes. After each successful save or
 * delete, the page reloads the employee from the server into a new PersonViewModel and rebinds, so
 * vm always reflects the last reload.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Helper.CustomControls;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Managers;
using Portal.Shared.Core.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Portal.Microservices.Employees.Core.Models;
using System.Collections.Generic;
using Portal.Gateways.Users.Core.Models;
using ChangeLog = Portal.Gateways.Users.Core.Models.ChangeLog;
using Newtonsoft.Json;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdentityPage : BasePage
    {
        /// <summary>
        /// Holds the employee and the code list the page is bound to; save and delete replace it
        /// with a fresh instance rather than updating it.
        /// </summary>
        private PersonViewModel vm;
        /// <summary>
        /// The record bound to the edit form; an AttributeId of 0 marks it as new for both IsValid
        /// and Save.
        /// </summary>
        private EmployeesAttributes employeesAttribute;
        private IEmployeesManager _employeesManager;
        private IChangeLogHelper _changeLogHelper;
        public IdentityPage()
        {
            InitializeComponent();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
        }

        public IdentityPage(PersonViewModel viewModel)
        {
            vm = viewModel;
            InitializeComponent();
            BindingContext = vm;
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();

            // Clearing the selection after a tap keeps rows from staying highlighted, since the
            // row actions are tap gestures and not selection.
            IdentityListView.ItemTapped += (sender, e) => {
                if (e.Item == null)
                    return;
                (sender as ListView).SelectedItem = null;
            };

            // Only codes in the "Identity" category are offered as types; the same filter is
            // reapplied after every reload.
            var filteredlist = vm.Codes.Where(c => c.Category == "Identity").ToList();
            TypePicker.ItemsSource = filteredlist;

            HideApplyNow();
        }

        /// <summary>
        /// The tap parameter carries the AttributeId; the cast means this handler expects
        /// TappedEventArgs, and any other EventArgs throws InvalidCastException.
        /// </summary>
        private async void Edit_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();

            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;

            // With no parameter the form still opens, but employeesAttribute and the form's
            // binding keep whatever the previous Add or Edit left there.
            if(((TappedEventArgs)e).Parameter != null)
            {
                int attributeId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                // The edit form is bound to a copy of the record held in the view model's list, so
                // typing in the number field changes the list only once it is saved.
                employeesAttribute = JsonConvert.DeserializeObject<EmployeesAttributes>(JsonConvert.SerializeObject(vm.BaseEmployee.EmployeesAttributes.Where(a => a.AttributeId == attributeId).FirstOrDefault()));
                // Preselects the picker entry whose CodeId matches the record's TypeCodeId, or
                // leaves it empty when no Identity code matches.
                TypePicker.SelectedItem = vm.Codes.Where(c => c.Category == "Identity" && c.CodeId == employeesAttribute.TypeCodeId).FirstOrDefault();
                EditStack.BindingContext = employeesAttribute;
            }

            
            MarkPageFree();
        }

        private async void Add_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;
            // Add re-enables the type picker, which Edit leaves in its current state.
            TypePicker.IsEnabled = true;

            TypePicker.SelectedItem = null;
            // A new instance has AttributeId 0, which sends Save down the add branch and makes
            // IsValid check every existing attribute for a duplicate type.
            employeesAttribute = new EmployeesAttributes();
            EditStack.BindingContext = employeesAttribute;
            MarkPageFree();
        }

        private async void Save_Clicked(object sender, EventArgs e)
        {
            // Validation runs before the busy flag is taken, and the save goes ahead only when
            // MarkPageBusy returns true.
            if (await IsValid())
            {
                if(MarkPageBusy())
                {
                    int employeeId = App.UserId;
                    var ReportingManager = App.ReportingManager;

                    var role = TypePicker.SelectedItem as Code;
                    employeesAttribute.TypeCodeId = role.CodeId;
                    // The old value is read from the server, not from vm, so the edit change log
                    // compares against the stored record; only the edit branch uses it.
                    EmployeesAttributes oldValue = (await _employeesManager.GetEmployeesById(App.UserId)).EmployeesAttributes.Where(a => a.AttributeId == employeesAttribute.AttributeId).FirstOrDefault();

                    if (employeesAttribute.AttributeId == 0) {
                        // Diffing against an empty record makes every filled field count as a
                        // change. The audit fields are stamped after the diff, so they stay out of
                        // the log.
                        List<ChangeLog> changeLog = await _changeLogHelper.GetChanges(new EmployeesAttributes(), employeesAttribute);
                        employeesAttribute.EmployeeId = App.UserId;
                        employeesAttribute.Created = App.CurrentDateTime;
                        employeesAttribute.CreatedBy = employeeId.ToString();
                        employeesAttribute.Modified = App.CurrentDateTime;
                        employeesAttribute.ModifiedBy = employeeId.ToString();

                        var result = await _employeesManager.AddAttributes(employeesAttribute);
                        if (!result.Success)
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                        else
                        {
                            // The email is built from the change log taken before the audit stamps
                            // were set.
                            _employeesManager.EmailUpdates(employeeId, changeLog, "Attribute");
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;

                            // Reloading replaces vm with server data, so the list shows the
                            // AttributeId the server assigned. The duplicate-type check in IsValid
                            // then works against the reloaded list.
                            var responseDetails = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = responseDetails.Employee;
                            vm.Codes = responseDetails.Codes;
                            var filteredlist = vm.Codes.Where(c => c.Category == "Identity").ToList();
                            TypePicker.ItemsSource = filteredlist;

                            BindingContext = vm;

                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                    }
                    else
                    {
                        // Diffs the server copy against the edited copy; Modified and ModifiedBy
                        // are set afterwards, so they stay out of the emailed changes.
                        List<ChangeLog> changeLog = await _changeLogHelper.GetChanges(oldValue, employeesAttribute);
                        employeesAttribute.Modified = App.CurrentDateTime;
                        employeesAttribute.ModifiedBy = employeeId.ToString();

                        var result = await _employeesManager.SaveAttributes(employeesAttribute);
                        if (!result.Success)
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                       }
                        else
                        {
                            // Unlike the add branch, this call passes an extra true argument.
                            _employeesManager.EmailUpdates(employeeId, changeLog, "Attribute", true);
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;

                            var responseDetails = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = responseDetails.Employee;
                            vm.Codes = responseDetails.Codes;
                            var filteredlist = vm.Codes.Where(c => c.Category == "Identity").ToList();
                            TypePicker.ItemsSource = filteredlist;

                            BindingContext = vm;

                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                    }
                    
                    // Reached after both success and failure alerts, so the page is freed even
                    // when the server rejects the change.
                    MarkPageFree();
                }
            }
           
        }

        /// <summary>
        /// Only hides the form. Because Edit binds the form to a copy, the list stays unchanged,
        /// and the next Add or Edit replaces employeesAttribute anyway.
        /// </summary>
        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            DataStack.IsVisible = true;
            EditStack.IsVisible = false;
            AddButton.IsVisible = true;
        }

        private async void Delete_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Delete", "Are you sure, you want to Delete?", "Yes", "No"))
            {
                if (MarkPageBusy())
                {
                    int employeeId = App.UserId;
                    // Stays 0 when the tap carries no parameter; nothing is deleted then, but the
                    // page is still freed.
                    int attributeId = 0;

                    if (((TappedEventArgs)e).Parameter != null)
                    {
                        attributeId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                    }
                    if (attributeId != 0)
                    {
                        // The deleted record is taken from the local vm list. Diffing it against
                        // an empty record makes every field appear as removed in the emailed log.
                        var deleteRole = vm.BaseEmployee.EmployeesAttributes.Where(a => a.AttributeId == attributeId).FirstOrDefault();
                        List<ChangeLog> changeLog = await _changeLogHelper.GetChanges(deleteRole, new EmployeesAttributes());
                        var employeesResponse = await _employeesManager.DeleteAttribute(attributeId);
                        if (employeesResponse.Success)
                        {
                            _employeesManager.EmailDeletes(employeeId, changeLog, "Attribute");
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;

                            var responseDetails = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = responseDetails.Employee;
                            vm.Codes = responseDetails.Codes;
                            var filteredlist = vm.Codes.Where(c => c.Category == "Identity").ToList();
                            TypePicker.ItemsSource = filteredlist;
                          
                            BindingContext = vm;

                            await DisplayAlert("Success", "Deleted the Record Successfully", "Ok");
                        }
                        else
                        {
                            await DisplayAlert("Error!", "Unable to Delete the Details. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                    }

                    MarkPageFree();
                }
            }
        }

        /// <summary>
        /// Both field checks always run, so an empty type and an empty number are flagged and
        /// shaken together before the method returns false.
        /// </summary>
        private async Task<Boolean> IsValid()
        {
            var result = true;
            if (TypePicker.SelectedItem == null)
            {
                TypePicker.IsBorderErrorVisible = true;
                await ShakeView(TypePicker);
                result = false;
            }

            // Only null or empty text fails; whitespace-only input passes.
            if (numberEntry.Text == null || numberEntry.Text == "")
            {
                numberEntry.IsBorderErrorVisible = true;
                await ShakeView(numberEntry);
                result = false;
            }

            if(result)
            {
                var typeCode = TypePicker.SelectedItem as Code;

                // A new record fails if any existing attribute already has the chosen type. An
                // edited record excludes itself, so keeping its own type passes. Example: with
                // attributes {Id 5, type 10} and {Id 7, type 12}, editing Id 5 as type 10 passes,
                // editing Id 5 to type 12 fails, and adding type 10 fails.
                if (((employeesAttribute.AttributeId == 0) && (vm.BaseEmployee.EmployeesAttributes.Any(x => x.TypeCodeId == typeCode.CodeId))) ||
                    ((employeesAttribute.AttributeId != 0) && (vm.BaseEmployee.EmployeesAttributes.Any(x => (x.AttributeId != employeesAttribute.AttributeId) && (x.TypeCodeId == typeCode.CodeId)))))
                {
                    await DisplayAlert("Alert!", "Identity with Same Type exists already. Please select a different Type.", "Ok");
                    result = false;
                }
            }

            return result;
        }


    }
}
