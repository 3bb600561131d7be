/*
 * Shows one employee's project assignments, grouped by project code, together with the employees
 * who manage those projects. The constructor that takes a view model sets the list's grouped
 * source first. It then fills vm.Employees with a fetch that blocks until done, and binds the page
 * to vm last. The parameterless constructor only resolves the manager and builds the layout, so it
 * leaves the list and the binding context unset.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectAssignationPage : BasePage
    {
        private PersonViewModel vm;
        private IEmployeesManager _employeesManager;

        public ProjectAssignationPage()
        {
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            InitializeComponent();
        }

        public ProjectAssignationPage(PersonViewModel viewModel)
        {
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            vm = viewModel;
            InitializeComponent();

            AssignationListView.ItemTapped += (object sender, ItemTappedEventArgs e) =>
            {
                // Tapped rows are deselected at once, so no row stays highlighted after a tap.
                if (e.Item == null) return;
                ((ListView)sender).SelectedItem = null;
            };

            AssignationListView.ItemsSource = GetGroupedAssignation(viewModel.BaseEmployee, viewModel.Codes);

            // Runs before BindingContext is set, so the bindings already see the filled collection
            // when they attach.
            vm.Employees = GetProjectManagerDetails(viewModel.BaseEmployee);

            BindingContext = vm;
        }

        /// <summary>
        ///     Convert Project Assignation to grouped data
        ///     using <see href="ProjectAssignationList"/> entity,
        ///     using Linq. Group by Project Code Property
        /// </summary>
        /// <param name="employee">Employee Result from Backend</param>
        /// <param name="codes">Codes result from backend</param>
        /// <returns>List of Grouped Project Assignation</returns>
        private List<ProjectAssignationList> GetGroupedAssignation(BaseEmployee employee,
            List<Code> codes)
        {           

            // Each group keeps its assignments in their original order, keyed by Projects.Code.
            var grouped = employee.ProjectAssignation
                .GroupBy(p => p.Projects.Code, (key, g) => new { Project = key, Assignation = g.ToList() })
                .ToList();

            var results = new List<ProjectAssignationList>();

            foreach (var item in grouped)
            {
                ProjectAssignationList paGroup = new ProjectAssignationList(item.Assignation);

                // The header is "Title - Data" from the first code whose CodeId matches the key,
                // for example "Web - Alpha". It is null when no code matches.
                paGroup.Project = codes.Where(c => c.CodeId == item.Project)
                    .Select(y => y.Title + " - " + y.Data).FirstOrDefault();

                results.Add(paGroup);
            }

            return results;
        }

        /// <summary>
        ///     Get All Project Manager Details from Employee
        ///     result from backend
        /// </summary>
        /// <param name="employee"> Employee result from backend </param>
        /// <returns>Project Manager Details as ObservableCollection</returns>
        private ObservableCollection<BaseEmployee> GetProjectManagerDetails(BaseEmployee employee)
        {
            var results = new ObservableCollection<BaseEmployee>();
            List<BaseEmployee> employees = new System.Collections.Generic.List<BaseEmployee>();

            // Blocks the calling thread until every employee is fetched. Because Task.Run runs the
            // await on the thread pool, no UI context is needed to resume. Failures surface from
            // Wait wrapped in an AggregateException.
            Task.Run(async () => { employees = await _employeesManager.GetAllEmployees(); }).Wait();

            // Keeps employees who manage at least one of the assignments. A manager of several
            // projects still appears once, in fetched order.
            employees = employees.Where(x => employee.ProjectAssignation.Any(p => p.Projects.Manager == x.EmployeeId))
                .ToList();

            employees.ForEach(x => results.Add(x));

            return results;
        }
    }
}
