/*
 * Lets an employee view, add, edit and delete education records on a Xamarin.Forms page. The page
 * switches between a read-only list (DataStack) and an edit form (EditStack). The view model
 * passed in supplies the records and the code table, and the picker lists only codes whose
 * Category is "Education". Add binds the form to a new record and Edit binds it to a copy of an
 * existing one. Save validates the form, builds a change log, adds or saves the record through the
 * employees manager, and reloads the employee and codes into a new view model. Delete reloads the
 * same way, and MarkPageBusy gates both Save and Delete.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.ViewModels;
using System.Threading.Tasks;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using System;
using ZalbeVex.Shared.Managers;
using Newtonsoft.Json;

namespace ZalbeVex.Shared.Views.Employees
{
    /// <summary>
    /// A Page to Add/Edit Education Information of an Employee.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EducationPage : BasePage
    {
        #region Variables
        /// <summary>
        /// The current view model. It is replaced by a freshly loaded one after each successful
        /// add, save or delete, so later edits, deletes and duplicate checks read the reloaded
        /// records.
        /// </summary>
        PersonViewModel vm;
        /// <summary>
        /// The record the edit form is bound to: a new instance from Add or a detached copy from
        /// Edit. An EducationId of 0 marks it as new for both Save and IsValid.
        /// </summary>
        EmployeesEducation employeesEducation;
        IEmployeesManager _employeesManager;
        Helper.IChangeLogHelper _changeLogHelper;
        #endregion

        #region Methods


        /// <summary>
        /// This Method Initializes the Elements in the View.
        /// </summary>
        public EducationPage()
        {
            InitializeComponent();
            // This constructor only resolves the services. It leaves vm, the page BindingContext,
            // the picker items and the tap handler unset.
            _employeesManager = Helper.ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = Helper.ServiceLocator.Resolve<Helper.IChangeLogHelper>();
        }

        /// <summary>
        /// This Constructor is used to Initialize the Page with the Passed Values
        /// </summary>
        /// <param Name="viewModel">Container Object containing the List of UserDetails, UserFamilyDetails &amp; Codes.</param>
        public EducationPage(PersonViewModel viewModel)
        {
            vm = viewModel;
            InitializeComponent();
            _employeesManager = Helper.ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = Helper.ServiceLocator.Resolve<Helper.IChangeLogHelper>();
            this.BindingContext = vm;
            // Tapping a row clears the selection straight away, so the row does not stay
            // highlighted. The handler returns early when the event carries no item.
            EducationItemsListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null) return;
                ((ListView)sender).SelectedItem = null; // de-select the row
            };
            // Only codes in the "Education" category fill the picker. Other categories in the same
            // code table are filtered out.
            List<Code> data = vm.Codes.Where(c => c.Category == "Education").ToList();
            TypePicker.ItemsSource = data;
            HideApplyNow();
        }

        /// <summary>
        /// This Event is Triggered on Clicking the Edit Pencil Button. It displays the Editing Controls for the Item Selected.
        /// </summary>
        async void Edit_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;
            // The tap parameter carries the EducationId of the chosen record. When it is null, the
            // form opens with whatever binding it already had.
            if (((TappedEventArgs)e).Parameter != null)
            {
                int educationId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                // Serializing and then deserializing with Json.NET produces a separate object.
                // Changes typed into the form therefore do not reach the listed record until a
                // save reloads the data.
                employeesEducation = JsonConvert.DeserializeObject<EmployeesEducation>(JsonConvert.SerializeObject(vm.BaseEmployee.EmployeesEducation.Where(a => a.EducationId == educationId).FirstOrDefault()));
                // Preselects the Education code whose CodeId equals the copied record's
                // TypeCodeId.
                TypePicker.SelectedItem = vm.Codes.Where(c => c.Category == "Education" && c.CodeId == employeesEducation.TypeCodeId).FirstOrDefault();
                // The edit form binds to a copy of the chosen record, so its entries show that
                // record's fields and change only the copy.
                EditStack.BindingContext = employeesEducation;
            }
            MarkPageFree();
        }

        /// <summary>
        /// This Event is Triggered on Clicking the Add Button under Education Section. It displays the Editing Controls for adding a new Education.
        /// </summary>
        async void Add_Clicked(object sender, System.EventArgs e)
        {
            MarkPageBusy();
            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;
            // The picker is enabled and cleared so that a new record starts with no qualification
            // chosen.
            TypePicker.IsEnabled = true;
            TypePicker.SelectedItem = null;
            employeesEducation = new EmployeesEducation();
            EditStack.BindingContext = employeesEducation;
            MarkPageFree();
        }

        /// <summary>
        /// This Event is Triggered on Clicking the Save Button. It Saves the changes of Education Details for an Employee.
        /// </summary>
        async void Save_Clicked(object sender, System.EventArgs e)
        {
            // Validation runs before MarkPageBusy. Invalid input shows its errors without the page
            // being marked busy, and nothing below runs.
            if (await IsValid())
            {
                if (MarkPageBusy())
                {
                    // The signed-in user's id is used both as the owner of a new record and, as a
                    // string, as the CreatedBy and ModifiedBy values.
                    int employeeId = App.UserId;

                    //Save the Education
                    Code typeCode = TypePicker.SelectedItem as Code;
                    employeesEducation.TypeCodeId = typeCode.CodeId;
                    // The stored version is fetched fresh from the manager, not taken from vm. It
                    // serves as the before-state of the change log on an update.
                    EmployeesEducation oldEducation = (await _employeesManager.GetEmployeesById(App.UserId)).EmployeesEducation.Where(a => a.EducationId == employeesEducation.EducationId).FirstOrDefault();
                    // An EducationId of 0 means the record came from Add and has not been stored
                    // yet.
                    if (employeesEducation.EducationId == 0)
                    {
                        // For a new record, the change log compares an empty EmployeesEducation
                        // with the entered one, so each filled field shows up as a change. The
                        // audit fields are set after this call, so they are not part of the log.
                        var changeLog = await _changeLogHelper.GetChanges(new EmployeesEducation(), employeesEducation);

                        employeesEducation.EmployeeId = App.UserId;
                        employeesEducation.Created = App.CurrentDateTime;
                        employeesEducation.CreatedBy = employeeId.ToString();
                        employeesEducation.Modified = App.CurrentDateTime;
                        employeesEducation.ModifiedBy = employeeId.ToString();

                        var addResponse = await _employeesManager.AddEducation(employeesEducation);
                        if (!addResponse.Success)
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                        else
                        {
                            // The update mail is requested only after the add succeeds, using the
                            // change log computed before the audit fields were filled in.
                            _employeesManager.EmailUpdates(employeeId, changeLog, "Education");
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;

                            // The employee and codes are reloaded from the manager rather than
                            // patched locally, so the list shows the stored state, including the
                            // id given to the new record.
                            var data = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = data.Employee;
                            vm.Codes = data.Codes;

                            List<Code> codeData = vm.Codes.Where(c => c.Category == "Education").ToList();
                            TypePicker.ItemsSource = codeData;
                            this.BindingContext = vm;
                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                    }
                    else
                    {
                        // For an update, the change log compares the freshly fetched stored record
                        // with the edited copy.
                        var changeLog = await _changeLogHelper.GetChanges(oldEducation, employeesEducation);

                        // Only the Modified fields are refreshed. Created and CreatedBy keep the
                        // values carried over in the copy.
                        employeesEducation.Modified = App.CurrentDateTime;
                        employeesEducation.ModifiedBy = employeeId.ToString();
                        var saveResponse = await _employeesManager.SaveEducation(employeesEducation);

                        if (!saveResponse.Success)
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                        else
                        {
                            // This call passes true as a fourth argument, which the add path above
                            // leaves out.
                            _employeesManager.EmailUpdates(employeeId, changeLog, "Education", true);
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;

                            var data = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            PersonViewModel viewModel = new PersonViewModel();
                            viewModel.BaseEmployee = data.Employee;
                            viewModel.Codes = data.Codes;

                            List<Code> codeData = viewModel.Codes.Where(c => c.Category == "Education").ToList();
                            TypePicker.ItemsSource = codeData;
                            this.BindingContext = viewModel;
                            vm = viewModel;
                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                    }
                    // Reached after either the error alert or the success alert, so the page is
                    // freed in both outcomes.
                    MarkPageFree();
                }
            }
        }

        /// <summary>
        /// This Event is Triggered on Clicking the Cancel Button. It Cancels the changes of Education Details for an Employee.
        /// </summary>
        async void Cancel_Clicked(object sender, System.EventArgs e)
        {
            // Cancel only switches the visible sections. Any edits stay on the detached copy,
            // which the next Add or Edit replaces with a new binding.
            DataStack.IsVisible = true;
            EditStack.IsVisible = false;
            AddButton.IsVisible = true;
        }

        /// <summary>
        /// This Event is Triggered on Clicking the Delete Icon. It Deletes the Education Details for an Employee.
        /// </summary>
        async void Delete_Clicked(object sender, EventArgs e)
        {
            bool response = await DisplayAlert("Delete", "Are you sure, you want to Delete?", "Yes", "No");
            if (response)
            {
                if (MarkPageBusy())
                {
                    int employeeId = App.UserId;
                    // The id stays 0 when the tap carries no parameter. In that case nothing is
                    // deleted and the page is simply freed.
                    int educationId = 0;
                    if (((TappedEventArgs)e).Parameter != null)
                    {
                        educationId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                    }
                    if (educationId != 0)
                    {
                        // The before-state comes from the loaded view model and is compared with
                        // an empty record, so each of its fields appears as removed in the log.
                        EmployeesEducation oldEducation = vm.BaseEmployee.EmployeesEducation.Where(a => a.EducationId == educationId).FirstOrDefault();
                        var changeLog = await _changeLogHelper.GetChanges(oldEducation, new EmployeesEducation());

                        var deleteResponse = await _employeesManager.DeleteEducation(educationId);
                        if (deleteResponse.Success)
                        {
                            // The deletion mail is requested only when the delete succeeds.
                            _employeesManager.EmailDeletes(employeeId, changeLog, "Education");
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;

                            var data = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            PersonViewModel viewModel = new PersonViewModel();
                            viewModel.BaseEmployee = data.Employee;
                            viewModel.Codes = data.Codes;

                            List<Code> codeData = viewModel.Codes.Where(c => c.Category == "Education").ToList();
                            TypePicker.ItemsSource = codeData;
                            this.BindingContext = viewModel;
                            vm = viewModel;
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
        /// This Async Method Validates if all the Required Fields in the Form are Filled. It highlights the Invalid fields as well.
        /// </summary>
        /// <returns>Boolean</returns>
        async Task<bool> IsValid()
        {
            // Every field is checked rather than stopping at the first failure, so each invalid
            // control gets an error border. The shakes run one after another because each is
            // awaited.
            bool isValid = true;

            //Validate
            if (TypePicker.SelectedItem == null)
            {
                TypePicker.IsBorderErrorVisible = true;
                await ShakeView(TypePicker);
                isValid = false;
            }
            // The year fails when it is empty, not an integer, or later than the current year. For
            // example, "abc" fails the parse and gets a shake, while the current year plus one
            // parses but shows an alert instead.
            if (yopEntry.Text == null || yopEntry.Text == "")
            {
                yopEntry.IsBorderErrorVisible = true;
                await ShakeView(yopEntry);
                isValid = false;
            }
            else if (!int.TryParse(yopEntry.Text, out int yearOfPassing))
            {
                yopEntry.IsBorderErrorVisible = true;
                await ShakeView(yopEntry);
                isValid = false;
            }
            else if (yearOfPassing > DateTime.Now.Year)
            {
                yopEntry.IsBorderErrorVisible = true;
                await DisplayAlert("Alert!", "Year of Passing should not be greater than this Year.", "Ok");
                isValid = false;
            }
            if (boardEntry.Text == null || boardEntry.Text == "")
            {
                boardEntry.IsBorderErrorVisible = true;
                await ShakeView(boardEntry);
                isValid = false;
            }
            if (instituteEntry.Text == null || instituteEntry.Text == "")
            {
                instituteEntry.IsBorderErrorVisible = true;
                await ShakeView(instituteEntry);
                isValid = false;
            }
            if (scoreEntry.Text == null || scoreEntry.Text == "")
            {
                scoreEntry.IsBorderErrorVisible = true;
                await ShakeView(scoreEntry);
                isValid = false;
            }
            if (streamEntry.Text == null || streamEntry.Text == "")
            {
                streamEntry.IsBorderErrorVisible = true;
                await ShakeView(streamEntry);
                isValid = false;
            }
            // The duplicate check runs only once every field has passed, so typeCode is a selected
            // Code here.
            if (isValid)
            {
                var typeCode = TypePicker.SelectedItem as Code;
                // A new record is rejected if any stored record already has the same TypeCodeId,
                // and an edited record is compared only with the other records. Example with
                // records {id 5, type 3} and {id 7, type 4}: editing id 5 and keeping type 3
                // passes, editing it to type 4 fails, and adding a new one with type 3 fails.
                if ((employeesEducation.EducationId == 0 && vm.BaseEmployee.EmployeesEducation.Any(x => x.TypeCodeId == typeCode.CodeId)) ||
                    (employeesEducation.EducationId != 0 && vm.BaseEmployee.EmployeesEducation.Any(x => x.EducationId != employeesEducation.EducationId && x.TypeCodeId == typeCode.CodeId)))
                {
                    await DisplayAlert("Alert!", "Education with Same Qualification exists already. Please select a different Qualification.", "Ok");
                    isValid = false;
                }
            }
            return isValid;
        }
        #endregion
    }
}
