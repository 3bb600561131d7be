/*
 * Code-behind for a Xamarin.Forms page that stores a person view model and shows its employee
 * organization's active state as "Active" or "InActive".
 */
using ZalbeVex.Shared.ViewModels;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrganizationPage : BasePage
    {
        private PersonViewModel vm;
        public OrganizationPage()
        {
            InitializeComponent();
        }

        public OrganizationPage(PersonViewModel viewModel)
        {
            vm = viewModel;
            InitializeComponent();

            // statusFlag is created by InitializeComponent, so this line must come after it.
            statusFlag.Text = vm.BaseEmployee.EmployeesOrganization.Active  ? "Active" : "InActive";

        }
    }
}
