/*
 * Runs the screen where the signed-in employee lists, adds, edits and deletes their contacts,
 * switching between a read-only list (DataStack) and an edit form (EditStack). Add and Edit set
 * the employeesContact field and bind the form to it. Save reads that field after IsValid passes,
 * and Delete works from a tapped contact id. After a successful add, edit or delete, the page
 * builds a change log, sends it through the employees manager, reloads the employee details and
 * rebinds the page and both pickers to a fresh view model.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Helper.CustomControls;
using System;
using System.Linq;
using Portal.Microservices.Employees.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.Managers;
using Portal.Shared.Core.Models;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Helper.Behaviors;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactsPage : BasePage
    {
        /// <summary>
        /// The view model the page and list are bound to; its Codes feed the pickers and its
        /// contact list drives the duplicate checks in IsValid. A successful save or delete
        /// replaces it.
        /// </summary>
        private PersonViewModel vm;
        /// <summary>
        /// The contact the edit form is bound to: a new instance (ContactId 0) after Add, or a copy
        /// of a listed contact after Edit. Save and IsValid read it.
        /// </summary>
        private EmployeesContact employeesContact;
        private IEmployeesManager _employeesManager;
        private IChangeLogHelper _changeLogHelper;

        /// <summary>
        /// Leaves vm unset, so nothing is bound and the pickers get no items; the view-model
        /// constructor below is the one that wires the page up.
        /// </summary>
        public ContactsPage()
        {
            InitializeComponent();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
        }

        public ContactsPage(PersonViewModel viewModel)
        {
            vm = viewModel;
            InitializeComponent();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
            BindingContext = vm;
            // Clears the list selection after each tap so no row stays selected; taps with no item
            // are ignored.
            ContactListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            };
            // The type picker shows only codes in the "Contact" category and the relationship
            // picker only "Relationship" codes. The same split is repeated each time the view
            // model is rebuilt.
            var types = vm.Codes.Where(c => c.Category == "Contact").ToList();
            TypePicker.ItemsSource = types;
            var relationships = vm.Codes.Where(c => c.Category == "Relationship").ToList();
            RelationShipPicker.ItemsSource = relationships;
            HideApplyNow();
        }

        /// <summary>
        /// Swaps the list for the form; the tap gesture's Parameter carries the contact id of the
        /// tapped row, and with no parameter the form opens with whatever it was last bound to.
        /// </summary>
        async void Edit_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;
            if (((TappedEventArgs)e).Parameter != null)
            {
                var contactId = Convert.ToInt32((((TappedEventArgs)e).Parameter));
                // The edit form is bound to a copy of the contact held in the list, so typed
                // changes reach the list only once they are saved.
                employeesContact = JsonConvert.DeserializeObject<EmployeesContact>(JsonConvert.SerializeObject(vm.BaseEmployee.EmployeesContact.Where(a => a.ContactId == contactId).FirstOrDefault()));
                // Preselects each picker by matching the contact's stored code id within the right
                // category; if no code matches, FirstOrDefault leaves that picker empty and
                // IsValid will flag it.
                RelationShipPicker.SelectedItem = vm.Codes.Where(c => c.Category == "Relationship" && c.CodeId == employeesContact.Relationship).FirstOrDefault();
                TypePicker.SelectedItem = vm.Codes.Where(c => c.Category == "Contact" && c.CodeId == employeesContact.TypeCodeId).FirstOrDefault();
                EditStack.BindingContext = employeesContact;
            }
            MarkPageFree();
        }

        /// <summary>
        /// A fresh EmployeesContact has ContactId 0, which Save and IsValid treat as the marker for
        /// a new record.
        /// </summary>
        async void Add_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            DataStack.IsVisible = false;
            EditStack.IsVisible = true;
            AddButton.IsVisible = false;
            TypePicker.IsEnabled = true;
            RelationShipPicker.SelectedItem = null;
            TypePicker.SelectedItem = null;
            employeesContact = new EmployeesContact();
            EditStack.BindingContext = employeesContact;
            MarkPageFree();
        }

        async void Save_Clicked(object sender, EventArgs e)
        {
            // Because of short-circuiting, MarkPageBusy runs only after validation passes; if
            // validation fails, the page is never marked busy and MarkPageFree at the end is not
            // reached either.
            if (await IsValid() && MarkPageBusy())
            {
                var employeeId = App.UserId;
                var reportingManager = App.ReportingManager;
                // IsValid has already confirmed both pickers have a selection, so the chosen codes
                // are copied onto the contact here before it is sent.
                var rcode = RelationShipPicker.SelectedItem as Code;
                employeesContact.Relationship = rcode.CodeId;
                var tcode = TypePicker.SelectedItem as Code;
                employeesContact.TypeCodeId = tcode.CodeId;
                // The stored copy of the contact being saved, fetched before any of its fields are
                // stamped, so the change log below compares it with the edited one.
                var BackupContact= (await _employeesManager.GetEmployeesById(App.UserId)).EmployeesContact.Where(a => a.ContactId == employeesContact.ContactId).FirstOrDefault();
                if (employeesContact.ContactId == 0)
                {
                    // The log compares an empty contact with the new one before the audit fields
                    // below are stamped, so those fields are not part of the reported changes.
                    var changeLog = await _changeLogHelper.GetChanges(new EmployeesContact(), employeesContact, null);
                    employeesContact.EmployeeId = App.UserId;
                    employeesContact.Created = App.CurrentDateTime;
                    employeesContact.CreatedBy = employeeId.ToString();
                    employeesContact.Modified = App.CurrentDateTime;
                    employeesContact.ModifiedBy = employeeId.ToString();
                    var response = await _employeesManager.AddContacts(employeesContact);
                    if (!response.Success)
                    {
                        await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                    }
                    else
                    {
                        // The change-log email is started without awaiting it, so the page goes
                        // straight on to refreshing its data.
                        _employeesManager.EmailUpdates(employeeId, changeLog, "Contact", false);
                        DataStack.IsVisible = true;
                        EditStack.IsVisible = false;
                        AddButton.IsVisible = true;
                        // Reloads the employee and codes from the manager, so the list shows the
                        // stored contacts, including the new record's id, rather than the local
                        // object.
                        var details = await _employeesManager.GetEmployeesDetails(reportingManager, App.UserId);
                        vm = new PersonViewModel();
                        vm.BaseEmployee = details.Employee;
                        vm.Codes = details.Codes;
                        var types = vm.Codes.Where(c => c.Category == "Contact").ToList();
                        TypePicker.ItemsSource = types;
                        var relationships = vm.Codes.Where(c => c.Category == "Relationship").ToList();
                        RelationShipPicker.ItemsSource = relationships;
                        BindingContext = vm;
                        await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                    }
                }
                else
                {
                    // For an existing contact, the log compares the stored copy fetched above with
                    // the edited one; only Modified and ModifiedBy are stamped, and the created
                    // fields are left as loaded.
                    var changeLog = await _changeLogHelper.GetChanges(BackupContact, employeesContact, null);
                    employeesContact.Modified = App.CurrentDateTime;
                    employeesContact.ModifiedBy = employeeId.ToString();
                    var response = await _employeesManager.SaveContacts(employeesContact);
                    if (!response.Success)
                    {
                        await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
                    }
                    else
                    {
                        // Same refresh as the add branch, except the trailing flag passed to
                        // EmailUpdates is true here and false there.
                        _employeesManager.EmailUpdates(employeeId, changeLog, "Contact", true);
                        DataStack.IsVisible = true;
                        EditStack.IsVisible = false;
                        AddButton.IsVisible = true;
                        var details = await _employeesManager.GetEmployeesDetails(reportingManager, App.UserId);
                        var newVM = new PersonViewModel();
                        newVM.BaseEmployee = details.Employee;
                        newVM.Codes = details.Codes;

                        var types = newVM.Codes.Where(c => c.Category == "Contact").ToList();
                        TypePicker.ItemsSource = types;
                        var relationships = newVM.Codes.Where(c => c.Category == "Relationship").ToList();
                        RelationShipPicker.ItemsSource = relationships;
                        vm = newVM;
                        BindingContext = newVM;
                        await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
                    }
                }
                MarkPageFree();
            }
        }

        /// <summary>
        /// The form is only hidden. Anything typed in edit mode changed only the form's copy.
        /// </summary>
        async void Cancel_Clicked(object sender, EventArgs e)
        {
            DataStack.IsVisible = true;
            EditStack.IsVisible = false;
            AddButton.IsVisible = true;
        }

        /// <summary>
        /// Asks for confirmation first; the busy mark is set only when the user answers Yes.
        /// </summary>
        async void Delete_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Delete", "Are you sure, you want to Delete?", "Yes", "No") && MarkPageBusy())
            {
                var employeeId = App.UserId;
                var contactId = 0;
                if (((TappedEventArgs)e).Parameter != null)
                {
                    contactId = Convert.ToInt32((((TappedEventArgs)e).Parameter));
                }
                // A missing tap parameter leaves contactId at 0, and then nothing is deleted and
                // no message is shown.
                if (contactId != 0)
                {
                    var existingContact = vm.BaseEmployee.EmployeesContact.Where(a => a.ContactId == contactId).FirstOrDefault();
                    // The log compares the contact as held in the current view model with an empty
                    // one, so every filled field is reported as removed.
                    var changeLog = await _changeLogHelper.GetChanges(existingContact, new EmployeesContact(), null);
                    var response = await _employeesManager.DeleteContact(contactId);
                    if (response.Success)
                    {
                        _employeesManager.EmailDeletes(employeeId, changeLog, "Contact");
                        DataStack.IsVisible = true;
                        EditStack.IsVisible = false;
                        AddButton.IsVisible = true;
                        var reportingManager = App.ReportingManager;
                        var details = await _employeesManager.GetEmployeesDetails(reportingManager, App.UserId);
                        var newVM = new PersonViewModel();
                        newVM.BaseEmployee = details.Employee;
                        newVM.Codes = details.Codes;

                        var types = newVM.Codes.Where(c => c.Category == "Contact").ToList();
                        TypePicker.ItemsSource = types;
                        var relationships = newVM.Codes.Where(c => c.Category == "Relationship").ToList();
                        RelationShipPicker.ItemsSource = relationships;
                        vm = newVM;
                        BindingContext = newVM;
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

        /// <summary>
        /// Every empty required field is checked and marked with an error border and a shake, one
        /// after another, so the user sees all problems at once rather than only the first.
        /// </summary>
        async Task<bool> IsValid()
        {
            var flag = true;
            if (TypePicker.SelectedItem == null)
            {
                TypePicker.IsBorderErrorVisible = true;
                await ShakeView(TypePicker);
                flag = false;
            }

            if (nameEntry.Text == null || nameEntry.Text == "")
            {
                nameEntry.IsBorderErrorVisible = true;
                await ShakeView(nameEntry);
                flag = false;
            }

            if (RelationShipPicker.SelectedItem == null)
            {
                RelationShipPicker.IsBorderErrorVisible = true;
                await ShakeView(RelationShipPicker);
                flag = false;
            }
            if (contactEntry.Text == null || contactEntry.Text == "")
            {
                contactEntry.IsBorderErrorVisible = true;
                await ShakeView(contactEntry);
                flag = false;
            }
            if (locationEntry.Text == null || locationEntry.Text == "")
            {
                locationEntry.IsBorderErrorVisible = true;
                await ShakeView(locationEntry);
                flag = false;
            }

            // The duplicate checks run only when all fields are filled, since they need both
            // picker selections.
            if (flag)
            {
                var typeCode = TypePicker.SelectedItem as Code;
                var relCode = RelationShipPicker.SelectedItem as Code;
                // Each employee may hold at most one contact per type. A new contact (ContactId 0)
                // is compared with all existing ones, while an edited contact skips its own
                // record. For example, editing contact 5 with type 3 passes if only contact 5 has
                // type 3, but fails if contact 7 also has it.
                if ((employeesContact.ContactId == 0 && vm.BaseEmployee.EmployeesContact.Any(x => x.TypeCodeId == typeCode.CodeId)) ||
                       (employeesContact.ContactId != 0 && vm.BaseEmployee.EmployeesContact.Any(x => x.ContactId != employeesContact.ContactId && x.TypeCodeId == typeCode.CodeId)))
                { 
                    await DisplayAlert("Alert!", "Contact with Same Type exists already. Please select a different Type.", "Ok");
                    flag = false;
                }

                else if ((employeesContact.ContactId == 0 && vm.BaseEmployee.EmployeesContact.Any(x => x.Relationship == relCode.CodeId)) ||
                      (employeesContact.ContactId != 0 && vm.BaseEmployee.EmployeesContact.Any(x => x.ContactId != employeesContact.ContactId && x.Relationship == relCode.CodeId)))
                {
                    await DisplayAlert("Alert!", "Contact with Same RelationShip exists already. Please select a different RelationShip.", "Ok");
                    flag = false;
                }
            }
            return flag;
        }
    }
}
