/*
 * Lists a user's team and opens employee details. Data comes through the resolved codes service
 * and employees manager and is wrapped in MyTeamViewModel or PersonViewModel. Each next page is
 * pushed onto the Detail navigation stack of the app's MainPage. Tapping My Reportees builds a
 * fresh view model and opens another MyTeam instance bound to it.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.Views.Employees;
using ZalbeVex.Shared.ViewModels;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Presentation.Users.Business.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTeam : BasePage
    {
        private ICodesService _codesService;
        private IEmployeesManager _employeesManager;
        private MyTeamViewModel vm;
        /// <summary>
        /// Only sets up the services, the filter and the reporting-manager section; no view model
        /// or binding context is assigned here.
        /// </summary>
        public MyTeam()
        {
            _codesService = ServiceLocator.Resolve<ICodesService>();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            InitializeComponent();
            filter = new FiltersModel();
            rmStack.IsVisible = true;
        }
        public MyTeam(MyTeamViewModel model)
        {
            _codesService = ServiceLocator.Resolve<ICodesService>();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            InitializeComponent();
            vm = model;
            BindingContext = vm;
            // Title is read as it stands when the constructor runs, so an object initializer such
            // as Title = "My Reportees" in OnMyReportees takes effect only afterwards.
            if (Title == "My Team")
            {                
                rmStack.IsVisible = true;
            }
        }

        private async void OnMyReportees_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            vm = new MyTeamViewModel();
            filter = new FiltersModel();
            // Uses a fresh, unset filter to fetch the signed-in user's reportees.
            EmployeesViewModel filteredDetails = await _employeesManager.MyReportees(filter, App.UserId);
            vm.MyTeam = new System.Collections.ObjectModel.ObservableCollection<BaseEmployee>();
            filteredDetails.BaseEmployees.ToList().ForEach(x => vm.MyTeam.Add(x));
            vm.Codes = filteredDetails.Codes;
            // Adds the profile image, designation and gender codes to the codes returned with the
            // employees.
            List<string> categories = new List<string> { "ProfileImage", "Designation", "Gender" };
            List<Code> codes = await _codesService.GetByCategories(categories, true);
            vm.Codes.AddRange(codes);
            vm.IsTeam = false;
            // vm goes to a new page instance, and this page's own binding context stays as it was.
            var myReportees = new MyTeam(vm) { Title = "My Reportees" };
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(myReportees);
            MarkPageFree();
        }
        public async void OnEmployeeSelected(object sender, SelectedItemChangedEventArgs e)
        {
            MarkPageBusy();
            var selectedEmployee = e.SelectedItem as BaseEmployee;
            if (selectedEmployee != null)
            {
                List<Code> codes = await _codesService.GetAll();
                BaseEmployee reportMgr = await _employeesManager.GetEmployeesById(selectedEmployee.EmployeesOrganization.ReportingManager);
                string rmName = reportMgr.FirstName + " " + reportMgr.LastName;
                PersonViewModel model = new PersonViewModel(selectedEmployee, codes, rmName);
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new MyTeamEmployeePage(model));
            }
            // Clearing the selection fires this handler again with a null item, which the null
            // check above skips.
            MyTeamListView.SelectedItem = null;
            MarkPageFree();
        }
    }
}
