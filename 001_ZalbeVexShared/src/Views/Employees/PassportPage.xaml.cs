/*
 * A page for viewing and editing an employee's passports and the visas held under them. The
 * view-model constructor fills a grouped list and three pickers from the PersonViewModel. Each add
 * or edit handler hides the list (DataStack) and shows one form, bound to either a new object or a
 * JSON copy held in the employeesPassport or employeesVisa field. Saving or deleting a passport
 * goes through the employees manager, records a change log, emails it, and then reloads the
 * employee details. The reload replaces vm, the list and the picker sources. The field used by
 * SavePassport_Clicked is set only by AddPassport_Clicked or EditPassport_Clicked, so one of them
 * must run first.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Portal.Microservices.Employees.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace ZalbeVex.Shared.Views.Employees
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PassportPage : BasePage
	{
		/// <summary>
		/// Source for every edit and delete lookup; replaced with the reloaded data after each
		/// successful passport save or delete.
		/// </summary>
		PersonViewModel vm;
		/// <summary>
		/// Object bound to the passport form: a fresh one with PassportId 0 from
		/// AddPassport_Clicked, or a detached copy from EditPassport_Clicked; SavePassport_Clicked
		/// treats PassportId 0 as an add.
		/// </summary>
		EmployeesPassport employeesPassport;
		/// <summary>
		/// Object bound to the visa form, set by AddVisa_Clicked as a new visa or by
		/// EditVisa_Clicked as a JSON copy of the stored one.
		/// </summary>
		EmployeesVisa employeesVisa;
		private IEmployeesManager _employeesManager;
		private IChangeLogHelper _changeLogHelper;
		public PassportPage()
		{
			this.InitializeComponent();
			_employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
			_changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
		}
		public PassportPage(PersonViewModel viewModel)
		{
			vm = viewModel;
			InitializeComponent();
			this.BindingContext = vm;
			_employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
			_changeLogHelper = ServiceLocator.Resolve<IChangeLogHelper>();
			// One list entry per passport, each carrying that passport's visas.
			List<PassportList> groupedAssignation = GetGroupedAssignation(vm.BaseEmployee);
			PassportListView.ItemsSource = groupedAssignation;
			// Clearing the selection keeps a tapped row from staying highlighted and lets the same
			// row fire again.
			PassportListView.ItemTapped += (sender, e) =>
			{
				if (e.Item == null)
					return;
				((ListView)sender).SelectedItem = null;
			};
			// Countries and visa types are filtered by Category from the same Codes list;
			// EditVisa_Clicked uses the same categories to preselect items.
			var countries = Enumerable.ToList(Enumerable.Where(vm.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Country"));
			CountryPicker.ItemsSource = countries;
			var visa = Enumerable.ToList(Enumerable.Where(vm.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Visa"));
			TypePicker.ItemsSource = visa;
			// The picker holds the same passport objects as vm, so EditVisa_Clicked can select an
			// entry found in vm by reference.
			PassportPicker.ItemsSource = Enumerable.ToList(vm.BaseEmployee.EmployeesPassport);
			FromDatePicker.Date = App.CurrentDateTime;
			ToDatePicker.Date = App.CurrentDateTime;
			// Each start picker's handler raises the matching end picker's minimum to the chosen
			// start date.
			FromDatePicker.DateChanged = new Command(async () => await OnStartDateSelected("Passport"));
			VisaFromDatePicker.Date = App.CurrentDateTime;
			VisaToDatePicker.Date = App.CurrentDateTime;
			VisaFromDatePicker.DateChanged = new Command(async () => await OnStartDateSelected("Visa"));
			this.HideApplyNow();
		}
		private async System.Threading.Tasks.Task OnStartDateSelected(string type)
		{
			// Any type other than "Passport" updates the visa pickers.
			if (type == "Passport")
			{
				ToDatePicker.MinimumDate = FromDatePicker.Date;
			}
			else
			{
				VisaToDatePicker.MinimumDate = VisaFromDatePicker.Date;
			}
		}
		/// <summary>
		/// Builds one PassportList per passport in stored order from its visa collection, copying
		/// the id, number and both dates; an employee with no passports gives an empty list.
		/// </summary>
		private List<PassportList> GetGroupedAssignation(BaseEmployee employee)
		{
			List<PassportList> list = new List<PassportList>();
			foreach (var item in employee.EmployeesPassport)
			{
				PassportList p = new PassportList(item.EmployeesVisa);
				p.PassportId = item.PassportId;
				p.PassportNumber = item.PassportNumber;
				p.PassportIssueDate = item.PassportIssueDate;
				p.PassportExpiryDate = item.PassportExpiryDate;
				list.Add(p);
			}
			return list;
		}
		private async void AddPassportVisa_Clicked(object sender, EventArgs e)
		{
			// Cancel, or dismissing the sheet, matches neither choice, so no form opens.
			string answer = await DisplayActionSheet("Add", "Cancel", null, "Passport", "Visa");
			if (answer == "Passport")
			{
				AddPassport_Clicked();
			}
			else if (answer == "Visa")
			{
				AddVisa_Clicked();
			}
		}
		private async void EditPassport_Clicked(Object sender, EventArgs e)
		{
			MarkPageBusy();
			DataStack.IsVisible = false;
			AddPassportVisaButton.IsVisible = false;
			EditPassportStack.IsVisible = true;
			// With no parameter the form still opens but keeps its previous BindingContext.
			if (((TappedEventArgs)e).Parameter != null)
			{
				int passportId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
				// The form binds to a copy, so edits reach the list only once they are saved.
				employeesPassport = JsonConvert.DeserializeObject<EmployeesPassport>(JsonConvert.SerializeObject(Enumerable.FirstOrDefault(Enumerable.Where(vm.BaseEmployee.EmployeesPassport, (EmployeesPassport a) => a.PassportId == passportId))));
				EditPassportStack.BindingContext = employeesPassport;
				// The minimum is set before the expiry date so the expiry picker cannot go earlier
				// than the issue date.
				FromDatePicker.Date = employeesPassport.PassportIssueDate;
				ToDatePicker.MinimumDate = FromDatePicker.Date;
				ToDatePicker.Date = employeesPassport.PassportExpiryDate;
			}
			MarkPageFree();
		}
		private async void AddPassport_Clicked()
		{
			MarkPageBusy();
			DataStack.IsVisible = false;
			AddPassportVisaButton.IsVisible = false;
			EditPassportStack.IsVisible = true;
			// PassportId stays at 0, which SavePassport_Clicked reads as a new record.
			employeesPassport = new EmployeesPassport();
			employeesPassport.PassportIssueDate = App.CurrentDateTime;
			employeesPassport.PassportExpiryDate = App.CurrentDateTime;
			FromDatePicker.Date = App.CurrentDateTime;
			FromDatePicker.NullableDate = null;
			FromDatePicker.EmptyStateText = "";
			ToDatePicker.MinimumDate = FromDatePicker.Date;
			ToDatePicker.Date = App.CurrentDateTime;
			ToDatePicker.NullableDate = null;
			ToDatePicker.EmptyStateText = "";
			EditPassportStack.BindingContext = employeesPassport;
			MarkPageFree();
		}
		private async void SavePassport_Clicked(object sender, EventArgs e)
		{
			// MarkPageBusy runs only after validation passes; if either check is false, nothing is
			// saved and this handler does not free the page.
			if (await IsValidPassport() && MarkPageBusy())
			{
				int id = App.UserId;
				var emp = App.ReportingManager;
				// Fetched before any change so the edit branch can diff the stored passport
				// against the edited one.
				var p = Enumerable.FirstOrDefault(Enumerable.Where((await _employeesManager.GetEmployeesById(App.UserId)).EmployeesPassport, (EmployeesPassport a) => a.PassportId == employeesPassport.PassportId));
				if (employeesPassport.PassportId == 0)
				{
					// The diff against a blank passport is taken before the audit fields are set,
					// so the log holds only the values the user entered.
					var log = await _changeLogHelper.GetChanges(new EmployeesPassport(), employeesPassport, null);
					employeesPassport.EmployeeId = App.UserId;
					employeesPassport.Created = App.CurrentDateTime;
					employeesPassport.CreatedBy = id.ToString();
					employeesPassport.Modified = App.CurrentDateTime;
					employeesPassport.ModifiedBy = id.ToString();
					// On failure the form stays open with the entered values, so the user can
					// correct them and save again.
					var result = await _employeesManager.AddPassport(employeesPassport);
					if (!result.Success)
					{
						await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
					}
					else
					{
						// The final argument is false for an add and true in the edit branch.
						_employeesManager.EmailUpdates(id, log, "Passport", false);
						DataStack.IsVisible = true;
						EditPassportStack.IsVisible = false;
						AddPassportVisaButton.IsVisible = true;
						// The reload rebuilds vm, all three picker sources and the list, so the
						// new passport appears as stored.
						var viewModel = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
						vm = new PersonViewModel();
						vm.BaseEmployee = viewModel.Employee;
						vm.Codes = viewModel.Codes;
						var countries = Enumerable.ToList(Enumerable.Where(vm.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Country"));
						CountryPicker.ItemsSource = countries;
						var visa = Enumerable.ToList(Enumerable.Where(vm.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Visa"));
						TypePicker.ItemsSource = visa;
						PassportPicker.ItemsSource = Enumerable.ToList(vm.BaseEmployee.EmployeesPassport);
						this.BindingContext = vm;
						PassportListView.ItemsSource = GetGroupedAssignation(vm.BaseEmployee);
						PassportPicker.ItemsSource = Enumerable.ToList(vm.BaseEmployee.EmployeesPassport);
						await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
					}
				}
				else
				{
					// Diffs the passport fetched above against the edited copy; only Modified and
					// ModifiedBy are refreshed, so the creation fields keep their stored values.
					var log = await _changeLogHelper.GetChanges(p, employeesPassport, null);
					employeesPassport.Modified = App.CurrentDateTime;
					employeesPassport.ModifiedBy = id.ToString();
					var result = await _employeesManager.SavePassport(employeesPassport);
					if (!result.Success)
					{
						await DisplayAlert("Error!", "Unable to Save the Changes. Please Verify the Entered Details and Try Again.", "Ok");
					}
					else
					{
						_employeesManager.EmailUpdates(id, log, "Passport", true);
						DataStack.IsVisible = true;
						EditPassportStack.IsVisible = false;
						AddPassportVisaButton.IsVisible = true;
						var viewModel = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
						// As in the add branch, the reloaded data replaces the vm field, so later
						// edit and delete lookups search the saved passports.
						var v = new PersonViewModel();
						v.BaseEmployee = viewModel.Employee;
						v.Codes = viewModel.Codes;
						var countries = Enumerable.ToList(Enumerable.Where(v.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Country"));
						CountryPicker.ItemsSource = countries;
						var visa = Enumerable.ToList(Enumerable.Where(v.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Visa"));
						TypePicker.ItemsSource = visa;
						PassportPicker.ItemsSource = Enumerable.ToList(v.BaseEmployee.EmployeesPassport);
						this.BindingContext = vm = v;
						PassportListView.ItemsSource = GetGroupedAssignation(v.BaseEmployee);
						await DisplayAlert("Success", "Changes Saved Successfully", "Ok");
					}
				}
				// The page is freed after success and after failure alike.
				MarkPageFree();
			}
		}
		private async void CancelPassport_Clicked(object sender, EventArgs e)
		{
			// Hiding the form is enough to cancel, because it was bound to a copy or a new object
			// and the listed passports were never changed.
			DataStack.IsVisible = true;
			EditPassportStack.IsVisible = false;
			AddPassportVisaButton.IsVisible = true;
		}
		private async void DeletePassport_Clicked(Object sender, EventArgs e)
		{
			var response = await DisplayAlert("Delete", "Are you sure, you want to Delete?", "Yes", "No");
			// The same short-circuit applies: no confirmation or a false MarkPageBusy leaves the
			// page untouched.
			if (response && MarkPageBusy())
			{
				int id = App.UserId;
				// Stays 0 when the tap carries no parameter, which skips the delete but still
				// frees the page.
				int passportId = 0;
				if (((TappedEventArgs)e).Parameter != null)
				{
					passportId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
				}
				if (passportId != 0)
				{
					// Unlike the save handler, the passport is looked up in the local vm rather
					// than fetched again from the manager.
					var p = Enumerable.FirstOrDefault(Enumerable.Where(vm.BaseEmployee.EmployeesPassport, (EmployeesPassport a) => a.PassportId == passportId));
					// Diffing the stored passport against a blank one records every removed value.
					var log = await _changeLogHelper.GetChanges(p, new EmployeesPassport(), null);
					var result = await _employeesManager.DeletePassport(passportId);
					if (result.Success)
					{
						_employeesManager.EmailDeletes(id, log, "Passport");
						DataStack.IsVisible = true;
						EditPassportStack.IsVisible = false;
						AddPassportVisaButton.IsVisible = true;
						var viewModel = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);
						var v = new PersonViewModel();
						v.BaseEmployee = viewModel.Employee;
						v.Codes = viewModel.Codes;
						var countries = Enumerable.ToList(Enumerable.Where(v.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Country"));
						CountryPicker.ItemsSource = countries;
						var visa = Enumerable.ToList(Enumerable.Where(v.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Visa"));
						TypePicker.ItemsSource = visa;
						PassportPicker.ItemsSource = Enumerable.ToList(v.BaseEmployee.EmployeesPassport);
						this.BindingContext = vm = v;
						PassportListView.ItemsSource = GetGroupedAssignation(v.BaseEmployee);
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
		private async void EditVisa_Clicked(Object sender, EventArgs e)
		{
			MarkPageBusy();
			DataStack.IsVisible = false;
			AddPassportVisaButton.IsVisible = false;
			EditVisaStack.IsVisible = true;
			if (((TappedEventArgs)e).Parameter != null)
			{
				int visaId = Convert.ToInt32(((TappedEventArgs)e).Parameter);
				// Visas of all passports are flattened into one list, so a visa id is found
				// whichever passport holds it.
				List<EmployeesVisa> visas = Enumerable.ToList(Enumerable.SelectMany(vm.BaseEmployee.EmployeesPassport, (EmployeesPassport p) => p.EmployeesVisa));
				employeesVisa = JsonConvert.DeserializeObject<EmployeesVisa>(JsonConvert.SerializeObject(Enumerable.FirstOrDefault(Enumerable.Where(visas, (EmployeesVisa a) => a.VisaId == visaId))));
				// Type and country are matched by CodeId within their category; if nothing
				// matches, the selection is null.
				TypePicker.SelectedItem = Enumerable.FirstOrDefault(Enumerable.Where(vm.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Visa" && c.CodeId == employeesVisa.VisaType));
				CountryPicker.SelectedItem = Enumerable.FirstOrDefault(Enumerable.Where(vm.Codes, (Portal.Shared.Core.Models.Code c) => c.Category == "Country" && c.CodeId == employeesVisa.Country));
				// Selects the passport that owns the visa; for example, a visa with VisaId 7
				// stored under passport 3 selects passport 3.
				PassportPicker.SelectedItem = Enumerable.FirstOrDefault(Enumerable.Where(vm.BaseEmployee.EmployeesPassport, (EmployeesPassport p) => Enumerable.Any(p.EmployeesVisa, (EmployeesVisa v) => v.VisaId == employeesVisa.VisaId)));
				EditVisaStack.BindingContext = employeesVisa;
				// As with passports, the issue date sets the expiry picker's minimum before the
				// expiry date is applied.
				VisaFromDatePicker.Date = employeesVisa.VisaIssueDate;
				VisaToDatePicker.MinimumDate = VisaFromDatePicker.Date;
				VisaToDatePicker.Date = employeesVisa.VisaExpiryDate;
			}
			MarkPageFree();
		}
		private async void AddVisa_Clicked()
		{
			MarkPageBusy();
			DataStack.IsVisible = false;
			AddPassportVisaButton.IsVisible = false;
			EditVisaStack.IsVisible = true;
			// A new visa starts with both dates set to App.CurrentDateTime; the type, country and
			// passport pickers keep whatever they last held.
			employeesVisa = new EmployeesVisa();
			employeesVisa.VisaIssueDate = App.CurrentDateTime;
			employeesVisa.VisaExpiryDate = App.CurrentDateTime;
			VisaFromDatePicker.Date = App.CurrentDateTime;
			VisaFromDatePicker.NullableDate = null;
			VisaFromDatePicker.EmptyStateText = "";
			VisaToDatePicker.MinimumDate = VisaFromDatePicker.Date;
			VisaToDatePicker.Date = App.CurrentDateTime;
			VisaToDatePicker.NullableDate = null;
			VisaToDatePicker.EmptyStateText = "";
			EditVisaStack.BindingContext = employeesVisa;
			MarkPageFree();
		}
	}
}
