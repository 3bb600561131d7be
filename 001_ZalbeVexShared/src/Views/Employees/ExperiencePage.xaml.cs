/*
 * Shows an employee's work experience records and lets the user add, edit and delete them through
 * one form that takes the place of the record list. DataStack lists records from the
 * PersonViewModel, while EditStack is bound to the separate record held in employeesExperience.
 * Add_Clicked or Edit_Clicked must run before Save_Clicked, because saving reads and writes that
 * field. Saving and deleting first build a change set with the change-log helper and then call the
 * employees manager. On success they email the changes and reload the employee details to rebuild
 * the view model and the country picker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.ViewModels;
using Portal.Gateways.Users.Core.Models;
using Portal.Shared.Core.Models;
using SkiaSharp;
using ZalbeVex.Shared.Managers;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core;
using ZalbeVex.Shared.Helper.CustomControls;
using Microcharts;
using Portal.Gateways.Users.Core;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Newtonsoft.Json;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExperiencePage : BasePage
    {

        #region "Declarations"

        /// <summary>
        /// The page's view model. Edit and Delete look up records in its BaseEmployee list, and a
        /// successful save replaces it with a freshly loaded one.
        /// </summary>
        PersonViewModel vm;
        /// <summary>
        /// The record the edit form is bound to: a new instance after Add, or a deserialized copy
        /// after Edit. Save treats an ExperienceId of 0 as a new record and anything else as an
        /// update.
        /// </summary>
        EmployeesExperience employeesExperience;

        /// <summary>
        /// Both services are resolved from ServiceLocator by each constructor.
        /// </summary>
        IEmployeesManager _employeesManager;
        IChangeLogHelper _changeLogHelper;
        #endregion


        /// <summary>
        /// Resolves only the two services. vm, the picker items, the date limits and the list tap
        /// handler stay unset.
        /// </summary>
        public ExperiencePage()
        {
            InitializeComponent();

            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
        }

        /// <summary>
        /// vm is assigned before InitializeComponent and before it becomes the BindingContext, and
        /// the code below reads vm.Codes, so viewModel must not be null.
        /// </summary>
        public ExperiencePage(PersonViewModel viewModel)
        {
            vm = viewModel;
            InitializeComponent();
            BindingContext = vm;
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
            // Clearing SelectedItem after each tap keeps a row from staying selected, so the same
            // row can be tapped again. A tap with no item is ignored.
            ExperienceItemsListView.ItemTapped += delegate (object sender, ItemTappedEventArgs e)
            {
                if (e.Item == null)
                    return;

                ((ListView)sender).SelectedItem = null;
            };

            // Only codes in the "Country" category feed the picker. A record's Country is later
            // matched against their CodeId.
            var ddData = vm.Codes
           .Where(c => c.Category == "Country");

            // Setting up data for the Dropdown.
            TypePicker.ItemsSource = ddData.ToList();
            // Both pickers start at App.CurrentDateTime and cannot go past it, so no experience
            // can end or start in the future.
            FromDatePicker.Date = App.CurrentDateTime;
            ToDatePicker.Date = App.CurrentDateTime;
            FromDatePicker.MaximumDate = App.CurrentDateTime;
            ToDatePicker.MaximumDate = App.CurrentDateTime;
            // Each change of the start date runs OnStartDateSelected, which moves the end picker's
            // lower bound with it.
            FromDatePicker.DateChanged = new Command(async () => await OnStartDateSelected());
            HideApplyNow();
        }
        /// <summary>
        /// Keeps ToDatePicker.MinimumDate equal to the chosen start date, so an end date earlier
        /// than the start cannot be picked.
        /// </summary>
        async Task OnStartDateSelected()
        {
            ToDatePicker.MinimumDate = FromDatePicker.Date;
        }

        #region "Event Handlers"


        // Data Stack InVisible and Edit Stack Controls Visible and AddButton InVisible
        private async void Edit_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();

            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;

            // The tap parameter carries the record's ExperienceId. Without it the form is shown,
            // but employeesExperience and the form keep whatever they last held.
            if (((TappedEventArgs)e).Parameter != null)
            {
                int experienceId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                // EditStack is bound to a copy of the instance held in the list, so the entries
                // reach the list only once they are saved.
                employeesExperience = JsonConvert.DeserializeObject<EmployeesExperience>(JsonConvert.SerializeObject(vm.BaseEmployee.EmployeesExperience.Where(a => a.ExperienceId == experienceId).FirstOrDefault()));
                // Selects the picker entry whose CodeId equals the stored Country, or none when no
                // country code matches it.
                TypePicker.SelectedItem = vm.Codes.Where(c => c.Category == "Country" && c.CodeId == employeesExperience.Country).FirstOrDefault();
                EditStack.BindingContext = employeesExperience;
                // The end picker's minimum is set to this record's start before its end date is
                // assigned. This way a minimum left from a previous record cannot clamp the stored
                // end date.
                FromDatePicker.Date = employeesExperience.FromDate;
                ToDatePicker.MinimumDate = FromDatePicker.Date;
                ToDatePicker.Date = employeesExperience.ToDate;
            }
            MarkPageFree();

        }



        // Data Stack InVisible and Edit Stack Controls Visible and AddButton InVisible
        private async void Add_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();

            // A fresh instance, so nothing typed into the form touches records already in the
            // list.
            employeesExperience = new EmployeesExperience();
            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;


            TypePicker.IsEnabled = true;
            TypePicker.SelectedItem = null;

            // Date gets a concrete value while NullableDate is cleared, so the picker shows empty.
            // IsValid rejects a null NullableDate, so the user must pick both dates.
            FromDatePicker.Date = App.CurrentDateTime;
            FromDatePicker.NullableDate = null;
            FromDatePicker.EmptyStateText = "";

            ToDatePicker.MinimumDate = FromDatePicker.Date;
            ToDatePicker.Date = App.CurrentDateTime;
            ToDatePicker.NullableDate = null;
            ToDatePicker.EmptyStateText = "";

            // The model's dates are prefilled with the current time even though both pickers show
            // empty.
            employeesExperience.FromDate = App.CurrentDateTime;
            employeesExperience.ToDate = App.CurrentDateTime;

            EditStack.BindingContext = employeesExperience;

            MarkPageFree();
        }

        /// <summary>
        ///  Validations
        /// </summary>
        /// <returns></returns>
        private async Task<bool> IsValid()
        {
            // Every check runs even after one fails, so each invalid field gets its error border
            // and an awaited shake in turn. success only records whether any check failed.
            bool success = true;


            if (TypePicker.SelectedItem == null)
            {
                TypePicker.IsBorderErrorVisible = true;
                await ShakeView(TypePicker);
                success = false;
            }



            // Null or empty text fails, but text made only of spaces passes.
            if (employerEntry.Text == null || employerEntry.Text == "")
            {
                employerEntry.IsBorderErrorVisible = true;
                await ShakeView(employerEntry);
                success = false;
            }
            if (entryDesignationEntry.Text == null || entryDesignationEntry.Text == "")
            {
                entryDesignationEntry.IsBorderErrorVisible = true;
                await ShakeView(entryDesignationEntry);
                success = false;
            }
            if (domainEntry.Text == null || domainEntry.Text == "")
            {
                domainEntry.IsBorderErrorVisible = true;
                await ShakeView(domainEntry);
                success = false;
            }

            if (TypePicker.SelectedItem == null)
            {
                TypePicker.IsBorderErrorVisible = true;
                await ShakeView(TypePicker);
                success = false;
            }


            // NullableDate is checked rather than Date, because Date always holds a value. Null
            // means no date was picked since Add_Clicked cleared it.
            if (FromDatePicker.NullableDate == null)
            {
                FromDatePicker.IsBorderErrorVisible = true;
                await ShakeView(FromDatePicker);
                success = false;
            }
            if (ToDatePicker.NullableDate == null)
            {
                ToDatePicker.IsBorderErrorVisible = true;
                await ShakeView(ToDatePicker);
                success = false;
            }

            return success;
        }


        private async void Save_Clicked(object sender, EventArgs e)
        {
            // Validation runs before the page is marked busy, and the save runs only when
            // MarkPageBusy returns true.
            if (await IsValid())
                if (MarkPageBusy())
                {
                    int employeeId = App.UserId;
                    int reportingManager = App.ReportingManager;
                    // The picker is not bound to the record, so the selected Code's CodeId is
                    // copied into Country here. IsValid has already ensured a selection exists.
                    var type = TypePicker.SelectedItem as Portal.Shared.Core.Models.Code;
                    employeesExperience.Country = type.CodeId;
                    // This is the stored copy, taken as the "before" side of the change log when an
                    // existing record is edited.
                    EmployeesExperience dataExp = (await _employeesManager.GetEmployeesById(App.UserId)).EmployeesExperience.Where(a => a.ExperienceId == employeesExperience.ExperienceId).FirstOrDefault();
                    // An ExperienceId of 0 means the record came from Add_Clicked and is inserted.
                    // Any other value came from Edit_Clicked and is updated.
                    if (employeesExperience.ExperienceId == 0)
                    {
                        // Compared against an empty record, every filled-in field counts as a
                        // change. The set is built before the audit fields are stamped, so
                        // Created, Modified and their authors are left out of it.
                        var changes = await _changeLogHelper.GetChanges(new EmployeesExperience(), employeesExperience);
                        employeesExperience.EmployeeId = App.UserId;
                        employeesExperience.Created = App.CurrentDateTime;
                        employeesExperience.CreatedBy = employeeId.ToString();
                        employeesExperience.Modified = App.CurrentDateTime;
                        employeesExperience.ModifiedBy = employeeId.ToString();
                        var result = await _employeesManager.AddExperiences(employeesExperience);
                        if (!result.Success)
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                        else
                        {

                            // The change set is emailed only after AddExperiences reports success.
                            _employeesManager.EmailUpdates(employeeId, changes, "Experience", false);
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;


                            // The employee is reloaded rather than patched locally, so the list
                            // shows the stored record with the ExperienceId it was given. vm is
                            // then replaced and the picker refilled from the new codes.
                            var details = await _employeesManager.GetEmployeesDetails(reportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = details.Employee;
                            vm.Codes = details.Codes;

                            var ddData = vm.Codes
                            .Where(c => c.Category == "Country");

                            // Setting up data for the Dropdown.
                            TypePicker.ItemsSource = ddData.ToList();
                            BindingContext = vm;
                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");


                        }
                    }
                    else
                    {
                        // The stored copy is the "before" side and the edited form copy the
                        // "after" side, so only fields that differ are reported.
                        var changes = await _changeLogHelper.GetChanges(dataExp, employeesExperience);
                        employeesExperience.Modified = App.CurrentDateTime;
                        employeesExperience.ModifiedBy = employeeId.ToString();

                        var result = await _employeesManager.SaveExperiences(employeesExperience);
                        if (!result.Success)
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                        else
                        {
                            await _employeesManager.EmailUpdates(employeeId, changes, "Experience", true);
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;

                            var details = await _employeesManager.GetEmployeesDetails(reportingManager, App.UserId);
                            PersonViewModel vm1 = new PersonViewModel();
                            vm1.BaseEmployee = details.Employee;
                            vm1.Codes = details.Codes;

                            var ddData = vm1.Codes
                            .Where(c => c.Category == "Country");

                            // Setting up data for the Dropdown.
                            TypePicker.ItemsSource = ddData.ToList();
                            // vm and BindingContext both move to the reloaded model, so later Edit
                            // and Delete taps look up records in the refreshed list.
                            BindingContext = vm = vm1;
                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                    }
                    // Reached after either outcome of both branches, so a failed save still frees
                    // the page and leaves the form open for correction.
                    MarkPageFree();
                }
        }


        // Data Stack Visible and Edit Stack Controls Invisible and AddButton Visible
        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            // Cancelling only swaps the views back; edits typed into the form's copy are dropped.
            DataStack.IsVisible = true;
            EditStack.IsVisible = false;
            AddButton.IsVisible = true;

        }

        private async void Delete_Clicked(object sender, EventArgs e)
        {
            // The user is asked first, and declining returns before the page is marked busy.
            if (await DisplayAlert("Delete", "Are you sure, you want to Delete?", "Yes", "No"))
                if (MarkPageBusy())
                {
                    int employeeId = App.UserId;
                    int experienceId = 0; ;
                    // The parameter carries the record's ExperienceId. With no parameter,
                    // experienceId stays 0, nothing is deleted and the page is simply freed.
                    if (((TappedEventArgs)e).Parameter != null)
                    {
                        experienceId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                    }
                    if (experienceId != 0)
                    {
                        // The "before" side comes from the in-memory list and the "after" side is
                        // an empty record, so every filled field of the deleted record shows as
                        // removed.
                        EmployeesExperience dataExp = vm.BaseEmployee.EmployeesExperience.Where(a => a.ExperienceId == experienceId).FirstOrDefault();

                        var changes = await _changeLogHelper.GetChanges(dataExp, new EmployeesExperience());


                        var result = await _employeesManager.DeleteExperience(experienceId);
                        if (result.Success)
                        {
                            await _employeesManager.EmailDeletes(employeeId, changes, "Experience");
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;
                            // After a delete the employee is reloaded the same way as after a
                            // save, and the page is rebound to the new model.
                            var details = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            PersonViewModel vm1 = new PersonViewModel();
                            vm1.BaseEmployee = details.Employee;
                            vm1.Codes = details.Codes;

                            var ddData = vm1.Codes
                            .Where(c => c.Category == "Country");

                            // Setting up data for the Dropdown.
                            TypePicker.ItemsSource = ddData.ToList();
                            BindingContext = vm1;
                            await DisplayAlert("Success", "Deleted the Record Successfully", "Ok");


                        }
                        else
                        {
                            // On failure the list and form visibility stay as they were and the
                            // record remains.
                            await DisplayAlert("Error!", "Unable to Delete the Details. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                    }
                    MarkPageFree();
                }
        }



        #endregion

    }
}
