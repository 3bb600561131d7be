/*
 * Page model for leave screens. It holds paged leave, comp-off, earned-leave and carry-forward
 * records, plus supporting lists, filters, three kind flags, a title, a leave type and an employee
 * id.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;
using System;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class LeaveViewModel : BaseViewModel
    {
        public PagedList<Leaves> Leaves { get; set; }
        public List<DashBoard> DashBoards { get; set; }
        public List<BaseEmployee> BaseEmployees { get; set; }
        public List<HolidayData> Holidays { get; set; }
        public List<Code> Codes { get; set; }
        /// <summary>
        /// CompOffs, EarnedLeaves and CarryForwards are paged like Leaves; DashBoards,
        /// BaseEmployees, Holidays, Codes, TimeSheets and Shift are plain lists.
        /// </summary>
        public PagedList<CompOff> CompOffs { get; set; }
        public PagedList<EarnedLeave> EarnedLeaves { get; set; }
        public PagedList<CarryForward> CarryForwards { get; set; }
        public List<TimeSheets> TimeSheets { get; set; }
        public List<Shift> Shift { get; set; }
        public FiltersModel FiltersModel { get; set; }
        /// <summary>
        /// These are three separate bools, and nothing here stops more than one of them from being
        /// true.
        /// </summary>
        public bool IsEarned { get; set; }
        public bool IsCompOff { get; set; }
        public bool IsCarryForward { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Nullable, so the leave type can be left unset.
        /// </summary>
        public Guid? LeaveTypeCode { get; set; }
        public int EmployeeId { get; set; }

        public List<DateTime> ShiftAndSwapDates { get; set; }
    }
}
