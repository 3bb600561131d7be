 /*
  * Dashboard page model that inherits the team flag and collects codes, dashboard rows, leaves,
  * comp-offs, employees, shifts, swaps, holidays, filters, paged adjustments and an employee id.
  */
 using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;
using System;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class DashBoardViewModel :BaseViewModel
    {
        public List<Code> Codes { get; set; }
        public List<DashBoard> DashBoards { get; set; }
        public List<Leaves> Leaves { get; set; }
        public List<CompOff> CompOffs { get; set; }
        public List<BaseEmployee> BaseEmployees { get; set; }
        /// <summary>
        /// Shift and ShiftSwaps are plain lists, while Adjustments below is paged.
        /// </summary>
        public List<Shift> Shift { get; set; }

        public List<ShiftSwap> ShiftSwaps { get; set; }
        public List<HolidayData> HolidayDates { get; set; }
        /// <summary>
        /// A single type string sits beside the HolidayDates list, apart from the per-entry Type on
        /// HolidayData.
        /// </summary>
        public string HolidayType { get; set; }
        public FiltersModel FiltersModel { get; set; }
        public PagedList<Adjustment> Adjustments { get; set; }
        public int EmployeeId { get; set; }
        public List<DateTime> ShiftAndSwapDates { get; set; }
    }
}
