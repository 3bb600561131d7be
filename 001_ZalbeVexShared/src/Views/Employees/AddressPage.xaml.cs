/*
 * Shows an employee's addresses and lets the user add, edit and delete them, switching between a
 * list panel (DataStack) and a form panel (EditStack). The constructor filters the shared codes
 * into address types and states for the two pickers. Edit and Add bind the form to a working
 * EmployeesAddress held in a field, and Save validates it, stamps it and sends it through the
 * employees manager. Save and Delete build a change log before calling the manager, email it on
 * success, then reload the employee details into a fresh PersonViewModel so the list shows stored
 * data. Both Save and Delete go ahead only when MarkPageBusy succeeds.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Helper.CustomControls;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressPage : BasePage
    {
        /// <summary>
        /// Page view model; it is replaced by a freshly loaded one after every successful add,
        /// update or delete.
        /// </summary>
        PersonViewModel vm;
        /// <summary>
        /// Working address bound to the form; AddressId 0 marks a new address and sends Save down
        /// the add branch, while any other value means an update.
        /// </summary>
        EmployeesAddress employeesAddress;
        IEmployeesManager _employeesManager;
        IChangeLogHelper _changeLogHelper;
        /// <summary>
        /// Only resolves the services; vm, BindingContext and the picker sources are set only by
        /// the constructor that takes a view model.
        /// </summary>
        public AddressPage()
        {
            InitializeComponent();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
        }
        public AddressPage(PersonViewModel viewModel)
        {
            vm = viewModel;
            InitializeComponent();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();

            BindingContext = vm;

            // A row tap only clears the highlight. Editing and deleting come from tap events whose
            // parameter carries the AddressId.
            AddressListView.ItemTapped +=
                new EventHandler<ItemTappedEventArgs>((object sender, ItemTappedEventArgs e) =>
                {
                    // don't do anything if we just de-selected the row
                    if (e.Item == null) return;
                    ((ListView)sender).SelectedItem = null; // de-select the row
                });

            // Address type codes for TypePicker; IsValid later rejects two addresses that share
            // one of these types.
            var addressTypes = vm.Codes.Where(c => c.Category == "Address").ToList();
            TypePicker.ItemsSource = addressTypes;

            // Only states whose Data equals App.GeoLocation are offered, so a stored state from
            // another location finds no match in Edit and StatePicker is left empty.
            var statesList = vm.Codes.Where(c => c.Category == "State" && c.Data == App.GeoLocation).ToList();
            StatePicker.ItemsSource = statesList;
            HideApplyNow();
        }

        /// <summary>
        /// Opens the form for the address whose id comes as the tap parameter. With no parameter
        /// the panels still switch, but the form keeps its previous binding.
        /// </summary>
        async void Edit_Clicked(object sender, EventArgs e)
        {
            this.MarkPageBusy();
            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;
            if (((TappedEventArgs)e).Parameter != null)
            {
                var addressId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                // The form binds to a copy, so edits reach the list only once they are saved.
                employeesAddress = JsonConvert.DeserializeObject<EmployeesAddress>(JsonConvert.SerializeObject(vm.BaseEmployee.EmployeesAddress.Where(a => a.AddressId == addressId).FirstOrDefault()));
                // States and types are matched by CodeId among the pickers' own items (a reload
                // brings new code instances), so the pickers show the stored values when editing.
                StatePicker.SelectedItem = StatePicker.ItemsSource.Cast<Code>().Where(c => c.CodeId == employeesAddress.State).FirstOrDefault();
                TypePicker.SelectedItem = TypePicker.ItemsSource.Cast<Code>().Where(c => c.CodeId == employeesAddress.TypeCodeId).FirstOrDefault();
                EditStack.BindingContext = employeesAddress;
            }
            MarkPageFree();
        }

        /// <summary>
        /// Starts a new address with a blank EmployeesAddress (AddressId 0) and cleared pickers, so
        /// Save takes the add branch.
        /// </summary>
        async void Add_Clicked(object sender, EventArgs e)
        {
            this.MarkPageBusy();
            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;
            TypePicker.IsEnabled = true;
            StatePicker.SelectedItem = null;
            TypePicker.SelectedItem = null;
            employeesAddress = new EmployeesAddress();
            EditStack.BindingContext = employeesAddress;
            MarkPageFree();
        }

        /// <summary>
        /// Checks every required field instead of stopping at the first, marking and shaking each
        /// empty one in turn. Only when all are filled does it look for a type clash. Text made
        /// only of spaces counts as filled.
        /// </summary>
        async Task<bool> IsValid()
        {
            var valid = true;
            if (TypePicker.SelectedItem == null)
            {
                TypePicker.IsBorderErrorVisible = true;
                await ShakeView(TypePicker);
                valid = false;
            }
            if (line1.Text == null || line1.Text == "")
            {
                line1.IsBorderErrorVisible = true;
                await ShakeView(line1);
                valid = false;
            }
            if (city.Text == null || city.Text == "")
            {
                city.IsBorderErrorVisible = true;
                await ShakeView(city);
                valid = false;
            }
            if (StatePicker.SelectedItem == null)
            {
                StatePicker.IsBorderErrorVisible = true;
                await ShakeView(StatePicker);
                valid = false;
            }
            if (zip.Text == null || zip.Text == "")
            {
                zip.IsBorderErrorVisible = true;
                await ShakeView(zip);
                valid = false;
            }
            if (valid)
            {
                Code typeCode = TypePicker.SelectedItem as Code;
                // For a new address, any listed entry with the same type clashes; for an edit, the
                // entry's own AddressId is excluded. Example: Home is id 1 and Work is id 2.
                // Editing id 2 to Home finds id 1 and fails, while keeping Work matches only id 2
                // itself and passes. The list checked is the one in vm from the last reload.
                if (employeesAddress.AddressId == 0 && vm.BaseEmployee.EmployeesAddress.Any(x => x.TypeCodeId == typeCode.CodeId) ||
                       employeesAddress.AddressId != 0 && vm.BaseEmployee.EmployeesAddress.Any(x => x.AddressId != employeesAddress.AddressId && x.TypeCodeId == typeCode.CodeId))
                {
                    await DisplayAlert("Error!", "Address with Same Type exists already. Please select a different Type.", "Ok");
                    valid = false;
                }
            }
            return valid;
        }
        /// <summary>
        /// Nothing happens if validation fails or MarkPageBusy returns false; MarkPageFree runs
        /// only after a busy mark has succeeded.
        /// </summary>
        async void Save_Clicked(object sender, EventArgs e)
        {
            if (await IsValid())
            {
                if (this.MarkPageBusy())
                {
                    var employeeId = App.UserId;
                    // The pickers hold Code objects; only their CodeId values are stored on the
                    // address.
                    var state = StatePicker.SelectedItem as Code;
                    employeesAddress.State = state.CodeId;
                    var addrType = TypePicker.SelectedItem as Code;
                    employeesAddress.TypeCodeId = addrType.CodeId;
                    // Loads the employee again by App.UserId and takes the address whose AddressId
                    // matches the form's entry.
                    var existingEmployee = (await _employeesManager.GetEmployeesById(App.UserId)).EmployeesAddress.Where(a => a.AddressId == employeesAddress.AddressId).FirstOrDefault();
                    if (employeesAddress.AddressId == 0)
                    {
                        // The log is taken before EmployeeId and the Created and Modified fields
                        // are filled, so it compares a blank address with only what the form set.
                        var changeLog = await _changeLogHelper.GetChanges(new EmployeesAddress(), employeesAddress);
                        employeesAddress.EmployeeId = App.UserId;
                        employeesAddress.Created = App.CurrentDateTime;
                        employeesAddress.CreatedBy = employeeId.ToString();
                        employeesAddress.Modified = App.CurrentDateTime;
                        employeesAddress.ModifiedBy = employeeId.ToString();
                        CommandResponse<int> result = await _employeesManager.AddAddress(employeesAddress);
                        // On failure the form stays open with its values, so the user can correct
                        // them and save again.
                        if (!result.Success)
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                        else
                        {
                            // On success the log is mailed, the list panel comes back and the
                            // details are fetched again. The rebuilt vm becomes the page's
                            // BindingContext, so the list shows the stored addresses.
                            _employeesManager.EmailUpdates(employeeId, changeLog, "Address", false);
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;
                            var details = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = details.Employee;
                            vm.Codes = details.Codes;
                            BindingContext = vm;
                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                    }
                    else
                    {
                        // existingEmployee is the stored copy, fetched before the save, so the log
                        // lists what the form changed on the entry it is bound to.
                        var changeLog = await _changeLogHelper.GetChanges(existingEmployee, employeesAddress);
                        // Only the Modified fields are stamped; Created and CreatedBy stay as they
                        // came with the copied entry.
                        employeesAddress.Modified = App.CurrentDateTime;
                        employeesAddress.ModifiedBy = employeeId.ToString();
                        CommandResponse<int> result = await _employeesManager.SaveAddresses(employeesAddress);
                        if (!result.Success)
                        {
                            await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                        else
                        {
                            // Same refresh as in the add path; the last EmailUpdates argument is
                            // true here and false there.
                            _employeesManager.EmailUpdates(employeeId, changeLog, "Address", true);
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;
                            var details = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = details.Employee;
                            vm.Codes = details.Codes;
                            BindingContext = vm;
                            await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                        }
                    }

                    MarkPageFree();
                }
            }
        }

        /// <summary>
        /// Leaves the list and vm unchanged, because the form only ever edited a copy or a new
        /// object.
        /// </summary>
        async void Cancel_Clicked(object sender, EventArgs e)
        {
            DataStack.IsVisible = true;
            EditStack.IsVisible = false;
            AddButton.IsVisible = true;
            // The form is rebound to a blank address, so the next Edit or Add starts clean.
            EditStack.BindingContext = employeesAddress = new EmployeesAddress();
        }

        /// <summary>
        /// Asks for confirmation first. A missing or zero parameter skips the delete but still
        /// frees the page.
        /// </summary>
        async void Delete_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Delete", "Are you sure, you want to Delete?", "Yes", "No"))
            {
                if (this.MarkPageBusy())
                {
                    int employeeId = App.UserId;
                    int addressId = 0;
                    if (((TappedEventArgs)e).Parameter != null)
                    {
                        addressId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
                    }
                    if (addressId != 0)
                    {
                        // This local shadows the field, so the form's working address is
                        // untouched. The log compares the listed entry with a blank one, so it
                        // holds the removed values.
                        var employeesAddress = vm.BaseEmployee.EmployeesAddress.Where(a => a.AddressId == addressId).FirstOrDefault();
                        var changeLog = await _changeLogHelper.GetChanges(employeesAddress, new EmployeesAddress());
                        CommandResponse<int> result = await _employeesManager.DeleteAddress(addressId);
                        if (result.Success)
                        {
                            _employeesManager.EmailDeletes(employeeId, changeLog, "Address");
                            DataStack.IsVisible = true;
                            EditStack.IsVisible = false;
                            AddButton.IsVisible = true;
                            var details = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
                            vm = new PersonViewModel();
                            vm.BaseEmployee = details.Employee;
                            vm.Codes = details.Codes;
                            BindingContext = vm;
                            await DisplayAlert("Success", "Deleted the Record Successfully", "Ok");
                        }
                        else
                        {
                            // On failure the list and vm stay as they were.
                            await DisplayAlert("Error!", "Unable to Delete the Details. Please Verify the Entered Details and Try Again.", "Ok");
                        }
                    }
                    MarkPageFree();
                }
            }
        }
    }
}
