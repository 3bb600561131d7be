/*
 * Shift page model that inherits the team flag and holds paged shifts and swaps, codes, employees,
 * filters, an employee id, import rows and events.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;
using System.Collections.Generic;
using System.Web;

namespace Portal.Gateways.Users.Core.Models
{
    public class ShiftViewModel: BaseViewModel
    {
        public List<Code> Codes { get; set; }
        /// <summary>
        /// Shifts and ShiftSwaps are paged; the Shift list below is a plain list of the same type.
        /// </summary>
        public PagedList<Shift> Shifts { get; set; }
        public PagedList<ShiftSwap> ShiftSwaps { get; set; }
        public List<BaseEmployee> BaseEmployees { get; set; }
        public List<Shift> Shift { get; set; }
        public FiltersModel FiltersModel { get; set; }
        public int EmployeeId { get; set; }

        /// <summary>
        /// Rows of the ShiftImport shape, held beside the stored shifts.
        /// </summary>
        public List<ShiftImport> ShiftImport { get; set; }
        public List<ShiftEvent> ShiftEvent { get; set; }
    }

    /// <summary>
    /// A lower-case pair of employee id and name, separate from the page model.
    /// </summary>
    public class shiftData
    {
        public int employeeId { get; set; }
        public string name { get; set; }
    }
}
