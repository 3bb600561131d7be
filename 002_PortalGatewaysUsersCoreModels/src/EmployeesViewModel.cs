/*
 * Employee page model that inherits the team flag and holds one employee, a paged employee set,
 * manager details, codes, passports and filters.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class EmployeesViewModel : BaseViewModel
    {
        #region Properties

        #region Public

        /// <summary>
        /// A single employee, kept apart from the paged Employees set on the next line.
        /// </summary>
        public BaseEmployee Employee { get; set; }
        public PagedList<BaseEmployee> Employees { get; set; }

        public bool IsManager { get; set; }

        public BaseEmployee ReportingManagerDetails { get; set; }
        
        /// <summary>
        /// Project managers are a list, while the reporting manager above is one employee.
        /// </summary>
        public List<BaseEmployee> ProjectManagerDetails { get; set; }

        public List<Code> Codes { get; set; }
        public List<EmployeesPassport> Passport { get; set; }
        /// <summary>
        /// Plain text, separate from the employee objects above.
        /// </summary>
        public string Manager { get; set; }
        public List<BaseEmployee> BaseEmployees { get; set; }
        public FiltersModel FiltersModel { get; set; }
        #endregion

        #endregion
    }
}
